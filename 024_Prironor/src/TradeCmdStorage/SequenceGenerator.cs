/*
 * Hands out per-key integer counters kept in an SQLite table. NextValue reads the stored number
 * for key i, writes the next number back and returns it. One static lock serializes every call.
 * Each call uses the connection that SqlService keeps for the calling thread.
 */
using System;
using System.Data.SQLite;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;
using System.Threading;

namespace TradeCmdStorage
{
    class SequenceGenerator
    {
        public static int DefaultCount;

        public static string TableName;

        private static object SyncRoot;

        static SequenceGenerator()
        {
            DefaultCount = 100;
            TableName = SqlTextTable.StringTable.xy9TRTZTjZ(2048);
            SyncRoot = new object();
        }

        public static int NextValue(int i)
        {
            // Holding the lock across both the read and the write stops two callers from reading
            // the same stored number and returning equal values.
            lock (SyncRoot)
            {
                try
                {
                    string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
                    SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(threadId);
                    if (connByThreadId == null)
                    {
                        // -1 signals failure, both here and in the catch below.
                        return -1;
                    }

                    SQLiteCommand sQLiteCommand = new SQLiteCommand(connByThreadId);
                    sQLiteCommand.CommandText = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(15362), TableName, i);
                    SQLiteDataReader sQLiteDataReader = sQLiteCommand.ExecuteReader();
                    int value = 0;
                    if (sQLiteDataReader.Read())
                    {
                        object raw = sQLiteDataReader[SqlTextTable.StringTable.xy9TRTZTjZ(15486)];
                        // The reader is closed before the same command object is reused for the
                        // write.
                        sQLiteDataReader.Close();
                        if (raw != null)
                        {
                            // If the stored value is not numeric, value stays 0 and the key
                            // restarts at 1. For example, a stored 7 gives 8.
                            int.TryParse(raw.ToString(), out value);
                        }
                        value++;
                        sQLiteCommand.CommandText = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(15526), TableName, value, i);
                        sQLiteCommand.ExecuteNonQuery();
                    }
                    else
                    {
                        sQLiteDataReader.Close();
                        // When no row exists for key i, a command is run with i and 1, and value
                        // goes from 0 to 1. So the first result for a new key is 1.
                        sQLiteCommand.CommandText = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(15660), TableName, i, 1);
                        sQLiteCommand.ExecuteNonQuery();
                        value++;
                    }
                    return value;
                }
                catch (Exception ex)
                {
                    NLogger.LogSysError(ex, SqlTextTable.StringTable.xy9TRTZTjZ(15800));
                    return -1;
                }
            }
        }
    }
}
