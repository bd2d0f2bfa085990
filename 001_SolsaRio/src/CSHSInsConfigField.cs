/*
 * Bundles connection and login settings as independent settable strings covering operator
 * credentials, licence, security level, communication key, SSL, certificate, connection name,
 * proxy and a config directory.
 */
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Every member is a string auto-property with no validation or defaults, so unset entries read
    /// as null; settings that look numeric, such as SafeLevel or SslVersion, are kept as text,
    /// which leaves any format check to whatever reads them.
    /// </summary>
    public class CSHSInsConfigField
    {
        //交易员号
        public string OperatorID
        {
            get;
            set;
        }
        //密码
        public string Password
        {
            get;
            set;
        }
        //授权文件
        public string LicenseFile
        {
            get;
            set;
        }
        //企业授权号
        public string LicenseNo
        {
            get;
            set;
        }
        //国密安全级别
        public string SafeLevel
        {
            get;
            set;
        }
        //通讯密钥
        public string CommPwd
        {
            get;
            set;
        }
        //SSL版本
        public string SslVersion
        {
            get;
            set;
        }
        //证书文件
        public string CertFile
        {
            get;
            set;
        }
        //证书密码
        public string CertPwd
        {
            get;
            set;
        }
        //连接名称
        public string T2ConnectionName
        {
            get;
            set;
        }
        //代理类型
        public string ProxyType
        {
            // ProxyType is free text, so no fixed list of proxy kinds is enforced here.
            get;
            set;
        }
        //代理服务器
        public string ProxyServer
        {
            get;
            set;
        }
        //代理用户
        public string ProxyUserName
        {
            get;
            set;
        }
        //代理密码
        public string ProxyPassword
        {
            get;
            set;
        }
        //配置文件目录
        public string ConfigPath
        {
            get;
            set;
        }
    }
}
