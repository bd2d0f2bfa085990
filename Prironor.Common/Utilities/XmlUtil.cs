using Prironor.Common.Extend;

namespace Prironor.Common.Utilities
{
    /// <summary>
    /// XML files of settings objects (XmlSerializer).
    /// </summary>
    public static class XmlUtil
    {
        public static void Serialize<T>(string filePath, T obj)
        {
            Util.XmlSerializerSave(filePath, obj);
        }

        /// <summary>The object stored in the file; default(T) when there is no file.</summary>
        public static T Deserialize<T>(string filePath)
        {
            return Util.XmlSerializerLoad<T>(filePath);
        }
    }
}
