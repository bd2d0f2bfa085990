// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System;
using System.Runtime.InteropServices;
using T2SDKStandard;

namespace hundsun.t2sdk
{
    public enum T2LangType
    {
        T2LangType_CHN = 2052,
    }

    /// <summary>
    /// Builds a packet: BeginPack (or BeginPackEx with a dataset name), AddField per column, then
    /// the values row by row in column order; NewDataset starts another dataset. Values are stored
    /// as the column's declared type. Every call returns 0 on success, a negative code on misuse.
    /// </summary>
    public class CT2Packer : IDisposable
    {
        private readonly int version;
        private PackData data;
        private PackDataset current;
        private object[] row;
        private int col;
        private byte[] packed;

        public CT2Packer(int version)
        {
            this.version = version;
        }

        public int BeginPack()
        {
            return BeginPackEx("");
        }

        public int BeginPackEx(string datasetName)
        {
            data = new PackData { Version = version };
            packed = null;
            StartDataset(datasetName, 0);
            return 0;
        }

        public int NewDataset(string datasetName, int returnCode)
        {
            if (data == null)
                return -1;
            FlushRow();
            StartDataset(datasetName, returnCode);
            return 0;
        }

        private void StartDataset(string name, int returnCode)
        {
            current = new PackDataset { Name = name ?? "", ReturnCode = returnCode };
            data.Datasets.Add(current);
            row = null;
            col = 0;
        }

        public int EndPack()
        {
            if (data == null)
                return -1;
            FlushRow();
            packed = data.ToBytes();
            return 0;
        }

        /// <summary>
        /// The packer writes into its own memory here; the caller's buffer is accepted and not used.
        /// </summary>
        public unsafe int SetBuffer(byte* buffer, int length, int totalLength)
        {
            return 0;
        }

        public int AddField(string name, sbyte type, int width, int scale)
        {
            if (current == null || current.Rows.Count > 0 || row != null)
                return -2;
            current.Columns.Add(new PackColumn { Name = name, Type = type, Width = width, Scale = scale });
            return 0;
        }

        private int AddValue(object value)
        {
            if (current == null || current.Columns.Count == 0)
                return -3;
            if (row == null)
            {
                row = new object[current.Columns.Count];
                col = 0;
            }
            row[col] = PackData.Coerce(value, current.Columns[col].Type);
            col++;
            if (col == row.Length)
            {
                current.Rows.Add(row);
                row = null;
                col = 0;
            }
            return 0;
        }

        private void FlushRow()
        {
            if (row != null)
            {
                current.Rows.Add(row);
                row = null;
                col = 0;
            }
        }

        public int AddStr(string value) { return AddValue(value); }

        public int AddInt(int value) { return AddValue(value); }

        public int AddDouble(double value) { return AddValue(value); }

        public int AddChar(sbyte value) { return AddValue(value); }

        public int AddRawEx(byte[] value) { return AddValue(value); }

        public byte[] GetPackBufEx()
        {
            return packed;
        }

        public int GetPackLen()
        {
            return packed == null ? 0 : packed.Length;
        }

        public int GetPackBufSize()
        {
            return packed == null ? 0 : packed.Length;
        }

        public int GetVersion()
        {
            return version;
        }

        public void Dispose()
        {
            data = null;
            current = null;
            packed = null;
        }
    }

    /// <summary>
    /// Reads a packet: datasets, then rows with a cursor (First/Next/Go/Last, IsEOF), values by
    /// column index with conversion to the type asked for. A buffer that is not a packet opens as
    /// an empty one.
    /// </summary>
    public unsafe class CT2UnPacker : IDisposable
    {
        private PackData data;
        private PackDataset current;
        private int cursor;
        private bool lastNull;
        private byte[] buffer;
        private IntPtr nativeBuf;

        public CT2UnPacker(byte[] buffer)
        {
            if (Open(buffer) != 0)
                throw new ArgumentException("not a T2 packet");
        }

        public CT2UnPacker(void* buffer, uint length)
        {
            var bytes = new byte[length];
            if (buffer != null && length > 0)
                Marshal.Copy((IntPtr)buffer, bytes, 0, (int)length);
            if (Open(bytes) != 0)
                throw new ArgumentException("not a T2 packet");
        }

        ~CT2UnPacker()
        {
            FreeNative();
        }

        public int Open(byte[] buffer)
        {
            FreeNative();
            PackData pd;
            if (buffer == null || buffer.Length == 0)
            {
                pd = new PackData();
                buffer = pd.ToBytes();
            }
            else
            {
                pd = PackData.FromBytes(buffer, buffer.Length);
                if (pd == null)
                    return -1;
            }
            this.buffer = buffer;
            data = pd;
            current = pd.Datasets.Count > 0 ? pd.Datasets[0] : null;
            cursor = 0;
            return 0;
        }

        private int Rows { get { return current == null ? 0 : current.Rows.Count; } }

        public void First() { cursor = 0; }

        public void Last() { cursor = Rows == 0 ? 0 : Rows - 1; }

        public void Go(int row) { cursor = row; }

        public void Next() { cursor++; }

        public int IsEOF() { return cursor >= Rows ? 1 : 0; }

        public int IsEmpty() { return Rows == 0 ? 1 : 0; }

        /// <summary>
        /// 0 when the last value read had no value, 1 otherwise.
        /// </summary>
        public int WasNull() { return lastNull ? 0 : 1; }

        public int GetColCount() { return current == null ? 0 : current.Columns.Count; }

        public uint GetRowCount() { return (uint)Rows; }

        public int GetDatasetCount() { return data == null ? 0 : data.Datasets.Count; }

        public string GetDatasetName() { return current == null ? "" : current.Name; }

        /// <summary>
        /// Nonzero when the dataset exists and is now current, 0 when not found.
        /// </summary>
        public int SetCurrentDataset(string name)
        {
            if (data == null)
                return 0;
            foreach (var ds in data.Datasets)
            {
                if (string.Equals(ds.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    current = ds;
                    cursor = 0;
                    return 1;
                }
            }
            return 0;
        }

        public int SetCurrentDatasetByIndex(int index)
        {
            if (data == null || index < 0 || index >= data.Datasets.Count)
                return 0;
            current = data.Datasets[index];
            cursor = 0;
            return 1;
        }

        public int FindColIndex(string name)
        {
            return current == null ? -1 : current.IndexOf(name);
        }

        public string GetColName(int col) { return ValidCol(col) ? current.Columns[col].Name : null; }

        public sbyte GetColType(int col) { return ValidCol(col) ? current.Columns[col].Type : (sbyte)0; }

        public int GetColScale(int col) { return ValidCol(col) ? current.Columns[col].Scale : 0; }

        public int GetColWidth(int col) { return ValidCol(col) ? current.Columns[col].Width : 0; }

        private bool ValidCol(int col)
        {
            return current != null && col >= 0 && col < current.Columns.Count;
        }

        private object Value(int col)
        {
            object v = null;
            if (ValidCol(col) && cursor >= 0 && cursor < Rows)
                v = current.Rows[cursor][col];
            lastNull = v == null;
            return v;
        }

        public int GetIntByIndex(int col) { return (int)PackData.ToLong(Value(col)); }

        public sbyte GetCharByIndex(int col) { return PackData.ToChar(Value(col)); }

        public string GetStrByIndex(int col) { return PackData.ToText(Value(col)) ?? ""; }

        public double GetDoubleByIndex(int col) { return PackData.ToDouble(Value(col)); }

        public byte[] GetRawByIndexEx(int col)
        {
            var v = Value(col);
            return v == null ? null : (byte[])PackData.Coerce(v, (sbyte)'R');
        }

        /// <summary>
        /// The whole packet in unmanaged memory that lives as long as this unpacker.
        /// </summary>
        public void* GetPackBuf()
        {
            if (buffer == null)
                return null;
            if (nativeBuf == IntPtr.Zero)
            {
                nativeBuf = Marshal.AllocHGlobal(Math.Max(buffer.Length, 1));
                Marshal.Copy(buffer, 0, nativeBuf, buffer.Length);
            }
            return (void*)nativeBuf;
        }

        public uint GetPackLen() { return buffer == null ? 0u : (uint)buffer.Length; }

        public int GetVersion() { return data == null ? 0 : data.Version; }

        private void FreeNative()
        {
            if (nativeBuf != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(nativeBuf);
                nativeBuf = IntPtr.Zero;
            }
        }

        public void Dispose()
        {
            FreeNative();
            data = null;
            current = null;
            buffer = null;
            GC.SuppressFinalize(this);
        }
    }
}
