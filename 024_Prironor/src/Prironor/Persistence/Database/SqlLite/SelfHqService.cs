/*
 * Stores and reads a per-account list of self-selected quote entries in SQLite. Each data method
 * asks SqlService for the connection registered under the calling thread's managed ID and returns
 * silently if there is none, so callers must run on a thread that already has a connection. The
 * shared instance comes from GetSelfHqServiceinstance, and InitSelfHq must supply the callback
 * before SelectSelfHq runs. SelectSelfHq hands each stored row back through that callback rather
 * than returning a list.
 */
using System;
using System.Data.SQLite;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Interface;
using Prironor.Log;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Persistence.Database.SqlLite.ConstDefineLite;
using System.Runtime.CompilerServices;

namespace Prironor.Persistence.Database.SqlLite
{
    public class SelfHqService
    {
        /// <summary>
        /// Created on the first request and returned to every later caller, so the callback set
        /// through InitSelfHq is shared by all users.
        /// </summary>
        private static SelfHqService instance;
        /// <summary>
        /// Receives the rows read by SelectSelfHq; it stays null until InitSelfHq is called.
        /// </summary>
        private ISqlCallback sqlCb;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SelfHqService GetSelfHqServiceinstance()
        {
            if (instance == null)
            {
                instance = new SelfHqService();
            }

            return instance;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitSelfHq(ISqlCallback sqlCb)
        {
            this.sqlCb = sqlCb;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSelfHq(string account, RspQryHQSnapshot selfhq)
        {
            SQLiteConnection conn;
            string id;

            // Connections are looked up by the thread's managed ID as a string, so this thread
            // must have registered one with SqlService beforehand.
            id = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            conn = SqlService.GetInstance().GetConnByThreadId(id);
            if (conn == null)
            {
                return;
            }

            SQLiteCommand command = new SQLiteCommand(conn);
            command.CommandText = HqSqlDefineLiteF10Id.AddSelfHq;

            command.Parameters.AddWithValue("Account", account);
            // DeleteSelfHq matches rows on the same Exchange, Code and Account values bound here;
            // the name and original exchange type are only stored.
            command.Parameters.AddWithValue("Exchange", selfhq.ExchangeType);
            command.Parameters.AddWithValue("Code", selfhq.Code);
            command.Parameters.AddWithValue("StockName", selfhq.CodeName);
            command.Parameters.AddWithValue("OriginalExchangeType", selfhq.OriginalExchangeType);
            command.ExecuteNonQuery();


        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteSelfHq(string account, RspQryHQSnapshot selfhq)
        {
            SQLiteConnection conn;
            string id;

            id = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            conn = SqlService.GetInstance().GetConnByThreadId(id);
            if (conn == null)
            {
                return;
            }

            SQLiteCommand command = new SQLiteCommand(conn);
            command.CommandText = HqSqlDefineLiteF10Id.DeleteSelfHq;

            // Only exchange, code and account are bound, so the name and original exchange type
            // play no part in which rows are removed.
            command.Parameters.AddWithValue("Exchange", selfhq.ExchangeType);
            command.Parameters.AddWithValue("Code", selfhq.Code);
            command.Parameters.AddWithValue("Account", account);

            command.ExecuteNonQuery();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateSelfHq(string account, RspQryHQSnapshot selfhq)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectSelfHq(string account)
        {
            SQLiteConnection conn;
            string id;

            id = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            conn = SqlService.GetInstance().GetConnByThreadId(id);
            if (conn == null)
            {
                return;
            }
            SQLiteCommand command = new SQLiteCommand(conn);
            try
            {
                command.CommandText = HqSqlDefineLiteF10Id.SelectSelfHq;

                command.Parameters.AddWithValue("Account", account);

                SQLiteDataReader dataReader = command.ExecuteReader();
                while (dataReader.Read())
                {
                    // Only the Exchange and Code columns are read, and each row is passed to the
                    // callback as strings with false as the third argument.
                    string exchangeType = dataReader["Exchange"].ToString();
                    string code = dataReader["Code"].ToString();

                    sqlCb.AddSelfHQ(exchangeType, code, false);
                }

                dataReader.Close();
                command.Dispose();

            }
            catch (Exception ex)
            {
                // Errors from the query or the callback are logged and not rethrown, so the caller
                // cannot tell that loading stopped partway.
                NLogger.LogSysError(ex, " DataBase SelectSelfHq:");
            }
        }
    }

}
