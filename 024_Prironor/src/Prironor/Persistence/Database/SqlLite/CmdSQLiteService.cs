/*
 * Stores and reads trade commands and their order legs in SQLite tables, and works out
 * per-strategy positions from past and current commands. Each public method gets the connection
 * registered for the calling thread from SqlService. Each returns -1 if no connection is
 * registered for that thread or if a database call throws, and returns 0 (or a count) on success.
 * Insert and InsertEntrust get a serial from CommServer and build a PositionStr from it, and the
 * two Select overloads use that value as a paging cursor. Update is a single entry point that
 * passes a CmdUpdateParam to the private update, stop, delete and day-roll routines. InitDate must
 * run before a new trading day's commands are written, because it moves the current commands to
 * history and empties the working tables.
 */
namespace Prironor.Persistence.Database.SqlLite
{
    using Prironor.DataModel.TradeCmd;
    using Prironor.Log;
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.Threading;

    internal class CmdSQLiteService
    {
        /// <summary>
        /// Table names. Only Insert and DeleteTradeCmd read CmdTableName; the other queries write
        /// the same names as literals, so renaming a table means editing both the constants and
        /// those strings.
        /// </summary>
        private const string CmdTableName = "TradeCmd";
        private const string CmdEntrustTableName = "TradeCmdEntrust";
        private const string CmdBaseSerialCounter = "BaseSerialCounter";
        private const string HisCmdTableName = "HisTradeCmd";
        /// <summary>Serial counter of the trade commands (the order legs use CommServer.CMD_LEG_ENTRUST).</summary>
        private const int CMD_TRADE = 101;
        /// <summary>
        /// Built once when the type is initialised. Every caller shares this instance, which holds
        /// no per-call state; all database state lives in the per-thread connections.
        /// </summary>
        private static CmdSQLiteService _instance = new CmdSQLiteService();

        /// <summary>
        /// Returns the shared instance. It is never null, because the static initializer creates it
        /// before first use.
        /// </summary>
        public static CmdSQLiteService GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Starts a new trading day. If initDate is later than every InitDate stored in TradeCmd,
        /// the current commands are copied to history and the working tables are emptied. Otherwise
        /// nothing changes. Returns 0 either way, or -1 if no connection or on an exception. Each
        /// statement runs on its own, so a failure partway through leaves the earlier steps in
        /// effect.
        /// </summary>
        public int InitDate(int initDate)
        {
            SQLiteConnection connByThreadId;
            // Connections are looked up by the current managed thread id as a string, so the same
            // thread must have registered a connection with SqlService beforehand.
            int managedThreadId = Thread.CurrentThread.ManagedThreadId;
            string key = managedThreadId.ToString();
            connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
            if (connByThreadId == null)
            {
                return -1;
            }
            try
            {
                SQLiteDataReader @record;
                SQLiteCommand command = new SQLiteCommand(connByThreadId);
                // An empty TradeCmd makes max() return NULL. getDouble turns that into 0, so any
                // positive initDate then takes the roll-over branch.
                command.CommandText = string.Format("select max(InitDate) as max_initdate from {0}", "TradeCmd");
                @record = command.ExecuteReader();
                int maxInitDate = 0;
                if (@record.Read())
                {
                    // The aggregate comes back as a number. It is parsed through text into a
                    // double and then truncated to int.
                    maxInitDate = (int) this.getDouble(@record, "max_initdate");
                }
                @record.Close();
                command.Prepare();
                // Strictly greater, so calling again with the same day does nothing. For example,
                // with a stored maximum of 7, initDate 7 keeps the tables and initDate 8 archives
                // them.
                if (initDate > maxInitDate)
                {
                    // Copies every current command into HisTradeCmd. REPLACE lets a row that
                    // clashes with an existing history row overwrite it instead of failing.
                    // TriggerID, TriggerExtraParamLen and TriggerExtraParam are not in the column
                    // list, so history gets that table's defaults for them.
                    command.CommandText = string.Format("replace into {0} (CmdId, User, Type, ExchangeType, Code, Bs, PriceType, Price, Amount, TradeAmount, TradePrice, CancelAmount, CombiNo, ExtraParamLen, ExtraParam " + ", RunStatus, StrategyStatus, Message, InitDate, OrderDate, OrderTime, TraderId " + ", ProdAccount, UpdateTime, Remark, PositionStr)\r\n                                                                    select CmdId, User, Type, ExchangeType, Code, Bs, PriceType, Price, Amount, TradeAmount, TradePrice, CancelAmount, CombiNo, ExtraParamLen, ExtraParam " + ", RunStatus, StrategyStatus, Message, InitDate, OrderDate, OrderTime, TraderId " + ", ProdAccount, UpdateTime, Remark, PositionStr from {1};", "HisTradeCmd", "TradeCmd");
                    command.ExecuteNonQuery();
                    // The deletes must follow the copy: running them first would lose the day's
                    // commands before they reach history.
                    command.CommandText = string.Format("Delete from {0}", "TradeCmd");
                    command.ExecuteNonQuery();
                    command.CommandText = string.Format("Delete from {0}", "TradeCmdEntrust");
                    command.ExecuteNonQuery();
                    // The serial counter table is emptied together with the commands and legs, so
                    // the counters do not carry over from the previous day's rows.
                    command.CommandText = string.Format("Delete from {0}", "BaseSerialCounter");
                    command.ExecuteNonQuery();
                }
                command.Dispose();
            }
            catch (Exception exception)
            {
                NLogger.LogSysError(exception, "CmdSQLiteService.Insert");
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Returns how many commands user has stored for initDate, read from count(1). For example,
        /// three matching rows give 3. Returns -1 if no connection or on an exception.
        /// </summary>
        public int GetLastSequence(string user, int initDate)
        {
            SQLiteConnection connByThreadId;
            int sequence;
            int managedThreadId = Thread.CurrentThread.ManagedThreadId;
            string key = managedThreadId.ToString();
            connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
            sequence = 0;
            if (connByThreadId == null)
            {
                return -1;
            }
            try
            {
                SQLiteDataReader @record;
                SQLiteCommand command = new SQLiteCommand(connByThreadId);
                // count(1) always returns exactly one row, so the loop below sets sequence once;
                // with no matching rows it gives 0.
                command.CommandText = string.Format("select count(1) as Sequence from {0} where User=@User and InitDate=@InitDate", "TradeCmd");
                command.Parameters.AddWithValue("@User", user);
                command.Parameters.AddWithValue("@InitDate", initDate);

                @record = command.ExecuteReader();
                while (@record.Read())
                {
                    sequence = (int) this.getDouble(@record, "Sequence");
                }
                // An open reader keeps this thread's connection reading, which blocks the queue's
                // writes.
                @record.Close();
            }
            catch (Exception exception)
            {
                NLogger.LogSysError(exception, "CmdSQLiteService.GetLastSequence");
                return -1;
            }
            return sequence;
        }

        /// <summary>
        /// Stores one trade command for user. PositionStr is the command's InitDate followed by a
        /// serial padded to 10 digits, as for the order legs, so Select pages commands in insertion
        /// order.
        /// </summary>
        public int Insert(string user, Prironor.DataModel.TradeCmd.TradeCmd cmd)
        {
            // Looks up the calling thread's connection; without one the command is not stored and
            // -1 is returned.
            SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(Thread.CurrentThread.ManagedThreadId.ToString());
            if (connByThreadId == null)
            {
                return -1;
            }
            try
            {
                // The serial is taken before anything is written. A negative serial ends the call
                // with -1, leaving the table and cmd.PositionStr unchanged.
                int serialNo = CommServer.GetSerialNo(CMD_TRADE);
                if (serialNo < 0)
                {
                    NLogger.LogBusiError("GetSerialNo Err", "");
                    return -1;
                }
                // The cursor value is written back into cmd, so the caller's object carries it
                // after the call. For example, InitDate 7 and serial 42 give "70000000042".
                // Comparisons on this column are text comparisons.
                cmd.PositionStr = string.Format("{0}{1:D10}", cmd.InitDate, serialNo);
                SQLiteCommand command = new SQLiteCommand(connByThreadId);
                // StrategyKey goes into the Type column, and WeaveType into PriceType. The
                // char-valued fields (Bs, PriceType, RunStatus, StrategyStatus) are stored as
                // one-character strings, which is the form getChar parses back in Select.
                command.CommandText = string.Format("insert into {0} (CmdId, User, Type, ExchangeType, Code, Bs, PriceType, Price, Amount, TradeAmount, TradePrice, CancelAmount, CombiNo, ExtraParamLen, ExtraParam, TriggerID, TriggerExtraParamLen, TriggerExtraParam, RunStatus, StrategyStatus, Message, InitDate, OrderDate, OrderTime, TraderId, ProdAccount, UpdateTime, Remark, PositionStr) "
                    + "values (@CmdId, @User, @Type, @ExchangeType, @Code, @Bs, @PriceType, @Price, @Amount, @TradeAmount, @TradePrice, @CancelAmount, @CombiNo, @ExtraParamLen, @ExtraParam, @TriggerID, @TriggerExtraParamLen, @TriggerExtraParam, @RunStatus, @StrategyStatus, @Message, @InitDate, @OrderDate, @OrderTime, @TraderId, @ProdAccount, @UpdateTime, @Remark, @PositionStr)", CmdTableName);
                command.Parameters.AddWithValue("@CmdId", cmd.CmdId);
                command.Parameters.AddWithValue("@User", user);
                command.Parameters.AddWithValue("@Type", cmd.StrategyKey);
                command.Parameters.AddWithValue("@ExchangeType", cmd.ExchangeType);
                command.Parameters.AddWithValue("@Code", cmd.EntrustCode);
                command.Parameters.AddWithValue("@Bs", cmd.EntrustBs.ToString());
                command.Parameters.AddWithValue("@PriceType", cmd.WeaveType.ToString());
                command.Parameters.AddWithValue("@Price", cmd.EntrustPrice);
                command.Parameters.AddWithValue("@Amount", cmd.EntrustAmount);
                command.Parameters.AddWithValue("@TradeAmount", cmd.TradeAmount);
                command.Parameters.AddWithValue("@TradePrice", cmd.TradePrice);
                command.Parameters.AddWithValue("@CancelAmount", cmd.CancelAmount);
                command.Parameters.AddWithValue("@CombiNo", cmd.CombiNo);
                command.Parameters.AddWithValue("@ExtraParamLen", cmd.ExtraParamLen);
                command.Parameters.AddWithValue("@ExtraParam", cmd.ExtraParam);
                command.Parameters.AddWithValue("@TriggerID", cmd.TriggerID);
                command.Parameters.AddWithValue("@TriggerExtraParamLen", cmd.TriggerExtraParamLen);
                command.Parameters.AddWithValue("@TriggerExtraParam", cmd.TriggerExtraParam);
                command.Parameters.AddWithValue("@RunStatus", cmd.RunStatus.ToString());
                command.Parameters.AddWithValue("@StrategyStatus", cmd.StrategyStatus.ToString());
                command.Parameters.AddWithValue("@Message", cmd.Message);
                command.Parameters.AddWithValue("@InitDate", cmd.InitDate);
                command.Parameters.AddWithValue("@OrderDate", cmd.OrderDate);
                command.Parameters.AddWithValue("@OrderTime", cmd.OrderTime);
                command.Parameters.AddWithValue("@TraderId", cmd.TraderId);
                command.Parameters.AddWithValue("@ProdAccount", cmd.ProdAccount);
                command.Parameters.AddWithValue("@UpdateTime", cmd.UpdateTime);
                command.Parameters.AddWithValue("@Remark", cmd.Remark);
                command.Parameters.AddWithValue("@PositionStr", cmd.PositionStr);
                command.ExecuteNonQuery();
                command.Dispose();
            }
            catch (Exception exception)
            {
                NLogger.LogSysError(exception, "CmdSQLiteService.Insert");
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Removes one of user's commands by CmdId.
        /// </summary>
        private int DeleteTradeCmd(string user, string cmdId)
        {
            SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(Thread.CurrentThread.ManagedThreadId.ToString());
            if (connByThreadId == null)
            {
                return -1;
            }
            try
            {
                SQLiteCommand command = new SQLiteCommand(connByThreadId);
                // Both CmdId and User must match, so a command id belonging to another user
                // deletes nothing and still returns 0.
                command.CommandText = string.Format("delete from {0} where CmdId=@CmdId and User=@User", CmdTableName);
                command.Parameters.AddWithValue("@CmdId", cmdId);
                command.Parameters.AddWithValue("@User", user);
                command.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                NLogger.LogSysError(exception, "CmdSQLiteService.DeleteTradeCmd");
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Stores one order leg under the command's CmdId. Its PositionStr is built from the
        /// current trade date in PBoxContext, not from order.InitDate, followed by a 10-digit
        /// serial from the leg counter. Returns -1 if no connection, if the serial is negative, or
        /// on an exception.
        /// </summary>
        public int InsertEntrust(string user, CmdLegEntrustInfo order)
        {
            SQLiteConnection connByThreadId;
            int managedThreadId = Thread.CurrentThread.ManagedThreadId;
            string key = managedThreadId.ToString();
            connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
            if (connByThreadId == null)
            {
                return -1;
            }
            try
            {
                // Legs draw serials from their own counter, separate from the trade-command
                // counter behind CMD_TRADE.
                int serialNo = CommServer.GetSerialNo(CommServer.CMD_LEG_ENTRUST);
                if (serialNo < 0)
                {
                    NLogger.LogBusiError("GetSerialNo Err", "");
                    return -1;
                }
                else
                {
                    // For example, trade date 7 and serial 5 give "70000000005". Unlike Insert,
                    // the value is not written back into order.
                    string positionStr = string.Format("{0}{1:D10}", Prironor.Common.Public.PBoxContext.TradeDate, serialNo);
                    SQLiteCommand command = new SQLiteCommand(connByThreadId);
                    // The statement uses positional placeholders, so the values below are added in
                    // the same order as the column list. Any new column needs its value added at
                    // the matching position.
                    command.CommandText = string.Format("insert into {0}(CmdId, ChildCmdId, EntrustNo, EntrustReference, SessionNo, ExchType,\r\n                                                                      OperatorNo, FundAccount, Code, EntrustBs, FuturesDirection, \r\n                                                                      HedgeType, EntrustPrice, EntrustAmount, BusinessAmount, WithdrawAmount, \r\n                                                                      EntrustStatus, InitDate, EntrustTime, ConfirmId, ErrorMessage, PositionStr) \r\n                                                               values(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", "TradeCmdEntrust");
                    command.Parameters.AddWithValue("@CmdId", order.CmdId);
                    command.Parameters.AddWithValue("@ChildCmdId", order.ChildCmdId);
                    command.Parameters.AddWithValue("@EntrsutNo", order.EntrustNo);
                    command.Parameters.AddWithValue("@EntrustReference", order.EntrustReference);
                    command.Parameters.AddWithValue("@SessionNo", order.SessionNo);
                    command.Parameters.AddWithValue("@ExchType", order.ExchangeType);
                    // The OperatorNo column receives the calling user, not a field of the leg.
                    command.Parameters.AddWithValue("@OperatorNo", user);
                    command.Parameters.AddWithValue("@FundAccount", order.FundAccount);
                    command.Parameters.AddWithValue("@Code", order.EntrustCode);
                    command.Parameters.AddWithValue("@EntrustBs", order.EntrustBs.ToString());
                    command.Parameters.AddWithValue("@FuturesDirection", order.EntrustKp.ToString());
                    command.Parameters.AddWithValue("@HedgeType", order.Hedge.ToString());
                    command.Parameters.AddWithValue("@EntrustPrice", order.EntrustPrice);
                    command.Parameters.AddWithValue("@EntrustAmount", order.EntrustAmount);
                    command.Parameters.AddWithValue("@BusinessAmount", order.BusinessAmount);
                    command.Parameters.AddWithValue("@WithdrawAmount", order.WithdrawAmount);
                    command.Parameters.AddWithValue("@EntrustStatus", order.EntrustStatus.ToString());
                    command.Parameters.AddWithValue("@InitDate", order.InitDate);
                    command.Parameters.AddWithValue("@EntrustTime", order.EntrustTime);
                    command.Parameters.AddWithValue("@ConfirmId", order.ConfirmId);
                    // Every new leg starts with an empty ErrorMessage.
                    command.Parameters.AddWithValue("@ErrorMessage", "");
                    command.Parameters.AddWithValue("@PositionStr", positionStr);
                    command.ExecuteNonQuery();
                    command.Dispose();
                }
            }
            catch (Exception exception)
            {
                NLogger.LogSysError(exception, "CmdSQLiteService.InsertEntrust");
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Appends up to reqNum of the user's commands to cmds, in ascending PositionStr order.
        /// Blank user, cmdId or positionStr arguments add no filter. To read the next page, pass
        /// the last PositionStr already seen. Rows already in cmds are kept, and the list must
        /// already exist. Returns -1 if no connection or on an exception.
        /// </summary>
        public int Select(string user, string cmdId, string positionStr, int reqNum, ref List<Prironor.DataModel.TradeCmd.TradeCmd> cmds)
        {
            SQLiteConnection connByThreadId;
            int managedThreadId = Thread.CurrentThread.ManagedThreadId;
            string key = managedThreadId.ToString();
            connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
            if (connByThreadId == null)
            {
                return -1;
            }
            try
            {
                SQLiteDataReader @record;
                SQLiteCommand command = new SQLiteCommand(connByThreadId);
                string sql = string.Format("select * from {0} ", "TradeCmd");
                string conditions = string.Empty;
                // Each filter is added only when its argument is not blank. " and " is inserted
                // only when an earlier filter exists, so any combination gives valid SQL. With all
                // three blank, no where clause is added at all.
                if (!string.IsNullOrWhiteSpace(user))
                {
                    conditions = conditions + "User = @User";
                    command.Parameters.AddWithValue("@User", user);
                }
                if (!string.IsNullOrWhiteSpace(cmdId))
                {
                    if (!string.IsNullOrWhiteSpace(conditions))
                    {
                        conditions = conditions + " and ";
                    }
                    conditions = conditions + "CmdId = @CmdId";
                    command.Parameters.AddWithValue("@CmdId", cmdId);
                }
                if (!string.IsNullOrWhiteSpace(positionStr))
                {
                    if (!string.IsNullOrWhiteSpace(conditions))
                    {
                        conditions = conditions + " and ";
                    }
                    // A strict greater-than excludes the row whose PositionStr was passed in, so
                    // pages do not overlap.
                    conditions = conditions + " PositionStr > @PositionStr";
                    command.Parameters.AddWithValue("@PositionStr", positionStr);
                }
                if (conditions != string.Empty)
                {
                    sql = sql + " where " + conditions;
                }
                // reqNum is added as literal text. In SQLite, LIMIT 0 returns no rows and a
                // negative limit returns all of them.
                sql = sql + " order by PositionStr asc limit " + reqNum.ToString();
                command.CommandText = sql;
                @record = command.ExecuteReader();
                while (@record.Read())
                {
                    Prironor.DataModel.TradeCmd.TradeCmd item = new Prironor.DataModel.TradeCmd.TradeCmd();
                    // The fields read here are TradeCmd's mapping of the columns Insert wrote.
                    // PositionStr is not read back into the object.
                    item.CmdId = this.getString(@record, "CmdId");
                    item.StrategyKey = this.getString(@record, "Type");
                    item.ExchangeType = this.getString(@record, "ExchangeType");
                    item.EntrustCode = this.getString(@record, "Code");
                    item.EntrustBs = this.getChar(@record, "Bs");
                    item.EntrustPrice = this.getDouble(@record, "Price");
                    item.EntrustAmount = this.getDouble(@record, "Amount");
                    item.TraderId = this.getString(@record, "TraderId");
                    // The product account column is read into its own field.
                    item.ProdAccount = this.getString(@record, "ProdAccount");
                    item.CombiNo = this.getString(@record, "CombiNo");
                    item.ExtraParamLen = (int) this.getDouble(@record, "ExtraParamLen");
                    // getRaw returns null when the column is NULL, so ExtraParam may be null even
                    // when ExtraParamLen is nonzero in the row.
                    item.ExtraParam = this.getRaw(@record, "ExtraParam");
                    item.TriggerID = this.getString(@record, "TriggerID");
                    item.TriggerExtraParamLen = (int) this.getDouble(@record, "TriggerExtraParamLen");
                    item.TriggerExtraParam = this.getRaw(@record, "TriggerExtraParam");
                    item.RunStatus = this.getChar(@record, "RunStatus");
                    item.StrategyStatus = this.getChar(@record, "StrategyStatus");
                    item.Message = this.getString(@record, "Message");
                    item.InitDate = (int) this.getDouble(@record, "InitDate");
                    item.OrderDate = (int) this.getDouble(@record, "OrderDate");
                    item.OrderTime = (int) this.getDouble(@record, "OrderTime");
                    item.TradeAmount = (int) this.getDouble(@record, "TradeAmount");
                    item.TradePrice = this.getDouble(@record, "TradePrice");
                    item.CancelAmount = (int) this.getDouble(@record, "CancelAmount");
                    item.UpdateTime = (int) this.getDouble(@record, "UpdateTime");
                    item.Remark = this.getString(@record, "Remark");
                    // A conversion failure on any row throws to the catch below. Rows added before
                    // that failure stay in cmds, yet the call returns -1.
                    cmds.Add(item);
                }
                @record.Close();
            }
            catch (Exception exception)
            {
                NLogger.LogSysError(exception, "CmdSQLiteService.Insert");
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Same paging as the command overload, but over the TradeCmdEntrust table. The user
        /// argument is not used in the query; legs are chosen by cmdId and the PositionStr cursor
        /// only.
        /// </summary>
        public int Select(string user, string cmdId, string positionStr, int reqNum, ref List<CmdLegEntrustInfo> legEntrusts)
        {
            SQLiteConnection connByThreadId;
            int managedThreadId = Thread.CurrentThread.ManagedThreadId;
            string key = managedThreadId.ToString();
            connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
            if (connByThreadId == null)
            {
                return -1;
            }
            try
            {
                SQLiteDataReader @record;
                SQLiteCommand command = new SQLiteCommand(connByThreadId);
                string sql = string.Format("select * from {0} ", "TradeCmdEntrust");
                string conditions = string.Empty;
                if (!string.IsNullOrWhiteSpace(cmdId))
                {
                    conditions = conditions + "CmdId = @CmdId";
                    command.Parameters.AddWithValue("@CmdId", cmdId);
                }
                if (!string.IsNullOrWhiteSpace(positionStr))
                {
                    if (!string.IsNullOrWhiteSpace(conditions))
                    {
                        conditions = conditions + " and ";
                    }
                    conditions = conditions + " PositionStr > @PositionStr";
                    command.Parameters.AddWithValue("@PositionStr", positionStr);
                }
                if (conditions != string.Empty)
                {
                    sql = sql + " where " + conditions;
                }
                // As with commands, reqNum is added as literal LIMIT text, and the ordering is the
                // same text ordering of PositionStr.
                sql = sql + " order by PositionStr asc limit " + reqNum.ToString();
                command.CommandText = sql;
                @record = command.ExecuteReader();
                while (@record.Read())
                {
                    CmdLegEntrustInfo info = new CmdLegEntrustInfo();
                    info.CmdId = this.getString(@record, "CmdId");
                    info.ChildCmdId = this.getString(@record, "ChildCmdId");
                    info.EntrustNo = (int) this.getDouble(@record, "EntrustNo");
                    info.EntrustReference = this.getString(@record, "EntrustReference");
                    info.SessionNo = (int) this.getDouble(@record, "SessionNo");
                    info.ExchangeType = this.getString(@record, "ExchType");
                    info.FundAccount = this.getString(@record, "FundAccount");
                    info.EntrustCode = this.getString(@record, "Code");
                    info.EntrustBs = this.getChar(@record, "EntrustBs");
                    info.EntrustKp = this.getChar(@record, "FuturesDirection");
                    info.Hedge = this.getChar(@record, "HedgeType");
                    info.EntrustPrice = this.getDouble(@record, "EntrustPrice");
                    info.EntrustAmount = (int) this.getDouble(@record, "EntrustAmount");
                    info.BusinessAmount = (int) this.getDouble(@record, "BusinessAmount");
                    info.WithdrawAmount = (int) this.getDouble(@record, "WithdrawAmount");
                    info.EntrustStatus = this.getChar(@record, "EntrustStatus");
                    info.InitDate = (int) this.getDouble(@record, "InitDate");
                    info.EntrustTime = (int) this.getDouble(@record, "EntrustTime");
                    info.ConfirmId = this.getString(@record, "ConfirmId");
                    info.ErrorMessage = this.getString(@record, "ErrorMessage");
                    // This overload fills PositionStr, so the last leg in the list provides the
                    // cursor for the next call.
                    info.PositionStr = this.getString(@record, "PositionStr");
                    legEntrusts.Add(info);
                }
                @record.Close();
            }
            catch (Exception exception)
            {
                NLogger.LogSysError(exception, "CmdSQLiteService.SelectLegEntrusts");
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Dispatches one update request. content must be a CmdUpdateParam, otherwise -1 is
        /// returned. After that the result is 0 whatever the chosen routine returns, including for
        /// an unknown UpdateType; the routines' own -1 results are logged, not passed back.
        /// </summary>
        public int Update(string user, object content)
        {
            // Param holds a different payload per case: a TradeCmd for the two TradeCmd updates, a
            // boxed int for InitDate, a string CmdId for Delete, and nothing used for SetAllStop.
            CmdUpdateParam param = content as CmdUpdateParam;
            if (param == null)
            {
                return -1;
            }
            UpdateType switchExpr = param.UpdateType;
            switch (switchExpr)
            {
                case UpdateType.UpdateTradeCmdRunStatus:
                {
                    CmdUpdateParam loc1 = param;
                    Prironor.DataModel.TradeCmd.TradeCmd tradeCmd = loc1.Param as Prironor.DataModel.TradeCmd.TradeCmd;
                    this.UpdateTradeCmdRunStatus(tradeCmd);
                    break;
                }
                case UpdateType.UpdateTradeCmdPrice:
                {
                    CmdUpdateParam loc2 = param;
                    Prironor.DataModel.TradeCmd.TradeCmd tradeCmd = loc2.Param as Prironor.DataModel.TradeCmd.TradeCmd;
                    this.UpdateTradeCmdPrice(tradeCmd);
                    break;
                }
                case UpdateType.InitDate:
                {
                    // An unboxing cast. If Param is not a boxed int, it throws
                    // InvalidCastException out of Update, because this method has no catch.
                    int initDate = (int) param.Param;
                    this.InitDate(initDate);
                    break;
                }
                case UpdateType.SetAllStop:
                    this.SetAllStop(user);
                    break;
                // Accepted but does nothing; the call still returns 0.
                case UpdateType.UpdateTradeCmd:
                    break;
                case UpdateType.Delete:
                    this.DeleteTradeCmd(user, param.Param as string);
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Builds one net position per strategy (Type) and code from every filled command whose
        /// InitDate is between BeginDate and EndDate inclusive, reading both HisTradeCmd and
        /// TradeCmd. Results are appended to cmdPostion. Returns -1 if no connection or on an
        /// exception.
        /// </summary>
        public int SelectCmdPosition(int BeginDate, int EndDate, ref List<Prironor.DataModel.TradeCmd.CmdPosition> cmdPostion)
        {
            SQLiteConnection connByThreadId;
            int managedThreadId = Thread.CurrentThread.ManagedThreadId;
            string key = managedThreadId.ToString();
            connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
            if (connByThreadId == null)
            {
                return -1;
            }
            try
            {
                SQLiteDataReader @record;
                SQLiteCommand command = new SQLiteCommand(connByThreadId);
                string str = "select ";
                // The query works in three levels. The innermost level groups each table by code,
                // strategy and side, giving a total amount and a volume-weighted price. The middle
                // level adds the two tables together, turning the weighted prices back into totals
                // and averaging again. The outer level nets buys ('1') against sells ('2'). For
                // example, buys of 300 at 10 and sells of 100 at 12 give Direction '1',
                // PositonAmount 200, CloseAmount 100, PositionPrice 10 and CloseProfit
                // (12−10)×100=200. A flat position gets price 0.
                string str2 = str + "       h.Type as StrategyID, h.Code as InstrumentID, "
                    + "       case when h.BuyTradeAmount >= h.SaleTradeAmount then '1' else '2' end as Direction, "
                    + "       abs(h.BuyTradeAmount - h.SaleTradeAmount) as PositonAmount, "
                    + "       min(h.BuyTradeAmount, h.SaleTradeAmount) as CloseAmount, "
                    + "       case when h.BuyTradeAmount = h.SaleTradeAmount then 0 else case when h.BuyTradeAmount > h.SaleTradeAmount then h.BuyTradePrice else h.SaleTradePrice end end as PositionPrice, "
                    + "       case when h.BuyTradeAmount >= h.SaleTradeAmount then (h.SaleTradePrice - h.BuyTradePrice) * h.SaleTradeAmount else (h.SaleTradePrice - h.BuyTradePrice) * h.BuyTradeAmount end as CloseProfit "
                    + "from( "
                    + "    select d.Code, d.Type, "
                    + "           sum(d.BuyTradeAmount) as BuyTradeAmount, "
                    + "           case when sum(d.BuyTradeAmount) = 0 then 0 else sum(d.BuyTradeAmount * d.BuyTradePrice) / sum(d.BuyTradeAmount) end as BuyTradePrice, "
                    + "           sum(d.SaleTradeAmount) as SaleTradeAmount, "
                    + "           case when sum(d.SaleTradeAmount) = 0 then 0 else sum(d.SaleTradeAmount * d.SaleTradePrice) / sum(d.SaleTradeAmount) end as SaleTradePrice "
                    + "    from( "
                    + "        select  a.Code, a.Type, a.Bs, "
                    + "                case when a.Bs = '1' then sum(a.TradeAmount) else 0 end as BuyTradeAmount, "
                    + "                case when a.Bs = '1' then sum(a.TradeAmount * a.TradePrice) / sum(a.TradeAmount) else 0 end as BuyTradePrice, "
                    + "                case when a.Bs = '2' then sum(a.TradeAmount) else 0 end as SaleTradeAmount, "
                    + "                case when a.Bs = '2' then sum(a.TradeAmount * a.TradePrice) / sum(a.TradeAmount) else 0 end as SaleTradePrice "
                    + "        from HisTradeCmd a "
                    + "        where a.TradeAmount > 0 "
                    + "          and a.InitDate >= " + BeginDate.ToString() + " and a.InitDate <= " + EndDate.ToString() + " "
                    + "        group by a.Code, a.Type, a.Bs "
                    + "        union all "
                    + "        select  a.Code, a.Type, a.Bs, "
                    + "                case when a.Bs = '1' then sum(a.TradeAmount) else 0 end as BuyTradeAmount, "
                    + "                case when a.Bs = '1' then sum(a.TradeAmount * a.TradePrice) / sum(a.TradeAmount) else 0 end as BuyTradePrice, "
                    + "                case when a.Bs = '2' then sum(a.TradeAmount) else 0 end as SaleTradeAmount, "
                    + "                case when a.Bs = '2' then sum(a.TradeAmount * a.TradePrice) / sum(a.TradeAmount) else 0 end as SaleTradePrice "
                    + "        from TradeCmd a "
                    + "        where a.TradeAmount > 0 "
                    + "          and a.InitDate >= " + BeginDate.ToString() + " and a.InitDate <= " + EndDate.ToString() + " "
                    + "        group by a.Code, a.Type, a.Bs "
                    + "    ) d "
                    + "    group by d.Code, d.Type "
                    + ") h; ";
                command.CommandText = str2;
                @record = command.ExecuteReader();
                while (@record.Read())
                {
                    Prironor.DataModel.TradeCmd.CmdPosition item = new Prironor.DataModel.TradeCmd.CmdPosition();
                    item.StrategyID = this.getString(@record, "StrategyID");
                    // The query has no exchange column, so these fields are fixed. Position and
                    // total profit are left at 0 here; only the realised close profit comes from
                    // the query.
                    item.ExchangeID = "";
                    item.InstrumentID = this.getString(@record, "InstrumentID");
                    item.Direction = this.getChar(@record, "Direction");
                    item.PositionVolume = (int) this.getDouble(@record, "PositonAmount");
                    item.CloseVolume = (int) this.getDouble(@record, "CloseAmount");
                    item.PositionPrice = this.getDouble(@record, "PositionPrice");
                    // Position and total profit are not computed here; they stay at 0.0.
                    item.PositionProfit = 0.0;
                    item.CloseProfit = this.getDouble(@record, "CloseProfit");
                    item.Profit = 0.0;
                    cmdPostion.Add(item);
                }
                @record.Close();
            }
            catch (Exception exception)
            {
                NLogger.LogSysError(exception, "CmdSQLiteService.SelectCmdPosition");
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Lists every filled command row in the date range from HisTradeCmd and then TradeCmd,
        /// optionally filtered by strategy (Type) and code. Results are appended to cmdPostion
        /// without netting. No order by is given, so the row order is whatever SQLite returns.
        /// </summary>
        public int SelectCmdPositionDetail(string StrategyID, string InstrumentID, int BeginDate, int EndDate, ref List<Prironor.DataModel.TradeCmd.CmdPositionDetail> cmdPostion)
        {
            SQLiteConnection connByThreadId;
            int managedThreadId = Thread.CurrentThread.ManagedThreadId;
            string key = managedThreadId.ToString();
            connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
            if (connByThreadId == null)
            {
                return -1;
            }
            try
            {
                SQLiteDataReader @record;
                SQLiteCommand command = new SQLiteCommand(connByThreadId);
                string str = "select ";
                string str2 = str + "  d.Type as StrategyID, d.Code as InstrumentID, d.Bs as Direction, d.TradeAmount as TradeAmount, d.TradePrice as TradePrice, d.InitDate as InitDate, d.UpdateTime as UpdateTime "
                    + "from( "
                    + "    select a.Type, a.Code, a.Bs, a.TradeAmount, a.TradePrice, a.InitDate, a.UpdateTime "
                    + "    from HisTradeCmd a "
                    + "    where a.TradeAmount > 0 ";
                // Each named parameter is added only once, here, but the same name is used again
                // in the second half of the union. Both halves must therefore test the same
                // condition, so the parameter is bound for both.
                if (!string.IsNullOrWhiteSpace(StrategyID))
                {
                    str2 = str2 + "      and a.Type = @StrategyID ";
                    command.Parameters.AddWithValue("@StrategyID", StrategyID);
                }
                if (!string.IsNullOrWhiteSpace(InstrumentID))
                {
                    str2 = str2 + "      and a.Code = @InstrumentID ";
                    command.Parameters.AddWithValue("@InstrumentID", InstrumentID);
                }
                // The date bounds are integers written into the text, and the history half ends
                // with union all so that rows found in both tables are kept.
                string str3 = str2 + "          and a.InitDate >= " + BeginDate.ToString() + " and a.InitDate <= " + EndDate.ToString() + " " + "    union all ";
                string str4 = str3 + "    select a.Type, a.Code, a.Bs, a.TradeAmount, a.TradePrice, a.InitDate, a.UpdateTime  "
                    + "    from TradeCmd a "
                    + "    where a.TradeAmount > 0 ";
                // These checks must match the ones above: a filter here without the matching
                // parameter added above would leave the name unbound.
                if (!string.IsNullOrWhiteSpace(StrategyID))
                {
                    str4 = str4 + "      and a.Type = @StrategyID ";
                }
                if (!string.IsNullOrWhiteSpace(InstrumentID))
                {
                    str4 = str4 + "      and a.Code = @InstrumentID ";
                }
                string str5 = str4 + "          and a.InitDate >= " + BeginDate.ToString() + " and a.InitDate <= " + EndDate.ToString() + " ";
                // Closes the derived table d. The outer select only renames its columns.
                string str6 = str5 + ")d ";
                command.CommandText = str6;
                @record = command.ExecuteReader();
                while (@record.Read())
                {
                    Prironor.DataModel.TradeCmd.CmdPositionDetail item = new Prironor.DataModel.TradeCmd.CmdPositionDetail();
                    item.StrategyID = this.getString(@record, "StrategyID");
                    item.ExchangeID = "";
                    item.InstrumentID = this.getString(@record, "InstrumentID");
                    item.Direction = this.getChar(@record, "Direction");
                    item.CmdBusinVolume = (int) this.getDouble(@record, "TradeAmount");
                    item.CmdBusinPrice = this.getDouble(@record, "TradePrice");
                    item.CmdBusinDate = (int) this.getDouble(@record, "InitDate");
                    item.CmdBusinTime = (int) this.getDouble(@record, "UpdateTime");
                    cmdPostion.Add(item);
                }
                @record.Close();
            }
            catch (Exception exception)
            {
                NLogger.LogSysError(exception, "CmdSQLiteService.SelectCmdPosition");
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Marks every one of user's commands that is not yet in RunStatus '2' as '2', and writes a
        /// fixed stop message into Message. Rows already in '2' keep their existing message.
        /// Returns -1 if no connection or on an exception.
        /// </summary>
        private int SetAllStop(string user)
        {
            SQLiteConnection connByThreadId;
            int managedThreadId = Thread.CurrentThread.ManagedThreadId;
            string key = managedThreadId.ToString();
            connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
            if (connByThreadId == null)
            {
                return -1;
            }
            try
            {
                SQLiteCommand command = new SQLiteCommand(connByThreadId);
                // Filtering on RunStatus <> '2' means repeated calls change no rows that were
                // already stopped.
                command.CommandText = string.Format("update {0} set RunStatus = @RunStatusDes, Message = @Message where User=@User and RunStatus <> @StopStatusOrg", "TradeCmd");
                command.Parameters.AddWithValue("@User", user);
                command.Parameters.AddWithValue("@RunStatusDes", '2'.ToString());
                command.Parameters.AddWithValue("@Message", "程序退出停止");
                command.Parameters.AddWithValue("@StopStatusOrg", '2'.ToString());
                command.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                NLogger.LogSysError(exception, "CmdSQLiteService.SetAllStop");
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Writes the fill and status fields of tradeCmd into its row. The match is on CmdId alone,
        /// so every row with that id is updated whatever its User. A missing row changes nothing
        /// and still returns 0.
        /// </summary>
        private int UpdateTradeCmdRunStatus(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd)
        {
            SQLiteConnection connByThreadId;
            int managedThreadId = Thread.CurrentThread.ManagedThreadId;
            string key = managedThreadId.ToString();
            connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
            if (connByThreadId == null)
            {
                return -1;
            }
            try
            {
                SQLiteCommand command = new SQLiteCommand(connByThreadId);
                // Only progress fields are written here. Price, amount and remark are changed by
                // UpdateTradeCmdPrice, and the other columns keep what Insert stored.
                command.CommandText = string.Format("update {0} set TradeAmount=@TradeAmount, TradePrice=@TradePrice, CancelAmount=@CancelAmount, RunStatus=@RunStatus, StrategyStatus=@StrategyStatus, Message=@Message, UpdateTime=@UpdateTime where CmdId=@CmdId", "TradeCmd");
                command.Parameters.AddWithValue("@TradeAmount", tradeCmd.TradeAmount);
                command.Parameters.AddWithValue("@TradePrice", tradeCmd.TradePrice);
                command.Parameters.AddWithValue("@CancelAmount", tradeCmd.CancelAmount);
                command.Parameters.AddWithValue("@RunStatus", tradeCmd.RunStatus.ToString());
                command.Parameters.AddWithValue("@StrategyStatus", tradeCmd.StrategyStatus.ToString());
                command.Parameters.AddWithValue("@Message", tradeCmd.Message);
                command.Parameters.AddWithValue("@UpdateTime", tradeCmd.UpdateTime);
                command.Parameters.AddWithValue("@CmdId", tradeCmd.CmdId);
                command.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                NLogger.LogSysError(exception, "CmdSQLiteService.UpdateTradeCmdRunStatus");
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Replaces the entrust price, amount and remark of every row with tradeCmd's CmdId.
        /// Returns -1 if no connection or on an exception.
        /// </summary>
        private int UpdateTradeCmdPrice(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd)
        {
            SQLiteConnection connByThreadId;
            int managedThreadId = Thread.CurrentThread.ManagedThreadId;
            string key = managedThreadId.ToString();
            connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
            if (connByThreadId == null)
            {
                return -1;
            }
            try
            {
                SQLiteCommand command = new SQLiteCommand(connByThreadId);
                // Only the table name fills a placeholder in the format string; the values are
                // sent as the parameters below.
                command.CommandText = string.Format("update {0} set Price=@Price, Amount=@Amount, Remark=@Remark where CmdId=@CmdId", "TradeCmd", tradeCmd.EntrustPrice, tradeCmd.EntrustAmount, tradeCmd.CmdId);
                command.Parameters.AddWithValue("@Price", tradeCmd.EntrustPrice);
                command.Parameters.AddWithValue("@Amount", tradeCmd.EntrustAmount);
                command.Parameters.AddWithValue("@Remark", tradeCmd.Remark);
                command.Parameters.AddWithValue("@CmdId", tradeCmd.CmdId);
                command.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                NLogger.LogSysError(exception, "CmdSQLiteService.UpdateTradeCmdPrice");
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Reads a column as a double by formatting it as text and parsing it. A NULL column comes
        /// back as DBNull, whose text is empty, so the result is 0.0; non-numeric text also gives
        /// 0.0.
        /// </summary>
        private double getDouble(SQLiteDataReader record, string name)
        {
            double result = 0.0;
            object o = record[name];
            if (o != null)
            {
                // TryParse uses the current culture, and on failure it sets result to 0, so the
                // default above holds only when the parse fails or o is null.
                double.TryParse(o.ToString(), out result);
            }
            return result;
        }

        /// <summary>
        /// Returns the column's text. A NULL column yields DBNull, whose ToString is empty, so
        /// callers get "" rather than null.
        /// </summary>
        private string getString(SQLiteDataReader record, string name)
        {
            object o = record[name];
            if (o != null)
            {
                return o.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads a one-character column. TryParse always assigns its out value, and on failure
        /// (NULL, empty or longer text) that value is '\0', so the '0' default survives only when o
        /// is null.
        /// </summary>
        private char getChar(SQLiteDataReader record, string name)
        {
            char result = '0';
            object o = record[name];
            if (o != null)
            {
                char.TryParse(o.ToString(), out result);
            }
            return result;
        }

        /// <summary>
        /// Returns a blob column as a byte array, or null when the column is NULL. A non-NULL value
        /// that is not a blob makes the cast throw, which the calling Select catches and reports as
        /// -1.
        /// </summary>
        private byte[] getRaw(SQLiteDataReader record, string name)
        {
            // The column is compared by type against DBNull rather than against null, because a
            // NULL column arrives as DBNull.Value.
            if ((record[name].GetType() != DBNull.Value.GetType()))
            {
                return (byte[]) record[name];
            }
            return null;
        }
    }
}
