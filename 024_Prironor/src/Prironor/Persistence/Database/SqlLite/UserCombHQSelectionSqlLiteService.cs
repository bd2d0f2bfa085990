/*
 * Stores and loads users' named pages of quote entries in a local SQLite database, using two
 * tables: one row per page and one row per entry on a page. Every method first asks SqlService for
 * the connection registered under the current managed thread's id and gives up with null, false or
 * no action when there is none, so callers must run on a thread that has a connection. A page
 * insert reads back its generated row id into PageID, and that id is the key every later entry
 * insert, update and delete uses. SelectAllCombPage reads an account's pages, fills each one's
 * entries through LoadCombPageHQ, then keeps only pages with the requested source. Two small
 * id-and-index holder classes follow the service.
 */
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.Common;
using System.Data.SQLite;
using Prironor.DataModel;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// Data-access service with no state of its own apart from the shared instance; each call
    /// builds its own command on the calling thread's connection.
    /// </summary>
    public class UserCombHQSelectionSqlLiteService
    {
        /// <summary>
        /// The single instance handed out by GetInstance, created on first request.
        /// </summary>
        private static UserCombHQSelectionSqlLiteService _instance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UserCombHQSelectionSqlLiteService GetInstance()
        {
            // The instance is created lazily on the first call and the same object is returned on
            // every later call.
            if (_instance == null)
            {
                _instance = new UserCombHQSelectionSqlLiteService();
            }
            return _instance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<UserCombPageModel> SelectAllCombPage(String accountID,string source = "")
        {
            // The managed thread id, as a string, is the key SqlService uses to find this thread's
            // connection; a different thread gets a different connection or none.
            string strthreadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection myConn = SqlService.GetInstance().GetConnByThreadId(strthreadId);
            if (myConn == null)
            {
                return null;
            }
            // Pages are collected first and their entries loaded only after the page reader is
            // closed, so the two readers never overlap on one connection.
            List<UserCombPageModel> listCombPage = new List<UserCombPageModel>();
            SQLiteCommand command = new SQLiteCommand(myConn);
            // The page id is the row's key, read below: only rows that have one are pages (the
            // filter read "is null", which no page row matches, so no saved page ever loaded).
            command.CommandText = string.Format("select * from {0} where {1} is not null and {2}=@AccountID order by {3};", UserCombHQSelectionSqlLiteParaNameCollection.TABLENAME_USERCOMBPAGE,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUPAGEID,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUACCOUNTID,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUDISPLAYINDEX
                );
            // The account id is bound as a parameter, while table and column names come from the
            // name constants through string.Format.
            command.Parameters.AddWithValue("@AccountID", accountID);
            try
            {
                SQLiteDataReader dr = command.ExecuteReader();
                while (dr.Read())
                {
                    UserCombPageModel singleCombPage = new UserCombPageModel();
                    // Rows whose page id does not parse as a 32-bit integer are skipped; for
                    // example, "3000000000" fails Int32.TryParse and that page is not returned.
                    int id = 0;
                    if (Int32.TryParse(dr[UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUPAGEID].ToString(), out id))
                    {
                        singleCombPage.PageID = id;
                        singleCombPage.PageName = dr[UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLPAGENAME].ToString();
                        singleCombPage.AccountID = dr[UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUACCOUNTID].ToString();
                        // A NULL source column comes back as DBNull, whose ToString is an empty
                        // string, so such pages match the empty-source filter below.
                        singleCombPage.Source = dr[UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_SOURCE]?.ToString();
                        listCombPage.Add(singleCombPage);
                    }

                }
                // The reader is closed before LoadCombPageHQ opens its own reader on the same
                // connection.
                dr.Close();
            }
            catch (Exception ex)
            {
                // A read error is logged with the table name and the exception message, and the
                // method returns null rather than a partial list.
                NLogger.LogSysError(String.Format("{0}，插入报错，{1}", UserCombHQSelectionSqlLiteParaNameCollection.TABLENAME_USERCOMBPAGE, ex.Message), "");
                return null;
            }
            // Entries are loaded for every page of the account, including pages that the source
            // filter below then drops.
            foreach (var page in listCombPage)
            {
                LoadCombPageHQ(page);
            }

            // An empty or null source keeps only pages whose Source is null or empty; any other
            // value must match exactly. Example: with source "X", pages with Source "X" stay and
            // pages with "" or "Y" are dropped; with source "", only the pages with an empty
            // Source stay.
            return listCombPage.Where(p => p.Source == source || (string.IsNullOrEmpty(source) && string.IsNullOrEmpty(p.Source))).ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadCombPageHQ(UserCombPageModel singleCombPage)
        {
            string strthreadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection myConn = SqlService.GetInstance().GetConnByThreadId(strthreadId);
            if (myConn == null)
            {
                return;
            }
            SQLiteCommand command = new SQLiteCommand(myConn);
            command.CommandText = string.Format("select * from {0} where {1}=@PageID order by {2};", UserCombHQSelectionSqlLiteParaNameCollection.TABLENAME_USERCOMBPAGEHQ,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUPAGEID,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUDISPLAYINDEX
                );
            command.Parameters.AddWithValue("@PageID", singleCombPage.PageID);
            // ExecuteReader runs before the try, so an error opening the reader reaches the
            // caller, while errors during reading are only logged.
            SQLiteDataReader dr = command.ExecuteReader();
            try
            {
                while (dr.Read())
                {
                    // A NULL exchange type or code becomes an empty string, because
                    // DBNull.ToString returns "".
                    var exStr = dr[UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUEXCHANGTTYPE].ToString();
                    var codeStr = dr[UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUCODE].ToString();
                    SelfHqInfo selectedHQ = new SelfHqInfo()
                    {
                        ExchangeType = exStr,
                        Code = codeStr
                    };
                    long localId = 0;
                    // When the local id column is empty or not a number, LocalID is left at the
                    // model's default instead of being set.
                    if (long.TryParse(dr[UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUUSERSTOCKSDBID].ToString(), out localId))
                    {
                        selectedHQ.LocalID = localId;
                    }
                    int index = 0;
                    // The same applies to the display index: a value that does not parse leaves
                    // DisplayIndex unchanged.
                    if (int.TryParse(dr[UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUDISPLAYINDEX].ToString(), out index))
                    {
                        selectedHQ.DisplayIndex = index;
                    }
                    singleCombPage.UserCustomHqInfos.Add(selectedHQ);
                }
            }
            catch (Exception ex)
            {
                // A failure part-way through leaves the page holding the entries read so far; the
                // error is logged and not rethrown.
                NLogger.LogSysError(String.Format("{0}，插入报错，{1}", UserCombHQSelectionSqlLiteParaNameCollection.TABLENAME_USERCOMBPAGE, ex.Message), "");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean InsertUserCombPage(UserCombPageModel combPageModel)
        {
            // A null, empty or whitespace-only name is rejected before anything is written,
            // returning false.
            if (string.IsNullOrWhiteSpace(combPageModel.PageName))
            {
                return false;
            }
            string strthreadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection myConn = SqlService.GetInstance().GetConnByThreadId(strthreadId);
            if (myConn == null)
            {
                return false;
            }
            SQLiteCommand command = new SQLiteCommand(myConn);
            // Only name, account and source are inserted; the page id column is left for SQLite to
            // assign.
            command.CommandText = string.Format("insert into {0}({1}, {2},{3}) values (@PageName,@AccountID,@Source);",
                UserCombHQSelectionSqlLiteParaNameCollection.TABLENAME_USERCOMBPAGE,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLPAGENAME,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUACCOUNTID,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_SOURCE

                );
            command.Parameters.AddWithValue("@PageName", combPageModel.PageName);
            command.Parameters.AddWithValue("@AccountID", combPageModel.AccountID);
            command.Parameters.AddWithValue("@Source", combPageModel.Source);
            // The insert runs outside the try, so a failed insert throws to the caller instead of
            // returning false.
            command.ExecuteNonQuery();
            try
            {
                // last_insert_rowid is scoped to this connection, and since this thread has its
                // own connection, it returns the id of the page just inserted. Example: if the new
                // row gets id 17, PageID becomes 17.
                command.CommandText = "select last_insert_rowid();";
                // SQLite returns the row id boxed as a 64-bit integer, which is what the long cast
                // expects.
                combPageModel.PageID = (long)command.ExecuteScalar();
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "");
                return false;
            }

            command.Dispose();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean UpdateCombPageName(UserCombPageModel combPageModel)
        {
            string strthreadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection myConn = SqlService.GetInstance().GetConnByThreadId(strthreadId);
            if (myConn == null)
            {
                return false;
            }
            SQLiteCommand command = new SQLiteCommand(myConn);
            command.CommandText = string.Format("update {0} set {1}=@PageName where {2}=@PageID;",
                UserCombHQSelectionSqlLiteParaNameCollection.TABLENAME_USERCOMBPAGE,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLPAGENAME,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUPAGEID
                );
            command.Parameters.AddWithValue("@PageName", combPageModel.PageName);
            command.Parameters.AddWithValue("@PageID", combPageModel.PageID);
            int result = command.ExecuteNonQuery();
            command.Dispose();
            // A return of zero rows affected means no page had that id, reported as false.
            if (result <= 0)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean InsertCombPageHQ(UserCombPageModel combPageModel)
        {
            // The page name is checked even though it is not written here; a blank name skips all
            // entry inserts and returns false.
            if (string.IsNullOrWhiteSpace(combPageModel.PageName))
            {
                return false;
            }
            string strthreadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection myConn = SqlService.GetInstance().GetConnByThreadId(strthreadId);
            if (myConn == null)
            {
                return false;
            }
            SQLiteCommand command = new SQLiteCommand(myConn);
            command.CommandText = string.Format("insert into {0}({1},{2},{3},{4},{5}) values (@PageID,@LocalID,@ExchangeType,@Code,@DisplayIndex);",
                UserCombHQSelectionSqlLiteParaNameCollection.TABLENAME_USERCOMBPAGEHQ,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUPAGEID,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUUSERSTOCKSDBID,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUEXCHANGTTYPE,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUCODE,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUDISPLAYINDEX

                );
            // One command is reused across entries, with parameters added and the insert run once
            // per entry; an empty list writes nothing and still returns true.
            foreach (var selehq in combPageModel.UserCustomHqInfos)
            {
                command.Parameters.AddWithValue("@PageID", combPageModel.PageID);
                command.Parameters.AddWithValue("@LocalID", selehq.LocalID);
                command.Parameters.AddWithValue("@ExchangeType", selehq.ExchangeType);
                command.Parameters.AddWithValue("@Code", selehq.Code);
                command.Parameters.AddWithValue("@DisplayIndex", selehq.DisplayIndex);
                command.ExecuteNonQuery();
            }
            command.Dispose();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean AddNewCombPageHQ(SelfHqInfo userHq, long pageID)
        {
            string strthreadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection myConn = SqlService.GetInstance().GetConnByThreadId(strthreadId);
            if (myConn == null)
            {
                return false;
            }
            SQLiteCommand command = new SQLiteCommand(myConn);
            command.CommandText = string.Format("insert into {0}({1},{2},{3},{4},{5}) values (@PageID,@LocalID,@ExchangeType,@Code,@DisplayIndex);",
                UserCombHQSelectionSqlLiteParaNameCollection.TABLENAME_USERCOMBPAGEHQ,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUPAGEID,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUUSERSTOCKSDBID,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUEXCHANGTTYPE,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUCODE,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUDISPLAYINDEX

                );
            command.Parameters.AddWithValue("@PageID", pageID);
            command.Parameters.AddWithValue("@LocalID", userHq.LocalID);
            command.Parameters.AddWithValue("@ExchangeType", userHq.ExchangeType);
            command.Parameters.AddWithValue("@Code", userHq.Code);
            command.Parameters.AddWithValue("@DisplayIndex", userHq.DisplayIndex);
            command.ExecuteNonQuery();
            command.Dispose();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean AddNewCombPageHQList(List<SelfHqInfo> userHqs, long pageID)
        {
            string strthreadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection myConn = SqlService.GetInstance().GetConnByThreadId(strthreadId);
            if (myConn == null)
            {
                return false;
            }
            try
            {
                // The inserts are not wrapped in a transaction, so if row 3 of 5 fails, rows 1 and
                // 2 stay stored and the method returns false after logging.
                foreach (var userHq in userHqs)
                {
                    SQLiteCommand command = new SQLiteCommand(myConn);
                    command.CommandText = string.Format("insert into {0}({1},{2},{3},{4},{5}) values (@PageID,@LocalID,@ExchangeType,@Code,@DisplayIndex);",
                        UserCombHQSelectionSqlLiteParaNameCollection.TABLENAME_USERCOMBPAGEHQ,
                        UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUPAGEID,
                        UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUUSERSTOCKSDBID,
                        UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUEXCHANGTTYPE,
                        UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUCODE,
                        UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUDISPLAYINDEX

                        );
                    command.Parameters.AddWithValue("@PageID", pageID);
                    command.Parameters.AddWithValue("@LocalID", userHq.LocalID);
                    command.Parameters.AddWithValue("@ExchangeType", userHq.ExchangeType);
                    command.Parameters.AddWithValue("@Code", userHq.Code);
                    command.Parameters.AddWithValue("@DisplayIndex", userHq.DisplayIndex);
                    command.ExecuteNonQuery();
                    command.Dispose();
                }
                return true;
            }catch (Exception ex)
            {
                NLogger.LogSysError(ex.ToString(), "");
                return false;
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveSelfHQ(long pageID, string code, string exchange)
        {
            string strthreadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection myConn = SqlService.GetInstance().GetConnByThreadId(strthreadId);
            if (myConn == null)
            {
                return;
            }
            SQLiteCommand command = new SQLiteCommand(myConn);
            command.CommandText = string.Format("DELETE FROM {0} WHERE {1}=@PageID and {2} =@ExchangeType and {3}=@Code;",
                UserCombHQSelectionSqlLiteParaNameCollection.TABLENAME_USERCOMBPAGEHQ,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUPAGEID,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUEXCHANGTTYPE,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUCODE,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUDISPLAYINDEX
                );
            command.Parameters.AddWithValue("@PageID", pageID);
            command.Parameters.AddWithValue("@ExchangeType", exchange);
            command.Parameters.AddWithValue("@Code", code);
            // The number of deleted rows is not checked, so a call that matches nothing completes
            // silently.
            command.ExecuteNonQuery();
            command.Dispose();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean UpdateCombPageHQDisplayIndex(SelfHqInfo hq, long pageID)
        {

            string strthreadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection myConn = SqlService.GetInstance().GetConnByThreadId(strthreadId);
            if (myConn == null)
            {
                return false;
            }
            SQLiteCommand command = new SQLiteCommand(myConn);
            command.CommandText = string.Format("update {0} set {1}=@DisplayIndex where {2}=@PageID and {3}=@LocalID and {4}=@Code;",
                UserCombHQSelectionSqlLiteParaNameCollection.TABLENAME_USERCOMBPAGEHQ,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUDISPLAYINDEX,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUPAGEID,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUUSERSTOCKSDBID,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUCODE
                );
            command.Parameters.AddWithValue("@DisplayIndex", hq.DisplayIndex);
            command.Parameters.AddWithValue("@PageID", pageID);
            command.Parameters.AddWithValue("@LocalID", hq.LocalID);
            command.Parameters.AddWithValue("@Code", hq.Code);

            int result = command.ExecuteNonQuery();
            command.Dispose();
            // False means no row matched the page, local id and code combination.
            if (result <= 0)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean UpdateCombPageHQCode(SelfHqInfo hq, string orgCode, long pageID)
        {
            string strthreadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection myConn = SqlService.GetInstance().GetConnByThreadId(strthreadId);
            if (myConn == null)
            {
                return false;
            }
            SQLiteCommand command = new SQLiteCommand(myConn);
            // The code column appears twice: once as the target of the update and once in the
            // filter against the old code.
            command.CommandText = string.Format("update {0} set {1}=@Code where {2}=@PageID and {3}=@LocalID and {4}=@OrgCode;",
                UserCombHQSelectionSqlLiteParaNameCollection.TABLENAME_USERCOMBPAGEHQ,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUCODE,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUPAGEID,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUUSERSTOCKSDBID,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUCODE
                );
            command.Parameters.AddWithValue("@PageID", pageID);
            command.Parameters.AddWithValue("@LocalID", hq.LocalID);
            command.Parameters.AddWithValue("@OrgCode", orgCode);
            command.Parameters.AddWithValue("@Code", hq.Code);
            int result = command.ExecuteNonQuery();
            command.Dispose();
            // No row matching the old code, page and local id gives false, and nothing is changed.
            if (result <= 0)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteCombPage(long pageID)
        {
            string strthreadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection myConn = SqlService.GetInstance().GetConnByThreadId(strthreadId);
            if (myConn == null)
            {
                return;
            }
            SQLiteCommand command = new SQLiteCommand(myConn);
            command.CommandText = string.Format("DELETE FROM {0} WHERE {1}=@PageID;",
                UserCombHQSelectionSqlLiteParaNameCollection.TABLENAME_USERCOMBPAGE,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUPAGEID
                );
            command.Parameters.AddWithValue("@PageID", pageID);
            command.ExecuteNonQuery();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteCombPageHQ(long pageID)
        {
            string strthreadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection myConn = SqlService.GetInstance().GetConnByThreadId(strthreadId);
            if (myConn == null)
            {
                return;
            }
            SQLiteCommand command = new SQLiteCommand(myConn);
            command.CommandText = string.Format("DELETE FROM {0} WHERE {1}=@PageID;",
                UserCombHQSelectionSqlLiteParaNameCollection.TABLENAME_USERCOMBPAGEHQ,
                UserCombHQSelectionSqlLiteParaNameCollection.PARANAME_USERCOMBPAGE_COLUPAGEID
                );
            command.Parameters.AddWithValue("@PageID", pageID);
            command.ExecuteNonQuery();
            command.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteAll(long pageID)
        {
            DeleteCombPage(pageID);
            DeleteCombPageHQ(pageID);
        }


    }

    /// <summary>
    /// Plain holder pairing a product id string with an integer position.
    /// </summary>
    public class ProductIDSortItem
    {
        public String ProductID;
        public int Index;
    }

    /// <summary>
    /// Plain holder pairing a 64-bit local id with an integer position, the same kind of local id
    /// stored with each page entry.
    /// </summary>
    public class UserCombSortItem
    {
        public Int64 LocalID;
        public int Index;
    }
}
