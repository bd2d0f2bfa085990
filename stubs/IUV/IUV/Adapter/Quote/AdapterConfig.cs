// Stand-in for the IUV quote platform: not served by any package registry.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace IUV.Adapter.Quote
{
    /// <summary>One quote source named in the adapter configuration, with its free-form settings.</summary>
    public class Adapter
    {
        public Adapter()
        {
            CustomData = new Dictionary<string, Dictionary<string, string>>();
        }

        /// <summary>Full name of the source's class ("Namespace.Class" or "Namespace.Class, Assembly").</summary>
        public string ClassName { get; set; }

        public Dictionary<string, Dictionary<string, string>> CustomData { get; set; }
    }

    /// <summary>
    /// The quote adapter configuration, read from XML of the form
    /// &lt;QuoteConfig&gt;&lt;Adapter ClassName="..."&gt;&lt;Data Name="group"&gt;&lt;Item Key="k" Value="v"/&gt;&lt;/Data&gt;&lt;/Adapter&gt;&lt;/QuoteConfig&gt;.
    /// </summary>
    public class AdapterConfig
    {
        public AdapterConfig()
        {
            QuoteAdapters = new List<Adapter>();
        }

        public List<Adapter> QuoteAdapters { get; set; }

        public static AdapterConfig Load(string path)
        {
            var config = new AdapterConfig();
            foreach (var node in XDocument.Load(path).Root.Elements("Adapter"))
            {
                var adapter = new Adapter { ClassName = (string)node.Attribute("ClassName") };
                foreach (var data in node.Elements("Data"))
                {
                    adapter.CustomData[(string)data.Attribute("Name")] = data.Elements("Item")
                        .ToDictionary(i => (string)i.Attribute("Key"), i => (string)i.Attribute("Value"));
                }

                config.QuoteAdapters.Add(adapter);
            }

            return config;
        }
    }
}
