/*
 * Keeps product records, each a product account and a name, in the ProductInfo SQLite table and
 * feeds them to an IProtfTradDataService. Callers take the shared instance from GeteInstance and
 * pass the data service to InitProductInfo before calling SelectProductInfo. SelectProductInfo
 * registers each loaded product with that service while building its result list. AddProductInfo
 * and UpDataProductInfo each check whether the product account exists and hand off to the other
 * when the row is in the other state, so either call acts as an insert-or-update. Every query uses
 * the connection SqlService returns for the calling thread's managed id.
 */
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Threading;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using System.Collections.Generic;

namespace Prironor.Persistence.Database.SqlLite
{
    public class ProductInfoService
    {
        /// <summary>
        /// Created on the first GeteInstance call and returned afterwards.
        /// </summary>
        private static ProductInfoService prodInfoService;
        /// <summary>
        /// Set by InitProductInfo. Only SelectProductInfo uses it, and that call fails with a null
        /// reference if InitProductInfo has not run.
        /// </summary>
        private IProtfTradDataService protfTradDataService;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ProductInfoService GeteInstance()
        {
            if (prodInfoService == null)
                prodInfoService = new ProductInfoService();

            return prodInfoService;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitProductInfo(IProtfTradDataService service)
        {
            protfTradDataService = service;
        }

        /// <summary>
        /// Returns 0 for a null product or an empty ProductAccount, and -1 without a connection. A
        /// new account is inserted and the method returns 1. An existing account is passed to
        /// UpDataProductInfo, and its result is returned instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int AddProductInfo(Product prd)
        {
            int result = 0;
            if (prd == null || string.IsNullOrEmpty(prd.ProductAccount))
                return result;

            string thrdId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(thrdId);
            if (conn == null)
                return -1;

            // The update is deferred until this command has been disposed, so only one command
            // from this method is open when UpDataProductInfo runs.
            bool update = false;

            SQLiteCommand cmd = new SQLiteCommand(conn);
            cmd.CommandText = "SELECT productaccount FROM ProductInfo WHERE productaccount = @productaccount";
            cmd.Parameters.AddWithValue("productaccount", prd.ProductAccount);
            SQLiteDataReader dr = cmd.ExecuteReader();
            if (!dr.Read())
            {
                dr.Close();
                cmd.CommandText = "INSERT INTO ProductInfo (productaccount , productname) VALUES (@productaccount , @productname)";
                cmd.Parameters.AddWithValue("productname", prd.ProductName);
                cmd.Parameters.AddWithValue("productaccount", prd.ProductAccount);
                result = cmd.ExecuteNonQuery();
            }
            else
            {
                dr.Close();
                update = true;
            }

            cmd.Dispose();

            // For example, adding account P1 when P1 is already stored finds the row and sets
            // update. UpDataProductInfo then finds the row again, rewrites productname and returns
            // 1.
            if (update)
                result = UpDataProductInfo(prd);

            return result;
        }

        /// <summary>
        /// Rewrites productname for an existing ProductAccount, with the same 0 and -1 returns as
        /// AddProductInfo. When the row is missing, add is set and AddProductInfo inserts it, so an
        /// unknown product is created rather than reported as 0 rows changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int UpDataProductInfo(Product prd)
        {
            int result = 0;
            if (prd == null || string.IsNullOrEmpty(prd.ProductAccount))
                return result;

            string thrdId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(thrdId);
            if (conn == null)
                return -1;

            bool add = false;

            SQLiteCommand cmd = new SQLiteCommand(conn);
            cmd.CommandText = "SELECT productaccount FROM ProductInfo WHERE productaccount = @productaccount";
            cmd.Parameters.AddWithValue("productaccount", prd.ProductAccount);
            SQLiteDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                dr.Close();
                cmd.CommandText = "UPDATE ProductInfo SET productname=@productname WHERE productaccount =@productaccount";
                cmd.Parameters.AddWithValue("productaccount", prd.ProductAccount);
                cmd.Parameters.AddWithValue("productname", prd.ProductName);
                result = cmd.ExecuteNonQuery();
            }
            else
            {
                dr.Close();
                add = true;
            }

            cmd.Dispose();

            if (add)
                result = AddProductInfo(prd);

            return result;
        }

        /// <summary>
        /// Deletes the product by account. Returns 0 for empty input, -1 without a connection, and
        /// otherwise the number of rows removed. Rows in ProdAccInfo that name this account are not
        /// touched here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int DeleteProductInfo(string productaccount)
        {
            int result = 0;
            if (string.IsNullOrEmpty(productaccount))
                return result;

            string thrdId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(thrdId);
            if (conn == null)
                return -1;

            SQLiteCommand cmd = new SQLiteCommand(conn);
            cmd.CommandText = "DELETE FROM ProductInfo WHERE productaccount = @productaccount";
            cmd.Parameters.AddWithValue("productaccount", productaccount);
            result = cmd.ExecuteNonQuery();

            cmd.Dispose();
            return result;
        }

        /// <summary>
        /// Builds a Product for every stored row and also registers each one with the data service
        /// through SetProduct. With no connection, an empty list comes back and nothing is
        /// registered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Product> SelectProductInfo()
        {
            List<Product> lst = new List<Product>();

            string thrdId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(thrdId);
            if (conn == null)
                return lst;

            SQLiteCommand cmd = new SQLiteCommand(conn);
            cmd.CommandText = "SELECT productaccount,productname FROM ProductInfo";
            SQLiteDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                Product prd = new Product();
                prd.ProductAccount = dr["productaccount"] != null ? dr["productaccount"].ToString() : "";
                prd.ProductName = dr["productname"] != null ? dr["productname"].ToString() : "";
                lst.Add(prd);

                protfTradDataService.SetProduct(prd);
            }
            dr.Close();
            cmd.Dispose();

            return lst;
        }
    }
}
