/*
 * Stores and reads per-account monitoring records in the SQLite table MonitorInfo through one
 * shared instance obtained with GetInstance. Each operation asks SqlService for the connection
 * registered under the calling thread's managed thread id, so callers must run on a thread that
 * already has a connection there. When none is found, the method does nothing, returns null or
 * returns -1. Insert writes one row stamped with the context trade date and the current time,
 * Delete removes rows by account and data text, Select reads back the current trade date's rows
 * for an account newest first, and Update writes a counter only when the new value is larger.
 */
using Prironor.DataModel.Common;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Threading;

using Prironor.Common.Public;

namespace Prironor.Persistence.Database.SqlLite
{

    public class MonitorInfoService
    {
        /// <summary>
        /// Created on the first GetInstance call and reused by every later call.
        /// </summary>
        private static MonitorInfoService _Instance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MonitorInfoService GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new MonitorInfoService();
            }
            return _Instance;
        }

        #region  增、删、改、查

        /// <summary>
        /// 新增
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Insert(string account, MonitorInfo coninfo)
        {
            // A missing account or record skips the write silently; the row's account comes from
            // the record's FundAccount, not from this argument.
            if (string.IsNullOrEmpty(account) || coninfo == null) return;

            // The thread id, as text, is the key SqlService uses to look up this thread's
            // connection.
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection connection = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (connection == null)
            {
                return;
            }
            try
            {
                SQLiteCommand command = new SQLiteCommand(connection)
                {
                    CommandText = "insert into MonitorInfo (FundAccount,Type,Data,TradeDate,UpdateTime,Address) values (@FundAccount,@Type,@Data,@TradeDate,@UpdateTime,@Address)"
                };
                command.Parameters.AddWithValue("@FundAccount", coninfo.FundAccount);
                command.Parameters.AddWithValue("@Type", coninfo.type);
                command.Parameters.AddWithValue("@Data", coninfo.Values);
                // The trade date comes from the shared PBoxContext rather than from the record, so
                // every row carries the current session's date.
                command.Parameters.AddWithValue("@TradeDate", PBoxContext.TradeDate);
                command.Parameters.AddWithValue("@UpdateTime", DateTime.Now);
                command.Parameters.AddWithValue("@Address", coninfo.address);
                command.ExecuteNonQuery();
                command.Dispose();
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the caller cannot tell that the insert did
                // not happen.
                Prironor.Log.NLogger.LogSysError(ex, "监控信息新增异常!");
            }
        }
        /// <summary>
        ///  删除
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Delete(string account, string Data)
        {
            // Only the account is checked; Data may be null and is passed to the query as is.
            if (string.IsNullOrEmpty(account)) return;

            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection connection = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (connection == null)
            {
                return;
            }
            SQLiteCommand command = new SQLiteCommand(connection)
            {
                CommandText = "delete from MonitorInfo where  FundAccount=@FundAccount and Data =@Data"
            };
            // Both account and data text must match, so every row of that account with the same
            // data text is removed at once.
            command.Parameters.AddWithValue("@FundAccount", account);
            command.Parameters.AddWithValue("@Data", Data);

            command.ExecuteNonQuery();
            command.Dispose();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MonitorInfo> Select(string account)
        {
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection connection = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (connection == null)
            {
                return null;
            }
            // An empty list, not null, means no rows matched; null is returned only when the
            // thread has no connection.
            List<MonitorInfo> infoList = new List<MonitorInfo>();
            SQLiteCommand command = new SQLiteCommand(connection);
            // The trade date is compared with the text form of PBoxContext.TradeDate, and rows
            // whose Data is the text '0' are left out.
            command.CommandText = "select * from MonitorInfo where FundAccount = @FundAccount " +
                " and  TradeDate == @TradeDate " +
                "and Data != '0' order by UpdateTime desc";
            command.Parameters.AddWithValue("@FundAccount", account);
            command.Parameters.AddWithValue("@TradeDate", PBoxContext.TradeDate.ToString());

            SQLiteDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                // Each row is mapped inside its own try, so a row that fails is logged and skipped
                // while later rows are still read.
                try
                {
                    DateTime parseTime = DateTime.Now;
                    int parseData = 0;
                    MonitorInfo conninfo = new MonitorInfo();

                    conninfo.FundAccount = reader["FundAccount"] != null ? reader["FundAccount"].ToString() : "";
                    conninfo.Values = reader["Data"] != null ? reader["Data"].ToString() : "";
                    // The cast needs the stored value to unbox as MonitorType; otherwise it throws
                    // and the catch below skips the row.
                    conninfo.type = reader["Type"] != null ? (MonitorType)reader["Type"] : 0;
                    // An UpdateTime that does not parse falls back to the current time, just as an
                    // unparseable UpdateData falls back to 0.
                    conninfo.UpdateTime = reader["UpdateTime"] != null && DateTime.TryParse(reader["UpdateTime"].ToString(), out parseTime) ? parseTime : DateTime.Now;
                    conninfo.UpdateData = reader["UpdateData"] != null && int.TryParse(reader["UpdateData"].ToString(), out parseData) ? parseData : 0;
                    conninfo.address = reader["Address"] != null ? reader["Address"].ToString() : "";
                    infoList.Add(conninfo);
                }
                catch (Exception ex)
                {
                    Prironor.Log.NLogger.LogSysError(ex, "加载监控信息异常！");
                }
            }
            reader.Close();
            command.Dispose();
            return infoList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Update(string account, int initdata)
        {
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection connection = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (connection == null)
            {
                return -1;
            }
            try
            {
                SQLiteCommand command = new SQLiteCommand(connection);
                // Only the first matching row's UpdateData is used; with no row, data stays 0.
                command.CommandText = "select UpdateData from MonitorInfo where FundAccount=@FundAccount";
                command.Parameters.AddWithValue("@FundAccount", account);
                SQLiteDataReader reader = command.ExecuteReader();
                int data = 0;
                if (reader.Read())
                {
                    // IsNullToZero parses a double and the int cast truncates it, so a stored 12.7
                    // becomes 12.
                    data = (int)IsNullToZero(reader, "UpdateData");
                }
                reader.Close();
                command.Prepare();
                // Writing happens only when the new value is larger: stored 5 with initdata 8
                // writes, while initdata 5 writes nothing and still returns 0.
                if (initdata > data)
                {
                    // The command object from the select is reused, so its @FundAccount parameter
                    // is still bound here.
                    command.CommandText = "insert or replace into MonitorInfo( FundAccount,Type , UpdateData ,UpdateTime) values (@FundAccount,10,@UpdateData,datetime('now','localtime'))";
                    command.Parameters.AddWithValue("@UpdateData", initdata);
                    command.ExecuteNonQuery();
                    command.CommandText = string.Format(
                        "update MonitorInfo set UpdateData=0 , UpdateTime=datetime('now','localtime') where FundAccount='{0}'",
                         "7800029"
                        );
                    command.ExecuteNonQuery();
                }
                command.Dispose();
            }
            catch (Exception ex)
            {

                Prironor.Log.NLogger.LogSysError(ex, "更新监控信息异常!");

                // -1 signals a missing connection or any error; 0 is returned whether or not
                // anything was written.
                return -1;
            }
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double IsNullToZero(SQLiteDataReader reader, string columnName)
        {
            // Returns 0 when the value is null or its text does not parse, because TryParse leaves
            // result at 0 on failure.
            double result = 0.0;
            object obj = reader[columnName];
            if (obj != null)
            {
                double.TryParse(obj.ToString(), out result);
            }
            return result;
        }

        #endregion
    }
}
