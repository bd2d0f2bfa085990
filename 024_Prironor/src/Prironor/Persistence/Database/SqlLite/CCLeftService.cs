/*
 * Stores, reads, re-hedges and removes rows of the SQLite table CCLeft, each row tying one code,
 * exchange type and hedge flag to an account and a combination id. Every method first rejects an
 * empty account or combination id, then fetches the connection SqlService holds for the calling
 * managed thread, runs one parameterized statement on it and logs any exception through NLogger.
 * Update finds a row by account, combination id, code and exchange type, while Delete also matches
 * the hedge, so a delete after an update must carry the updated hedge. Failure is reported as -1
 * or null rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Prironor.DataModel.Request;
using Prironor.Log;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// Combineded Code ID Left Service 组合代码
    /// </summary>
    public class CCLeftService
    {
        /// <summary>
        /// The single shared instance, created on the first GetInstance call; the class keeps no
        /// other fields, so all data lives in the per-thread database.
        /// </summary>
        private static CCLeftService _instance;
        public static CCLeftService GetInstance()
        {
            if (_instance == null) { _instance = new CCLeftService(); }
            return _instance;
        }
        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="Account">账户</param>
        /// <param name="CombCodeId">组合ID</param>
        /// <param name="Req">字段</param>
        /// <returns></returns>
        public int Insert(string Account, string CombCodeId, ReqEntrustField Req)
        {
            // Stays -1 for rejected arguments, a null connection or an exception; otherwise it
            // becomes the row count ExecuteNonQuery reports.
            int result = -1;
            if (string.IsNullOrEmpty(Account) || string.IsNullOrEmpty(CombCodeId) || Req == null)
            { return result; }

            //获取当前线程对应的交易数据库
            string threadid = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            // The lookup key is the caller's managed thread id as text, so the same instance
            // reaches a different connection depending on which thread calls it; a null result
            // ends the call with -1.
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadid);
            if (conn == null)
            { return result; }

            SQLiteCommand cmdsql = new SQLiteCommand(conn);

            try
            {
                // REPLACE makes SQLite delete any existing row that would break a unique
                // constraint on CCLeft before inserting, so repeating an insert for the same key
                // overwrites instead of failing; with no such constraint a second row is added.
                cmdsql.CommandText = @"replace into CCLeft (Code, ExchangeType, Hedge, CombCodeId, Account)
                                      values (@Code, @ExchangeType, @Hedge, @CombCodeId, @Account)";
                cmdsql.Parameters.AddWithValue("@Code", Req.EntrustCode);
                cmdsql.Parameters.AddWithValue("@ExchangeType", Req.ExchangeType);
                // The char is bound as-is; Select turns the stored value back into a char by
                // parsing its text as an integer.
                cmdsql.Parameters.AddWithValue("@Hedge", Req.Hedge);
                cmdsql.Parameters.AddWithValue("@CombCodeId", CombCodeId);
                cmdsql.Parameters.AddWithValue("@Account", Account);

                result = cmdsql.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "CCLeftService.Insert");
                return -1;
            }
            return result;
        }
        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="Account">账户</param>
        /// <param name="CombCodeId">组合ID</param>
        /// <returns></returns>
        public List<ReqEntrustField> Select(string Account, string CombCodeId)
        {
            // Null means rejected arguments, no connection or a failed query, while an empty list
            // means the query ran and matched nothing, so callers must tell the two apart.
            List<ReqEntrustField> result = null;
            if (string.IsNullOrEmpty(Account) || string.IsNullOrEmpty(CombCodeId))
            { return result; }

            //获取当前线程对应的交易数据库
            string threadid = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadid);
            if (conn == null)
            { return result; }

            SQLiteCommand cmdsql = new SQLiteCommand(conn);

            try
            {
                cmdsql.CommandText = @"select * from CCLeft where Account = @Account and CombCodeId = @CombCodeId";
                cmdsql.Parameters.AddWithValue("@Account", Account);
                cmdsql.Parameters.AddWithValue("@CombCodeId", CombCodeId);

                SQLiteDataReader reader = cmdsql.ExecuteReader();
                result = new List<ReqEntrustField>();
                while (reader.Read())
                {
                    int hedge;
                    // Only code, exchange type and hedge are copied; account and combination id
                    // are the query keys and stay unset. A NULL column comes back as DBNull rather
                    // than null, so the check passes and ToString gives "". Hedge text that parses
                    // as an integer is cast to that character code, e.g. "49" gives '1'; text that
                    // is not an integer, such as "A", gives '0'.
                    ReqEntrustField temp = new ReqEntrustField()
                    {
                        EntrustCode = reader["Code"] != null ? reader["Code"].ToString() : "",
                        ExchangeType = reader["ExchangeType"] != null ? reader["ExchangeType"].ToString() : "",
                        Hedge = reader["Hedge"] != null && int.TryParse(reader["Hedge"].ToString(), out hedge) ? (char)hedge : '0',
                    };
                    result.Add(temp);
                }

                reader.Close();
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "CCLeftService.Select");
                return null;
            }
            return result;
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="Account">账户</param>
        /// <param name="CombCodeId">组合代码ID</param>
        /// <param name="Req">字段</param>
        /// <returns></returns>
        public int Delete(string Account, string CombCodeId, ReqEntrustField Req)
        {
            // Remains -1 on rejection, a null connection or an exception, since the catch does not
            // reassign it; a delete that matches no row returns 0.
            int result = -1;
            if (string.IsNullOrEmpty(Account) || string.IsNullOrEmpty(CombCodeId) || Req == null)
            { return result; }

            //获取当前线程对应的交易数据库
            string threadid = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadid);
            if (conn == null)
            { return result; }

            SQLiteCommand cmdsql = new SQLiteCommand(conn);

            try
            {
                // Hedge is part of the match, so once Update has changed a leg's hedge, Delete
                // must receive the new value or it removes nothing.
                cmdsql.CommandText = "delete from CCLeft where Code=@Code AND ExchangeType=@ExchangeType AND Hedge=@Hedge AND  CombCodeId=@CombCodeId AND Account=@Account";
                cmdsql.Parameters.AddWithValue("@Code", Req.EntrustCode);
                cmdsql.Parameters.AddWithValue("@ExchangeType", Req.ExchangeType);
                cmdsql.Parameters.AddWithValue("@Hedge", Req.Hedge);
                cmdsql.Parameters.AddWithValue("@CombCodeId", CombCodeId);
                cmdsql.Parameters.AddWithValue("@Account", Account);

                result = cmdsql.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "CCLeftService.Delete");
            }
            return result;
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="Account">账户</param>
        /// <param name="CombCodeId">组合ID</param>
        /// <param name="Req">字段</param>
        public void Update(string Account, string CombCodeId, ReqEntrustField Req)
        {
            // Returns nothing and only logs errors, so a caller cannot tell whether a leg was
            // matched or the statement failed.
            if (string.IsNullOrEmpty(Account) || string.IsNullOrEmpty(CombCodeId) || Req == null)
            { return; }

            try
            {
                //获取当前线程对应的交易数据库
                string threadid = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
                // The lookup sits inside the try here, so an exception from it is logged rather
                // than passed to the caller.
                SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadid);

                SQLiteCommand cmdsql = new SQLiteCommand(conn);

                // The leg is picked by its code and exchange type within the combination, so only
                // that leg's hedge changes and the other legs keep theirs.
                cmdsql.CommandText = @"update CCLeft set  Hedge = @Hedge where Code = @Code and ExchangeType = @ExchangeType
                                        and CombCodeId = @CombCodeId and Account = @Account";
                cmdsql.Parameters.AddWithValue("@Code", Req.EntrustCode);
                cmdsql.Parameters.AddWithValue("@ExchangeType", Req.ExchangeType);
                cmdsql.Parameters.AddWithValue("@Hedge", Req.Hedge);
                cmdsql.Parameters.AddWithValue("@CombCodeId", CombCodeId);
                cmdsql.Parameters.AddWithValue("@Account", Account);

                // The affected-row count is discarded; when no row matches, nothing changes and no
                // row is created.
                cmdsql.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "CCLeftService.Update");
            }
        }
    }
}
