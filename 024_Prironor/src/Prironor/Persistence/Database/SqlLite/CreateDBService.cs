/*
 * Creates the SQLite database file from scratch and lays down its schema in one pass. CreateDB
 * makes the folder and an empty file, then opens a connection and stores it in conn. It hands over
 * to CreateTransaction, which calls the creation steps in a fixed order. Every step builds
 * commands on that shared connection inside a transaction of its own. The store tables come first
 * in one batch, then the Version table, then the UserOperateInfo and SessionLog steps, which catch
 * and log their own exceptions. Any uncaught exception from an earlier step travels up through
 * CreateDB to its caller.
 */
using System.Data.Common;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System;
using System.IO;
using Prironor.Log;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// Builds the schema in SqlDef.DbFile (Config/PBoxClient.db) over one connection. conn is
    /// opened and closed only inside CreateDB, so the other members work only while it runs.
    /// </summary>
    public class CreateDBService
    {
        /// <summary>
        /// Null until CreateDB assigns it. Every call to CreateDB replaces it with a new
        /// connection, so the field always refers to the last one made.
        /// </summary>
        private SQLiteConnection conn;

        /// <summary>
        /// NoInlining keeps this method, and each step marked the same way, as its own frame. It
        /// then shows up by name in stack traces and in logged exceptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateDB()
        {
            // GetFullPath resolves a relative DbFile against the process's current directory.
            // CreateDirectory then makes any missing folders on that path and does nothing if they
            // already exist. Without this step, CreateFile fails on a first run where the folder
            // is absent.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(SqlDef.DbFile)));
            // CreateFile writes a zero-byte file, replacing any file already at SqlDef.DbFile. So
            // calling CreateDB on an existing database discards its data.
            SQLiteConnection.CreateFile(SqlDef.DbFile);
            string connectionString = SqlDef.mConnstr;
            conn = new SQLiteConnection(connectionString);
            // Opening the connection turns the zero-byte file into an SQLite database. All later
            // steps run over this single open connection.
            conn.Open();
            CreateTransaction();
            // Reached only when CreateTransaction returns normally. An exception from the store
            // tables or the Version table skips this call, and conn is left open.
            conn.Close();
        }

        #region Create Database

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateTransaction()
        {
            // Each step commits its own transaction, so a later failure leaves earlier objects in
            // place. An exception from a step without a try block stops the rest of the sequence.
            // From AddUserOperateInfoTable on, each step logs its failure and the next one still
            // runs.
            // The data-point, meter, schema, alarm and lever steps carry no statement (an empty
            // command throws here), and the lever trigger names a view and a table (LeverView, Di)
            // this database never has, so none of them runs; CreateStoreTables makes the tables
            // the stores use.
            CreateStoreTables();

            // Runs only if every store-table statement succeeded, because CreateStoreTables has no
            // catch of its own.
            CreateVersionTable();

            // The order matters because the trigger step needs the SessionLog table made by the
            // step before it. If AddSessionLogTable fails, the trigger statement fails as well and
            // is logged.
            AddUserOperateInfoTable();
            AddSessionLogTable();
            AddSessionLogTriggerTable();
            // CreateSessionLogTriggerTable would make the same trigger again; its failure left an
            // open transaction that kept the new database locked, so it is not run.

        }
        /// <summary>
        /// The tables the stores read and write, with the columns their SQL names.
        /// </summary>
        private void CreateStoreTables()
        {
            // IF NOT EXISTS makes each statement a no-op for a table already present. SQLite
            // aliases the rowid only for INTEGER PRIMARY KEY, so ClientScaler's ChangeFlag INT
            // PRIMARY KEY is an ordinary unique key. HisTradeCmd is keyed on (CmdId, InitDate), so
            // the same CmdId can be stored once per InitDate, for example CmdId "A" with InitDate
            // 1 and with InitDate 2. SQLite does not enforce the varchar lengths.
            string[] tables =
            {
                "CREATE TABLE IF NOT EXISTS ClientScaler(ChangeFlag INT PRIMARY KEY, ComboId INT, RequestID INT);",
                "CREATE TABLE IF NOT EXISTS SelfHq(Account varchar(32), Exchange varchar(16), Code varchar(32), StockName varchar(64), OriginalExchangeType varchar(16), PRIMARY KEY(Account, Exchange, Code));",
                "CREATE TABLE IF NOT EXISTS KLINE(ACCOUNT varchar(32), CODE varchar(32), KLINETYPE INT, AVGPX double, DATE integer, BUSINESSBALANCE double, BUSINESSAMOUNT double, CLOSEPX double, HIGHPX double, LOWPX double, OPENPX double, LOWERLIMITPRICE double, PRECLOSEPX double, PREOPENINTEREST double, PRESETTLEMENT double, TIME integer, TRADINGDATE integer, WAVGPX double, UPPERLIMITPRICE double, EXCHANGETYPE varchar(16), SETTLEMENT double, OPENINTEREST double);",
                "CREATE TABLE IF NOT EXISTS Sec_Code(Code varchar(32), ExchangeType varchar(16), CodeName varchar(64), HqTypeCode varchar(16));",
                "CREATE TABLE IF NOT EXISTS ProductInfo(productaccount varchar(32) PRIMARY KEY, productname varchar(64));",
                "CREATE TABLE IF NOT EXISTS ProdAccInfo(account varchar(32), productaccount varchar(32), PRIMARY KEY(account, productaccount));",
                "CREATE TABLE IF NOT EXISTS CombCode(Account varchar(32), CombCodeId varchar(64), Name varchar(64), Type INT, PRIMARY KEY(Account, CombCodeId));",
                "CREATE TABLE IF NOT EXISTS CCLeft(Code varchar(32), ExchangeType varchar(16), Hedge INT, CombCodeId varchar(64), Account varchar(32), PRIMARY KEY(Account, CombCodeId, Code, ExchangeType));",
                "CREATE TABLE IF NOT EXISTS CCRight(Code varchar(32), ExchangeType varchar(16), Hedge INT, CombCodeId varchar(64), Account varchar(32), PRIMARY KEY(Account, CombCodeId, Code, ExchangeType));",
                "CREATE TABLE IF NOT EXISTS COMBIRELATION(COMBNO varchar(64), COMBT varchar(64));",
                "CREATE TABLE IF NOT EXISTS conditioninfo(account varchar(32), conditionid varchar(64), cdtype INT, booktype INT, updatetime varchar(32), cdstatu INT, entrustcode varchar(32), exchangetype varchar(16), lastpriceex varchar(64), lastexpress varchar(64), triggertime varchar(32), entrustbs varchar(4), entrustkp varchar(4), entrustprice double, entrustamount double, timetype INT, isadditional BOOLEAN, addpriceexpress varchar(64), addpriceex varchar(64), sltype INT, lprofitprice double, llossprice double, entrustno varchar(32), stepprice double, codetype varchar(16), businessprice double, entrusttime varchar(32), message varchar(256), generatedata varchar(32), fundaccount varchar(32), traderid varchar(32), brokerid varchar(32), prodaccount varchar(32), accessplattype varchar(4), combino varchar(32), isovertickadded BOOLEAN, overtick double, extraparamlen INT, extraparam BLOB, hedgetype varchar(4), weavetype varchar(4), PRIMARY KEY(account, conditionid));",
                "CREATE TABLE IF NOT EXISTS MonitorInfo(FundAccount varchar(32), Type INT, Data varchar(64), TradeDate integer, UpdateTime datetime, Address varchar(128), UpdateData integer);",
                "CREATE TABLE IF NOT EXISTS UserCombination(LocalID integer PRIMARY KEY AUTOINCREMENT, ServerID integer, ExchangeType varchar(16), Name varchar(64), ProductID varchar(32), ExpireDate varchar(16), SpreadFormula varchar(256), MinPriceStep double, MinBatchNum integer, MaxBatchNum integer, StrategyName varchar(64), ProductNo varchar(32), IsSplitOrder BOOLEAN);",
                "CREATE TABLE IF NOT EXISTS UserCombinationLegs(LocalID integer, SequenceID integer, Contract varchar(32), ExchangeType varchar(16), ProductID varchar(32), Direction varchar(1), Mode integer, HedgeFlag varchar(1), OCFlag varchar(1), BaseSize double, MinSustainSize double, ToleranceTick double, IsUsePriceDepth BOOLEAN, PriceDepth double, MinMoveTick double, ActiveRegion double, IsUseStopLossTick BOOLEAN, StopLossTick double, IsUseTimeTick BOOLEAN, TimeTick double, StopPriceType varchar(1), IsBaseSizeTrade BOOLEAN);",
                "CREATE TABLE IF NOT EXISTS UserCombProductSort(ProductID varchar(32) PRIMARY KEY, DisplayIndex integer);",
                "CREATE TABLE IF NOT EXISTS UserCombCodeSort(LocalID integer PRIMARY KEY, DisplayIndex integer);",
                "CREATE TABLE IF NOT EXISTS UserCombPage(PageID integer PRIMARY KEY AUTOINCREMENT, PageName varchar(64), AccountID varchar(32), DisplayIndex integer, Source varchar(64));",
                "CREATE TABLE IF NOT EXISTS UserCombPageHQ(PageID integer, UserStocksDBID integer, ExchangeType varchar(16), Code varchar(32), DisplayIndex integer);",
                "CREATE TABLE IF NOT EXISTS TradeCmd(CmdId varchar(64) PRIMARY KEY, User varchar(32), Type varchar(64), ExchangeType varchar(16), Code varchar(32), Bs varchar(1), PriceType varchar(1), Price double, Amount double, TradeAmount integer, TradePrice double, CancelAmount integer, CombiNo varchar(32), ExtraParamLen integer, ExtraParam BLOB, TriggerID varchar(64), TriggerExtraParamLen integer, TriggerExtraParam BLOB, RunStatus varchar(1), StrategyStatus varchar(1), Message varchar(256), InitDate integer, OrderDate integer, OrderTime integer, TraderId varchar(32), ProdAccount varchar(32), UpdateTime integer, Remark varchar(256), PositionStr varchar(32));",
                "CREATE TABLE IF NOT EXISTS HisTradeCmd(CmdId varchar(64), User varchar(32), Type varchar(64), ExchangeType varchar(16), Code varchar(32), Bs varchar(1), PriceType varchar(1), Price double, Amount double, TradeAmount integer, TradePrice double, CancelAmount integer, CombiNo varchar(32), ExtraParamLen integer, ExtraParam BLOB, RunStatus varchar(1), StrategyStatus varchar(1), Message varchar(256), InitDate integer, OrderDate integer, OrderTime integer, TraderId varchar(32), ProdAccount varchar(32), UpdateTime integer, Remark varchar(256), PositionStr varchar(32), PRIMARY KEY(CmdId, InitDate));",
                "CREATE TABLE IF NOT EXISTS TradeCmdEntrust(CmdId varchar(64), ChildCmdId varchar(64), EntrustNo integer, EntrustReference varchar(64), SessionNo integer, ExchType varchar(16), OperatorNo varchar(32), FundAccount varchar(32), Code varchar(32), EntrustBs varchar(1), FuturesDirection varchar(1), HedgeType varchar(1), EntrustPrice double, EntrustAmount integer, BusinessAmount integer, WithdrawAmount integer, EntrustStatus varchar(1), InitDate integer, EntrustTime integer, ConfirmId varchar(64), ErrorMessage varchar(256), PositionStr varchar(32) PRIMARY KEY);",
                "CREATE TABLE IF NOT EXISTS BaseSerialCounter(SerialCounterNo integer PRIMARY KEY, SerialCounterValue integer);",
                "CREATE TABLE IF NOT EXISTS SQLiteSequence(CurrVersion varchar(32), LastVersion varchar(32));",
            };
            // All 23 statements share one transaction and land in a single commit, instead of one
            // commit each.
            SQLiteTransaction sqlTran = conn.BeginTransaction();
            foreach (string table in tables)
            {
                // Each statement gets its own command, which the using block disposes before the
                // next statement runs.
                using (SQLiteCommand cmd = new SQLiteCommand(table, conn))
                {
                    // If a statement throws, the loop stops and Commit is never reached. The
                    // exception then leaves this method and the tables from this batch are not
                    // committed.
                    cmd.ExecuteNonQuery();
                }
            }
            sqlTran.Commit();
            sqlTran.Dispose();
        }

        /// <summary>
        /// Defines an AFTER INSERT trigger on LeverView. For each inserted row, it copies SiteID,
        /// MeterID and AnalogID into every Di row whose Tag matches the new row's Tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateUpdateLeverTriggerTrigger()
        {
            // The command is never handed sqlTran. SQLite keeps one transaction per connection, so
            // the statement still runs inside it.
            SQLiteCommand cmd4 = new SQLiteCommand(conn);
            SQLiteTransaction sqlTran = conn.BeginTransaction();
            cmd4.CommandText = @"CREATE TRIGGER UpdateLeverTrigger After INSERT ON `LeverView` 
BEGIN 
UPDATE Di SET SiteID=NEW.SiteID,MeterID=NEW.MeterID,AnalogID=NEW.AnalogID WHERE Tag=NEW.Tag;
END;";
            cmd4.ExecuteNonQuery();
            sqlTran.Commit();
            cmd4.Dispose();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateDataPointTable()
        {
            SQLiteCommand cmd = new SQLiteCommand(conn);
            SQLiteTransaction sqlTran = conn.BeginTransaction();
            cmd.CommandText = "";
            cmd.ExecuteNonQuery();
            sqlTran.Commit();
            cmd.Dispose();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateMeterTriggerView()
        {
            SQLiteCommand cmd = new SQLiteCommand(conn);
            SQLiteTransaction sqlTran = conn.BeginTransaction();
            cmd.CommandText = "";
            cmd.ExecuteNonQuery();
            sqlTran.Commit();
            cmd.Dispose();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateSchemaPart3()
        {
            DbCommand cmd = new SQLiteCommand(conn);
            SQLiteTransaction sqlTran = conn.BeginTransaction();
            cmd.CommandText = "";
            cmd.ExecuteNonQuery();
            sqlTran.Commit();
            sqlTran.Dispose();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateSchemaPart4()
        {
            DbCommand cmd = new SQLiteCommand(conn);
            SQLiteTransaction sqlTran = conn.BeginTransaction();
            cmd.CommandText = "";
            cmd.ExecuteNonQuery();
            sqlTran.Commit();
            sqlTran.Dispose();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateAlarmView()
        {
            DbCommand cmd = new SQLiteCommand(conn);
            SQLiteTransaction sqlTran = conn.BeginTransaction();
            cmd.CommandText = "";
            cmd.ExecuteNonQuery();
            sqlTran.Commit();
            sqlTran.Dispose();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateLeverView()
        {
            DbCommand cmd = new SQLiteCommand(conn);
            SQLiteTransaction sqlTran = conn.BeginTransaction();
            cmd.CommandText = "";
            cmd.ExecuteNonQuery();
            sqlTran.Commit();
            sqlTran.Dispose();
        }
        /// <summary>
        /// Public, but it uses conn, so it only works while CreateDB has the connection open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateVersionTable()
        {
            DbCommand cmd=new SQLiteCommand(conn);
            SQLiteTransaction sqlTran = conn.BeginTransaction();
            // Version is an INTEGER PRIMARY KEY, which makes each value a rowid alias. A repeated
            // version number is therefore rejected.
            cmd.CommandText = "CREATE TABLE  IF NOT EXISTS Version(Version integer PRIMARY KEY);";
            cmd.ExecuteNonQuery();
            sqlTran.Commit();
            sqlTran.Dispose();
        }


        /// <summary>
        /// Runs the same statement as AddSessionLogTriggerTable and logs under the same tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateSessionLogTriggerTable()
        {
            try
            {
                DbCommand cmd = new SQLiteCommand(conn);
                SQLiteTransaction sqlTran = conn.BeginTransaction();
                // After each insert into SessionLog, this updates the row whose ROWID equals
                // last_insert_rowid() and sets its SLID column to that same value.
                cmd.CommandText =
                    "CREATE TRIGGER autoSessionLogID   AFTER INSERT  " +
                    "ON SessionLog  FOR EACH ROW  " +
                    "BEGIN  " +
                    "UPDATE SessionLog SET SLID = last_insert_rowid() WHERE ROWID = last_insert_rowid(); " +
                    "END";
                
                cmd.ExecuteNonQuery();
                sqlTran.Commit();
                sqlTran.Dispose();
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the caller carries on as if the step
                // had succeeded.
                NLogger.LogSysError(ex, "CreateSessionLogTriggerTable");
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddUserOperateInfoTable()
        {
            try
            {
                DbCommand cmd = new SQLiteCommand(conn);
                SQLiteTransaction sqlTran = conn.BeginTransaction();
                // The columns match the properties of the UserOperateInfo class. ID is a text key,
                // so inserting a duplicate ID fails.
                cmd.CommandText = "CREATE TABLE  IF NOT EXISTS UserOperateInfo(ID varchar(50) PRIMARY KEY,Date integer,Info varchar(600),Remark varchar(300),OnLineTime integer,Upload BOOLEAN);";
                cmd.ExecuteNonQuery();
                sqlTran.Commit();
                sqlTran.Dispose();
                // The delete uses a second command and transaction. The table creation above is
                // already committed even if this delete throws.
                cmd = new SQLiteCommand(conn);
                SQLiteTransaction sqlTran1 = conn.BeginTransaction();
                // strftime('%s', ...) yields Unix seconds, so the cutoff is the current time minus
                // 2,592,000 seconds (30 × 86,400). For the purge to be correct, Date must hold
                // Unix seconds. On a freshly created file the table is empty, so nothing is
                // removed.
                cmd.CommandText = "delete from UserOperateInfo where Date<strftime('%s','now','-30 day')";//删除30天之前的数据
                cmd.ExecuteNonQuery();

                sqlTran1.Commit();
                sqlTran1.Dispose();
            }
            catch (Exception ex)
            {
                // Logged under the tag CreateUserOperateInfoTable. Searches of the log need that
                // name rather than this method's name.
                NLogger.LogSysError(ex,  "CreateUserOperateInfoTable");
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddSessionLogTable()
        {
            try
            {
                DbCommand cmd = new SQLiteCommand(conn);
                SQLiteTransaction sqlTran = conn.BeginTransaction();
                // SLID is AUTOINCREMENT, so SQLite never reuses an id, even after rows are
                // deleted. StartTime, EndTime and Duration are stored as integers.
                cmd.CommandText = "CREATE TABLE IF NOT EXISTS SessionLog(SLID integer PRIMARY KEY AUTOINCREMENT,UserID varchar(32),StartTime integer,EndTime integer,Duration integer,LogInResult varchar(32),Remark varchar(64));";
                cmd.ExecuteNonQuery();
                sqlTran.Commit();
                sqlTran.Dispose();
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "CreateSessionLogTable");
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddSessionLogTriggerTable()
        {
            try
            {
                DbCommand cmd = new SQLiteCommand(conn);
                SQLiteTransaction sqlTran = conn.BeginTransaction();
                // The statement has no IF NOT EXISTS. On a database that already has
                // autoSessionLogID it throws, and the catch below logs the error.
                cmd.CommandText =
                    "CREATE TRIGGER autoSessionLogID   AFTER INSERT  " +
                    "ON SessionLog  FOR EACH ROW  " +
                    "BEGIN  " +
                    "UPDATE SessionLog SET SLID = last_insert_rowid() WHERE ROWID = last_insert_rowid(); " +
                    "END";

                cmd.ExecuteNonQuery();
                sqlTran.Commit();
                sqlTran.Dispose();
            }
            catch (Exception ex)
            {
                // Logs the error and returns. This is the last step, so CreateTransaction ends and
                // CreateDB goes on to close the connection.
                NLogger.LogSysError(ex, "CreateSessionLogTriggerTable");
            }
        }
        #endregion
    }
}
