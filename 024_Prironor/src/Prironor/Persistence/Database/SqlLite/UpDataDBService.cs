/*
 * Brings the local SQLite database up to the version named in a script file. UpDataDB reads the
 * target version from the file at Platform.ALPath(), trying the decrypted form first and plain
 * text second. It then compares that version with the CurrVersion column of SQLiteSequence. When
 * an update is due, it runs each script line as its own statement and then records CurrVersion and
 * LastVersion. ReadValue, the script loop and SetValue each fetch their connection from SqlService
 * by the current thread id; UpDataDB calls them all on one thread, so they share one connection.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Text;
using System.Threading;
using Prironor.Common.Extend;
using Prironor.Log;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// 更新数据库的服务类
    /// </summary>
    public class UpDataDBService
    {
        private static UpDataDBService mInstance;
        private string mCurrentVersion;

        /// <summary>
        /// 获取本地数据库版本号
        /// </summary>
        public string CurrentVersion
        { get => mCurrentVersion; set => mCurrentVersion = value; }

        public static UpDataDBService GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new UpDataDBService();
            }
            return mInstance;
        }

        /// <summary>
        /// 更新数据中
        /// </summary>
        public void UpDataDB()
        {

            // The scripts are read as gb2312, which .NET has only through the code-page provider.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // With no script file at this path, nothing is read or written and the stored versions
            // stay as they are.
            string filepath = Platform.ALPath();
            //示例文件不存在
            if (!File.Exists(filepath))
            {
                return;
            }

            bool IsEncrypting = false;

            // IsEncrypting reports whether decryption succeeded, separately from whether a version
            // was found; a file that decrypts but has no version line gives true with an empty
            // version.
            string TargetVersion = GetEncryptingTargetVersion(filepath, out IsEncrypting);
            // Keeps the first decrypt result, because the script read below overwrites
            // IsEncrypting.
            bool readSomething = IsEncrypting;
            if (!IsEncrypting)
            {
                // TargetVersion is still empty when this is logged; the plain-text lookup runs
                // next.
                NLogger.LogSysError("不支援的SQL语法：" + TargetVersion, "");
                TargetVersion = GetTargetVersion(filepath);
            }

            // Comes from the first row of SQLiteSequence; a missing table, row or column gives an
            // empty string, which forces the update.
            string currVersion = ReadValue("CurrVersion");
            if (string.IsNullOrEmpty(TargetVersion) || string.IsNullOrEmpty(currVersion) || CompareVersion(TargetVersion, currVersion) > 0)
            {

                NLogger.LogSysInfo("当前版本：" + TargetVersion + "，数据库版本为：" + currVersion, "");

                //读取脚本
                List<string> sql_list = readSomething ? GetEncryptingSQLStatement(filepath, out IsEncrypting) : GetSQLStatement(filepath);
                // After the plain-text read IsEncrypting is still false, so this logs again; after
                // the decrypting read it is false only if the second decryption returned null.
                if (!IsEncrypting)
                {
                    NLogger.LogSysError("不支援的SQL语法：" + TargetVersion, "");
                }

                // The same key as ReadValue used, so this is the connection that has just read
                // CurrVersion.
                string threadid = Thread.CurrentThread.ManagedThreadId.ToString();

                SQLiteConnection sqlconn = SqlService.GetInstance().GetConnByThreadId(threadid);
                if (sqlconn == null)
                {
                    return;
                }

                // Each line is executed as a separate statement, so a statement written over
                // several lines is sent in pieces. A failing line is logged and skipped, the rest
                // still run, and the versions below are written either way.
                foreach (string sql in sql_list)
                {
                    try
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, sqlconn))
                        {
                            cmd.ExecuteNonQuery();
                            
                            NLogger.LogSysInfo(sql + "  执行成功", "");
                        }
                    }
                    catch (Exception ex)
                    {
                        NLogger.LogSysError(ex, sql + "  执行失败");
                    }

                }

                // Runs only after the loop. CurrVersion gets the file's target, and LastVersion
                // gets the version read before the update.
                SetCurrVersion(TargetVersion);
                SetLastVersion(currVersion);//可先忽略，预备以后使用
            }

        }

        /// <summary>
        /// Decrypts the whole file and keeps its SQL lines. If the decrypt returns null, the result
        /// is an empty list and IsEncrypting is false. Any other outcome sets IsEncrypting to true
        /// and returns the lines gathered so far, even when reading throws.
        /// </summary>
        private List<string> GetEncryptingSQLStatement(string filepath, out bool IsEncrypting)
        {
            //读取脚本，除了很明显有"--",如"--V1.3.90"等字章，读取不到合适版本的脚本也返回空
            List<string> sql_list = new List<string>();

            try
            { 
                //读取脚本
                byte[] data = Util.DecryptToByte(filepath);
                if (data == null)
                {
                    IsEncrypting = false;
                    return sql_list;
                }

                using (MemoryStream stream = new MemoryStream(data))
                using (StreamReader sr = new StreamReader(stream, Encoding.GetEncoding("gb2312"))) 
                {
                    //读取脚本，除了很明显有"--",如"--V1.3.90"行望空
                    sr.BaseStream.Seek(0, SeekOrigin.Begin);

                    string ss = null;
                    while ((ss = sr.ReadLine()) != null)
                    {
                        // The filter checks only the start of the raw line, so an indented comment
                        // or a trailing -- comment stays in the SQL text.
                        if (!string.IsNullOrWhiteSpace(ss)
                            && !ss.StartsWith("--") 
                            && !ss.StartsWith(@"/**") 
                            && !ss.StartsWith(@"**"))
                        {
                            sql_list.Add(ss);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "从文件 SQLResource.dat 加载SQLStatement失败,在startUp阶段无法写日志");
            }

            IsEncrypting = true;
            return sql_list;
        }

        /// <summary>
        /// Applies the same line filter to the unencrypted file. Opening the file is outside the
        /// try, so a failure to open propagates to the caller. A read error returns the lines read
        /// before it, and the finally block closes the stream in both cases.
        /// </summary>
        private List<string> GetSQLStatement(string filepath)
        {
            //读取脚本，除了很明显有"--",如"--V1.3.90"等字章，读取不到合适版本的脚本也返回空
            List<string> sql_list = new List<string>();
            FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read);
            try
            { 
                //读取脚本
                StreamReader sr = new StreamReader(fs, Encoding.GetEncoding("gb2312"));
                sr.BaseStream.Seek(0, SeekOrigin.Begin);
                string sql=null;
                while ((sql = sr.ReadLine()) != null)
                {
                    if (!string.IsNullOrWhiteSpace(sql)
                        && !sql.StartsWith("--") 
                        && !sql.StartsWith(@"/**") 
                        && !sql.StartsWith(@"**"))
                    {
                        sql_list.Add(sql);
                    }
                }
              
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "从文件中加载SQLStatement失败");
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return sql_list;
        }

        /// <summary>
        /// Returns the first space-separated token starting with V on the first line that contains
        /// both -- and V, with every leading V removed. For the line "-- V1.2.3", the tokens are
        /// "--" and "V1.2.3", and the result is "1.2.3". A matching line with no such token does
        /// not end the search, and a null decrypt returns an empty string with decryptedValidate
        /// false.
        /// </summary>
        public string GetEncryptingTargetVersion(string url, out bool decryptedValidate)
        {
            string targetVersion = string.Empty;

            //解密示例
            var decryptedData = Util.DecryptToByte(url);
            if (decryptedData == null)
            {
                decryptedValidate = false;
                return targetVersion;
            }

            decryptedValidate = true;

            #region 使用一个项目的程序检验示例文件中的值
            using (MemoryStream stream = new MemoryStream(decryptedData))
            using (StreamReader sr = new StreamReader(stream, Encoding.GetEncoding("gb2312")))
            {
                //读取脚本，除了很明显有"--",如"--V1.3.90"行望空
                while (!sr.EndOfStream)
                {
                    string line_text = sr.ReadLine();
                    // Only truly empty lines are skipped here; whitespace-only lines fall through
                    // and fail the next test.
                    if (line_text == string.Empty)
                    {
                        continue;
                    }
                    else if (line_text.Contains("--") && line_text.Contains("V"))
                    {
                        string[] sTemp = line_text.Split(' ');
                        for (int i = 0; i < sTemp.Length; i++)
                        {
                            if (sTemp[i].StartsWith("V"))
                            {
                                return sTemp[i].TrimStart('V');
                            }
                        }
                    }
                }
            }
            return targetVersion;
            #endregion
        }

        /// <summary>
        ///解析sqlite示例文件的目标版本号
        ///注意：一定要SQL文件的第一行是这个格式，否则更新脚本会出问题,脚本第一个为空格，该方法可读取到
        ///--使用VS2012 NuGet 安装System.Data.SQLite (1.0.89.2) 来管理数据库
        ///--更新至:V1.0.0.16.9
        /// </summary>
        /// <param name="url">Sql示例文件路径</param>
        /// <returns>目标版本</returns>
        public string GetTargetVersion(string url)
        {
            string targetVersion = string.Empty;
            FileInfo file = new FileInfo(url);
            StreamReader sr = file.OpenText();
            #region 使用一个项目的程序检验示例文件中的值
            while (!sr.EndOfStream)
            {
                string line_text = sr.ReadLine();
                if (line_text == string.Empty)
                {
                    continue;
                }
                else if (line_text.Contains("--") && line_text.Contains("V"))
                {
                    string[] sTemp = line_text.Split(' ');
                    for (int i = 0; i < sTemp.Length; i++)
                    {
                        if (sTemp[i].StartsWith("V"))
                        {
                            return sTemp[i].TrimStart('V');
                        } 
                    }
                }
            }
            return targetVersion;
            #endregion
        }
        

        /// <summary>
        /// 读取配置中数据库最后数据库更新版本
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private string ReadValue(string key)
        {
            string value_str = string.Empty;

            SQLiteDataReader reader = null;

            string threadid = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection sqlconn = SqlService.GetInstance().GetConnByThreadId(threadid);
            if (sqlconn == null)
            {
                return value_str;
            }

            try
            {
                SQLiteCommand cmd = new SQLiteCommand(sqlconn);
                cmd.CommandText = "SELECT * from SQLiteSequence";
                reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    value_str = reader[key].ToString();
                }
            }
            catch (Exception ex)
            { 
               NLogger.LogSysError(ex, "读配置表SQLiteSequence失败");
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return value_str;
        }

        /// <summary>
        /// 更新本地数据库更新后最后所在的版本
        /// </summary>
        /// <param name="version"></param>
        public void SetLastVersion(string version)
        {
            SetValue("LastVersion", version);
        }

        /// <summary>
        /// 更新本地数据库所在的版本
        /// </summary>
        /// <param name="version"></param>
        public void SetCurrVersion(string version)
        {
            SetValue("CurrVersion", version);
        }

        /// <summary>
        /// Updates the row when the table has any row, otherwise inserts one row with only this
        /// column set. The key is concatenated into the SQL text while the value is sent as a
        /// parameter, so the key must be a column name; the callers pass CurrVersion and
        /// LastVersion.
        /// </summary>
        private void SetValue(string key, string value)
        {
            SQLiteDataReader reader = null;
            
            string threadid = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection sqlconn = SqlService.GetInstance().GetConnByThreadId(threadid);
            if (sqlconn == null)
            {
                return;
            }

            try
            {
                SQLiteCommand cmd = new SQLiteCommand(sqlconn);
                cmd.CommandText = "SELECT * from SQLiteSequence";
                reader = cmd.ExecuteReader();

                // The transaction covers only the single write below.
                SQLiteTransaction updateTran = sqlconn.BeginTransaction();

                if (reader.HasRows)
                {
                    reader.Close();
                    // Without a WHERE clause, the update writes this value into every row.
                    cmd.CommandText = "update SQLiteSequence set " + key + "=@" + key;
                }
                else
                {
                    reader.Close();
                    // On the first run SetCurrVersion inserts the row, and SetLastVersion then
                    // finds that row and updates it.
                    cmd.CommandText = "insert into SQLiteSequence (" + key + ") values (@" + key + ")";
                }

                cmd.Parameters.AddWithValue("@" + key, value);
                cmd.ExecuteNonQuery();
                updateTran.Commit();
                
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "写表SQLiteSequence失败");
            }
            finally
            { 
            }
        }

        /// <summary>
        /// 比较版本,判断版本号大小
        /// </summary>
        /// <param name="currVersion"></param>
        /// <param name="TargetVersion"></param>
        /// <returns>
        /// 2:当前版本    3:目标版本
        /// 3 大于 2 返回1
        /// 2 大于 3 返回-1
        /// </returns>
        private int CompareVersion(string TargetVersion, string currVersion)
        {
            int rt = 0;
            var lst_2 = TargetVersion.Split('.');
            var lst_3 = currVersion.Split('.');
            if (lst_2.Length > lst_3.Length)
            {
                return 1;
            }
            else
            {
                for (int i = 0; i < lst_2.Length; i++)
                {
                    int value2;
                    int value3;

                    if (int.TryParse(lst_2[i], out value2) && int.TryParse(lst_3[i], out value3))
                    {
                        if (value2 > value3)
                        {
                            return 1;
                        }
                        else if (value2 < value3)
                        {
                            return -1;
                        }
                    }
                }
            }
            return rt;
        }
    }
}
