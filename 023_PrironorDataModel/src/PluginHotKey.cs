/*
 * Pairs one plugin's hot key with the hot keys of its controls.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Common
{
    public class PluginHotKey
    {
        public HotKey PluginKey { get; set; }

        public List<HotKey> ControlKeys { get; set; }
    }
}
