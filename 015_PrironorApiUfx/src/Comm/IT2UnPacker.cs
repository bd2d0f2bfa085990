/*
 * Declares a reader over a packed buffer opened with Open. Datasets are selected by index or by
 * name, and a row cursor is moved with Go and Next, with IsEOF and IsEmpty flags. It exposes
 * column metadata and typed getters by column index or column name, and each getter has an
 * overload that takes a default value.
 */
#region Reference
using System;
#endregion

namespace Prironor.Api.Ufx.Comm
{
    public interface IT2UnPacker : IDisposable
    {
        string DatasetName { get; }

        byte[] PackerBuffer { get; }

        UInt32 PackerLength { get; }

        Int32 PackerVersion { get; }

        Int32 DatasetCount { get; }

        /// <summary>
        /// UInt32, while Go takes Int32, so row positions taken from this count need a conversion.
        /// </summary>
        UInt32 RowCount { get; }

        Int32 ColumnCount { get; }

        void Open(byte[] buffer);

        Boolean WasNull { get; }

        Boolean IsEOF { get; }

        Boolean IsEmpty { get; }

        void Go(Int32 row);

        void Next();

        String GetColName(Int32 columnNo);

        /// <summary>
        /// Returns sbyte, the underlying type of T2PackerFieldType, so it can be cast to that enum
        /// and compared directly.
        /// </summary>
        sbyte GetColType(Int32 columnNo);

        Int32 GetColScale(Int32 columnNo);

        Int32 GetColWidth(Int32 columnNo);

        Int32 FindColIndex(String columnName);

        Int32 GetIntByIndex(Int32 columnNo);

        Int32 GetInt(String columnName);

        Int32 GetIntByIndex(Int32 columnNo, Int32 defaultValue);

        Char GetCharByIndex(Int32 columnNo);

        Char GetChar(String columnName);

        Char GetCharByIndex(Int32 columnNo, Char defaultValue);

        String GetStrByIndex(Int32 columnNo);

        String GetStr(String columnName);

        String GetStrByIndex(Int32 columnNo, String defaultValue);

        Double GetDoubleByIndex(Int32 columnNo);

        Double GetDouble(String columnName);

        Double GetDoubleByIndex(Int32 columnNo, Double defaultValue);

        byte[] GetRawByIndex(Int32 columnNo);

        byte[] GetRaw(String columnName);

        byte[] GetRawByIndex(Int32 columnNo, Byte[] defaultValue);

        void SetCurrentDatasetByIndex(Int32 nIndex);

        String GetStr(String columnName, String defaultValue);

        Int32 GetInt(String columnName, Int32 defaultValue);

        Char GetChar(String columnName, Char defaultValue);

        Double GetDouble(String columnName, Double defaultValue);

        byte[] GetRaw(String columnName, Byte[] defaultValue);

        void SetCurrentDataset(String datasetName);
    }
}
