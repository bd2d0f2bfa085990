/*
 * Stores combination-code market snapshots per account in a SQLite CombCode table and reads them
 * back as snapshots. Every operation runs on the connection that SqlService returns for the
 * calling thread's managed id. Select also fetches each combination's left and right legs through
 * CCLeftService and CCRightService and builds joined code, exchange and hedge strings from them.
 * It then pushes each result to the callback registered by InitCombCode, so InitCombCode must be
 * called before Select. Failures are logged through NLogger and are not rethrown.
 */
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Threading;

namespace Prironor.Persistence.Database.SqlLite
{
    public    class CombCodeService
    {
        /// <summary>
        /// Shared instance, created on the first GetInstance call and returned by every later call.
        /// </summary>
        private static CombCodeService _instance;

        /// <summary>
        /// Receives each snapshot that Select builds; it stays null until InitCombCode sets it.
        /// </summary>
        private ISqlCallback sqlCallBack;

        public static CombCodeService GetInstance()
        {
            if (_instance == null)
            {
                _instance = new CombCodeService();
            }
            return _instance;
        }

        /// <summary>
        /// Must run before Select: otherwise the SetMarket call throws inside Select's try block,
        /// and Select logs the error and returns null.
        /// </summary>
        public void InitCombCode(ISqlCallback sqlCb)
        {
            sqlCallBack = sqlCb;
        }

        /// <summary>
        /// Returns the value of ExecuteNonQuery (the affected row count), or -1 for an empty
        /// account, a null snapshot, no connection for this thread, or any exception.
        /// </summary>
        public int Insert(string Account, RspQryHQSnapshot Hq)
        {
            int feedback = -1;
            if (string.IsNullOrEmpty(Account) || Hq == null)
                return feedback;
            // Connections are looked up by the managed thread id as a string, so callers on
            // different threads use different connections.
            string cmdId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(cmdId);
            if (conn == null)
                return feedback;
            try
            {

                SQLiteCommand comm = new SQLiteCommand(conn);
                // With SQLite's REPLACE, a row that conflicts on a unique or primary key is
                // deleted before the new row is inserted. Which columns form that key depends on
                // the table schema.
                comm.CommandText = @"replace into CombCode (Account, CombCodeId, Name, Type)
                                      values (@Account, @CombCodeId, @Name, @Type)";

                comm.Parameters.AddWithValue("@Account", Account);
                comm.Parameters.AddWithValue("@CombCodeId", Hq.CombCodeId);
                comm.Parameters.AddWithValue("@Name", Hq.CodeName);
                comm.Parameters.AddWithValue("@Type", Hq.CombTye);
               
               feedback= comm.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "CombCodeService.Insert");
                return -1;
            }
            return feedback;
        }

        /// <summary>
        /// 根据查询语句去查询数据中的内容 返回结果集
        /// </summary>
        public List<RspQryHQSnapshot> Select(string Account)
        {
            // Stays null for an empty account or a missing connection, which callers can tell
            // apart from an empty list (no matching rows).
            List<RspQryHQSnapshot> UpdateMessge = null;
            if (string.IsNullOrEmpty(Account))
                return UpdateMessge;
            
            string id = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(id);
            if (conn == null)
                return UpdateMessge;
            try
            {
                UpdateMessge = new List<RspQryHQSnapshot>();
                SQLiteCommand comm = new SQLiteCommand(conn);
                comm.CommandText = @"select * from CombCode where Account = @Account";
                comm.Parameters.AddWithValue("@Account", Account);
                SQLiteDataReader sdr = comm.ExecuteReader();
                while (sdr.Read())
                {
                    RspQryHQSnapshot model = new RspQryHQSnapshot();
                    model.CodeName = sdr["Name"] != null ? sdr["Name"].ToString() : "";
                    // Type is read as text and parsed as an integer code point. For example, "65"
                    // becomes the char 'A'. Anything that does not parse becomes a space.
                    string tmptr  = sdr["Type"] != null ? sdr["Type"].ToString() : "";
                   int n= 0;
                    if(int.TryParse(tmptr,out n))
                    {
                        model.CombTye = (char)n;
                    }else
                    {
                        model.CombTye = ' ';
                    }
                    model.CombCodeId = sdr["CombCodeId"] != null ? sdr["CombCodeId"].ToString() : "";
                    UpdateMessge.Add(model);
               
                }
                // The reader is closed before the loop below, which runs further queries through
                // the leg services.
                sdr.Close();
                foreach (RspQryHQSnapshot rspcomb in UpdateMessge)
                {
                    // Code is first set to the combination id and then replaced further down by
                    // the joined leg codes.
                    rspcomb.ExchangeType = "combcode";
                    rspcomb.Code = rspcomb.CombCodeId;
                    rspcomb.LeftLst = CCLeftService.GetInstance().Select(Account, rspcomb.CombCodeId);


                    rspcomb.RigthLst = CCRightService.GetInstance().Select(Account, rspcomb.CombCodeId);
                   
                    string Left_Code_str = string.Empty;
                    string Right_Code_str= string.Empty;

                    string Left_hedge_str = string.Empty;
                    string Right_hedge_str= string.Empty;
                    
                    string Left_ExchangeType_str = string.Empty;
                    string Right_ExchangeType_str = string.Empty;


                    // Each leg's values are appended with a trailing "-", and the last dash is cut
                    // off after the loop. For example, codes "a" and "b" give "a-b".
                    if (rspcomb.LeftLst != null && rspcomb.LeftLst.Count > 0)
                    {
                        foreach (ReqEntrustField filed in rspcomb.LeftLst)
                        {
                            Left_Code_str = Left_Code_str + filed.EntrustCode + "-";
                            Left_hedge_str =Left_hedge_str + (filed.Hedge).ToString()+"-";
                            Left_ExchangeType_str = Left_ExchangeType_str + filed.ExchangeType + "-";
                        }
                        Left_Code_str = Left_Code_str.Substring(0, Left_Code_str.Length - 1);
                        Left_hedge_str = Left_hedge_str.Substring(0, Left_hedge_str.Length - 1);
                        Left_ExchangeType_str = Left_ExchangeType_str.Substring(0, Left_ExchangeType_str.Length -1);

                    }
                    // Built the same way as the left side. An empty or null list leaves that side
                    // as an empty string.
                    if (rspcomb.RigthLst != null && rspcomb.RigthLst.Count > 0)
                    {
                        foreach (ReqEntrustField filed in rspcomb.RigthLst)
                        {
                            Right_Code_str = Right_Code_str + filed.EntrustCode + "-";
                            Right_hedge_str = Right_hedge_str +( filed.Hedge).ToString()+"-";
                            Right_ExchangeType_str = Right_ExchangeType_str+filed.ExchangeType+"-";

                        }
                        Right_Code_str = Right_Code_str.Substring(0, Right_Code_str.Length - 1);
                        Right_hedge_str = Right_hedge_str.Substring(0, Right_hedge_str.Length - 1);

                        Right_ExchangeType_str = Right_ExchangeType_str.Substring(0, Right_ExchangeType_str.Length - 1);
                    }

                   
                    // Both sides are always joined with "&", even when one is empty. For example,
                    // left "a-b" and no right legs give "a-b&".
                    rspcomb.OriginalExchangeType = Left_ExchangeType_str + "&" + Right_ExchangeType_str;
                    rspcomb.Code = Left_Code_str + "&" + Right_Code_str;
                    
                    rspcomb.SpOrArb = Left_hedge_str + "&" + Right_hedge_str;
                    
                    // Passes the finished snapshot, with ExchangeType "combcode", to the
                    // registered callback. The call runs inside the try block, so an exception
                    // here discards the whole list.
                    sqlCallBack.SetMarket(rspcomb.ExchangeType, rspcomb, -1);
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "CombCodeService.Select");
                // Any failure, including one from a leg lookup or the callback, returns null
                // rather than the rows read so far.
                return null;
            }

            return UpdateMessge;
        }

        /// <summary>
        /// Deletes only a row that matches all four columns, so a row whose stored Name or Type
        /// differs from the snapshot is left in place. Errors, including a null snapshot, are only
        /// logged.
        /// </summary>
        public void DeleteCombHq(string account, RspQryHQSnapshot Combhq)
        {
            try
            {
                string id = Thread.CurrentThread.ManagedThreadId.ToString();
                SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(id);
                if (conn == null)
                {
                    return;
                }
                SQLiteCommand command = new SQLiteCommand(conn);
                command.CommandText = "delete from CombCode where Account=@Account AND CombCodeId=@CombCodeId AND Name=@Name AND Type=@Type";
                command.Parameters.AddWithValue("@Account", account);
                command.Parameters.AddWithValue("@CombCodeId", Combhq.CombCodeId);
                command.Parameters.AddWithValue("@Name", Combhq.CodeName);
                command.Parameters.AddWithValue("@Type", Combhq.CombTye);
                command.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "CombCodeService.DeleteCombHq");
            }
        }

        /// <summary>
        /// Rewrites Name and Type for the row keyed by account and combination id. The affected row
        /// count is not returned, and errors are only logged.
        /// </summary>
        public void UpdateCombHq(string account, RspQryHQSnapshot Combhq)
        {
            try
            {
                string id = Thread.CurrentThread.ManagedThreadId.ToString();
                SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(id);
                if (conn == null)
                {
                    return;
                }
                SQLiteCommand command = new SQLiteCommand(conn);
                command.CommandText = @"update CombCode set  Name = @CodeName, Type = @CombTye 
                                        where Account = @account and CombCodeId = @CombCodeId";
                command.Parameters.AddWithValue("@CodeName", Combhq.CodeName);
                command.Parameters.AddWithValue("@CombTye", Combhq.CombTye);
                command.Parameters.AddWithValue("@Account", account);
                command.Parameters.AddWithValue("@CombCodeId", Combhq.CombCodeId);
                command.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "CombCodeService.UpdateCombHq");
            }
        }
    }
}
