/*
 * Reads a packed T2 message through the one native CT2UnPacker held in mgrUnpacker. A constructor
 * or Open loads the bytes, and SetCurrentDataset or SetCurrentDatasetByIndex picks a dataset.
 * First, Next, Go and Last move the row cursor, and the Get accessors read a column of the current
 * row. Accessors select a column by name or by index, and each either throws a T2Exception with
 * code 10200 when the column is missing or returns a caller-supplied default instead. Several
 * properties report 0 or true when mgrUnpacker is null, which is the state a failed constructor
 * leaves.
 */
using System;
using System.Runtime.InteropServices;
using hundsun.t2sdk;
using Prironor.Api.Ufx;

namespace Prironor.Api.Ufx.Comm
{
    public class T2UnPacker : IT2UnPacker
    {
        internal hundsun.t2sdk.CT2UnPacker mgrUnpacker;

        /// <summary>
        /// Built once, on first need, from a default packer that is opened and closed with nothing
        /// added. It is then shared by every instance that receives a null buffer or one shorter
        /// than 20 bytes.
        /// </summary>
        private static byte[] emptyV2Packer;

        public int ColumnCount
        {
            get { return mgrUnpacker == null ? 0 : mgrUnpacker.GetColCount(); }
        }

        public bool WasNull
        {
            get
            {
                if (mgrUnpacker == null)
                    return true;
                return mgrUnpacker.WasNull() == 0;
            }
        }

        public bool IsEOF
        {
            get
            {
                if (mgrUnpacker == null)
                    return true;
                // The native flags are compared with 1, so any other return value reads as false.
                return mgrUnpacker.IsEOF() == 1;
            }
        }

        public bool IsEmpty
        {
            get
            {
                if (mgrUnpacker == null)
                    return true;
                return mgrUnpacker.IsEmpty() == 1;
            }
        }

        public string DatasetName
        {
            get { return mgrUnpacker.GetDatasetName(); }
        }

        public byte[] PackerBuffer
        {
            get
            {
                return GetPackBuf();
            }
            internal set { }
        }

        public uint PackerLength
        {
            get { return mgrUnpacker == null ? 0 : mgrUnpacker.GetPackLen(); }
        }

        public int PackerVersion
        {
            get { return mgrUnpacker == null ? 0 : mgrUnpacker.GetVersion(); }
        }

        /// <summary>
        /// DatasetName, DatasetCount, RowCount and ColCount have no null guard, so they need a
        /// successfully constructed unpacker.
        /// </summary>
        public int DatasetCount
        {
            get { return mgrUnpacker.GetDatasetCount(); }
        }

        public uint RowCount
        {
            get { return mgrUnpacker.GetRowCount(); }
        }

        public int ColCount
        {
            get { return mgrUnpacker.GetColCount(); }
        }

        public T2UnPacker(byte[] buffer)
        {
            // A null or short buffer is replaced with the cached empty pack before parsing. For
            // example, a 12-byte buffer is swapped for emptyV2Packer, while a 20-byte buffer is
            // parsed as given.
            if (buffer==null||buffer.Length<20)
            {
                if (emptyV2Packer == null) {
                    var _empty = new T2Packer();
                    _empty.BeginPack();
                    _empty.EndPack();
                    emptyV2Packer = _empty.PackerBuffer;
                    _empty.Dispose();
                }
                buffer = emptyV2Packer;
            }
            // If parsing throws, the error is logged and mgrUnpacker stays null; the exception
            // does not reach the caller. The buffer is then logged byte by byte as decimal
            // numbers, each followed by three spaces, so bytes 1 and 255 give "1   255   ".
            try
            {
                mgrUnpacker = new hundsun.t2sdk.CT2UnPacker(buffer);
            }
            catch (Exception ex)
            {
                Prironor.Log.NLogger.LogSysError(ex.ToString());
                if (buffer == null)
                {
                    Prironor.Log.NLogger.LogSysError("收到空数据包");
                    return;
                }
                string data = string.Empty;
                for (int i = 0; i < buffer.Length; i++)
                {
                    data += buffer[i] + "   ";
                }
                Prironor.Log.NLogger.LogSysError("收到错误数据包： " + data);
                return;
            }           
        }

        /// <summary>
        /// A null pointer or zero length leaves mgrUnpacker null, so the null-checking properties
        /// report an empty result.
        /// </summary>
        internal unsafe T2UnPacker(void* buffer, uint length)
        {
            if (buffer != (void*)0 && length != 0)
            {
                mgrUnpacker = new hundsun.t2sdk.CT2UnPacker(buffer, length);
            }
        }

        public void Dispose()
        {
            if (mgrUnpacker != null)
            {
                mgrUnpacker.Dispose();
                mgrUnpacker = null;
            }
        }

        public void Open(byte[] buffer)
        {
            if (mgrUnpacker != null)
            {
                // Only a zero result counts as success, and the cursor then moves to the first
                // row. Any other result throws T2Exception 10202. When mgrUnpacker is null, the
                // call does nothing.
                if (mgrUnpacker.Open(buffer) == 0)
                {
                    mgrUnpacker.First();
                    return;
                }

                string message = "T2UnPacker.Open(byte[] ) failed.";
                throw new T2Exception(10202, message);
            }
        }

        public void PrintUnPacker()
        {
            int count = this.ColCount;
            Console.WriteLine("-------------------------------UnpackerDataStart---------------------------------");
            Console.WriteLine(string.Format("DataSetName: {0}, 列数量:{1}", this.DatasetName == null ? "" : this.DatasetName, count));
            for (int i = 0; i < count; i++)
            {
                string name = this.GetColName(i);

                sbyte type = this.GetColType(i);

                if (type == 'I')
                {
                    Console.WriteLine(string.Format("Name:{0}\t value:{1}", name, this.GetIntByIndex(i)));
                }
                if (type == 'C')
                {
                    Console.WriteLine(string.Format("Name:{0}\t value:{1}", name, this.GetCharByIndex(i) == 0 ? ' ' : this.GetCharByIndex(i)));
                }
                if (type == 'D')
                {
                    Console.WriteLine(string.Format("Name:{0}\t value:{1}", name, this.GetDoubleByIndex(i)));
                }
                if (type == 'F')
                {
                    Console.WriteLine(string.Format("Name:{0}\t value:{1}", name, this.GetDoubleByIndex(i)));
                }
                if (type == 'L')
                {
                    Console.WriteLine(string.Format("Name:{0}\t value:{1}", name, this.GetIntByIndex(i)));
                }
                if (type == 'S')
                {
                    Console.WriteLine(string.Format("Name:{0}\t value:{1}", name, (this.GetStrByIndex(i) ?? null)));
                }

                if (type == 'P')
                {
                    Console.WriteLine(string.Format("Name:{0}\t value:{1}", name, "PackerData"));
                }
                if (type == 'R')
                {
                    Console.WriteLine(string.Format("Name:{0}\t value:{1}", name, "Raw Data"));
                }
            }
            Console.WriteLine("-------------------------------UnpackerDataEnd-----------------------------------");
        }

        /// <summary>
        /// Copies GetPackLen bytes from the native buffer into a new managed array, so the result
        /// does not depend on the native memory afterwards. Null is returned when there is no
        /// unpacker or the native pointer is null.
        /// </summary>
        private byte[] GetPackBuf()
        {
            if (this.mgrUnpacker == null)
                return null;

            unsafe
            {
                void* buf = this.mgrUnpacker.GetPackBuf();
                if (buf == (void*)0)
                    return null;

                int packLen = (int)this.mgrUnpacker.GetPackLen();
                byte[] data = new byte[packLen];

                Marshal.Copy(new IntPtr(buf), data, 0, packLen);
                return data;
            }
        }

        public void First()
        {
            mgrUnpacker.First();
        }

        public void Last()
        {
            mgrUnpacker.Last();
        }

        public void Go(int row)
        {
            mgrUnpacker.Go(row);
        }

        public void Next()
        {
            mgrUnpacker.Next();
        }

        public int FindColIndex(string columnName)
        {
            int n = mgrUnpacker.FindColIndex(columnName);
            if (n >= 0)
            {
                return n;
            }
            else
            {
                string message = string.Format("{0}({1})", "Can not find column", columnName);
                throw new T2Exception(10200, message);
            }
        }

        /// <summary>
        /// Valid indexes run from 0 to ColumnCount - 1. With 3 columns, index 3 or -1 throws
        /// T2Exception 10200 naming both numbers. A null mgrUnpacker gives ColumnCount 0, so every
        /// index fails.
        /// </summary>
        private void CheckColumnNo(int columnNo)
        {
            if (columnNo < 0 || columnNo >= ColumnCount)
            {
                string method = "T2UnPacker.CheckColumnNo(int)";
                string message = string.Format("{0}(ColumnCount: {1}, ColumnNo: {2})", method, ColumnCount, columnNo);
                throw new T2Exception(10200, message);
            }
        }

        /// <summary>
        /// Uses the native lookup directly, so a missing column returns defaultValue, unlike
        /// GetInt(string), which goes through FindColIndex and throws. The GetChar, GetStr,
        /// GetDouble and GetRaw overloads that take a default follow the same pattern.
        /// </summary>
        public int GetInt(string columnName, int defaultValue)
        {
            int n = mgrUnpacker.FindColIndex(columnName);
            if (n >= 0)
            {
                return mgrUnpacker.GetIntByIndex(n);
            }
            else
            {
                return defaultValue;
            }
        }

        public char GetChar(string columnName, char defaultValue)
        {
            int n = mgrUnpacker.FindColIndex(columnName);
            if (n >= 0)
            {
                // The native char is an sbyte, so negative values become chars from U+FF80 to
                // U+FFFF when cast; for example, -1 becomes U+FFFF.
                return (char)mgrUnpacker.GetCharByIndex(n);
            }
            else
            {
                return defaultValue;
            }
        }

        public string GetStr(string columnName, string defaultValue)
        {
            int n = mgrUnpacker.FindColIndex(columnName);
            if (n >= 0)
            {
                return mgrUnpacker.GetStrByIndex(n);
            }
            else
            {
                return defaultValue;
            }
        }

        public double GetDouble(string columnName, double defaultValue)
        {
            int n = mgrUnpacker.FindColIndex(columnName);
            if (n >= 0)
            {
                return mgrUnpacker.GetDoubleByIndex(n);
            }
            else
            {
                return defaultValue;
            }
        }

        public byte[] GetRaw(string columnName, byte[] defaultValue)
        {
            int n = mgrUnpacker.FindColIndex(columnName);
            if (n >= 0)
            {
                return mgrUnpacker.GetRawByIndexEx(n);
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// A native result of 0 is treated as failure and thrown, with the dataset name in the
        /// message.
        /// </summary>
        public void SetCurrentDataset(string datasetName)
        {
            int n = mgrUnpacker.SetCurrentDataset(datasetName);
            if (n == 0)
            {
                string method = "T2UnPacker.SetCurrentDataset(string) failed.";
                string message = string.Format("{0}(DatasetName: {1})", method, datasetName);
                throw new T2Exception(n, message);
            }
        }

        /// <summary>
        /// Column metadata getters pass columnNo to the native side without a range check.
        /// </summary>
        public string GetColName(int columnNo)
        {
            return mgrUnpacker.GetColName(columnNo);
        }

        public sbyte GetColType(int columnNo)
        {
            return mgrUnpacker.GetColType(columnNo);
        }

        public int GetColScale(int columnNo)
        {
            return mgrUnpacker.GetColScale(columnNo);
        }

        public int GetColWidth(int columnNo)
        {
            return mgrUnpacker.GetColWidth(columnNo);
        }

        /// <summary>
        /// Index getters without a default validate through CheckColumnNo first and throw on a bad
        /// index.
        /// </summary>
        public int GetIntByIndex(int columnNo)
        {
            CheckColumnNo(columnNo);
            return mgrUnpacker.GetIntByIndex(columnNo);
        }

        public int GetInt(string columnName)
        {
            int n = FindColIndex(columnName);
            return mgrUnpacker.GetIntByIndex(n);
        }

        /// <summary>
        /// Versions with a default test the same 0 to ColumnCount - 1 range but return defaultValue
        /// instead; with 3 columns, GetIntByIndex(5, -1) returns -1.
        /// </summary>
        public int GetIntByIndex(int columnNo, int defaultValue)
        {
            if (columnNo >= 0 && columnNo < this.ColumnCount)
            {
                return mgrUnpacker.GetIntByIndex(columnNo);
            }
            else
            {
                return defaultValue;
            }
        }

        public char GetCharByIndex(int columnNo)
        {
            CheckColumnNo(columnNo);
            return (char)mgrUnpacker.GetCharByIndex(columnNo);
        }

        public char GetChar(string columnName)
        {
            int n = FindColIndex(columnName);
            return (char)mgrUnpacker.GetCharByIndex(n);
        }

        public char GetCharByIndex(int columnNo, char defaultValue)
        {
            if (columnNo >= 0 && columnNo < this.ColumnCount)
            {
                return (char)mgrUnpacker.GetCharByIndex(columnNo);
            }
            else
            {
                return defaultValue;
            }
        }

        public string GetStrByIndex(int columnNo)
        {
            CheckColumnNo(columnNo);
            return mgrUnpacker.GetStrByIndex(columnNo);
        }

        public string GetStr(string columnName)
        {
            int n = FindColIndex(columnName);
            return mgrUnpacker.GetStrByIndex(n);
        }

        public string GetStrByIndex(int columnNo, string defaultValue)
        {
            if (columnNo >= 0 && columnNo < this.ColumnCount)
            {
                return mgrUnpacker.GetStrByIndex(columnNo);
            }
            else
            {
                return defaultValue;
            }
        }

        public double GetDoubleByIndex(int columnNo)
        {
            CheckColumnNo(columnNo);
            return mgrUnpacker.GetDoubleByIndex(columnNo);
        }

        public double GetDouble(string columnName)
        {
            int n = FindColIndex(columnName);
            return mgrUnpacker.GetDoubleByIndex(n);
        }

        public double GetDoubleByIndex(int columnNo, double defaultValue)
        {
            if (columnNo >= 0 && columnNo < this.ColumnCount)
            {
                return mgrUnpacker.GetDoubleByIndex(columnNo);
            }
            else
            {
                return defaultValue;
            }
        }

        public byte[] GetRawByIndex(int columnNo)
        {
            CheckColumnNo(columnNo);
            return mgrUnpacker.GetRawByIndexEx(columnNo);
        }

        public byte[] GetRaw(string columnName)
        {
            int n = FindColIndex(columnName);
            return mgrUnpacker.GetRawByIndexEx(n);
        }
        
        public byte[] GetRawByIndex(int columnNo, byte[] defaultValue)
        {
            if (columnNo >= 0 && columnNo < this.ColumnCount)
            {
                return mgrUnpacker.GetRawByIndexEx(columnNo);
            }
            else
            {
                return defaultValue;
            }
        }

        public void SetCurrentDatasetByIndex(int index)
        {
            // A null mgrUnpacker gets result 0, so it throws the same T2Exception as a native
            // failure.
            int result = mgrUnpacker == null ? 0 : mgrUnpacker.SetCurrentDatasetByIndex(index);

            if (result == 0)
            {
                string method = "T2UnPacker.SetCurrentDatasetByIndex(int) failed.";
                string message = string.Format("{0}(index: {1})", method, index);
                throw new T2Exception(result, message);
            }
        }
    }
}
