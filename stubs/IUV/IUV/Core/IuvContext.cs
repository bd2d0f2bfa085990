// Stand-in for the IUV quote platform: not served by any package registry.
using System;
using System.IO;
using IUV.Adapter.Quote;

namespace IUV.Core
{
    /// <summary>The platform's shared objects.</summary>
    public static class IuvContext
    {
        private static readonly QuoteAdapterManager quoteAdapter = Start();

        /// <summary>
        /// The platform adapter with the sources of the platform's own configuration
        /// (Config/QuoteConfig.xml in the program's folder), when the program ships one.
        /// </summary>
        private static QuoteAdapterManager Start()
        {
            var manager = new QuoteAdapterManager();
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "QuoteConfig.xml");
            if (File.Exists(path))
            {
                manager.Init(AdapterConfig.Load(path));
            }

            return manager;
        }

        /// <summary>The platform quote adapter; quote sources join it through Register or Init.</summary>
        public static QuoteAdapterManager QuoteAdapter
        {
            get { return quoteAdapter; }
        }
    }
}
