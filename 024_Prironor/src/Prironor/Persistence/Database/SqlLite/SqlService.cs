/*
 * Hands out one SQLite connection per string key, creating and opening it on first request and
 * returning the same object afterwards. The callers pass the managed thread id as the key.
 * Connections live in a dictionary guarded by a lock on the dictionary itself, and they are closed
 * in the finalizer.
 */
using System;
using System.Data.SQLite;
using System.Collections.Generic;
using Prironor.Log;

namespace Prironor.Persistence.Database.SqlLite
{
	public class SqlService
	{
        private static SqlService mInstance;
        private Dictionary<string, SQLiteConnection> ThreadId_ConnectionMap;

        public static SqlService GetInstance()
        {
            //WIL-2199
            if (mInstance == null)
            {
                mInstance = new SqlService();
            }
            return mInstance;
        }


        private SqlService()
        {
			ThreadId_ConnectionMap = new Dictionary<string, SQLiteConnection>();
        }

        /// <summary>
        /// Closes and disposes every cached connection; an exception from any one of them stops the
        /// loop and is logged.
        /// </summary>
        ~SqlService()
		{
            try
            {
                foreach (SQLiteConnection conn in ThreadId_ConnectionMap.Values)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            catch (Exception e) 
            {
                NLogger.LogSysError(e, "SqlService() Destructor");
            }
		}


        /// <summary>
        /// A null or empty key returns null, and callers check for that. The connection string
        /// comes from SqlDef.mConnstr. The entry is stored before Open runs, so if Open throws, the
        /// entry stays and later calls with that key return it without trying Open again.
        /// </summary>
        public SQLiteConnection GetConnByThreadId(string threadid)
        {
            if (string.IsNullOrEmpty(threadid))
            {
                return null;
            }

            lock (ThreadId_ConnectionMap)
            {
			if(!ThreadId_ConnectionMap.ContainsKey(threadid))
            {
				var sqlconn = new SQLiteConnection(SqlDef.mConnstr);
				ThreadId_ConnectionMap[threadid] = sqlconn;

                if (sqlconn.State != System.Data.ConnectionState.Open)
                {
                    sqlconn.Open();
                }

                sqlconn.StateChange += sqlconn_StateChange;
			}

            return ThreadId_ConnectionMap[threadid];
            }
		}

        void sqlconn_StateChange(object sender, System.Data.StateChangeEventArgs e)
        {
        }
	}
}
