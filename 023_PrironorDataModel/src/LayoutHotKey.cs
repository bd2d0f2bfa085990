/*
 * Pairs a layout name with its list of plugin hot key sets.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Common
{
    public class LayoutHotKey
    {
        public string LayoutName { get; set; }

        public List<PluginHotKey> PluginKeys { get; set; }
    }
}
