namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 登陆请求
    /// </summary>
    public class ReqLoginField
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
        
        /// <summary>
        /// ServerKey starts empty, which is what a single-server login expects.
        /// </summary>
        public ReqLoginField()
        {
            ServerKey = string.Empty;
        }

        /// <summary>
        /// 为了处理多中心切换，Map使用的Key值。
        ///  登陆时如果是带分隔符的账号，取后面的，不带的，直接用账号填。
        /// </summary>
        public string ServerMapKey
        {
            // This property has no storage of its own. It returns AccountContent as it stands, so
            // the map key always matches whatever account text was set, including null. Any
            // splitting of a separated account must happen before AccountContent is assigned.
            get { return AccountContent; }
        }

        /// <summary>
        /// 业务标志
        /// 业务来源，为空默认是期货交易，如果以enBusinessFlag_SGT_Ggt进入，ExchangeType发F0。
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 输入内容
        /// </summary>
        public char InputContent { get; set; }

        /// <summary>
        /// 密码类型
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 权限登录的时候 用户的权限编号
        /// </summary>
        public string AuthKey { get; set; }
        /// <summary>
        /// 权限登陆未知
        /// </summary>
        public string AuthBindStation { get; set; }

        /// <summary>
        /// 权限产品类型
        /// </summary>
        public char AuthProductType { get; set; }
        /// <summary>
        /// 如果是动态秘钥登入，这里标记手机id还是有效日期  
        /// 0是期内码  1是手机ID
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// 资产性质 
        /// </summary>
        public string AssetProp { get; set; }

        /// <summary>
        /// 券商代码 
        /// </summary>
        public string BrokerID { get; set; }

        /// <summary>
        /// 账号
        /// </summary>
        public string AccountContent { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 多服务端登陆时的服务端config文件的key字段
        /// 比如 F0 S0
        /// 对应单服务器则此字段置空
        /// </summary>
        public string ServerKey { get; set; }

        /// <summary>
        /// 多服务端登陆返回的sessionid
        /// 比如 5623
        /// 对应单服务器则此字段置空
        /// </summary>
        public int SessionID { get; set; }

        /// <summary>
        /// Version string of the running process, sent with the login.
        /// </summary>
        public string AppVersion { get; set; } //进程的版本字段

        /// <summary>
        /// 动态密码
        /// </summary>
        public string PinCode { get; set; } //动态口令
    }
}
