using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace Prironor.Common.Utilities
{
    /// <summary>
    /// The program's string table (Resources/StringTable.xml beside the program, one
    /// &lt;String Key=".."&gt;text&lt;/String&gt; per key) and the WPF resources of the running
    /// application (brushes, colours, styles).
    /// </summary>
    public static class ResourceUtility
    {
        public const string StringTableFile = "Resources/StringTable.xml";

        private static Dictionary<string, string> strings;
        private static readonly object sync = new object();

        /// <summary>The text of a key; an empty string when the key is not in the table.</summary>
        public static string LoadString(string key)
        {
            if (key == null)
                return string.Empty;
            string text;
            return Strings.TryGetValue(key, out text) ? text : string.Empty;
        }

        /// <summary>A resource of the running application; default(T) when absent.</summary>
        public static T LoadResource<T>(string key)
        {
            object res = Application.Current?.TryFindResource(key);
            return res is T ? (T)res : default(T);
        }

        private static Dictionary<string, string> Strings
        {
            get
            {
                if (strings == null)
                {
                    lock (sync)
                    {
                        if (strings == null)
                            strings = Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringTableFile));
                    }
                }
                return strings;
            }
        }

        private static Dictionary<string, string> Load(string path)
        {
            Dictionary<string, string> table = new Dictionary<string, string>();
            if (!File.Exists(path))
                return table;
            foreach (XElement e in XDocument.Load(path).Root.Elements("String"))
            {
                string key = (string)e.Attribute("Key");
                if (!string.IsNullOrEmpty(key))
                    table[key] = e.Value;
            }
            return table;
        }
    }
}
