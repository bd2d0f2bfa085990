// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace T2SDKStandard
{
    /// <summary>
    /// One column of a packed dataset: name, type letter (S I L D F C R P), width and scale.
    /// </summary>
    internal sealed class PackColumn
    {
        public string Name;
        public sbyte Type;
        public int Width;
        public int Scale;
    }

    /// <summary>
    /// One named dataset: columns and rows; a row holds one value per column (null = no value).
    /// </summary>
    internal sealed class PackDataset
    {
        public string Name = "";
        public int ReturnCode;
        public readonly List<PackColumn> Columns = new List<PackColumn>();
        public readonly List<object[]> Rows = new List<object[]>();

        public int IndexOf(string name)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                if (string.Equals(Columns[i].Name, name, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }

    /// <summary>
    /// The stand-in's own packet layout. Header: "T2PK", version, dataset count and 8 reserved bytes
    /// (20 bytes, so even an empty packet is never shorter than the callers' 20-byte minimum).
    /// Each dataset: name, return code, columns (name, type, width, scale), row count, then per
    /// value a null flag and the value written by its column type.
    /// </summary>
    internal sealed class PackData
    {
        private static readonly byte[] Magic = { (byte)'T', (byte)'2', (byte)'P', (byte)'K' };

        public int Version = 2;
        public readonly List<PackDataset> Datasets = new List<PackDataset>();

        public byte[] ToBytes()
        {
            using (var ms = new MemoryStream())
            using (var w = new BinaryWriter(ms, Encoding.UTF8))
            {
                w.Write(Magic);
                w.Write(Version);
                w.Write(Datasets.Count);
                w.Write(0L);
                foreach (var ds in Datasets)
                {
                    w.Write(ds.Name ?? "");
                    w.Write(ds.ReturnCode);
                    w.Write(ds.Columns.Count);
                    foreach (var c in ds.Columns)
                    {
                        w.Write(c.Name ?? "");
                        w.Write(c.Type);
                        w.Write(c.Width);
                        w.Write(c.Scale);
                    }
                    w.Write(ds.Rows.Count);
                    foreach (var row in ds.Rows)
                    {
                        for (int i = 0; i < ds.Columns.Count; i++)
                        {
                            object v = i < row.Length ? row[i] : null;
                            if (v == null)
                            {
                                w.Write((byte)0);
                                continue;
                            }
                            w.Write((byte)1);
                            switch ((char)ds.Columns[i].Type)
                            {
                                case 'I': w.Write((int)v); break;
                                case 'L': w.Write((long)v); break;
                                case 'D':
                                case 'F': w.Write((double)v); break;
                                case 'C': w.Write((sbyte)v); break;
                                case 'R':
                                case 'P':
                                    var raw = (byte[])v;
                                    w.Write(raw.Length);
                                    w.Write(raw);
                                    break;
                                default: w.Write((string)v); break;
                            }
                        }
                    }
                }
                w.Flush();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Reads a packet written by ToBytes; returns null when the bytes are not such a packet.
        /// </summary>
        public static PackData FromBytes(byte[] data, int length)
        {
            if (data == null || length < 20 || data[0] != Magic[0] || data[1] != Magic[1] || data[2] != Magic[2] || data[3] != Magic[3])
                return null;
            try
            {
                using (var ms = new MemoryStream(data, 0, length))
                using (var r = new BinaryReader(ms, Encoding.UTF8))
                {
                    r.ReadBytes(4);
                    var pd = new PackData();
                    pd.Version = r.ReadInt32();
                    int dsCount = r.ReadInt32();
                    r.ReadInt64();
                    for (int d = 0; d < dsCount; d++)
                    {
                        var ds = new PackDataset();
                        ds.Name = r.ReadString();
                        ds.ReturnCode = r.ReadInt32();
                        int colCount = r.ReadInt32();
                        for (int c = 0; c < colCount; c++)
                        {
                            ds.Columns.Add(new PackColumn { Name = r.ReadString(), Type = r.ReadSByte(), Width = r.ReadInt32(), Scale = r.ReadInt32() });
                        }
                        int rowCount = r.ReadInt32();
                        for (int k = 0; k < rowCount; k++)
                        {
                            var row = new object[colCount];
                            for (int i = 0; i < colCount; i++)
                            {
                                if (r.ReadByte() == 0)
                                    continue;
                                switch ((char)ds.Columns[i].Type)
                                {
                                    case 'I': row[i] = r.ReadInt32(); break;
                                    case 'L': row[i] = r.ReadInt64(); break;
                                    case 'D':
                                    case 'F': row[i] = r.ReadDouble(); break;
                                    case 'C': row[i] = r.ReadSByte(); break;
                                    case 'R':
                                    case 'P': row[i] = r.ReadBytes(r.ReadInt32()); break;
                                    default: row[i] = r.ReadString(); break;
                                }
                            }
                            ds.Rows.Add(row);
                        }
                        pd.Datasets.Add(ds);
                    }
                    return pd;
                }
            }
            catch (EndOfStreamException)
            {
                return null;
            }
        }

        /// <summary>
        /// Converts a value to what a column of the given type stores (an int added to a string
        /// column is kept as its text, a string added to a char column keeps its first character).
        /// </summary>
        public static object Coerce(object v, sbyte type)
        {
            if (v == null)
                return null;
            switch ((char)type)
            {
                case 'I': return (int)ToLong(v);
                case 'L': return ToLong(v);
                case 'D':
                case 'F': return ToDouble(v);
                case 'C': return ToChar(v);
                case 'R':
                case 'P': return v is byte[] b ? b : Encoding.UTF8.GetBytes(ToText(v));
                default: return ToText(v);
            }
        }

        public static string ToText(object v)
        {
            switch (v)
            {
                case null: return null;
                case string s: return s;
                case sbyte c: return c == 0 ? "" : ((char)(byte)c).ToString();
                case double d: return d.ToString(System.Globalization.CultureInfo.InvariantCulture);
                case byte[] b: return Encoding.UTF8.GetString(b);
                default: return Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public static long ToLong(object v)
        {
            switch (v)
            {
                case null: return 0;
                case int i: return i;
                case long l: return l;
                case double d: return (long)d;
                case sbyte c: return c >= '0' && c <= '9' ? c - '0' : c;
                case string s:
                    long r;
                    if (long.TryParse(s.Trim(), out r)) return r;
                    double dd;
                    return double.TryParse(s.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dd) ? (long)dd : 0;
                default: return 0;
            }
        }

        public static double ToDouble(object v)
        {
            switch (v)
            {
                case null: return 0;
                case int i: return i;
                case long l: return l;
                case double d: return d;
                case sbyte c: return c >= '0' && c <= '9' ? c - '0' : c;
                case string s:
                    double r;
                    return double.TryParse(s.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out r) ? r : 0;
                default: return 0;
            }
        }

        public static sbyte ToChar(object v)
        {
            switch (v)
            {
                case null: return 0;
                case sbyte c: return c;
                case string s: return s.Length == 0 ? (sbyte)0 : (sbyte)s[0];
                case int i: return i >= 0 && i <= 9 ? (sbyte)('0' + i) : (sbyte)i;
                case long l: return l >= 0 && l <= 9 ? (sbyte)('0' + l) : (sbyte)l;
                case byte[] b: return b.Length == 0 ? (sbyte)0 : (sbyte)b[0];
                default: return (sbyte)ToLong(v);
            }
        }
    }
}
