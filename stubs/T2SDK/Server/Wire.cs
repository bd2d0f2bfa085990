// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System;
using System.Collections.Generic;
using System.Text;
using hundsun.t2sdk;

namespace T2SDKStandard
{
    /// <summary>
    /// What the server needs from a connection: answers, server-sent requests (heartbeat, MC1.0
    /// pushes) and topic publications.
    /// </summary>
    internal interface IServerClient
    {
        void Answer(int handle, bool sync, CT2BizMessage answer);

        void Request(CT2BizMessage request);

        void Publish(object subscriber, int index, string topic, byte[] data, byte[] filterData, byte[] appData);
    }

    /// <summary>
    /// The stand-in's password scrambling (its own, not any vendor's): each byte is XORed with a
    /// position-dependent mask and the order reversed. Decode undoes it.
    /// </summary>
    internal static class PasswordCodec
    {
        public static byte[] Encode(byte[] text)
        {
            if (text == null)
                return null;
            var r = new byte[text.Length];
            for (int i = 0; i < text.Length; i++)
                r[text.Length - 1 - i] = (byte)(text[i] ^ (0x5A + i * 7));
            return r;
        }

        public static byte[] Decode(byte[] data)
        {
            if (data == null)
                return null;
            var r = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
                r[i] = (byte)(data[data.Length - 1 - i] ^ (0x5A + i * 7));
            return r;
        }
    }

    /// <summary>
    /// One request row read by field name, with lenient conversion; a missing field reads as
    /// empty / 0.
    /// </summary>
    internal sealed class ReqRow
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public ReqRow(PackDataset ds, object[] row)
        {
            if (ds == null || row == null)
                return;
            for (int i = 0; i < ds.Columns.Count && i < row.Length; i++)
                values[ds.Columns[i].Name] = row[i];
        }

        public bool Has(string name)
        {
            object v;
            return values.TryGetValue(name, out v) && v != null && !(v is string s && s.Length == 0) && !(v is sbyte c && c == 0);
        }

        public string Str(string name)
        {
            object v;
            return values.TryGetValue(name, out v) ? (PackData.ToText(v) ?? "").Trim() : "";
        }

        public int Int(string name)
        {
            object v;
            return values.TryGetValue(name, out v) ? (int)PackData.ToLong(v) : 0;
        }

        public double Dbl(string name)
        {
            object v;
            return values.TryGetValue(name, out v) ? PackData.ToDouble(v) : 0;
        }

        public char Chr(string name)
        {
            object v;
            return values.TryGetValue(name, out v) ? (char)(byte)PackData.ToChar(v) : '\0';
        }

        public byte[] Raw(string name)
        {
            object v;
            return values.TryGetValue(name, out v) ? v as byte[] : null;
        }

        /// <summary>
        /// A password field: a raw field holds the scrambled bytes, a string field the plain text.
        /// </summary>
        public string Password(string name)
        {
            object v;
            if (!values.TryGetValue(name, out v) || v == null)
                return "";
            var raw = v as byte[];
            return raw != null ? Encoding.ASCII.GetString(PasswordCodec.Decode(raw)) : PackData.ToText(v);
        }

        public static List<ReqRow> Read(byte[] body)
        {
            var list = new List<ReqRow>();
            var pd = body == null ? null : PackData.FromBytes(body, body.Length);
            if (pd != null && pd.Datasets.Count > 0)
            {
                var ds = pd.Datasets[0];
                foreach (var r in ds.Rows)
                    list.Add(new ReqRow(ds, r));
            }
            if (list.Count == 0)
                list.Add(new ReqRow(null, null));
            return list;
        }
    }

    /// <summary>
    /// An answer row: fields in the order set; the type follows the value (int I, double D, char C,
    /// string S, byte[] R).
    /// </summary>
    internal sealed class Row
    {
        public readonly List<KeyValuePair<string, object>> Fields = new List<KeyValuePair<string, object>>();

        public Row Set(string name, object value)
        {
            for (int i = 0; i < Fields.Count; i++)
            {
                if (Fields[i].Key == name)
                {
                    Fields[i] = new KeyValuePair<string, object>(name, value);
                    return this;
                }
            }
            Fields.Add(new KeyValuePair<string, object>(name, value));
            return this;
        }

        public object Get(string name)
        {
            foreach (var f in Fields)
            {
                if (f.Key == name)
                    return f.Value;
            }
            return null;
        }

        private static sbyte TypeOf(object v)
        {
            switch (v)
            {
                case int _: return (sbyte)'I';
                case long _: return (sbyte)'L';
                case double _: return (sbyte)'D';
                case char _: return (sbyte)'C';
                case byte[] _: return (sbyte)'R';
                default: return (sbyte)'S';
            }
        }

        private static object Stored(object v)
        {
            return v is char c ? (object)(sbyte)c : v;
        }

        /// <summary>
        /// One dataset holding the rows; the columns are the union of the rows' fields.
        /// </summary>
        public static byte[] Pack(IList<Row> rows)
        {
            var ds = new PackDataset();
            foreach (var r in rows)
            {
                foreach (var f in r.Fields)
                {
                    if (ds.IndexOf(f.Key) < 0)
                        ds.Columns.Add(new PackColumn { Name = f.Key, Type = TypeOf(f.Value), Width = 255, Scale = 4 });
                }
            }
            foreach (var r in rows)
            {
                var vals = new object[ds.Columns.Count];
                foreach (var f in r.Fields)
                {
                    int i = ds.IndexOf(f.Key);
                    vals[i] = PackData.Coerce(Stored(f.Value), ds.Columns[i].Type);
                }
                ds.Rows.Add(vals);
            }
            var pd = new PackData();
            pd.Datasets.Add(ds);
            return pd.ToBytes();
        }
    }

    /// <summary>
    /// A refused request: error number and text go into the answer header and its content.
    /// </summary>
    internal sealed class ServerError : Exception
    {
        public readonly int ErrorNo;

        public ServerError(int errorNo, string info) : base(info)
        {
            ErrorNo = errorNo;
        }
    }

    /// <summary>
    /// Error numbers the server answers with.
    /// </summary>
    internal static class Err
    {
        public const int NotLoggedIn = 1001;
        public const int BadPassword = 1002;
        public const int NoAccount = 1003;
        public const int NoInstrument = 1004;
        public const int BadAmount = 1005;
        public const int PriceOutOfLimits = 1006;
        public const int FundsShort = 1007;
        public const int PositionShort = 1008;
        public const int NoOrder = 1009;
        public const int CannotWithdraw = 1010;
        public const int BadSession = 1011;
        public const int NoInstruction = 1012;
        public const int InstructionDone = 1013;
        public const int BadAction = 1014;
        public const int ServerFault = 1098;
        public const int NotServed = 1099;
    }
}
