/*
 * Wraps the native T2 packer so callers can build a packed message. A pack is opened with
 * BeginPack, field columns are declared with AddField or its typed helpers, and row values are
 * added with the AddValue overloads. EndPack closes the pack, after which PackerBuffer,
 * PackerLength and PackerSize read back the result. Every member delegates to the one native
 * CT2Packer held in mgrPacker. Native add calls that return a negative code become a T2Exception
 * carrying that code.
 */
using hundsun.t2sdk;

namespace Prironor.Api.Ufx.Comm
{
    public class T2Packer : IT2Packer
    {
        /// <summary>
        /// Created in the constructor and released by Dispose. Members other than Dispose need it
        /// to be non-null, so they cannot be used after disposal.
        /// </summary>
        internal hundsun.t2sdk.CT2Packer mgrPacker;

        public byte[] PackerBuffer
        {
            get
            {
                return mgrPacker.GetPackBufEx();
            }
            internal set { }
        }

        public int PackerLength
        {
            get { return mgrPacker.GetPackLen(); }
        }

        public int PackerSize
        {
            get { return mgrPacker.GetPackBufSize(); }
        }

        public int PackerVersion
        {
            get { return mgrPacker.GetVersion(); }
        }

        /// <summary>
        /// packerVersion is passed straight to the native packer; the parameterless constructor
        /// chooses 2.
        /// </summary>
        public T2Packer(int packerVersion)
        {
            if (mgrPacker == null)
            {
                mgrPacker = new hundsun.t2sdk.CT2Packer(packerVersion);
            }
        }

        public T2Packer()
            : this(2)
        {
        }

        public void Dispose()
        {
            if (mgrPacker != null)
            {
                mgrPacker.Dispose();
                // Setting the field to null makes a second Dispose call do nothing.
                mgrPacker = null;
            }
        }

        public void BeginPack()
        {
            mgrPacker.BeginPack();
        }

        public void BeginPack(string datasetName)
        {
            mgrPacker.BeginPackEx(datasetName);
        }

        public void EndPack()
        {
            mgrPacker.EndPack();
        }

        public int NewDataset(string datasetName, int returnCode)
        {
            return mgrPacker.NewDataset(datasetName, returnCode);
        }

        public unsafe void SetBuffer(byte[] buffer, int totalLen)
        {
            if (buffer == null)
                return;
            // Pinning keeps the array from moving while the native side reads the pointer. The
            // array needs at least one element, because buffer[0] is addressed to pin it. A null
            // buffer returns earlier and leaves the packer unchanged.
            fixed (byte* bufPtr = &buffer[0])
            {
                mgrPacker.SetBuffer(bufPtr, buffer.Length, totalLen);
            }
        }

        /// <summary>
        /// The typed helpers fix width and scale. Int uses width 10, double uses width 16 with
        /// scale 4 by default, and char uses width 1. String and raw default to width 16000000.
        /// </summary>
        public void AddFieldInt(string fieldName)
        {
            AddField(fieldName, T2PackerFieldType.TYPE_INT, 10, 0);
        }

        public void AddFieldStr(string fieldName, int fieldWidth = 16000000)
        {
            AddField(fieldName, T2PackerFieldType.TYPE_STRING, fieldWidth, 0);
        }

        public void AddFieldDouble(string fieldName, int fieldScale = 4)
        {
            AddField(fieldName, T2PackerFieldType.TYPE_DOUBLE, 16, fieldScale);
        }

        public void AddFieldChar(string fieldName)
        {
            AddField(fieldName, T2PackerFieldType.TYPE_CHAR, 1, 0);
        }

        public void AddFieldRaw(string fieldName, int fieldWidth = 16000000)
        {
            AddField(fieldName, T2PackerFieldType.TYPE_RAW, fieldWidth, 0);
        }

        public void AddField(string fieldName, T2PackerFieldType fieldType = T2PackerFieldType.TYPE_STRING, int fieldWidth = 16000000, int fieldScale = 4)
        {
            // fieldType is narrowed to sbyte for the native call; a negative result becomes a
            // T2Exception with that code.
            int nRet = mgrPacker.AddField(fieldName, (sbyte)fieldType, fieldWidth, fieldScale);
            if (nRet < 0)
            {
                throw new T2Exception(nRet);
            }
        }

        public void AddValue(string value)
        {
            int nRet = mgrPacker.AddStr(value);
            if (nRet < 0)
            {
                throw new T2Exception(nRet);
            }
        }

        public void AddValue(int value)
        {
            int nRet = mgrPacker.AddInt(value);
            if (nRet < 0)
            {
                throw new T2Exception(nRet);
            }
        }

        public void AddValue(double value)
        {
            int nRet = mgrPacker.AddDouble(value);
            if (nRet < 0)
            {
                throw new T2Exception(nRet);
            }
        }

        public void AddValue(sbyte value)
        {
            int nRet = mgrPacker.AddChar(value);
            if (nRet < 0)
            {
                throw new T2Exception(nRet);
            }
        }

        public void AddValue(char value)
        {
            // Only the low eight bits of the char survive the sbyte cast. For example, 'A' (65)
            // stays 65, while U+00E9 (233) becomes -23.
            int nRet = mgrPacker.AddChar((sbyte)value);
            if (nRet < 0)
            {
                throw new T2Exception(nRet);
            }
        }

        public void AddValue(byte[] value)
        {
            int nRet = mgrPacker.AddRawEx(value);
            if (nRet < 0)
            {
                throw new T2Exception(nRet);
            }
        }

        public void ClearDataSet()
        {

        }
    }
}
