/*
 * Keeps the UserCombProductSort table, which pairs a string ProductID with an integer
 * DisplayIndex, through a single lazily created instance. Each method that touches the database
 * fetches the SQLite connection SqlService holds for the calling thread, and returns -1 when none
 * is found or when an exception is caught and logged. Insert and Delete reuse one command across
 * the item list, Select appends rows to a caller's list, and Update is DeleteAll followed by
 * Insert with no transaction around the pair.
 */
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Prironor.Persistence.Database.SqlLite
{
    class UserCombProductSortService
    {
        private static UserCombProductSortService instance;
        private const string UserCombProductSortTableName = "UserCombProductSort";

        public static UserCombProductSortService GetInstance()
        {
            if (instance == null)
            {
                instance = new UserCombProductSortService();
            }
            return instance;
        }

        /// <summary>
        /// Returns the row count of the last INSERT only, so three new rows yield 1, an empty list
        /// yields 0, and an error yields -1. Rows written before a failing one stay in the table.
        /// </summary>
        public int Insert(List<ProductIDSortItem> items)
        {
            int ret = 0;
            int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            string strThreadId = threadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(strThreadId);
            if (conn == null) return -1;

            try
            {
                ret = 0;
                SQLiteCommand command = new SQLiteCommand(conn);
                command.CommandText = String.Format("INSERT INTO {0} (ProductID, DisplayIndex) VALUES (@ProductID, @DisplayIndex)", UserCombProductSortTableName);
                foreach(ProductIDSortItem item in items)
                {
                    command.Parameters.AddWithValue("@ProductID", item.ProductID);
                    command.Parameters.AddWithValue("@DisplayIndex", item.Index);
                    ret = command.ExecuteNonQuery();
                }
                command.Dispose();
            }
            catch (Exception e)
            {
                NLogger.LogSysError(e, "UserCombProductSortService.Insert");
                ret = -1;
            }

            return ret;
        }

        /// <summary>
        /// Fills the caller's list without clearing it. ProductID is read as a string with
        /// SQLHelper.GetString and DisplayIndex as an integer. Returns 0 on success and -1 on
        /// error.
        /// </summary>
        public int Select(ref List<ProductIDSortItem> items)
        {
            int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            string strThreadId = threadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(strThreadId);
            if (conn == null) return -1;

            try
            {
                SQLiteCommand command = new SQLiteCommand(conn);
                String cmdStr = String.Format("select * from {0} ", UserCombProductSortTableName);
                command.CommandText = cmdStr;
                SQLiteDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    ProductIDSortItem item = new ProductIDSortItem();
                    item.ProductID = SQLHelper.GetString(reader, "ProductID");
                    item.Index = SQLHelper.GetInt(reader, "DisplayIndex");
                    items.Add(item);
                }
                reader.Close();
            }
            catch(Exception e)
            {
                NLogger.LogSysError(e, "UserCombProductSortService.select");
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// DeleteAll runs first as its own statement, and Insert runs only if that returns 0 or
        /// more. Because no transaction covers both, a failing Insert leaves the table emptied. The
        /// result is Insert's value: the last insert's row count, 0 for an empty list, or -1.
        /// </summary>
        public int Update(List<ProductIDSortItem> items)
        {
            int ret = DeleteAll();
            // An already empty table gives DeleteAll 0, which still passes this check.
            if (ret >= 0)
            {
                ret = Insert(items);
            }
            
            return ret;
        }

        /// <summary>
        /// Sums the rows removed per ProductID, e.g. items matching 1, 0 and 2 rows give 3. Rows
        /// removed before an exception stay removed, though -1 is returned.
        /// </summary>
        public int Delete(List<ProductIDSortItem> items)
        {
            int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            string strThreadId = threadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(strThreadId);
            if (conn == null) return -1;

            int ret = 0;
            try
            {
                SQLiteCommand command = new SQLiteCommand(conn);
                command.CommandText = String.Format("DELETE FROM {0} WHERE ProductID=@ProductID", UserCombProductSortTableName);
                foreach (ProductIDSortItem item in items)
                {
                    command.Parameters.AddWithValue("@ProductID", item.ProductID);
                    ret += command.ExecuteNonQuery();
                }
                command.Dispose();
            }
            catch (Exception e)
            {
                NLogger.LogSysError(e, "UserCombProductSortService.Insert");
                return -1;
            }

            return ret;
        }

        /// <summary>
        /// Returns how many rows the unfiltered DELETE removed, 0 for an empty table, or -1 with no
        /// connection or on error.
        /// </summary>
        public int DeleteAll()
        {
            int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            string strThreadId = threadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(strThreadId);
            if (conn == null) return -1;

            int ret = 0;
            try
            {
                SQLiteCommand command = new SQLiteCommand(conn);
                command.CommandText = String.Format("DELETE FROM {0}", UserCombProductSortTableName);
                ret = command.ExecuteNonQuery();
                command.Dispose();
            }
            catch (Exception e)
            {
                NLogger.LogSysError(e, "UserCombProductSortService.Insert");
                return -1;
            }

            return ret;
        }
    }
}
