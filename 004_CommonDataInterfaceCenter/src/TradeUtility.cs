/*
 * Locates the option and stock trading back ends. Each getter first takes the instance already
 * held in CommonFields. Only when that is null does it read the assembly path and class name
 * through ReadConfig, load the assembly and create the class by reflection.
 */
using System;
using System.Reflection;
using System.Xml;
using CommonDataInterfaceCenter.Interface;

namespace CommonDataInterfaceCenter
{
    public class TradeUtility
    {
        private static ITradeInterface tradeInterface;
        private static ITradeSecInterface stockTradeInterface;

        public static ITradeInterface getInstance()
        {
            // The static field is reset from CommonFields on every call, so while CommonFields
            // stays null each call builds a new instance.
            tradeInterface = CommonFields.tradeInterface;
            if (tradeInterface == null)
            {
                string url = ReadConfig("url");
                string className = ReadConfig("className");
                Assembly tradeAssembly = Assembly.LoadFrom(url);
                tradeInterface = (ITradeInterface)Activator.CreateInstance(tradeAssembly.GetType(className));
            }
            return tradeInterface;
        }

        public static ITradeSecInterface getStockInstance()
        {
            stockTradeInterface = CommonFields.tradeSecInterface;
            if (stockTradeInterface == null)
            {
                string url = ReadConfig("url");
                // Both getters read the same "url" entry, so the option and stock classes come
                // from one assembly, told apart only by className and classNameSec.
                string className = ReadConfig("classNameSec");
                Assembly tradeAssembly = Assembly.LoadFrom(url);
                stockTradeInterface = (ITradeSecInterface)Activator.CreateInstance(tradeAssembly.GetType(className));
            }
            return stockTradeInterface;
        }

        public static string ReadConfig(string NodeName)
        {
            HSUCF.Tools.HSXmlReader hsXmlReader = new HSUCF.Tools.HSXmlReader();
            hsXmlReader.Load("Config/DataInterface.xml");
            XmlNode xmlNode = hsXmlReader.GetXmlNode("Configs", 0);
            // Text or comment nodes have no attributes, so Attributes is null for them and they
            // are skipped.
            for (var i = 0; i < xmlNode.ChildNodes.Count; i++)
            {
                if (xmlNode.ChildNodes[i].Attributes != null && xmlNode.ChildNodes[i].Attributes["Name"] != null && xmlNode.ChildNodes[i].Attributes["Name"].Value == NodeName)
                {
                    return xmlNode.ChildNodes[i].Attributes["Value"].Value;
                }
            }
            // A name that is not found yields an empty string, and the first child whose Name
            // matches wins.
            return "";

        }
    }
}
