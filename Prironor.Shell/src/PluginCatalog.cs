using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace Prironor.Shell
{
    /// <summary>One screen of Config/Plugins.xml.</summary>
    public class PluginEntry
    {
        public int Id { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// "plugin" (a PluginBase, shown as a tab), "window" (shown owned by the main window) or
        /// "control" (a user control, shown as a tab in a ControlPlugin).
        /// </summary>
        public string Kind { get; set; }
        public string TypeName { get; set; }
        public string AssemblyName { get; set; }
        /// <summary>The ConstPluginID name a window is kept under in PBoxContext, or null.</summary>
        public string Key { get; set; }

        public bool IsWindow
        {
            get { return Kind == "window"; }
        }

        public bool IsControl
        {
            get { return Kind == "control"; }
        }
    }

    /// <summary>The plugin list: which type the main window creates for a menu id. Touches a WPF type only to make a control's tab type.</summary>
    public class PluginCatalog
    {
        public List<PluginEntry> Entries { get; private set; }

        public PluginCatalog(string path)
        {
            Entries = XDocument.Load(path).Root.Elements("Plugin").Select(e => new PluginEntry
            {
                Id = (int)e.Attribute("Id"),
                Title = (string)e.Attribute("Title"),
                Kind = (string)e.Attribute("Kind"),
                TypeName = (string)e.Attribute("Type"),
                AssemblyName = (string)e.Attribute("Assembly"),
                Key = (string)e.Attribute("Key"),
            }).ToList();
        }

        public PluginEntry Find(int id)
        {
            return Entries.FirstOrDefault(e => e.Id == id);
        }

        /// <summary>
        /// The type the shell creates for the entry (for a control, the ControlPlugin tab holding
        /// it), or null when its assembly or type is not there (the screen is not available).
        /// </summary>
        public static Type Resolve(PluginEntry entry)
        {
            Type type = Type.GetType(entry.TypeName + ", " + entry.AssemblyName, false);
            return type != null && entry.IsControl ? TabFor(type) : type;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Type TabFor(Type control)
        {
            return typeof(ControlPlugin<>).MakeGenericType(control);
        }
    }
}
