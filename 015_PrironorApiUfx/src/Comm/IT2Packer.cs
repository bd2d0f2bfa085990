/*
 * Declares a builder for packed datasets with typed columns and values, and the column-type codes
 * it uses. Each type code is the character code of a letter stored as sbyte, e.g. TYPE_INT is 'I',
 * which is 73. AddField defaults to a string column with width 16000000 and scale 4. The typed
 * AddField methods share those width and scale defaults.
 */
using System;

namespace Prironor.Api.Ufx.Comm
{
    public enum T2PackerFieldType : sbyte
    {
        TYPE_STRING = (sbyte)'S',
        TYPE_INT = (sbyte)'I',
        TYPE_LONG = (sbyte)'L',
        TYPE_DOUBLE = (sbyte)'D',
        TYPE_CHAR = (sbyte)'C',
        TYPE_RAW = (sbyte)'R',
        TYPE_FLOAT = (sbyte)'F',
        TYPE_PACKER = (sbyte)'P'
    }

    public interface IT2Packer : IDisposable
    {
        byte[] PackerBuffer { get; }

        /// <summary>
        /// Int32 here, while IT2UnPacker's PackerLength is UInt32, so passing lengths between the
        /// two needs a cast.
        /// </summary>
        Int32 PackerLength { get; }

        Int32 PackerSize { get; }

        Int32 PackerVersion { get; }

        void BeginPack();

        void BeginPack(String datasetName);

        void EndPack();

        Int32 NewDataset(String datasetName, Int32 returnCode = 0);

        void SetBuffer(Byte[] buffer, Int32 totalLen);

        void AddFieldInt(String fieldName);

        void AddFieldStr(String fieldName, Int32 fieldWidth = 16000000);

        void AddFieldDouble(String fieldName, Int32 fieldScale = 4);

        void AddFieldChar(String fieldName);

        void AddFieldRaw(String fieldName, Int32 fieldWidth = 16000000);

        void AddField(String fieldName, T2PackerFieldType fieldType = T2PackerFieldType.TYPE_STRING, Int32 fieldWidth = 16000000,
                Int32 fieldScale = 4);

        void AddValue(String value);

        void AddValue(Int32 value);

        void AddValue(Double value);

        void AddValue(sbyte value);

        void AddValue(char value);

        void AddValue(byte[] value);

        void ClearDataSet();
    }
}
