/*
 * Stores and reloads links between an account and a product account in the ProdAccInfo SQLite
 * table. Callers take the shared instance from GetInstance and hand it an IProtfTradDataService
 * through InitProdAcc. They can then add, delete or reload links. Every query runs on the
 * connection SqlService returns for the calling thread's managed id. SelectProductAccInof pushes
 * the stored links back into the data service, so InitProdAcc must be called before it.
 */
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Threading;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;

namespace Prironor.Persistence.Database.SqlLite
{
    public class ProdAccService
    {
        /// <summary>
        /// Created on the first GetInstance call and returned by every later one.
        /// </summary>
        private static ProdAccService prodAccService;
        /// <summary>
        /// Set only by InitProdAcc; SelectProductAccInof calls methods on it, so that call fails
        /// with a null reference if InitProdAcc has not run.
        /// </summary>
        private IProtfTradDataService protfTradDataService;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ProdAccService GetInstance()
        {
            if (prodAccService == null)
                prodAccService = new ProdAccService();

            return prodAccService;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitProdAcc(IProtfTradDataService service)
        {
            protfTradDataService = service;
        }

        /// <summary>
        /// Inserts the pair only when no identical row exists. Returns 0 for an empty argument or
        /// an already stored pair, and -1 when the thread has no connection. Otherwise it returns
        /// the count from ExecuteNonQuery, which is 1 for the single inserted row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int AddProdAccInfo(string account, string productaccount)
        {
            int result = 0;
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(productaccount))
                return result;

            // Connections are looked up per thread, keyed by the managed thread id as text.
            string thrdId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(thrdId);
            if (conn == null)
                return -1;

            SQLiteCommand cmd = new SQLiteCommand(conn);
            cmd.CommandText = "SELECT account,productaccount FROM ProdAccInfo WHERE account = @account and productaccount = @productaccount";
            cmd.Parameters.AddWithValue("account", account);
            cmd.Parameters.AddWithValue("productaccount", productaccount);
            SQLiteDataReader dr = cmd.ExecuteReader();
            // A row read means the pair is already stored, so the insert is skipped. The reader is
            // closed first so the same command can be reused for the insert.
            if (!dr.Read())
            {
                dr.Close();
                cmd.CommandText = "INSERT INTO ProdAccInfo (account , productaccount) VALUES (@account , @productaccount)";
                cmd.Parameters.AddWithValue("account", account);
                cmd.Parameters.AddWithValue("productaccount", productaccount);
                result = cmd.ExecuteNonQuery();
            }
            dr.Close();
            cmd.Dispose();

            return result;
        }

        /// <summary>
        /// Removes rows matching both values. Returns 0 for an empty argument and -1 without a
        /// connection. Otherwise it returns the number of rows deleted, which is 0 when the pair
        /// was not stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int DeleteProductAccInof(string account, string productaccount)
        {
            int result = 0;

            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(productaccount))
                return result;

            string thrdId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(thrdId);
            if (conn == null)
                return -1;

            SQLiteCommand cmd = new SQLiteCommand(conn);
            cmd.CommandText = "DELETE FROM ProdAccInfo WHERE account = @account and productaccount = @productaccount";
            cmd.Parameters.AddWithValue("account", account);
            cmd.Parameters.AddWithValue("productaccount", productaccount);
            result = cmd.ExecuteNonQuery();

            cmd.Dispose();

            return result;
        }

        /// <summary>
        /// Reloads every stored pair into the data service by resolving each product account
        /// through GetProduct. Rows whose product is not found are skipped rather than linked, so
        /// products must be loaded into the service before this runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectProductAccInof()
        {
            string thrdId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(thrdId);
            if (conn == null)
                return;

            SQLiteCommand cmd = new SQLiteCommand(conn);
            cmd.CommandText = "SELECT account,productaccount FROM ProdAccInfo";
            SQLiteDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                string account = dr["account"] != null ? dr["account"].ToString() : "";
                string productaccount = dr["productaccount"] != null ? dr["productaccount"].ToString() : "";

                Product product = protfTradDataService.GetProduct(productaccount);
                if (product != null)
                {
                    protfTradDataService.SetAccountProduct(account, product);
                }
            }
            dr.Close();
            cmd.Dispose();
        }
    }
}
