/*
 * Exposes named settings as typed properties over a native configuration object, each reading or
 * writing one entry in a section such as t2sdk, csharp, proxy, safe, mc or fileupdate.
 * Construction creates the native object and writes a full set of defaults into it. A later Load
 * therefore overlays the file's values on those defaults, and Save writes the whole set out.
 * Integer and string entries use separate native calls. After Dispose the native object is gone:
 * string getters return null, integer getters return the supplied default, setters and Save do
 * nothing, and Load throws.
 */
using Prironor.Log;
using System;
using System.Text;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// 配置文件封装
    /// </summary>
    public class T2Configuration : IDisposable
    {
        /// <summary>
        /// t2config
        /// </summary>
        public hundsun.t2sdk.CT2Configinterface mgrConfig = null;


        public string LoginName
        {
            // The empty string is passed to the native lookup as the default value for string
            // entries.
            get { return this.GetConfigItem("t2sdk", "login_name", ""); }

            set { this.SaveConfigItem("t2sdk", "login_name", value); }
        }

        public string LicenseNo
        {
            get { return this.GetConfigItem("t2sdk", "license_no", ""); }

            set { this.SaveConfigItem("t2sdk", "license_no", value); }
        }

        public string LicenseDir
        {
            get { return this.GetConfigItem("t2sdk", "license_dir", ""); }

            set { this.SaveConfigItem("t2sdk", "license_dir", value); }
        }

        public string LicenseFile
        {
            get { return this.GetConfigItem("t2sdk", "license_file", ""); }

            set { this.SaveConfigItem("t2sdk", "license_file", value); }
        }

        public string Servers
        {
            get { return this.GetConfigItem("t2sdk", "servers", ""); }

            set { this.SaveConfigItem("t2sdk", "servers", value); }
        }

        public int InitRecvBufSize
        {
            // 0 is passed to the native lookup as the default value for integer entries.
            get { return this.GetConfigItem("t2sdk", "init_recv_buf_size", 0); }

            set { this.SaveConfigItem("t2sdk", "init_recv_buf_size", value); }
        }

        public int InitSendBufSize
        {
            get { return this.GetConfigItem("t2sdk", "init_send_buf_size", 0); }

            set { this.SaveConfigItem("t2sdk", "init_send_buf_size", value); }
        }

        public int SendQueueSize
        {
            get { return this.GetConfigItem("t2sdk", "send_queue_size", 0); }

            set { this.SaveConfigItem("t2sdk", "send_queue_size", value); }
        }

        public int Lang
        {
            get { return this.GetConfigItem("t2sdk", "lang", 0); }

            set { this.SaveConfigItem("t2sdk", "lang", value); }
        }

        public int SupportMulti
        {
            get { return this.GetConfigItem("t2sdk", "support_multi", 0); }

            set { this.SaveConfigItem("t2sdk", "support_multi", value); }
        }

        public int AutoReconnect
        {
            get { return this.GetConfigItem("csharp", "auto_reconnect", 0); }

            set { this.SaveConfigItem("csharp", "auto_reconnect", value); }
        }

        public uint AutoReconnectInterval
        {
            // Unsigned values are stored as int and cast back. 3000000000 is written as
            // -1294967296 and reads back as 3000000000, while a negative int found in a loaded
            // file reads back as a large unsigned number.
            get { return (uint)this.GetConfigItem("csharp", "auto_reconnect_interval", 0); }

            set { this.SaveConfigItem("csharp", "auto_reconnect_interval", (int)value); }
        }

        public uint AutoReconnectTimeout
        {
            get { return (uint)this.GetConfigItem("csharp", "auto_reconnect_timeout", 0); }

            set { this.SaveConfigItem("csharp", "auto_reconnect_timeout", (int)value); }
        }

        public uint SendTimeout
        {
            get { return (uint)this.GetConfigItem("csharp", "send_timeout", 0); }

            set { this.SaveConfigItem("csharp", "send_timeout", (int)value); }
        }

        public string UpdateServer
        {
            get { return this.GetConfigItem("csharp", "update_server", ""); }

            set { this.SaveConfigItem("csharp", "update_server", value); }
        }

        public string UpdateSafeLevel
        {
            get { return this.GetConfigItem("csharp", "update_safe_level", ""); }

            set { this.SaveConfigItem("csharp", "update_safe_level", value); }
        }

        public string ProxyType
        {
            get { return this.GetConfigItem("proxy", "proxy_type", ""); }

            set { this.SaveConfigItem("proxy", "proxy_type", value); }
        }

        public string ProxyServer
        {
            get { return this.GetConfigItem("proxy", "ip", ""); }

            set { this.SaveConfigItem("proxy", "ip", value); }
        }

        public int ProxyPort
        {
            get { return this.GetConfigItem("proxy", "port", 0); }

            set { this.SaveConfigItem("proxy", "port", value); }
        }

        public string ProxyUsername
        {
            get { return this.GetConfigItem("proxy", "user_name", ""); }

            set { this.SaveConfigItem("proxy", "user_name", value); }
        }

        public string ProxyPassword
        {
            get { return this.GetConfigItem("proxy", "password", ""); }

            set { this.SaveConfigItem("proxy", "password", value); }
        }

        public string SafeLevel
        {
            get { return this.GetConfigItem("safe", "safe_level", ""); }

            set { this.SaveConfigItem("safe", "safe_level", value); }
        }

        public string ClientId
        {
            get { return this.GetConfigItem("safe", "client_id", ""); }

            set { this.SaveConfigItem("safe", "client_id", value); }
        }

        public string CommPwd
        {
            get { return this.GetConfigItem("safe", "comm_pwd", ""); }

            set { this.SaveConfigItem("safe", "comm_pwd", value); }
        }

        public string CertFile
        {
            get { return this.GetConfigItem("safe", "cert_file", ""); }

            set { this.SaveConfigItem("safe", "cert_file", value); }
        }

        public string CertPwd
        {
            get { return this.GetConfigItem("safe", "cert_pwd", ""); }

            set { this.SaveConfigItem("safe", "cert_pwd", value); }
        }

        public string ClienName
        {
            get { return this.GetConfigItem("mc", "client_name", ""); }

            set { this.SaveConfigItem("mc", "client_name", value); }
        }

        public string UpdateTopic
        {
            get { return this.GetConfigItem("fileupdate", "topic", ""); }

            set { this.SaveConfigItem("fileupdate", "topic", value); }
        }

        public string UpdateFilterDir
        {
            get { return this.GetConfigItem("fileupdate", "filterdir", ""); }

            set { this.SaveConfigItem("fileupdate", "filterdir", value); }
        }

        public string UpdateScanDir
        {
            get { return this.GetConfigItem("fileupdate", "scandir", ""); }

            set { this.SaveConfigItem("fileupdate", "scandir", value); }
        }

        public string UpdateSaveDir
        {
            get { return this.GetConfigItem("fileupdate", "updatedir", ""); }

            set { this.SaveConfigItem("fileupdate", "updatedir", value); }
        }

        /// <summary>
        /// A plain property that is not stored in the native configuration, so Save and Load do not
        /// carry it.
        /// </summary>
        public char ErrorLog { get; set; }



        public T2Configuration()
        {
            this.mgrConfig = new hundsun.t2sdk.CT2Configinterface();
            // Writes the defaults into the native object, so a property read before Load returns
            // these values rather than the native fallbacks.
            this.Init();
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~T2Configuration()
        {
            if (this.mgrConfig != null)
            {
                this.mgrConfig.Dispose();
                this.mgrConfig = null;
            }
        }

        private void Init()
        {
            //Init Default
            LoginName = "";
            LicenseNo = "";
            LicenseDir = "";
            LicenseFile = "license.dat";
            Servers = string.Empty;
            InitRecvBufSize = 1024;
            InitSendBufSize = 1024;
            SendQueueSize = 10000;
            // Stored as the integer value of the enum member.
            Lang = (int)hundsun.t2sdk.T2LangType.T2LangType_CHN; //CHN
            SupportMulti = 1;

            AutoReconnect = 1;
            AutoReconnectInterval = 5000;
            AutoReconnectTimeout = 3000;
            SendTimeout = 10000;
            UpdateServer = "";
            UpdateSafeLevel = "none";

            ProxyType = "";
            ProxyServer = "";
            ProxyUsername = "";
            ProxyPassword = "";

            SafeLevel = "none";
            ClientId = "";
            CommPwd = "";
            CertFile = "";
            CertPwd = "";

            ClienName = "@MTProfession";

            UpdateTopic = "secu.file_update";
            UpdateFilterDir = "";
            UpdateScanDir = "";
            UpdateSaveDir = "update";

            // (char)0 is already the default for char, so this only makes the reset explicit.
            ErrorLog = (char)0;
        }


        /// <summary>
        /// 资源释放
        /// </summary>
        public void Dispose()
        {
            if (this.mgrConfig != null)
            {
                this.mgrConfig.Dispose();
                this.mgrConfig = null;
            }
        }

        //write content
        private void SaveConfigItem(string section, string entry, string value)
        {
            if (this.mgrConfig != null)
            {
               this.mgrConfig.SetString(section, entry, value);
            }
        }
        private void SaveConfigItem(string section, string entry, int value)
        {
            if (this.mgrConfig != null)
            {
                this.mgrConfig.SetInt(section, entry, value);
            }
        }
        
        //read content
        private string GetConfigItem(string section, string entry, string defValue)
        {
            if (this.mgrConfig != null)
            {
                return this.mgrConfig.GetString(section, entry, defValue);
            }
            // With the native object gone, string getters return null rather than defValue. The
            // int overload below returns defValue instead.
            return null;
        }
        private int GetConfigItem(string section, string entry, int defValue)
        {
            if (this.mgrConfig != null)
            {
                return this.mgrConfig.GetInt(section, entry, defValue);
            }
            return defValue;
        }

        /// <summary>
        /// Save File
        /// </summary>
        /// <param name="configFile"></param>
        public void Save(string configFile)
        {
            if (this.mgrConfig != null)
            {
                this.mgrConfig.Save(configFile);
            }
        }

        /// <summary>
        /// Load File
        /// </summary>
        /// <param name="configFile"></param>
        /// <returns></returns>
        public int Load(string configFile)
        {
            if (this.mgrConfig == null)
            {
                // Unlike Save, which silently skips, Load throws after Dispose.
                throw new Exception("CT2Configinterface null");
            }
            // Returns the native load result unchanged; this class does not interpret it.
            return this.mgrConfig.Load(configFile);
        }
    }
}
