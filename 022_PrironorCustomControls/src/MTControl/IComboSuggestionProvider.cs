/*
 * Supplies combo-box items: a filtered subset for typed text, or the full collection.
 */
using System.Collections;

namespace Prironor.CustomControls.MTControl
{
    public interface IComboSuggestionProvider
    {
        IEnumerable GetSuggestions(string filter);

        IEnumerable GetFullCollection();
    }
}
