// Stand-in for the H5 quote SDK: native-backed SDK not served here, no quote server reachable.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Hundsun.H5.SDK
{
    /// <summary>
    /// One value of a message field; a field may hold several values, addressed by index.
    /// Getters convert between the number types; a field never set reads as 0 or "".
    /// </summary>
    public interface IItem
    {
        string GetString(int index);
        byte GetInt8(int index);
        uint GetInt32(int index);
        ulong GetInt64(int index);
        double GetDouble(int index);
        void SetString(string value, int index);
        void SetInt8(byte value, int index);
        void SetInt16(ushort value, int index);
        void SetInt32(uint value, int index);
        void SetInt64(ulong value, int index);
        void SetDouble(double value, int index);
    }

    /// <summary>One row of a repeating group: fields and nested groups by tag.</summary>
    public interface IRecord
    {
        IItem GetItem(int tag);
        IGroup GetGroup(int tag);
    }

    /// <summary>A repeating group of records.</summary>
    public interface IGroup
    {
        int RecordCount { get; }
        IRecord GetRecord(int index);
        IRecord AddRecord();
    }

    /// <summary>A request, reply or push: a header record (tag 7 carries the caller's key) and a body.</summary>
    public interface IHsCommMessage : IDisposable
    {
        int ErrorNo { get; }
        int FunctionID { get; }
        IRecord GetHead();
        IItem GetItem(int tag);
        IGroup GetGroup(int tag);
        IGroup SetGroup(int tag);
    }

    internal sealed class Item : IItem
    {
        private readonly List<object> values = new List<object>();

        private object At(int index)
        {
            return index >= 0 && index < values.Count ? values[index] : null;
        }

        private void Put(object value, int index)
        {
            while (values.Count <= index)
                values.Add(null);
            values[index] = value;
        }

        private double Number(int index)
        {
            var v = At(index);
            if (v == null)
                return 0;
            if (v is string s)
            {
                double d;
                return double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : 0;
            }
            return Convert.ToDouble(v, CultureInfo.InvariantCulture);
        }

        public string GetString(int index)
        {
            var v = At(index);
            return v == null ? "" : Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        public byte GetInt8(int index) { return unchecked((byte)(long)Number(index)); }
        public uint GetInt32(int index) { return unchecked((uint)(long)Number(index)); }
        public ulong GetInt64(int index) { return unchecked((ulong)(long)Number(index)); }
        public double GetDouble(int index) { return Number(index); }

        public void SetString(string value, int index) { Put(value ?? "", index); }
        public void SetInt8(byte value, int index) { Put(value, index); }
        public void SetInt16(ushort value, int index) { Put(value, index); }
        public void SetInt32(uint value, int index) { Put(value, index); }
        public void SetInt64(ulong value, int index) { Put(value, index); }
        public void SetDouble(double value, int index) { Put(value, index); }

        internal Item Copy()
        {
            var c = new Item();
            c.values.AddRange(values);
            return c;
        }
    }

    internal sealed class Record : IRecord
    {
        private readonly Dictionary<int, Item> items = new Dictionary<int, Item>();
        private readonly Dictionary<int, Group> groups = new Dictionary<int, Group>();

        public IItem GetItem(int tag)
        {
            Item i;
            if (!items.TryGetValue(tag, out i))
                items[tag] = i = new Item();
            return i;
        }

        public IGroup GetGroup(int tag)
        {
            Group g;
            return groups.TryGetValue(tag, out g) ? g : null;
        }

        internal Group SetGroup(int tag)
        {
            var g = new Group();
            groups[tag] = g;
            return g;
        }

        internal bool Has(int tag)
        {
            return items.ContainsKey(tag);
        }

        /// <summary>Shorthand for the server: sets value 0 of a field and returns the record.</summary>
        internal Record Set(int tag, object value)
        {
            var i = (Item)GetItem(tag);
            switch (value)
            {
                case string s: i.SetString(s, 0); break;
                case double d: i.SetDouble(d, 0); break;
                case long l: i.SetDouble(l, 0); break;
                case int n: i.SetDouble(n, 0); break;
                default: i.SetDouble(Convert.ToDouble(value, CultureInfo.InvariantCulture), 0); break;
            }
            return this;
        }

        internal Record Copy()
        {
            var c = new Record();
            foreach (var kv in items)
                c.items[kv.Key] = kv.Value.Copy();
            foreach (var kv in groups)
                c.groups[kv.Key] = kv.Value.Copy();
            return c;
        }
    }

    internal sealed class Group : IGroup
    {
        private readonly List<Record> records = new List<Record>();

        public int RecordCount { get { return records.Count; } }

        public IRecord GetRecord(int index)
        {
            return records[index];
        }

        public IRecord AddRecord()
        {
            return Add();
        }

        internal Record Add()
        {
            var r = new Record();
            records.Add(r);
            return r;
        }

        internal Group Copy()
        {
            var c = new Group();
            foreach (var r in records)
                c.records.Add(r.Copy());
            return c;
        }
    }

    internal sealed class HsCommMessage : IHsCommMessage
    {
        internal Record Head = new Record();
        internal Record Body = new Record();

        internal HsCommMessage(int packetType, int functionId)
        {
            PacketType = packetType;
            FunctionID = functionId;
        }

        internal int PacketType { get; private set; }

        public int ErrorNo { get; internal set; }

        public int FunctionID { get; private set; }

        public IRecord GetHead() { return Head; }

        public IItem GetItem(int tag) { return Body.GetItem(tag); }

        public IGroup GetGroup(int tag) { return Body.GetGroup(tag); }

        public IGroup SetGroup(int tag) { return Body.SetGroup(tag); }

        /// <summary>The SDK sends a copy, so a message may be disposed as soon as it is sent.</summary>
        internal HsCommMessage Copy()
        {
            return new HsCommMessage(PacketType, FunctionID) { ErrorNo = ErrorNo, Head = Head.Copy(), Body = Body.Copy() };
        }

        public void Dispose()
        {
        }
    }
}
