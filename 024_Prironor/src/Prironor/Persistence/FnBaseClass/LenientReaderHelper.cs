using System;
using System.Data.SQLite;

namespace Prironor.Persistence.FnBaseClass
{
    /// <summary>
    /// Has the same parsing rules as SqlReaderHelper, plus a bool reader.
    /// </summary>
    class LenientReaderHelper
    {
        /// <summary>
        /// Double型
        /// </summary>
        /// <param name="dataReader"></param>
        /// <param name="filedName"></param>
        /// <returns></returns>
        public static double ReadDoubleLenient(SQLiteDataReader dataReader, string filedName)
        {
            double value = 0;
            var obj = dataReader[filedName];
            if (obj != null)
            {
                double.TryParse(obj.ToString(), out value);
            }

            return value;
        }

        /// <summary>
        /// bool类型
        /// </summary>
        /// <param name="dataReader"></param>
        /// <param name="filedName"></param>
        /// <returns></returns>
        public static bool ReadBool(SQLiteDataReader dataReader, string filedName)
        {
            // Only the text "True" or "False" is accepted, in any letter case. An empty or
            // whitespace value is replaced with "False"; bool.Parse rejects with a
            // FormatException stored values like 0 or 1.
            return bool.Parse(string.IsNullOrWhiteSpace(dataReader[filedName].ToString()) ? "False" : dataReader[filedName].ToString());
        }

        /// <summary>
        /// 普通string类型
        /// </summary>
        /// <param name="dataReader"></param>
        /// <param name="filedName"></param>
        /// <returns></returns>
        public static string ReadString(SQLiteDataReader dataReader, string filedName)
        {
            var obj = dataReader[filedName];
            if (obj != null)
            {
                return obj.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// char型
        /// </summary>
        /// <param name="dataReader"></param>
        /// <param name="filedName"></param>
        /// <returns></returns>
        public static char ReadCharLenient(SQLiteDataReader dataReader, string filedName)
        {
            // A failed parse leaves '\0' and not this '0'.
            char value = '0';
            var obj = dataReader[filedName];
            if (obj != null)
            {
                char.TryParse(obj.ToString(), out value);
            }

            return value;
        }

        /// <summary>
        /// byte[]类型
        /// </summary>
        /// <param name="dataReader"></param>
        /// <param name="filedName"></param>
        /// <returns></returns>
        public static byte[] ReadBlob(SQLiteDataReader dataReader, string filedName)
        {
            // A DBNull value gives null. A non-byte value throws on the cast.
            if (dataReader[filedName].GetType() != typeof(DBNull))
            {
                return (byte[])dataReader[filedName];

            }
            return null;
        }
    }
}
