using System;
using System.IO;
using Prironor.Common.Extend;
using Prironor.Log;

namespace Prironor.Common.Config
{
    /// <summary>
    /// A settings object kept in its own XML file of the Config folder: Config/&lt;name&gt;.xml,
    /// or Config/&lt;type name&gt;.xml when no name is given.
    /// </summary>
    public class SimpleConfig
    {
        private readonly string name;

        public SimpleConfig(string name)
        {
            this.name = name;
        }

        private string PathOf(Type type)
        {
            string file = string.IsNullOrEmpty(name) ? type.Name : name;
            if (!file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                file += ".xml";
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", file);
        }

        /// <summary>The stored object; null when it was never saved or cannot be read.</summary>
        public T Load<T>() where T : class
        {
            try
            {
                return Util.XmlSerializerLoad<T>(PathOf(typeof(T)));
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "SimpleConfig.Load " + typeof(T).Name);
                return null;
            }
        }

        public void Save<T>(T value) where T : class
        {
            try
            {
                Util.XmlSerializerSave(PathOf(typeof(T)), value);
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "SimpleConfig.Save " + typeof(T).Name);
            }
        }
    }
}
