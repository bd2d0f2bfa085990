using System.Data.Common;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System;
using Prironor.Log;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// Builds the schema in Braberia1.db over one connection. conn is opened and closed only inside
    /// CreateDB, so the other members work only while it runs.
    /// </summary>
    public class CreateDBService
    {
        private SQLiteConnection conn;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateDB()
        {
            // CreateFile makes a new empty file in the working directory and replaces any existing
            // one, so every run starts from an empty schema. The connection string must name the
            // same relative path.
            SQLiteConnection.CreateFile(@"Braberia1.db");
            string connectionString = "Data Source=Braberia1.db;Version=3;";
            conn = new SQLiteConnection(connectionString);
            conn.Open();
            CreateTransaction();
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
            CreateDataPointTable();
            UpdateMeterTriggerView();
            CreateSchemaPart3();
            CreateSchemaPart4();

            CreateVersionTable();

            CreateAlarmView();

            // LeverView must exist before the trigger that names it is created.
            CreateLeverView();

            CreateUpdateLeverTriggerTrigger();
            AddUserOperateInfoTable();
            // SessionLog must exist before the triggers on it are created.
            AddSessionLogTable();
            AddSessionLogTriggerTable();
            CreateSessionLogTriggerTable();

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateUpdateLeverTriggerTrigger()
        {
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
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateVersionTable()
        {
            DbCommand cmd=new SQLiteCommand(conn);
            SQLiteTransaction sqlTran = conn.BeginTransaction();
            // IF NOT EXISTS lets this public method run again on a built database without error.
            cmd.CommandText = "CREATE TABLE  IF NOT EXISTS Version(Version integer PRIMARY KEY);";
            cmd.ExecuteNonQuery();
            sqlTran.Commit();
            sqlTran.Dispose();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateSessionLogTriggerTable()
        {
            try
            {
                DbCommand cmd = new SQLiteCommand(conn);
                SQLiteTransaction sqlTran = conn.BeginTransaction();
                // Inside the trigger, last_insert_rowid() is the rowid of the row just inserted
                // into SessionLog.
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
                // Date is compared against Unix seconds below, so rows must store it as seconds
                // since the epoch.
                cmd.CommandText = "CREATE TABLE  IF NOT EXISTS UserOperateInfo(ID varchar(50) PRIMARY KEY,Date integer,Info varchar(600),Remark varchar(300),OnLineTime integer,Upload BOOLEAN);";
                cmd.ExecuteNonQuery();
                sqlTran.Commit();
                sqlTran.Dispose();
                cmd = new SQLiteCommand(conn);
                SQLiteTransaction sqlTran1 = conn.BeginTransaction();
                // strftime('%s', ...) yields text, and the column's INTEGER affinity makes the
                // comparison numeric. With now = 1,700,000,000, the cutoff is 1,700,000,000 -
                // 2,592,000 = 1,697,408,000. This runs in its own transaction after the table is
                // committed.
                cmd.CommandText = "delete from UserOperateInfo where Date<strftime('%s','now','-30 day')";//删除30天之前的数据
                cmd.ExecuteNonQuery();

                sqlTran1.Commit();
                sqlTran1.Dispose();
            }
            catch (Exception ex)
            {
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
                // INTEGER PRIMARY KEY makes SLID the rowid. AUTOINCREMENT keeps ids from being
                // reused after deletes.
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
                NLogger.LogSysError(ex, "CreateSessionLogTriggerTable");
            }
        }
        #endregion
    }
}
