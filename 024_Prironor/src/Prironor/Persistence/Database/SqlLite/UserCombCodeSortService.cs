/*
 * Reads and writes the UserCombCodeSort table, which pairs an integer LocalID with a DisplayIndex,
 * through one lazily created shared instance. Every method first fetches the SQLite connection
 * that SqlService holds for the calling thread's managed id, and returns -1 without touching the
 * table when there is none; a caught exception is logged and also gives -1. Select fills a
 * caller's list, Insert and Delete work row by row on one reused command, and Update swaps the
 * table's whole contents inside a transaction.
 */
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Prironor.Persistence.Database.SqlLite
{
    class UserCombCodeSortService
    {
        /// <summary>
        /// Created on the first GetInstance call and returned by every later call; nothing resets
        /// it.
        /// </summary>
        private static UserCombCodeSortService instance;
        private const string UserCombCodeSortTableName = "UserCombCodeSort";
        public static UserCombCodeSortService GetInstance()
        {
            if (instance == null)
            {
                instance = new UserCombCodeSortService();
            }
            return instance;
        }

        /// <summary>
        /// Returns 0 once every item is written, not a row count, so an empty list also gives 0. No
        /// transaction wraps the loop, so rows written before a failing one remain in the table.
        /// </summary>
        public int Insert(List<UserCombSortItem> items)
        { 
            int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            string strThreadId = threadId.ToString();
            // The lookup passes the calling thread's id as text, so which connection is used
            // depends on the thread the call runs on.
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(strThreadId);
            if (conn == null) return -1;

            try
            {
                SQLiteCommand command = new SQLiteCommand(conn);
                // One parameterised command is built before the loop and run again for each item,
                // instead of building the statement per row.
                command.CommandText = String.Format("INSERT INTO {0} (LocalID, DisplayIndex) VALUES (@LocalID, @DisplayIndex)", UserCombCodeSortTableName);
                foreach (UserCombSortItem item in items)
                {
                    command.Parameters.AddWithValue("@LocalID", item.LocalID);
                    command.Parameters.AddWithValue("@DisplayIndex", item.Index);
                    command.ExecuteNonQuery();
                }
                command.Dispose();
            }
            catch (Exception e)
            {
                NLogger.LogSysError(e, "UserCombProductSortService.Insert");
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Appends rows to the list the caller passes in, keeping anything already there, and never
        /// assigns a new list, so the caller must supply one. With no ORDER BY, rows are not sorted
        /// by DisplayIndex. Returns 0 on success, even for an empty table.
        /// </summary>
        public int Select(ref List<UserCombSortItem> items)
        {
            int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            string strThreadId = threadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(strThreadId);
            if (conn == null) return -1;

            try
            {
                SQLiteCommand command = new SQLiteCommand(conn);
                String cmdStr = String.Format("select * from {0} ", UserCombCodeSortTableName);
                command.CommandText = cmdStr;
                SQLiteDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    UserCombSortItem item = new UserCombSortItem();
                    item.LocalID = SQLHelper.GetInt(reader, "LocalID");
                    item.Index = SQLHelper.GetInt(reader, "DisplayIndex");
                    items.Add(item);
                }
                reader.Close();
            }
            catch (Exception e)
            {
                NLogger.LogSysError(e, "UserCombProductSortService.select");
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// The result is the count from the last REPLACE alone, not a total over all items, or -1
        /// after a rollback.
        /// </summary>
        public int Update(List<UserCombSortItem> items)
        {
            int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            string strThreadId = threadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(strThreadId);
            if (conn == null) return -1;

            int ret = 0;
            SQLiteTransaction transaction = null;
            try
            {
                transaction = conn.BeginTransaction();
                SQLiteCommand command = new SQLiteCommand(conn);
                command.Transaction = transaction;
                // Everything is removed before the new rows go in, in one transaction, so the
                // table ends up holding only the given items, or the old ones if an insert fails.
                // An empty list leaves it empty and returns 0.
                command.CommandText = String.Format("DELETE FROM {0}", UserCombCodeSortTableName);
                command.ExecuteNonQuery();
                foreach (UserCombSortItem item in items)
                {
                    command.CommandText = String.Format("REPLACE INTO {0}(LocalID, DisplayIndex) values(@LocalID, @DisplayIndex) ", UserCombCodeSortTableName);
                    command.Parameters.AddWithValue("@LocalID", item.LocalID);
                    command.Parameters.AddWithValue("@DisplayIndex", item.Index);
                    ret = command.ExecuteNonQuery();
                }
                command.Dispose();
                transaction.Commit();
            }
            catch (Exception e)
            {
                // transaction is null only if BeginTransaction itself threw, so there is nothing
                // to roll back then.
                if (transaction != null)
                    transaction.Rollback();
                NLogger.LogSysError(e, "UserCombProductSortService.Insert");
                return -1;
            }

            return ret;
        }

        /// <summary>
        /// Removes the rows matching each item's LocalID and returns the total removed, e.g. two
        /// items that each match one row give 2, and an item with no match adds 0. No transaction
        /// is used, so rows removed before an exception stay removed while the result is -1.
        /// </summary>
        public int Delete(List<UserCombSortItem> items)
        {
            int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            string strThreadId = threadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(strThreadId);
            if (conn == null) return -1;

            int ret = 0;
            try
            {
                SQLiteCommand command = new SQLiteCommand(conn);
                command.CommandText = String.Format("DELETE FROM {0} WHERE LocalID=@LocalID", UserCombCodeSortTableName);
                foreach (UserCombSortItem item in items)
                {
                    command.Parameters.AddWithValue("@LocalID", item.LocalID);
                    ret += command.ExecuteNonQuery();
                }
                command.Dispose();
            }
            catch(Exception e)
            {
                NLogger.LogSysError(e, "UserCombProductSortService.Insert");
                return -1;
            }

            return ret;
        }
    }
}
