/*
 * Reads one named column of the current SQLiteDataReader row and converts it to double, int,
 * string, char or byte array. The number and char readers parse the value's string form, so a
 * DBNull or unparsable value gives the type's default rather than an exception.
 */
using System.Data.SQLite;

namespace Prironor.Persistence.Database.SqlLite
{
    class SQLHelper
    {

        public static double GetDouble( SQLiteDataReader record, string name)
        {
            double temp = 0.0;
            object val = record[name];
            if (val != null)
            {
                // TryParse writes 0 when it fails, so text like "abc", or a DBNull whose string is
                // empty, gives 0.0.
                double.TryParse(val.ToString(), out temp);
            }
            return temp;
        }

        public static int GetInt( SQLiteDataReader record, string name)
        {
            int i = 0;
            object val = record[name];
            if (val != null)
            {
                int.TryParse(val.ToString(), out i);
            }
            return i;
        }

        public static string GetString( SQLiteDataReader record, string name)
        {
            object val = record[name];
            if (val != null)
            {
                return val.ToString();
            }
            return string.Empty;
        }

        public static char GetChar(SQLiteDataReader record, string name)
        {
            char temp = '0';
            object val = record[name];
            if (val != null)
            {
                // char.TryParse succeeds only for a one-character string: "A" gives 'A', while
                // "AB" fails.
                char.TryParse(val.ToString(), out temp);
            }
            return temp;
        }

        public static byte[] GetRaw(SQLiteDataReader record, string name)
        {
            // A non-null value must already be a blob, because the cast below throws
            // InvalidCastException for text or numbers.
            if (record[name].GetType() != typeof(System.DBNull))
            {
                return (byte[])record[name];
            }
            return null;
        }

    }
}
