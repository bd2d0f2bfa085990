/*
 * Reads the server lists from the XML file into one shared object, built lazily on first request
 * under a lock. Load turns each section into a collection through Fill, which makes one
 * ServerConfig per Server element from that element's attributes. A missing or unreadable file
 * leaves the lists empty and LocalCmd at its default.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Prironor.DataModel.Common;
using Prironor.Log;

namespace Prironor.Common.Config
{
    /// <summary>
    /// The server lists of Config/ServerConfig.xml: one &lt;Server/&gt; element per server, each
    /// attribute one ServerConfig parameter (ServerKey, Name, IP, SystemType, QuoteKey …).
    /// </summary>
    public class ServerXmlConfig
    {
        public const string ConfigFile = "Config/ServerConfig.xml";

        /// <summary>
        /// Set only by GetInstance; calling Load directly builds a separate object for any path.
        /// </summary>
        private static ServerXmlConfig instance;
        private static readonly object sync = new object();

        /// <summary>交易站点</summary>
        public ObservableCollection<ServerConfig> TradeServer { get; private set; } = new ObservableCollection<ServerConfig>();
        /// <summary>行情站点</summary>
        public ObservableCollection<ServerConfig> QuoteServer { get; private set; } = new ObservableCollection<ServerConfig>();
        /// <summary>扩展行情站点 (H5)</summary>
        public ObservableCollection<ServerConfig> ExtQuoteServer { get; private set; } = new ObservableCollection<ServerConfig>();
        /// <summary>历史行情站点</summary>
        public ObservableCollection<ServerConfig> HisQuoteServer { get; private set; } = new ObservableCollection<ServerConfig>();
        /// <summary>指令服务器</summary>
        public ObservableCollection<ServerConfig> CmdServer { get; private set; } = new ObservableCollection<ServerConfig>();
        /// <summary>本地指令版本</summary>
        public LocalCmdConfig LocalCmd { get; private set; } = new LocalCmdConfig();

        public static ServerXmlConfig GetInstance()
        {
            if (instance == null)
            {
                lock (sync)
                {
                    // Checked again inside the lock so that two threads which both passed the
                    // first check do not both load the file.
                    if (instance == null)
                        instance = Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigFile));
                }
            }
            return instance;
        }

        /// <summary>Reads a server file; a missing or unreadable file gives empty lists.</summary>
        public static ServerXmlConfig Load(string path)
        {
            ServerXmlConfig cfg = new ServerXmlConfig();
            try
            {
                if (!File.Exists(path))
                {
                    NLogger.LogSysWarn("server config not found: " + path, "ServerXmlConfig.Load");
                    // Returns the new object with every list empty.
                    return cfg;
                }
                XElement root = XDocument.Load(path).Root;
                Fill(cfg.TradeServer, root.Element("TradeServer"));
                Fill(cfg.QuoteServer, root.Element("QuoteServer"));
                Fill(cfg.ExtQuoteServer, root.Element("ExtQuoteServer"));
                Fill(cfg.HisQuoteServer, root.Element("HisQuoteServer"));
                Fill(cfg.CmdServer, root.Element("CmdServer"));
                // A missing LocalCmd element or Version attribute gives null here, so LocalCmd
                // keeps its default version.
                string version = (string)root.Element("LocalCmd")?.Attribute("Version");
                if (!string.IsNullOrEmpty(version))
                    cfg.LocalCmd.Version = version;
            }
            catch (Exception ex)
            {
                // Sections filled before the exception stay filled, so the returned object may be
                // partly loaded.
                NLogger.LogSysError(ex, "ServerXmlConfig.Load " + path);
            }
            return cfg;
        }

        private static void Fill(ObservableCollection<ServerConfig> list, XElement section)
        {
            // A missing section leaves its list empty.
            if (section == null)
                return;
            foreach (XElement e in section.Elements("Server"))
            {
                ServerConfig server = new ServerConfig();
                // Each attribute is passed by its local name, so Server ServerKey="A" IP="x" gives
                // AddParams("ServerKey", "A") and then AddParams("IP", "x").
                foreach (XAttribute a in e.Attributes())
                    server.AddParams(a.Name.LocalName, a.Value);
                list.Add(server);
            }
        }
    }
}
