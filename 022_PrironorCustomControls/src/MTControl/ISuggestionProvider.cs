/*
 * Returns suggestion items that match the given filter text.
 */
using System.Collections;

namespace Prironor.CustomControls.MTControl
{
    public interface ISuggestionProvider
    {
        IEnumerable GetSuggestions(string filter);
    }
}
