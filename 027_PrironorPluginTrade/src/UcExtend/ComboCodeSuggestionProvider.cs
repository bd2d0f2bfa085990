/*
 * Supplies market-code suggestions to a combo box. The constructor reads every market code once
 * from PublicDataService, sorts them with CodeComparer and keeps them in AllCode. GetSuggestions
 * matches the filter as a case-insensitive prefix pattern, falls back to substring search, and
 * returns at most 15 codes. A blank or unparsable filter returns the first 15 codes, and
 * GetFullCollection returns a fresh list of all of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;

using Prironor.CustomControls.MTControl;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Common.Comparer;

namespace Prironor.Plugin.Trade.UcExtend
{
    public class ComboCodeSuggestionProvider : IComboSuggestionProvider
    {
        public ObservableCollection<RspQryHQSnapshot> AllCode { get; private set; }

        /// <summary>
        /// The service is read only here and AllCode is never refilled. The service must therefore
        /// hold the codes when the provider is created, and codes it gains later do not appear.
        /// </summary>
        public ComboCodeSuggestionProvider()
        {
            var lst = PublicDataService.GetInstance().GetAllMarketCode().ToList();
            lst.Sort(new CodeComparer());
            AllCode = new ObservableCollection<RspQryHQSnapshot>(lst);
        }

        public IEnumerable GetFullCollection()
        {
            return AllCode.ToList();
        }

        /// <summary>
        /// Example: with codes "au2406" and "cu2406", filter "u24" matches no prefix, so the
        /// substring pass returns both.
        /// </summary>
        public IEnumerable GetSuggestions(string filter)
        {
            bool valid = true;
            try
            {
                new Regex(string.Format("^{0}.*", filter), RegexOptions.IgnoreCase);
            }
            catch
            {
                valid = false;
            }
            if (string.IsNullOrWhiteSpace(filter) || !valid)
            {
                return AllCode.Take(15).ToList();
            }

            var res = AllCode.Where(x => Contains(x.Code, filter, MatchMethod.Head)).Take(15).ToList();
            if (res.Count == 0)
            {
                res = AllCode.Where(x => Contains(x.Code, filter, MatchMethod.Normal)).Take(15).ToList();
            }
            return res;
        }

        /// <summary>
        /// Head mode builds a Regex per call, so characters such as '.' in the value act as pattern
        /// syntax. Normal mode compares literally and ignores case under the current culture.
        /// </summary>
        private bool Contains(string source, string value, MatchMethod match = MatchMethod.Normal)
        {
            if (source == null || value == null)
            {
                return false;
            }
            if (match == MatchMethod.Head)
            {
                var m = new Regex(string.Format("^{0}.*", value), RegexOptions.IgnoreCase);
                return m.IsMatch(source);
            }

            return source.IndexOf(value, StringComparison.CurrentCultureIgnoreCase) > -1;
        }

        private enum MatchMethod
        {
            Normal,
            Head,
        }
    }
}
