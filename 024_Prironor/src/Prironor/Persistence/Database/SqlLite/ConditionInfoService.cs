/*
 * Stores and reloads condition orders for an account in a SQLite table named conditioninfo, one
 * row per account and condition id. Every public method borrows the connection that SqlService
 * keeps for the calling thread and returns quietly when that thread has none. Insert and Update
 * bind the same ConditionInfo fields to named parameters, while Select reads rows back and hands
 * each rebuilt object to the service given to InitConditionInfo. That service must be set before
 * Select runs, because Select passes every loaded row to it. Status Needtrigger is never written;
 * it is stored as Wait.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Log;
using System;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// Singleton reached through GetInstance; the database work itself runs on whichever connection
    /// SqlService maps to the current thread.
    /// </summary>
    public class ConditionInfoService
    {
        /// <summary>
        /// Created lazily by the first GetInstance call and never replaced afterwards.
        /// </summary>
        private static ConditionInfoService _instance;
        /// <summary>
        /// Receives every ConditionInfo that Select loads; it stays null until InitConditionInfo is
        /// called.
        /// </summary>
        private IProtfTradDataService _productAssistService;

        /// <summary>
        /// Builds the instance on the first call and returns that same object on every later call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ConditionInfoService GetInstance()
        {
            // The null check and the assignment are separate steps with no lock around them.
            if (_instance == null)
            {
                _instance = new ConditionInfoService();
            }

            return _instance;
        }

        /// <summary>
        /// Stores the target for loaded rows; call it before Select, or each row's hand-off fails
        /// and is logged as a load error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitConditionInfo(IProtfTradDataService service)
        {
            _productAssistService = service;
        }

        /// <summary>
        /// Writes one condition order as a new row keyed by the account argument rather than by any
        /// account field on coninfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Insert(string account, ConditionInfo coninfo)
        {
            // An empty account or missing order skips the write without logging anything.
            if (string.IsNullOrEmpty(account) || coninfo == null) return;
            // The managed thread id, as text, is the key SqlService uses to pick this thread's
            // connection, so rows written here go through that thread's connection.
            var threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (conn == null) return;

            try
            {
                // Everything from building the command to executing it sits inside the try, so a
                // SQLite error is logged and the caller sees no exception.
                var cmd = new SQLiteCommand(conn);
                // Each @name in VALUES must match an AddWithValue name below exactly; the column
                // order only has to line up with the VALUES order.
                cmd.CommandText = "INSERT INTO conditioninfo(account, conditionid, cdtype, booktype, updatetime, cdstatu, entrustcode, exchangetype, lastpriceex, lastexpress, triggertime, entrustbs, entrustkp, entrustprice, entrustamount, timetype, isadditional, addpriceexpress, addpriceex, sltype, lprofitprice, llossprice, entrustno, stepprice, codetype, businessprice, entrusttime, message, generatedata, fundaccount, traderid,brokerid, prodaccount, accessplattype, combino, isovertickadded, overtick, extraparamlen,extraparam, hedgetype,weavetype)" +
                                    "VALUES(@account, @conditionid, @cdtype, @booktype, @updatetime, @cdstatu, @entrustcode, @exchangetype, @lastpriceex, @lastexpress, @triggertime, @entrustbs, @entrustkp, @entrustprice, @entrustamount, @timetype, @isadditional, @addpriceexpress, @addpriceex, @sltype, @lprofitprice, @llossprice, @entrustno, @stepprice, @codetype, @businessprice, @entrusttime, @message, @generatedata, @fundaccount,@traderid, @brokerid, @prodAccount, @aPlatType, @combiNo, @isOverTickAdded, @overTick,@extraParamLen,@extraParam,@hedgeType,@weavetype)";

                cmd.Parameters.AddWithValue("@account", account);
                cmd.Parameters.AddWithValue("@conditionid", coninfo.ConditionID);
                cmd.Parameters.AddWithValue("@cdtype", coninfo.CDType);
                cmd.Parameters.AddWithValue("@booktype", coninfo.BookType);
                cmd.Parameters.AddWithValue("@updatetime", coninfo.UpdateTime);
                // A Needtrigger order is persisted as Wait, so after a reload it has to be
                // triggered again instead of firing immediately.
                if (coninfo.CDStatu == ConditionStatu.Needtrigger)
                {
                    cmd.Parameters.AddWithValue("@cdstatu", ConditionStatu.Wait);//此处取出来默认不触发，写入数据库默认为待触发
                }
                else
                {
                    cmd.Parameters.AddWithValue("@cdstatu", coninfo.CDStatu);
                }
                cmd.Parameters.AddWithValue("@entrustcode", coninfo.EntrustCode);
                cmd.Parameters.AddWithValue("@exchangetype", coninfo.ExchangeType);
                cmd.Parameters.AddWithValue("@lastpriceex", coninfo.LastPriceEx);
                cmd.Parameters.AddWithValue("@lastexpress", coninfo.LastExpress);
                cmd.Parameters.AddWithValue("@triggertime", coninfo.TriggerTime);
                cmd.Parameters.AddWithValue("@entrustbs", coninfo.EntrustBs);
                cmd.Parameters.AddWithValue("@entrustkp", coninfo.EntrustKp);
                cmd.Parameters.AddWithValue("@entrustprice", coninfo.EntrustPrice);
                cmd.Parameters.AddWithValue("@entrustamount", coninfo.EntrustAmount);
                cmd.Parameters.AddWithValue("@timetype", coninfo.timetype);
                cmd.Parameters.AddWithValue("@isadditional", coninfo.IsAdditional);
                cmd.Parameters.AddWithValue("@addpriceexpress", coninfo.AddPriceExpress);
                cmd.Parameters.AddWithValue("@addpriceex", coninfo.AddPriceEx);
                cmd.Parameters.AddWithValue("@sltype", coninfo.SLType);
                cmd.Parameters.AddWithValue("@lprofitprice", coninfo.LProfitPrice);
                cmd.Parameters.AddWithValue("@llossprice", coninfo.LLossPrice);
                cmd.Parameters.AddWithValue("@entrustno", coninfo.EntrustNo);
                cmd.Parameters.AddWithValue("@stepprice", coninfo.StepPrice);
                cmd.Parameters.AddWithValue("@codetype", coninfo.CodeType);
                cmd.Parameters.AddWithValue("@businessprice", coninfo.BusinessPrice);
                cmd.Parameters.AddWithValue("@entrusttime", coninfo.EntrustTime);
                cmd.Parameters.AddWithValue("@message", coninfo.Message);
                cmd.Parameters.AddWithValue("@generatedata", coninfo.GenerateData);
                cmd.Parameters.AddWithValue("@fundaccount", coninfo.FundAccount);
                cmd.Parameters.AddWithValue("@traderid", coninfo.TraderID);
                cmd.Parameters.AddWithValue("@brokerid", coninfo.BrokerID);

                cmd.Parameters.AddWithValue("@prodAccount", coninfo.ProdAccount);
                cmd.Parameters.AddWithValue("@aPlatType", coninfo.AccessPlatType);
                cmd.Parameters.AddWithValue("@combiNo", coninfo.CombiNo);
                cmd.Parameters.AddWithValue("@isOverTickAdded", coninfo.IsOverTickAdded);
                cmd.Parameters.AddWithValue("@overTick", coninfo.OverTick);
                cmd.Parameters.AddWithValue("@extraParamLen", coninfo.ExtraParamLen);
                cmd.Parameters.AddWithValue("@extraParam", coninfo.ExtraParam);
                cmd.Parameters.AddWithValue("@hedgeType", coninfo.HedgeType);
                cmd.Parameters.AddWithValue("@weavetype", coninfo.Weavetype);
                // A failure here jumps to the catch, so no row is added and the error is only
                // logged.
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                // Logging replaces rethrowing, so the in-memory order and the table can drift
                // apart without the caller noticing.
                NLogger.LogSysError(ex, "插入条件单!");
            }
        }

        /// <summary>
        /// Removes the row matching both account and condition id; if nothing matches, nothing
        /// happens.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Delete(string account, string conditioniID)
        {
            if (string.IsNullOrEmpty(account)) return;
            var threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (conn == null) return;

            // Delete has no try/catch, so a SQLite error from this command reaches the caller,
            // unlike Insert and Update.
            var cmd = new SQLiteCommand(conn) { CommandText = "DELETE FROM conditioninfo WHERE account = @account AND conditionid = @conditionid" };
            cmd.Parameters.AddWithValue("@account", account);
            cmd.Parameters.AddWithValue("@conditionid", conditioniID);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }

        /// <summary>
        /// Loads every stored order for the account, rebuilds a ConditionInfo per row and pushes it
        /// into the assist service; nothing is returned to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Select(string account)
        {
            var threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            // Without a connection for this thread, nothing is loaded and the assist service
            // receives nothing.
            if (conn == null) return;
            var selectCmd = new SQLiteCommand(conn);
            selectCmd.CommandText = "SELECT * FROM conditioninfo WHERE account = @account";
            selectCmd.Parameters.AddWithValue("@account", account);
            // The reader and the command are closed only after the loop, once every row has been
            // processed.
            var rdr = selectCmd.ExecuteReader();
            while (rdr.Read())
            {
                // The try wraps each row on its own, so a row that fails to convert is logged and
                // skipped while later rows still load.
                try
                {
                    double val = 0;
                    int temp = 0;
                    DateTime tempTime = new DateTime();
                    // Columns are read by name, so the table's column order does not matter here.
                    ConditionInfo con = new ConditionInfo();

                    con.ConditionID = rdr["conditionid"] == null ? "" : rdr["conditionid"].ToString();
                    // A direct cast from the stored object, with no parsing fallback; a value that
                    // cannot be cast this way throws and drops the whole row.
                    con.CDType = rdr["cdtype"] == null ? 0 : (CoditionType)rdr["cdtype"];
                    // Dates go through ToString and TryParse, and anything unparsable becomes the
                    // load time; a stored "bad" yields DateTime.Now.
                    con.UpdateTime = rdr["updatetime"] == null ? DateTime.Now : DateTime.TryParse(rdr["updatetime"].ToString(), out tempTime) ? tempTime : DateTime.Now;
                    con.BookType = rdr["booktype"] == null ? 0 : (BooksType)rdr["booktype"];
                    // Mirrors the write side: a stored status is cast back as-is, and Wait never
                    // turns into Needtrigger on load.
                    con.CDStatu = rdr["cdstatu"] == null ? ConditionStatu.Needtrigger : (ConditionStatu)rdr["cdstatu"];
                    con.EntrustAmount = rdr["entrustamount"] == null ? 0 : int.TryParse(rdr["entrustamount"].ToString(), out temp) ? temp : 0;
                    con.EntrustCode = rdr["entrustcode"] == null ? "" : rdr["entrustcode"].ToString();
                    con.ExchangeType = rdr["exchangetype"] == null ? "" : rdr["exchangetype"].ToString();
                    con.LastPriceEx = rdr["lastpriceex"] == null ? 0 : double.TryParse(rdr["lastpriceex"].ToString(), out val) ? val : 0;
                    con.LastExpress = rdr["lastexpress"] == null ? "" : rdr["lastexpress"].ToString();
                    con.TriggerTime = rdr["triggertime"] == null ? DateTime.Now : DateTime.TryParse(rdr["triggertime"].ToString(), out tempTime) ? tempTime : DateTime.Now;
                    // Side and open/close are parsed as integers and turned into that character
                    // code; text "49" becomes '1', and unparsable text falls back to BUY or OPEN.
                    con.EntrustBs = rdr["entrustbs"] == null ? ConstDefine.BUY : int.TryParse(rdr["entrustbs"].ToString(), out temp) ? (Char)temp : ConstDefine.BUY;
                    con.EntrustKp = rdr["entrustkp"] == null ? ConstDefine.OPEN : int.TryParse(rdr["entrustkp"].ToString(), out temp) ? (Char)temp : ConstDefine.OPEN;
                    con.EntrustPrice = rdr["entrustprice"] == null ? "" : rdr["entrustprice"].ToString();
                    con.timetype = rdr["timetype"] == null ? 0 : (TimeType)rdr["timetype"];
                    // A direct bool cast; unlike isovertickadded further down, a DBNull value is
                    // not screened here.
                    con.IsAdditional = rdr["isadditional"] == null ? false : (bool)rdr["isadditional"];
                    con.AddPriceExpress = rdr["addpriceexpress"] == null ? "" : rdr["addpriceexpress"].ToString();
                    con.AddPriceEx = rdr["addpriceex"] == null ? 0 : double.TryParse(rdr["addpriceex"].ToString(), out val) ? val : 0;
                    con.SLType = rdr["sltype"] == null ? 0 : (StopLossType)rdr["sltype"];
                    con.LProfitPrice = rdr["lprofitprice"] == null ? 0 : double.TryParse(rdr["lprofitprice"].ToString(), out val) ? val : 0;
                    con.LLossPrice = rdr["llossprice"] == null ? 0 : double.TryParse(rdr["llossprice"].ToString(), out val) ? val : 0;
                    con.EntrustNo = rdr["entrustno"] == null ? 0 : int.TryParse(rdr["entrustno"].ToString(), out temp) ? temp : 0;
                    con.StepPrice = rdr["stepprice"] == null ? 0 : double.TryParse(rdr["stepprice"].ToString(), out val) ? val : 0;
                    con.CodeType = rdr["codetype"] == null ? "" : rdr["codetype"].ToString();
                    con.BusinessPrice = rdr["businessprice"] == null ? 0 : double.TryParse(rdr["businessprice"].ToString(), out val) ? val : 0;
                    con.EntrustTime = rdr["entrusttime"] == null ? DateTime.Now : DateTime.TryParse(rdr["entrusttime"].ToString(), out tempTime) ? tempTime : DateTime.Now;
                    // Message is the only text field whose fallback is null instead of an empty
                    // string.
                    con.Message = rdr["message"] == null ? null : rdr["message"].ToString();
                    con.GenerateData = rdr["generatedata"] == null ? 0 : int.TryParse(rdr["generatedata"].ToString(), out temp) ? temp : 0;
                    // The null-conditional chain makes a missing value "", and a DBNull's ToString
                    // also gives "", so both end up empty.
                    con.FundAccount = rdr["fundaccount"]?.ToString() ?? "";
                    con.TraderID = rdr["traderid"]?.ToString() ?? "";
                    con.BrokerID = rdr["brokerid"]?.ToString() ?? "";
                    con.ProdAccount = rdr["prodaccount"]?.ToString() ?? "";
                    // Parsed as an int and then narrowed through ushort to a char; 65 gives 'A',
                    // and unparsable text gives the character with code 0.
                    con.AccessPlatType = (char)(rdr["accessplattype"] == null ? 0 : (int.TryParse(rdr["accessplattype"].ToString(), out temp) ? (ushort)temp : 0));
                    con.CombiNo = rdr["combino"]?.ToString() ?? "";
                    // Checks both null and DBNull before the cast, so an empty column reads as
                    // false instead of throwing.
                    con.IsOverTickAdded = rdr["isovertickadded"] != null && !(rdr["isovertickadded"] is DBNull) && (bool)rdr["isovertickadded"];
                    con.OverTick = rdr["overtick"] == null ? 0 : int.TryParse(rdr["overtick"].ToString(), out temp) ? temp : 0;
                    // Goes through double parsing and then truncates, so a stored "3.9" yields 3
                    // and an unparsable value yields 0.
                    con.ExtraParamLen = (int)ValToDouble(rdr, "extraparamlen");
                    // The blob is copied into ExtraParam as raw bytes, or null when the column is
                    // DBNull.
                    con.ExtraParam = ValToByte(rdr, "extraparam");
                    //为兼容原有数据记录
                    if (rdr["hedgetype"] == null || !int.TryParse(rdr["hedgetype"].ToString(), out temp))
                    {
                        // Rows without a readable hedge type get the character '0' (code 48), not
                        // the character with code 0.
                        con.HedgeType = '0';
                    }
                    else
                    {
                        // A parsed number becomes the character with that code, so 48 also gives
                        // '0'.
                        con.HedgeType = (char)(ushort)temp;
                    }

                    if (rdr["weavetype"] == null || !int.TryParse(rdr["weavetype"].ToString(), out temp))
                    {
                        con.Weavetype = '0';
                    }
                    else
                    {
                        con.Weavetype = (char)(ushort)temp;
                    }

                    // This hand-off is the only output of Select; if the service is unset, the
                    // resulting exception is caught and logged once per row.
                    _productAssistService.SetConditionInfo(account, con);
                }
                catch (Exception ex)
                {
                    // The row is logged and skipped, and the loop goes on to the next row.
                    NLogger.LogSysError(ex, "加载条件单!");
                }
            }
            // Closing happens only when the loop finishes normally; an exception from Read or
            // ExecuteReader escapes Select.
            rdr.Close();
            selectCmd.Dispose();
        }

        /// <summary>
        /// Overwrites every stored field except the key pair, account and condition id, which
        /// select the row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update(string account, ConditionInfo coninfo)
        {
            var threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (conn == null) return;

            var cmd = new SQLiteCommand(conn);
            try
            {
                // No row is created when the key pair matches nothing; the statement simply
                // changes zero rows.
                cmd.CommandText = "UPDATE conditioninfo SET cdtype = @cdtype, booktype = @booktype,updatetime = @updatetime, cdstatu = @cdstatu, entrustcode = @entrustcode, exchangetype = @exchangetype, lastpriceex = @lastpriceex, lastexpress = @lastexpress, triggertime = @triggertime, entrustbs = @entrustbs, entrustkp = @entrustkp, entrustprice = @entrustprice, entrustamount = @entrustamount, timetype = @timetype, isadditional = @isadditional, addpriceexpress = @addpriceexpress, addpriceex = @addpriceex, sltype = @sltype, lprofitprice = @lprofitprice, llossprice = @llossprice, entrustno = @entrustno, stepprice = @stepprice, codetype = @codetype, businessprice = @businessprice, entrusttime = @entrusttime, message = @message,generatedata = @generatedata,fundaccount = @fundaccount,traderid = @traderid,brokerid = @brokerid,prodAccount = @prodAccount, accessplattype = @aPlatType, combiNo = @combiNo, isovertickadded = @isOverTickAdded, overTick = @overTick,extraparamlen = @extraParamLen,extraparam = @extraParam,hedgetype=@hedgeType,weavetype=@weavetype" +
                                  " WHERE account = @account AND conditionid = @conditionid";

                // Inside the try, so a null coninfo fails on its first property read and is logged
                // instead of thrown.
                cmd.Parameters.AddWithValue("@account", account);
                cmd.Parameters.AddWithValue("@conditionid", coninfo.ConditionID);
                cmd.Parameters.AddWithValue("@cdtype", coninfo.CDType);
                cmd.Parameters.AddWithValue("@booktype", coninfo.BookType);
                cmd.Parameters.AddWithValue("@updatetime", coninfo.UpdateTime);
                // Same Needtrigger-to-Wait rule as Insert, so the two writers store status the
                // same way.
                if (coninfo.CDStatu == ConditionStatu.Needtrigger)
                {
                    cmd.Parameters.AddWithValue("@cdstatu", ConditionStatu.Wait);//此处取出来默认不触发，写入数据库默认为待触发
                }
                else
                {
                    cmd.Parameters.AddWithValue("@cdstatu", coninfo.CDStatu);
                }
                cmd.Parameters.AddWithValue("@entrustcode", coninfo.EntrustCode);
                cmd.Parameters.AddWithValue("@exchangetype", coninfo.ExchangeType);
                cmd.Parameters.AddWithValue("@lastpriceex", coninfo.LastPriceEx);
                cmd.Parameters.AddWithValue("@lastexpress", coninfo.LastExpress);
                cmd.Parameters.AddWithValue("@triggertime", coninfo.TriggerTime);
                cmd.Parameters.AddWithValue("@entrustbs", coninfo.EntrustBs);
                cmd.Parameters.AddWithValue("@entrustkp", coninfo.EntrustKp);
                cmd.Parameters.AddWithValue("@entrustprice", coninfo.EntrustPrice);
                cmd.Parameters.AddWithValue("@entrustamount", coninfo.EntrustAmount);
                cmd.Parameters.AddWithValue("@timetype", coninfo.timetype);
                cmd.Parameters.AddWithValue("@isadditional", coninfo.IsAdditional);
                cmd.Parameters.AddWithValue("@addpriceexpress", coninfo.AddPriceExpress);
                cmd.Parameters.AddWithValue("@addpriceex", coninfo.AddPriceEx);
                cmd.Parameters.AddWithValue("@sltype", coninfo.SLType);
                cmd.Parameters.AddWithValue("@lprofitprice", coninfo.LProfitPrice);
                cmd.Parameters.AddWithValue("@llossprice", coninfo.LLossPrice);
                cmd.Parameters.AddWithValue("@entrustno", coninfo.EntrustNo);
                cmd.Parameters.AddWithValue("@stepprice", coninfo.StepPrice);
                cmd.Parameters.AddWithValue("@codetype", coninfo.CodeType);
                cmd.Parameters.AddWithValue("@businessprice", coninfo.BusinessPrice);
                cmd.Parameters.AddWithValue("@entrusttime", coninfo.EntrustTime);
                cmd.Parameters.AddWithValue("@message", coninfo.Message);
                cmd.Parameters.AddWithValue("@generatedata", coninfo.GenerateData);
                cmd.Parameters.AddWithValue("@fundaccount", coninfo.FundAccount);
                cmd.Parameters.AddWithValue("@traderid", coninfo.TraderID);
                cmd.Parameters.AddWithValue("@brokerid", coninfo.BrokerID);

                cmd.Parameters.AddWithValue("@prodAccount", coninfo.ProdAccount);
                cmd.Parameters.AddWithValue("@aPlatType", coninfo.AccessPlatType);
                cmd.Parameters.AddWithValue("@combiNo", coninfo.CombiNo);
                cmd.Parameters.AddWithValue("@isOverTickAdded", coninfo.IsOverTickAdded);
                cmd.Parameters.AddWithValue("@overTick", coninfo.OverTick);
                cmd.Parameters.AddWithValue("@extraParamLen", coninfo.ExtraParamLen);
                cmd.Parameters.AddWithValue("@extraParam", coninfo.ExtraParam);
                cmd.Parameters.AddWithValue("@hedgeType", coninfo.HedgeType);
                cmd.Parameters.AddWithValue("@weavetype", coninfo.Weavetype);
                cmd.ExecuteNonQuery();
                cmd.Dispose();

            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "更新条件单!");
            }
        }

        /// <summary>
        /// Returns the column as a double: 0 when the value is null, and also 0 when TryParse
        /// fails, since TryParse writes 0 to its out argument on failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double ValToDouble(SQLiteDataReader rdr, string colname)
        {
            double val = 0;
            var value = rdr[colname];
            if (value != null)
            {
                // DBNull's ToString is "", which does not parse, so DBNull also ends up as 0.
                double.TryParse(value.ToString(), out val);
            }
            return val;
        }

        /// <summary>
        /// Gives the column's ToString, or an empty string when the indexer returns null; a DBNull
        /// therefore also yields "".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ValToString(SQLiteDataReader rdr, string colname)
        {
            var value = rdr[colname];
            if (value != null)
            {
                return value.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Parses the column text as a single character; '0' only survives when the value is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Char ValToChar(SQLiteDataReader rdr, string colname)
        {
            Char cval = '0';
            var value = rdr[colname];
            if (value != null)
            {
                // Char.TryParse accepts exactly one character, so "A" gives 'A', while "AB" or ""
                // fails and sets the result to '\0'.
                Char.TryParse(value.ToString(), out cval);
            }
            return cval;
        }

        /// <summary>
        /// Reads a blob column as a byte array, returning null for DBNull.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] ValToByte(SQLiteDataReader rdr, string colname)
        {
            var value = rdr[colname];
            // Only DBNull is screened; any other non-array value fails at the byte[] cast.
            if (value.GetType() != typeof(DBNull))
            {
                byte[] val = (byte[]) value;
                return (byte[]) rdr[colname];
            }
            return null;
        }
    }
}
