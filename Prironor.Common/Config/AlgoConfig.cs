/*
 * Keeps the tunable properties of the algorithm-order plug-ins in an XML file under the
 * application base directory. Save writes one Algo element per plug-in, with one Param element per
 * property, and writes values with the invariant culture. Load reads the file back: it finds each
 * plug-in by looking up the Name attribute as a dictionary key, finds each property by name, and
 * converts the text to the property type. Both methods pick properties through Parameters, so Load
 * can set only the kind of property that Save writes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Prironor.DataModel.Interface;
using Prironor.Log;

namespace Prironor.Common.Config
{
    /// <summary>
    /// Parameters of the algorithm-order plug-ins (Config/AlgoConfig.xml): every public
    /// read-write property of simple type (number, text, bool, enum) of each plug-in, by plug-in
    /// name.
    /// </summary>
    public static class AlgoConfig
    {
        public const string ConfigFile = "Config/AlgoConfig.xml";

        private static string FilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigFile); }
        }

        /// <summary>Sets the saved parameter values on the plug-ins; unknown names and unreadable values are skipped.</summary>
        public static void Load(Dictionary<string, IAlgoOrder> algoOrders)
        {
            // With no file, every plug-in keeps its current values.
            if (!File.Exists(FilePath))
                return;
            try
            {
                XElement root = XDocument.Load(FilePath).Root;
                foreach (XElement algo in root.Elements("Algo"))
                {
                    IAlgoOrder order;
                    // Algo elements whose name is not a key of the dictionary are skipped.
                    if (!algoOrders.TryGetValue((string)algo.Attribute("Name") ?? string.Empty, out order))
                        continue;
                    foreach (XElement param in algo.Elements("Param"))
                    {
                        PropertyInfo p = Parameters(order).FirstOrDefault(x => x.Name == (string)param.Attribute("Name"));
                        if (p == null)
                            continue;
                        // Each value has its own try, so a bad value only logs a warning and the
                        // other values still load. An unreadable file is caught by the outer
                        // catch, which logs an error and stops.
                        try
                        {
                            p.SetValue(order, FromText(p.PropertyType, (string)param.Attribute("Value")));
                        }
                        catch (Exception ex)
                        {
                            NLogger.LogSysWarn(order.Name + "." + p.Name + ": " + ex.Message, "AlgoConfig.Load");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "AlgoConfig.Load");
            }
        }

        /// <summary>Writes the current parameter values of all plug-ins.</summary>
        public static void Save(Dictionary<string, IAlgoOrder> algoOrders)
        {
            try
            {
                XElement root = new XElement("AlgoConfig",
                    algoOrders.Values.Select(order => new XElement("Algo", new XAttribute("Name", order.Name),
                        Parameters(order).Select(p => new XElement("Param",
                            new XAttribute("Name", p.Name),
                            new XAttribute("Value", Convert.ToString(p.GetValue(order), CultureInfo.InvariantCulture) ?? string.Empty))))));
                // Creates the Config directory if it does not exist, so the first save can write
                // the file.
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                root.Save(FilePath);
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "AlgoConfig.Save");
            }
        }

        private static IEnumerable<PropertyInfo> Parameters(IAlgoOrder order)
        {
            // Only public, readable and writable instance properties that take no index and have a
            // simple type qualify.
            return order.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType));
        }

        private static bool IsSimple(Type t)
        {
            // Nullable types are unwrapped first, so int? counts as simple just as int does.
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal);
        }

        private static object FromText(Type t, string text)
        {
            Type u = Nullable.GetUnderlyingType(t);
            if (u != null)
            {
                // For a nullable property, empty text gives null. For a non-nullable number, empty
                // text makes ChangeType throw, which Load logs as a warning.
                if (string.IsNullOrEmpty(text))
                    return null;
                t = u;
            }
            // Enum.Parse accepts the name that Save writes; a numeric string also parses.
            if (t.IsEnum)
                return Enum.Parse(t, text);
            return Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
        }
    }
}
