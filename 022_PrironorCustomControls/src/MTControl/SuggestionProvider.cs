/*
 * Adapts a delegate to ISuggestionProvider. GetSuggestions passes the filter straight to the
 * function given at construction and returns its result unchanged; that function is checked for
 * null in the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Prironor.CustomControls.MTControl
{
   public class SuggestionProvider : ISuggestionProvider
    {
        private readonly Func<string, IEnumerable> _method;

        public SuggestionProvider(Func<string, IEnumerable> method)
        {
            if (method == null) { throw new ArgumentNullException("method"); }

            _method = method;
        }

        #region ISuggestionProvider members

        public IEnumerable GetSuggestions(string filter)
        {
            return _method(filter);
        }

        #endregion
    }
}
