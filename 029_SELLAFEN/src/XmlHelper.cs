/*
 * Reads columnconfig.xml from the application's base directory and returns the column mappings for
 * one module. The file is expected to have a Settings root holding ModuleName elements whose first
 * attribute names the module. Each ModuleName has Column children whose first and second
 * attributes become a key and a value.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace SELLAFEN
{
    public class XmlHelper
    {
        public static Dictionary<string, Dictionary<string, string>> getValue(string modleName)
        {
            try
            {
                Dictionary<string, Dictionary<string, string>> dic = new Dictionary<string, Dictionary<string, string>>();
                XmlDocument doc = new XmlDocument();
                // With no resolver set, external references such as DTDs or external entities are
                // not fetched while the file loads.
                doc.XmlResolver = null;
                string path = AppDomain.CurrentDomain.BaseDirectory + "columnconfig.xml";
                doc.Load(path);
                XmlElement root = doc.DocumentElement;

                // A root element with any other name yields an empty dictionary.
                if (root.Name == "Settings")
                {
                    foreach (XmlLinkedNode node in root.ChildNodes)
                    {
                        if (node.NodeType == XmlNodeType.Element)
                        {
                            XmlElement element = (XmlElement)node;
                            if (element.NodeType == XmlNodeType.Element && element.HasAttributes && element.Name == "ModuleName")
                            {
                                // Attributes are read by position, not by name, so their order in
                                // the file decides the mapping.
                                if (element.Attributes[0].Value != modleName) continue;

                                // Several ModuleName elements with the same name merge into a
                                // single inner dictionary.
                                if (!dic.ContainsKey(element.Attributes[0].Value))
                                {
                                    dic.Add(element.Attributes[0].Value, new Dictionary<string, string>());
                                }

                                foreach (XmlLinkedNode subNode in element.ChildNodes)
                                {
                                    if (subNode.NodeType == XmlNodeType.Element)
                                    {
                                        XmlElement subElement = (XmlElement)subNode;
                                        if (subElement.NodeType == XmlNodeType.Element && subElement.HasAttributes && subElement.Name == "Column")
                                        {
                                            string keyName = subElement.Attributes[0].Value;
                                            string valueName = subElement.Attributes[1].Value;

                                            // A repeated column key makes Add throw, and the catch
                                            // below turns that into a null result.
                                            dic[element.Attributes[0].Value].Add(keyName, valueName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return dic;
            }
            catch{
                // Any failure, such as a missing file, malformed XML or a Column with fewer than
                // two attributes, returns null. Null therefore means failure, while an empty
                // dictionary means no matching module.
                return null;
            }
        }
    }
}
