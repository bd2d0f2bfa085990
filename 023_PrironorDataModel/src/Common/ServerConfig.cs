/*
 * Keeps server settings as string entries in one dictionary, with typed properties that read and
 * write those entries under fixed keys. String properties map straight to GetParams and AddParams;
 * enum and bool properties are written as their char code, int code or ToString text and parsed
 * back through ServerConfigEx. GetCopy builds a new instance by copying every entry into a fresh
 * dictionary. UpdateServerConfig and LocalCmdConfig are separate small holders with public fields.
 */
using System;
using System.Collections.Generic;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Every property is stored as a string in Params under its own key. Typed properties are
    /// written as the code (char or number) that ServerConfigEx reads back, so a key renamed in
    /// one place breaks the round trip.
    /// </summary>
    public class ServerConfig
    {
        /// <summary>
        /// 服务器区分健
        /// </summary>
        public string ServerKey { get { return GetParams("ServerKey"); } set { AddParams("ServerKey", value); } }
        /// <summary>
        /// A key that was never set makes these getters return null, not an empty string, because
        /// TryGetValue sets its out value to null on a miss.
        /// </summary>
        public string Name { get { return GetParams("Name"); } set { AddParams("Name", value); } }
        public string BrokerID { get { return GetParams("BrokerID"); } set { AddParams("BrokerID", value); } }
        public string AppID { get { return GetParams("AppID"); } set { AddParams("AppID", value); } }
        public string AuthCode { get { return GetParams("AuthCode"); } set { AddParams("AuthCode", value); } }
        public string IP { get { return GetParams("IP"); } set { AddParams("IP", value); } }
        /// <summary>
        /// QuoteKey and ExtQuoteKey have no setter; they only get a value when something calls
        /// AddParams with that key name directly.
        /// </summary>
        public string QuoteKey { get { return GetParams("QuoteKey"); } }
        public string ExtQuoteKey { get { return GetParams("ExtQuoteKey"); } }
        public string ConfigPath { get { return GetParams("ConfigPath"); } set { AddParams("ConfigPath", value); } }

        /// <summary>
        /// 租户LN文件路径
        /// </summary>
        public string LicenseFile { get { return GetParams("LicenseFile"); } set { AddParams("LicenseFile", value); } }
        /// <summary>
        /// 租户许可证号
        /// </summary>
        public string LicenseNo { get { return GetParams("LicenseNo"); } set { AddParams("LicenseNo", value); } }

        /// <summary>
        /// 租户登录注册类型
        /// </summary>
        public RegisterType RegisterType { get { return ServerConfigEx.GetRegisterType(this); } set { AddParams("RegisterType", ((char)value).ToString()); } }

        /// <summary>
        /// 系统类型
        /// </summary>
        public SystemType SysType { get { return ServerConfigEx.GetSystemType(this); } set { AddParams("SystemType", ((char)value).ToString()); } }

        /// <summary>
        /// 成交回报计算
        /// </summary>
        public bool TradeCalc { get { return ServerConfigEx.GetTradeCalc(this); } set { AddParams("TradeCalc", value.ToString()); } }

        /// <summary>
        /// 计算模式
        /// </summary>
        public UserCalcMode CalcMode { get { return ServerConfigEx.GetCalcMode(this); } set { AddParams("CalcMode", ((char)value).ToString()); } }

        /// <summary>
        /// 慎用该模式
        /// </summary>
        public SysAction SysAction { get { return ServerConfigEx.GetSysAction(this); } set { AddParams("SysAction", ((int)value).ToString()); } }

        /// <summary>
        /// 客户端版本
        /// </summary>
        public string Version { get { return GetParams("Version"); } set { AddParams("Version", value); } }

        /// <summary>
        /// 可用计算方式； 0：总资产-维持保证金；1：总资产/当前保证金
        /// </summary>
        public string ProfitInAvailable { get { return GetParams("ProfitInAvailable"); } set { AddParams("ProfitInAvailable", value); } }

        /// <summary>
        /// 是否自动配货
        /// </summary>
        public bool TellerMode { get { return ServerConfigEx.GetTellerMode(this); } set { AddParams("TellerMode", value.ToString()); } }

        /// <summary>
        /// 自动配货登录账号 
        /// </summary>
        public string User { get { return GetParams("User"); } set { AddParams("User", value); } }
        /// <summary>
        /// 自动配货登录登录密码
        /// </summary>
        public string Password { get { return GetParams("Password"); } set { AddParams("Password", value); } }

        /// <summary>
        /// 证书信息查询IP地址
        /// </summary>
        public string CodeServer { get { return GetParams("CodeServer"); } set { AddParams("CodeServer", value); } }

        /// <summary>
        /// 加密终端IP地址
        /// </summary>
        public string SksServer { get { return GetParams("SksServer"); } set { AddParams("SksServer", value); } }
        /// <summary>
        /// ssl版本
        /// </summary>
        public string SslVersion { get { return GetParams("SslVersion"); } set { AddParams("SslVersion", value); } }

        public string SafeLevel { get { return GetParams("SafeLevel"); } set { AddParams("SafeLevel", value); } }


        /// <summary>
        /// Get-only, but the dictionary itself is mutable, so callers can add or change entries
        /// through it and bypass AddParams's key check.
        /// </summary>
        public Dictionary<string, string> Params { get; }
        public ServerConfig()
        {
            Params = new Dictionary<string, string>();
            // Goes through the setter, so a new instance already holds one entry: SysAction mapped
            // to the text of SysAction.Default's int code.
            SysAction = SysAction.Default;
        }

        /// <summary>
        /// Adds or overwrites; a null, empty or whitespace key is dropped silently, while a null
        /// value is stored as given.
        /// </summary>
        public void AddParams(string key, string value)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                return;
            }
            Params[key] = value;
        }

        public string GetParams(string key)
        {
            // The empty string survives only for a blank key; for a well-formed key that is
            // absent, TryGetValue overwrites value with null.
            string value = string.Empty;
            if (string.IsNullOrWhiteSpace(key))
            {
                return value;
            }
            Params.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// The new instance starts with the constructor's SysAction entry, which the loop
        /// overwrites if this config holds one; the copy has its own dictionary, so later changes
        /// to either side do not reach the other.
        /// </summary>
        public ServerConfig GetCopy()
        {
            ServerConfig serverConfig = new ServerConfig();
            foreach (var para in this.Params)
            {
                serverConfig.AddParams(para.Key, para.Value);
            }
            return serverConfig;
        }
    }

    /// <summary>
    /// Plain public fields with no initializers, so both stay null until assigned.
    /// </summary>
    public class UpdateServerConfig
    {
        /// <summary>
        /// 升级服务器
        /// </summary>
        public string ServerAddr;

        public string VirtualPath;
    }

    /// <summary>
    /// Version is set to the text 2.0 whenever an instance is constructed.
    /// </summary>
    public class LocalCmdConfig
    {
        /// <summary>
        /// 本地命令版本，
        /// 2.0 LocalCmd.xml
        /// 1.0 config.xml LocalCmdConfig.Version=""
        /// </summary>
        public string Version = "2.0";
    }
}
