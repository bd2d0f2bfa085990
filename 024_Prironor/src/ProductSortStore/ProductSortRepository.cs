/*
 * Stores and reads a product ordering in one SQLite table, each row pairing a ProductID string
 * with an integer iIndex. Every public method first fetches the SQLite connection that SqlService
 * holds for the calling thread's managed ID and returns -1 when there is none. Each method also
 * logs and returns -1 on any exception. Replacing the ordering chains the clear method and then
 * the save method. A separate method removes rows by product ID.
 */
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;
using Prironor.Persistence.FnBaseClass;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Threading;

namespace ProductSortStore
{
    /// <summary>
    /// Only the lazily created instance is kept in memory; the ordering itself lives in the table,
    /// reached through per-thread connections.
    /// </summary>
    internal class ProductSortRepository
    {
        #region 单实例

        private static ProductSortRepository _instance;

        /// <summary>
        /// The first call creates the instance, and every later call returns that same object.
        /// </summary>
        public static ProductSortRepository GetInstance()
        {
            if (_instance == null)
                _instance = new ProductSortRepository();
            return _instance;
        }

        #endregion 单实例

        public int SaveProductSortOrder(List<ProductIDSortItem> lstWriteItems)
        {
            // The connection key is the managed thread ID as a decimal string, so thread 7 looks
            // up "7"; callers must run on a thread for which SqlService already holds a
            // connection.
            int theThreadID = Thread.CurrentThread.ManagedThreadId;
            var tempThreadID = theThreadID.ToString();
            SQLiteConnection tempConn = SqlService.GetInstance().GetConnByThreadId(tempThreadID);
            if (tempConn == null)
                return -1;

            try
            {
                int nCount = 0;
                SQLiteCommand command = new SQLiteCommand(tempConn);
                // With insert or replace, a new row that conflicts with a unique constraint of the
                // table replaces the stored row instead of raising an error.
                command.CommandText = string.Format(@"insert or replace into {0} (ProductID, iIndex) values(@ProductID, @iIndex)", SqlTableNames.ProductIDSort);
                foreach (ProductIDSortItem theWriteItem in lstWriteItems)
                {
                    command.Parameters.AddWithValue("@ProductID", theWriteItem.ProductID);
                    command.Parameters.AddWithValue("@iIndex", theWriteItem.Index);
                    // nCount is overwritten on each pass, so the result is the affected count of
                    // the final item's statement, and 0 for an empty list.
                    nCount = command.ExecuteNonQuery();
                }
                command.Dispose();
                return nCount;
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "ExecuteInsertOrReplaceProductIDSortItem");
                return -1;
            }
        }

        public int LoadProductSortOrder(ref List<ProductIDSortItem> lstSortItems)
        {
            int theThreadID = Thread.CurrentThread.ManagedThreadId;
            var tempThreadID = theThreadID.ToString();
            SQLiteConnection tempConn = SqlService.GetInstance().GetConnByThreadId(tempThreadID);
            if (tempConn == null)
                return -1;

            try
            {
                SQLiteCommand command = new SQLiteCommand(tempConn);
                // No ORDER BY is given, so rows arrive in no guaranteed order, and the Index field
                // carries each product's position.
                var sqlSelect = string.Format(@"select * from {0}", SqlTableNames.ProductIDSort);
                command.CommandText = sqlSelect;
                var dataReader = command.ExecuteReader();
                while (dataReader.Read())
                {
                    ProductIDSortItem sortItem = new ProductIDSortItem();
                    sortItem.ProductID = SqlReaderHelper.ReadString(dataReader, "ProductID");
                    sortItem.Index = SqlReaderHelper.ReadInt(dataReader, "iIndex");
                    // Rows are appended to the caller's list without clearing it, so entries
                    // already in the list stay ahead of the loaded ones.
                    lstSortItems.Add(sortItem);
                }
                dataReader.Close();
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "ExecuteSelectProductIDSortItems");
                return -1;
            }

            // 0 signals success even when the table is empty; callers see how many rows were read
            // from the list itself.
            return 0;
        }

        public int ReplaceProductSortOrder(List<ProductIDSortItem> lstWriteItems)
        {
            // A negative result from the clear stops the replace before anything is written.
            int result = ClearProductSortOrder();
            if (result < 0)
                return result;

            // The clear and the save run as separate statements with no transaction, so a -1 from
            // this save comes after the old rows are already deleted.
            return SaveProductSortOrder(lstWriteItems);
        }

        public int InsertProductSortOrder(List<ProductIDSortItem> lstWriteItems)
        {
            int theThreadID = Thread.CurrentThread.ManagedThreadId;
            var tempThreadID = theThreadID.ToString();
            SQLiteConnection tempConn = SqlService.GetInstance().GetConnByThreadId(tempThreadID);
            if (tempConn == null)
                return -1;

            int nCount = 0;
            try
            {
                SQLiteCommand command = new SQLiteCommand(tempConn);
                // Each item removes the rows whose ProductID matches it, and the item's Index is
                // not used.
                command.CommandText = string.Format(@"delete from {0} where ProductID=@ProductID", SqlTableNames.ProductIDSort);
                foreach (ProductIDSortItem theWriteItem in lstWriteItems)
                {
                    // Parameters are cleared on each pass so that only the current item's
                    // ProductID is bound.
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@ProductID", theWriteItem.ProductID);
                    // Deleted counts are summed, so three items matching 1, 0 and 1 rows return 2.
                    nCount += command.ExecuteNonQuery();
                }
                command.Dispose();
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "ExecuteInsertOrReplaceProductIDSortItem");
                return -1;
            }
            return nCount;
        }

        public int ClearProductSortOrder()
        {
            int theThreadID = Thread.CurrentThread.ManagedThreadId;
            var tempThreadID = theThreadID.ToString();
            SQLiteConnection tempConn = SqlService.GetInstance().GetConnByThreadId(tempThreadID);
            if (tempConn == null)
                return -1;

            int nCount = 0;
            try
            {
                SQLiteCommand command = new SQLiteCommand(tempConn);
                command.CommandText = string.Format(@"delete from {0}", SqlTableNames.ProductIDSort);
                // Returns the number of deleted rows, which is 0 on an empty table; the replace
                // path treats any non-negative value as success.
                nCount = command.ExecuteNonQuery();
                command.Dispose();
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "ExecuteInsertOrReplaceProductIDSortItem");
                return -1;
            }
            return nCount;
        }
    }
}
