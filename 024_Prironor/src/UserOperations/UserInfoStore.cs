/*
 * Keeps user operation records in a SQLite table and reads, adds and removes them through a
 * connection that SqlService looks up by the calling thread's managed thread ID. Load fills the
 * caller's object from the lowest-id row whose ifupload is 0. Insert adds a row through named
 * parameters, and UpdateDate deletes rows whose id and date are both below the given record's
 * values. Each method returns 0 on success and a negative code when input is null, no connection
 * exists for the thread, or the command throws.
 */
#region using

using System;
using System.Data.SQLite;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;
using Prironor.Persistence.FnBaseClass;


#endregion

namespace UserOperations
{
    class UserInfoStore
    {


        string tableName;

        /// <summary>
        /// Created when the type is first used; GetDefault always hands back this one instance,
        /// though the public constructor still allows others.
        /// </summary>
        static UserInfoStore _manager = new UserInfoStore();

        /// <summary>
        /// 获得实例
        /// </summary>
        public static UserInfoStore GetDefault()
        {
            return _manager;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserInfoStore()
        {
            tableName = "user_record";
        }

        /// <summary>
        /// If no row matches, operateInfo is left as it was and 0 is still returned, so the return
        /// code alone does not show whether a record was found.
        /// </summary>
        public int Load(ref UserOperateInfo operateInfo)
        {
            // Connections are keyed by the thread ID as a string, so each calling thread needs a
            // connection registered with SqlService beforehand or the method returns -1.
            string threadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (conn == null)
            {
                return -1;
            }

            try
            {
                var sqliteCommand = new SQLiteCommand(conn);
                // The limit of 1 with ORDER BY id picks the single lowest-id row not yet uploaded;
                // reserver1 is selected but not read below.
                var sql = string.Format("SELECT id,date,info,reserver,reserver1,onlinetime,ifupload  FROM {0}  where ifupload =0  ORDER BY id limit 1 ", tableName, tableName);
                sqliteCommand.CommandText = sql;
                var rdr = sqliteCommand.ExecuteReader();
                if (rdr.Read())
                {
                    operateInfo.ID = LenientReaderHelper.ReadString(rdr, "id");
                    // The value is read as a double and the cast truncates toward zero, so a
                    // stored 12.9 becomes 12; onlinetime is handled the same way.
                    operateInfo.Date = (int)LenientReaderHelper.ReadDoubleLenient(rdr, "date");
                    operateInfo.Info = LenientReaderHelper.ReadString(rdr, "info");
                    operateInfo.Remark = LenientReaderHelper.ReadString(rdr, "reserver");
                    operateInfo.OnLineTime = (int)LenientReaderHelper.ReadDoubleLenient(rdr, "onlinetime");
                    operateInfo.Upload = LenientReaderHelper.ReadBool(rdr, "ifupload");
                }
                rdr.Close();
            }
            catch (Exception err)
            {
                NLogger.LogSysError(err, "GetOperateInfo");
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// 插入一条用户操作信息
        /// </summary>
        /// <param name="operateInfo"></param>
        public int Insert(UserOperateInfo operateInfo)
        {
           

            // A null record gives -2 here, which is distinct from the -1 returned for a missing
            // connection or a failed command.
            if (operateInfo == null)
            {
                return -2;
            }

            string threadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (conn == null)
            {
                return -1;
            }
            try
            {
                var sqliteCommand = new SQLiteCommand(conn);
                var sql = string.Format("insert into {0}(id,date,info,reserver,onlinetime,ifupload)" +
                " values (@id,@date,@info,@reserver,@onlinetime,@ifupload)", tableName);
                sqliteCommand.CommandText = sql;
                sqliteCommand.Parameters.AddWithValue("id", operateInfo.ID);
                sqliteCommand.Parameters.AddWithValue("date", operateInfo.Date);
                sqliteCommand.Parameters.AddWithValue("info", operateInfo.Info);
                sqliteCommand.Parameters.AddWithValue("reserver", operateInfo.Remark);
                sqliteCommand.Parameters.AddWithValue("onlinetime", operateInfo.OnLineTime);
                sqliteCommand.Parameters.AddWithValue("ifupload", operateInfo.Upload);

                sqliteCommand.ExecuteNonQuery();
                sqliteCommand.Dispose();

            }
            catch (Exception err)
            {
                NLogger.LogSysError(err, "InsertInfo");
                return -1;
            }
            
            return 0;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="operateInfo"></param>
        public int UpdateDate(UserOperateInfo operateInfo)
        {
            // In this method a null record gives -1, the same code as a missing connection, while
            // a failed command gives -2.
            if (operateInfo == null)
            {
                return -1;
            }

            string threadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (conn == null)
            {
                return -1;
            }
            try
            {
                var sqliteCommand = new SQLiteCommand(conn);
                // Both conditions must hold: with id 8 and date 500 given, a row with id 5 and
                // date 400 is deleted, but a row with id 5 and date 600 stays.
                var sql = string.Format("DELETE FROM {0} WHERE id<@id and date<@date", tableName);
                sqliteCommand.CommandText = sql;
                sqliteCommand.Parameters.AddWithValue("id", operateInfo.ID);
                sqliteCommand.Parameters.AddWithValue("date", operateInfo.Date);
                sqliteCommand.ExecuteNonQuery();
                sqliteCommand.Dispose();
            }
            catch (Exception err)
            {
                // Only the exception message is written, at info level.
                NLogger.LogSysInfo( err.Message,"DeleteInfo");
                return -2;
            }
            return 0;
        }

    }
}
