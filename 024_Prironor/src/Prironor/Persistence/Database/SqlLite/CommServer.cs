/*
 * Hands out an increasing serial number for each counter type, keeping the last value of each type
 * in one row of the BaseSerialCounter table.
 */
using System;
using System.Data.SQLite;
using System.Threading;
using Prironor.Log;

namespace Prironor.Persistence.Database.SqlLite
{
    class CommServer
    {
        static public int CMD_LEG_ENTRUST = 100;
        static public string BaseSerialCounterTableName = "BaseSerialCounter";
        /// <summary>
        /// Shared across all calls, so two callers in this process can't both read the same value
        /// before either writes its increment.
        /// </summary>
        private static object lockObj = new object();

        /// <summary>
        /// Stored 41 becomes 42, which is written back and returned. If the type has no row yet, a
        /// row holding 1 is inserted and 1 is returned. A missing connection, or any exception
        /// (which is logged), yields -1.
        /// </summary>
        public static int GetSerialNo(int type)
        {
            lock(lockObj)
            {
                try
                {
                    int value;
                    string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
                    SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
                    if (null == conn)
                    {
                        return -1;
                    }
                    SQLiteCommand command = new SQLiteCommand(conn);
                    command.CommandText = string.Format(@"select SerialCounterValue from {0} where SerialCounterNo={1}",
                        BaseSerialCounterTableName, type);
                    SQLiteDataReader dataReader = command.ExecuteReader();
                    int number = 0;
                    if (dataReader.Read())
                    {
                        var obj = dataReader["SerialCounterValue"];
                        // The reader is closed here because the same command object is reused for
                        // the UPDATE.
                        dataReader.Close();
                        if (obj != null)
                        {
                            // If the stored text doesn't parse as an int, number stays 0, so the
                            // counter restarts at 1.
                            int.TryParse(obj.ToString(), out number);
                        }
                        number++;
                        command.CommandText = string.Format(@"update {0} set SerialCounterValue = {1} where SerialCounterNo={2}",
                        BaseSerialCounterTableName, number, type);
                        command.ExecuteNonQuery();
                    }
                    else
                    {
                        dataReader.Close();
                        command.CommandText = string.Format(@"insert into {0} (SerialCounterNo, SerialCounterValue) values({1}, {2})",
                       BaseSerialCounterTableName, type, 1);
                        command.ExecuteNonQuery();
                        number++;
                    }
                    value = number;
                    return value;
                }
                catch (Exception ex)
                {
                    NLogger.LogSysError(ex, "GetSerialNo");
                    return -1;
                }
            }
        }
    }
}
