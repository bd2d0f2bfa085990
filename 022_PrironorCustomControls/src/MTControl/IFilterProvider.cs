/*
 * Filter source that is loaded through Init, then queried for suggestions by text.
 */
using System.Collections;

namespace Prironor.CustomControls.MTControl
{
    public interface IFilterProvider
    {
        void Init(IEnumerable src);

        IEnumerable DataSuggestions(string filter);
    }
}
