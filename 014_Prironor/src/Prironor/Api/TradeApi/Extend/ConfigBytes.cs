using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Prironor.Api.TradeApi.Extend
{
    /// <summary>
    /// Packs a native API's login-settings record into the byte buffer its Init takes: the public
    /// properties in declaration order, packed with no padding; a string as its bytes and a closing 0,
    /// an int as 4 little-endian bytes, an sbyte as one byte.
    /// </summary>
    public static class ConfigBytes
    {
        public static byte[] StructToBytes(this object config)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            foreach (PropertyInfo p in OrderedProperties(config.GetType()))
            {
                object v = p.GetValue(config);
                if (p.PropertyType == typeof(string))
                {
                    writer.Write(Encoding.UTF8.GetBytes((string)v ?? ""));
                    writer.Write((byte)0);
                }
                else if (p.PropertyType == typeof(int)) writer.Write((int)v);
                else if (p.PropertyType == typeof(sbyte)) writer.Write((sbyte)v);
            }
            writer.Flush();
            return stream.ToArray();
        }

        private static IEnumerable<PropertyInfo> OrderedProperties(Type t)
        {
            var props = new List<PropertyInfo>(t.GetProperties(BindingFlags.Public | BindingFlags.Instance));
            props.Sort((a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
            return props;
        }
    }
}
