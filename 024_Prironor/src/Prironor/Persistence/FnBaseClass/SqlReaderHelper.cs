/*
 * These static helpers read one named column of the reader's current row and convert it to double,
 * int, string, char or byte array. The numeric and char readers parse the value's text form and
 * fall back to a default instead of throwing. The byte reader returns null for a database NULL.
 * Column lookup goes through the reader's name indexer, so an unknown column name still throws.
 */
using System;
using System.Data.SQLite;


namespace Prironor.Persistence.FnBaseClass
{
    class SqlReaderHelper
    {
        /// <summary>
        /// Double型
        /// </summary>
        /// <param name="dataReader"></param>
        /// <param name="filedName"></param>
        /// <returns></returns>
        public static double ReadDouble(SQLiteDataReader dataReader, string filedName)
        {
            double value = 0;
            var obj = dataReader[filedName];
            if (obj != null)
            {
                // Parsing uses the text form under current culture rules. A NULL column gives
                // empty text, so it reads as 0, as unparsable text like "abc" does, while "12.5"
                // gives 12.5.
                double.TryParse(obj.ToString(), out value);
            }

            return value;
        }

        /// <summary>
        /// Int型
        /// </summary>
        /// <param name="dataReader"></param>
        /// <param name="filedName"></param>
        /// <returns></returns>
        public static int ReadInt(SQLiteDataReader dataReader, string filedName)
        {
            int value = 0;
            var obj = dataReader[filedName];
            if (obj != null)
            {
                // int.TryParse rejects decimals and out-of-range text, so "3.7" or "99999999999"
                // both come back as 0.
                int.TryParse(obj.ToString(), out value);
            }

            return value;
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
                // A NULL column returns an empty string, because DBNull's text form is empty.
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
        public static char ReadChar(SQLiteDataReader dataReader, string filedName)
        {
            char value = '0';
            var obj = dataReader[filedName];
            if (obj != null)
            {
                // TryParse overwrites value even when it fails. Text that is not exactly one
                // character, such as empty, NULL or "AB", therefore yields the null character
                // rather than '0'.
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
        public static byte[] ReadBytes(SQLiteDataReader dataReader, string filedName)
        {
            // A NULL column gives null. Any other value is cast to byte[], so a column holding
            // text or a number throws InvalidCastException.
            if (dataReader[filedName].GetType() != typeof(DBNull))
            {
                return (byte[])dataReader[filedName];

            }
            return null;
        }
    }
}
