/*
 * Keeps a user-defined ordering of items keyed by an integer LocalID in one SQLite table with an
 * iIndex column. Each method fetches the SQLite connection that SqlService holds for the calling
 * thread's managed ID and returns -1 when none exists. Each method also logs and returns -1 on any
 * exception. Writes are offered both as a plain upsert loop and as a transactional replace that
 * empties the table first. Rows can also be read back or removed by LocalID.
 */
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;
using Prironor.Persistence.FnBaseClass;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Threading;

namespace UserCombSortStore
{
    /// <summary>
    /// Only the lazily created instance lives in memory; the data itself stays in the table and the
    /// per-thread connections.
    /// </summary>
    internal class UserCombSortRepository
    {
        #region 单实例

        private static UserCombSortRepository _instance;

        /// <summary>
        /// The first call creates the instance, and every later call returns it.
        /// </summary>
        public static UserCombSortRepository GetInstance()
        {
            if (_instance == null)
                _instance = new UserCombSortRepository();
            return _instance;
        }

        #endregion 单实例

        public int InsertUserCombSortOrder(List<UserCombSortItem> lstWriteItems)
        {
            int theThreadID = Thread.CurrentThread.ManagedThreadId;
            var tempThreadID = theThreadID.ToString();
            // Thread 12, for example, is looked up under the string "12", so the caller's thread
            // must already have a connection registered.
            SQLiteConnection tempConn = SqlService.GetInstance().GetConnByThreadId(tempThreadID);
            if (tempConn == null)
                return -1;

            try
            {
                SQLiteCommand command = new SQLiteCommand(tempConn);
                command.CommandText = string.Format(@"insert or replace into {0} (LocalID, iIndex) values(@LocalID, @iIndex)", SqlTableNames.UserCombSort);
                foreach (UserCombSortItem theWriteItem in lstWriteItems)
                {
                    command.Parameters.AddWithValue("@LocalID", theWriteItem.LocalID);
                    command.Parameters.AddWithValue("@iIndex", theWriteItem.Index);
                    // Statement counts are discarded, so success returns 0 rather than the number
                    // of rows written.
                    command.ExecuteNonQuery();
                }
                command.Dispose();
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "ExecuteInsertOrReplaceProductIDSortItem");
                return -1;
            }
            return 0;
        }

        public int LoadUserCombSortOrder(ref List<UserCombSortItem> lstToReads)
        {
            int theThreadID = Thread.CurrentThread.ManagedThreadId;
            var tempThreadID = theThreadID.ToString();
            SQLiteConnection tempConn = SqlService.GetInstance().GetConnByThreadId(tempThreadID);
            if (tempConn == null)
                return -1;

            try
            {
                SQLiteCommand command = new SQLiteCommand(tempConn);
                var sqlSelect = string.Format(@"select * from {0}", SqlTableNames.UserCombSort);
                command.CommandText = sqlSelect;
                // With no ORDER BY the row order is unspecified, so consumers rely on Index for
                // each item's position.
                var dataReader = command.ExecuteReader();
                while (dataReader.Read())
                {
                    UserCombSortItem toRead = new UserCombSortItem();
                    // LocalID is read as an int here, while the product table's key is read as a
                    // string.
                    toRead.LocalID = SqlReaderHelper.ReadInt(dataReader, "LocalID");
                    toRead.Index = SqlReaderHelper.ReadInt(dataReader, "iIndex");
                    // Results are appended to the passed list, which is not cleared first.
                    lstToReads.Add(toRead);
                }
                dataReader.Close();
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "ExecuteSelectProductIDSortItems");
                return -1;
            }

            return 0;
        }

        public int ReplaceUserCombSortOrder(List<UserCombSortItem> lstWriteItems)
        {
            int theThreadID = Thread.CurrentThread.ManagedThreadId;
            var tempThreadID = theThreadID.ToString();
            SQLiteConnection tempConn = SqlService.GetInstance().GetConnByThreadId(tempThreadID);
            if (tempConn == null)
                return -1;

            int affected = 0;
            SQLiteTransaction transaction = null;
            try
            {
                // Every statement below is bound to this transaction, so the delete and the
                // inserts commit together or not at all.
                transaction = tempConn.BeginTransaction();
                SQLiteCommand command = new SQLiteCommand(tempConn);
                command.Transaction = transaction;
                // The table is emptied first, inside the same transaction, so a later insert error
                // returns -1 with the old rows restored.
                command.CommandText = string.Format(@"delete from {0}", SqlTableNames.UserCombSort);
                command.ExecuteNonQuery();
                foreach (UserCombSortItem theDeleteItem in lstWriteItems)
                {
                    command.CommandText = string.Format(@"insert or replace into {0} (LocalID, iIndex) values(@LocalID, @iIndex)", SqlTableNames.UserCombSort);
                    command.Parameters.AddWithValue("@LocalID", theDeleteItem.LocalID);
                    command.Parameters.AddWithValue("@iIndex", theDeleteItem.Index);
                    // Only the last insert's count survives; an empty list commits an emptied
                    // table and returns 0.
                    affected = command.ExecuteNonQuery();
                }
                command.Dispose();
                // Commit comes last, so a throw from any earlier statement leaves the transaction
                // uncommitted for the rollback below.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // transaction is still null only when BeginTransaction itself threw, so in that
                // case there is nothing to undo.
                if (transaction != null)
                    transaction.Rollback();
                NLogger.LogSysError(ex, "ExecuteInsertOrReplaceProductIDSortItem");
                return -1;
            }
            return affected;
        }

        public int InsertUserCombSortLocalIds(List<UserCombSortItem> lstWriteItems)
        {
            int theThreadID = Thread.CurrentThread.ManagedThreadId;
            var tempThreadID = theThreadID.ToString();
            SQLiteConnection tempConn = SqlService.GetInstance().GetConnByThreadId(tempThreadID);
            if (tempConn == null)
                return -1;

            int affected = 0;
            try
            {
                SQLiteCommand command = new SQLiteCommand(tempConn);
                // Each item removes the rows that carry its LocalID, and its Index field is
                // ignored.
                command.CommandText = string.Format(@"delete from {0} where LocalID=@LocalID", SqlTableNames.UserCombSort);
                foreach (UserCombSortItem theUserCombSortItem in lstWriteItems)
                {
                    // Clearing the parameters on each pass keeps exactly one @LocalID binding per
                    // statement.
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@LocalID", theUserCombSortItem.LocalID);
                    // Deleted counts accumulate, so items matching 1, 1 and 0 rows return 2; rows
                    // deleted before an exception stay deleted, since no transaction is open here.
                    affected += command.ExecuteNonQuery();
                }
                command.Dispose();
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "ExecuteInsertOrReplaceProductIDSortItem");
                return -1;
            }
            return affected;
        }
    }
}
