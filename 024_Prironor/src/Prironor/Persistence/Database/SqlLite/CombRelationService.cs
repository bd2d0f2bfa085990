/*
 * Stores combination relations in the COMBIRELATION table, each row pairing a COMBNO with one
 * COMBT value, and reads them back grouped by COMBNO. Every method uses the SQLite connection that
 * SqlService gives out for the calling thread's managed ID. When that thread has no connection, a
 * method does nothing, and Select returns an empty map. Updata is built from the delete and insert
 * methods. Select also passes each row it reads to the injected trade data service before grouping
 * it.
 */
using System.Collections.Generic;
using Prironor.DataModel.Interface;
using System.Data.SQLite;
using System.Threading;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// 组合关系表操作类
    /// </summary>
    public class CombRelationService
    {
        /// <summary>
        /// Set once by the constructor; Select passes it every COMBNO/COMBT pair it reads, in row
        /// order.
        /// </summary>
        private IProtfTradDataService protfTradeSerivce;

        public CombRelationService(IProtfTradDataService service)
        {
            protfTradeSerivce = service;
        }

        /// <summary>
        /// Inserts one row per entry of combT, each with the same combNo. An empty list inserts
        /// nothing. Nothing here checks for an existing pair, so a repeated entry adds a duplicate
        /// row.
        /// </summary>
        public void Add(string combNo, List<string> combT)
        {
            if (null == combNo || null == combT)
            {
                return;
            }
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (null == conn)
            {
                return;
            }
            SQLiteCommand command = new SQLiteCommand(conn);
            command.CommandText = @"INSERT INTO COMBIRELATION (COMBNO, COMBT)
                                  VALUES (@COMBNO, @COMBT)";
            foreach (var info in combT)
            {
                command.Parameters.AddWithValue("@COMBNO", combNo);
                command.Parameters.AddWithValue("@COMBT", info);
                command.ExecuteNonQuery();
            }
            command.Dispose();
        }

        /// <summary>
        /// Because the WHERE matches both columns, every row holding a listed pair is removed,
        /// while rows of the same combNo with other COMBT values stay.
        /// </summary>
        public void DeleteCombT(string combNo, List<string> combT)
        {
            if (combNo == null || combT == null)
            {
                return;
            }
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (null == conn)
            {
                return;
            }
            SQLiteCommand command = new SQLiteCommand(conn);
            command.CommandText = @"DELETE FROM COMBIRELATION WHERE COMBNO = @COMBNO AND COMBT = @COMBT";
            foreach (var info in combT)
            {
                command.Parameters.AddWithValue("@COMBNO", combNo);
                command.Parameters.AddWithValue("@COMBT", info);
                command.ExecuteNonQuery();
            }
            command.Dispose();
        }

        /// <summary>
        /// Removes every row whose COMBNO equals combNo, whatever its COMBT.
        /// </summary>
        public void DeleteComb(string combNo)
        {
            if (null == combNo)
            {
                return;
            }

            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (null == conn)
            {
                return;
            }
            SQLiteCommand command = new SQLiteCommand(conn);
            command.CommandText = @"DELETE FROM COMBIRELATION WHERE COMBNO = @COMBNO";
            command.Parameters.AddWithValue("@COMBNO", combNo);
            command.ExecuteNonQuery();
            command.Dispose();
        }

        /// <summary>
        /// With combT null, all rows of str are deleted and the following Add returns at once on
        /// the null list, so the combination ends up empty. With a list, only those pairs are
        /// deleted and then each is inserted once: rows (A,x),(A,x),(A,y) with list [x] end as
        /// (A,y),(A,x).
        /// </summary>
        public void Updata(string str, List<string> combT = null)
        {
            if (null == str)
            {
                return;
            }
            if (null == combT)
            {
                DeleteComb(str);
            }
            else
            {
                DeleteCombT(str, combT);
            }
            Add(str, combT);
        }

        /// <summary>
        /// Rows sharing a COMBNO append to one list in reader order, so (A,x),(B,z),(A,y) gives
        /// A→[x,y] and B→[z].
        /// </summary>
        public Dictionary<string, List<string>> Select()
        {
            Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();

            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (null == conn)
            {
                return dic;
            }
            SQLiteCommand command = new SQLiteCommand(conn);
            command.CommandText = @"SELECT * FROM COMBIRELATION";
            SQLiteDataReader dataReader = command.ExecuteReader();
            while(dataReader.Read())
            {
                // A NULL column reads as DBNull rather than null, so it passes this test and its
                // empty text becomes the key.
                string combNo = dataReader["COMBNO"] != null ? dataReader["COMBNO"].ToString() : "";
                string combt = dataReader["COMBT"] != null ? dataReader["COMBT"].ToString() : "";
                protfTradeSerivce.LoadLocalCombReation(combNo, combt);
                if(dic.ContainsKey(combNo))
                {
                    dic[combNo].Add(combt);
                }
                else
                {
                    List<string> lst = new List<string>();
                    lst.Add(combt);
                    dic.Add(combNo, lst);
                }
            }
            dataReader.Close();
            command.Dispose();
            return dic;
        }
    }
}
