// Stand-in for the HSUCF host framework: not served by any package registry.
using System.Xml;

namespace HSUCF.Tools
{
    /// <summary>Loads, queries and saves an XML settings file.</summary>
    public class HSXmlReader
    {
        public XmlDocument Document { get; private set; } = new XmlDocument();

        public void Load(string path)
        {
            var document = new XmlDocument();
            document.Load(path);
            Document = document;
        }

        /// <summary>The index-th node that the XPath selects, or null.</summary>
        public XmlNode GetXmlNode(string xpath, int index)
        {
            XmlNodeList nodes = Document.SelectNodes(xpath);
            return nodes != null && index >= 0 && index < nodes.Count ? nodes[index] : null;
        }

        public void Save(string path)
        {
            Document.Save(path);
        }
    }
}
