/*
 * Caches quote snapshot codes (Code, ExchangeType, CodeName, HqTypeCode) in the Sec_Code SQLite
 * table. Add compares the incoming list with what Select reads back. When the counts differ, Add
 * clears the table through DeleteAll and writes the new entries. Select rebuilds RspQryHQSnapshot
 * objects from the stored rows. All three methods use the connection SqlService returns for the
 * calling thread's managed id.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Threading;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;

namespace Prironor.Persistence.Database.SqlLite
{
    public class SecuCodeService
    {
        /// <summary>
        /// Created on the first GetInstance call and reused afterwards.
        /// </summary>
        private static SecuCodeService secuCodeService;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecuCodeService GetInstance()
        {
            if (secuCodeService == null)
                secuCodeService = new SecuCodeService();

            return secuCodeService;
        }

        /// <summary>
        /// Replaces the stored codes with lst, using only the row count to decide whether anything
        /// changed. A null or empty list returns with nothing written. So does a list as long as
        /// the table: with 3200 rows stored and 3200 entries given, nothing is written even if the
        /// codes themselves differ.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(List<RspQryHQSnapshot> lst)
        {
            if (lst == null)
            {
                return;
            }

            if ((Select().Count == lst.Count && lst.Count != 0) || lst.Count == 0)
            {
                return;
            }

            // All existing rows are removed before any insert, so the table holds only entries
            // from lst afterwards.
            DeleteAll();

            string thrdId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(thrdId);
            if (conn == null) return;

            SQLiteCommand cmd = new SQLiteCommand(conn);

            for (int i = 0; i < lst.Count; i++)
            {
                // An entry that is null or lacks Code or ExchangeType ends the method at once.
                // Rows inserted before it stay, and the rest of lst is not written.
                if (lst[i] == null || string.IsNullOrEmpty(lst[i].Code) || string.IsNullOrEmpty(lst[i].ExchangeType))
                {
                    return;
                }

                cmd.CommandText = "INSERT INTO Sec_Code (Code , ExchangeType ,CodeName,HqTypeCode) VALUES (@Code , @ExchangeType, @CodeName,@HqTypeCode)";
                cmd.Parameters.AddWithValue("Code", lst[i].Code);
                cmd.Parameters.AddWithValue("ExchangeType", lst[i].ExchangeType);
                cmd.Parameters.AddWithValue("CodeName", lst[i].CodeName);
                cmd.Parameters.AddWithValue("HqTypeCode", lst[i].HqTypeCode);
                cmd.ExecuteNonQuery();
            }

            cmd.Dispose();
        }

        /// <summary>
        /// Clears Sec_Code; it is called only by Add, just before Add writes a new list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteAll()
        {
            string thrdId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(thrdId);
            if (conn == null) return;

            SQLiteCommand cmd1 = new SQLiteCommand(conn);
            cmd1.CommandText = "DELETE FROM Sec_Code";
            cmd1.ExecuteNonQuery();
            cmd1.Dispose();
        }

        /// <summary>
        /// Reads all stored rows into new snapshot objects and returns an empty list when there is
        /// no connection. A failing query is logged through NLogger, and whatever rows were read
        /// before the error are returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<RspQryHQSnapshot> Select()
        {
            List<RspQryHQSnapshot> lst = new List<RspQryHQSnapshot>();

            string thrdId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(thrdId);
            if (conn == null)
                return lst;
            try
            {
                SQLiteCommand cmd = new SQLiteCommand(conn);
                cmd.CommandText = "Select Code,ExchangeType ,CodeName ,HqTypeCode from Sec_Code";
                SQLiteDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    RspQryHQSnapshot info = new RspQryHQSnapshot();
                    info.Code = dr["Code"] != null ? dr["Code"].ToString() : "";
                    info.ExchangeType = dr["ExchangeType"] != null ? dr["ExchangeType"].ToString() : "";
                    info.CodeName = dr["CodeName"] != null ? dr["CodeName"].ToString() : "";
                    info.HqTypeCode = dr["HqTypeCode"] != null ? dr["HqTypeCode"].ToString() : "";
                    lst.Add(info);
                }

                dr.Close();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "SecuCode Select error");
            }
            return lst;
        }
    }
}
