/*
 * Stores ClientScaler records (ChangeFlag, ComboId, RequestID) in a SQLite table through one
 * lazily created shared instance. Each operation looks up the connection that SqlService holds for
 * the calling thread's managed id, and does nothing if there is none. Writes replace rows keyed by
 * ChangeFlag. Reads pass each stored row to the callback set by InitClientScaler, so that call
 * must come before SelectClientScaler.
 */
using System.Threading;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Common;
using System.Data.SQLite;
using System.Resources;

namespace Prironor.Persistence.Database.SqlLite
{
    public class ClientScalerService
    {
        private static ClientScalerService _clientScalerService;
        /// <summary>
        /// Gets one Load call per row read and stays null until InitClientScaler runs.
        /// </summary>
        private ISqlCallback _sqlCallback;

        /// <summary>
        /// 获取单例实例
        /// </summary>
        /// <returns></returns>
        public static ClientScalerService GetInstance()
        {
            if (_clientScalerService == null)
            {
                _clientScalerService = new ClientScalerService();
            }
            return _clientScalerService;
        }

        /// <summary>
        /// 初始化回调
        /// </summary>
        /// <param name="sqlCb"></param>
        public void InitClientScaler(ISqlCallback sqlCb)
        {
            _sqlCallback = sqlCb;
        }

        /// <summary>
        /// 添加一个客戶端大小
        /// </summary>
        /// <param name="account"></param>
        public void AddClientScaler(string account, ClientScaler cs)
        {
            var threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            // Connections are looked up per thread, so a connection is found only if SqlService
            // has one registered under this thread id.
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (conn == null)
                return;
            SQLiteCommand cmd = new SQLiteCommand(conn);

            // Creating the table on demand lets the first write succeed on a fresh database.
            cmd.CommandText = @"CREATE TABLE IF NOT EXISTS ClientScaler(ChangeFlag INT PRIMARY KEY, ComboId INT, RequestID INT)";
            cmd.ExecuteNonQuery();


            // REPLACE removes any row with the same ChangeFlag primary key before inserting. For
            // example, adding ChangeFlag 3 twice leaves one row holding the later ComboId and
            // RequestID.
            cmd.CommandText = @"REPLACE INTO ClientScaler(ChangeFlag, ComboId, RequestID) VALUES(@ChangeFlag , @ComboId , @RequestID)";

            cmd.Parameters.AddWithValue("@ChangeFlag", cs.ChangeFlag);
            cmd.Parameters.AddWithValue("@ComboId", cs.ComboId);
            cmd.Parameters.AddWithValue("@RequestID", cs.RequestID);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }

        /// <summary>
        /// 删除一个客戶端大小
        /// </summary>
        /// <param name="account"></param>
        public void DeleteClientScaler(string account, ClientScaler cs)
        {
            var threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (conn == null)
                return;
            SQLiteCommand cmd = new SQLiteCommand(conn);

            // This only makes sure the table exists and runs no other statement.
            cmd.CommandText = @"CREATE TABLE IF NOT EXISTS ClientScaler(ChangeFlag INT PRIMARY KEY, ComboId INT, RequestID INT)";
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }
        public void UpDateClientScaler(string account, ClientScaler cs)
        {
            // An existing row with the same ChangeFlag is overwritten by the REPLACE in
            // AddClientScaler.
            DeleteClientScaler(account, cs);
            AddClientScaler(account, cs);
        }

        public void SelectClientScaler(string account)
        {
            var threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (conn == null)
                return;
            SQLiteCommand cmd = new SQLiteCommand(conn);

            cmd.CommandText = @"SELECT * FROM ClientScaler";
            var data = cmd.ExecuteReader();
            while (data.Read())
            {
                int tmpOut = 0;
                // A SQL NULL comes back as DBNull, which is not null, but its empty string fails
                // TryParse, so the value falls back to 0.
                int ChangeFlag = data["ChangeFlag"] != null && int.TryParse(data["ChangeFlag"].ToString(), out tmpOut) ? tmpOut : 0;
                int ComboId = data["ComboId"] != null && int.TryParse(data["ComboId"].ToString(), out tmpOut) ? tmpOut : 0;
                int RequestID = data["RequestID"] != null && int.TryParse(data["RequestID"].ToString(), out tmpOut) ? tmpOut : 0;
                _sqlCallback.Load(ChangeFlag, ComboId, RequestID);
            }
            data.Close();
            cmd.Dispose();
        }

    }
}
