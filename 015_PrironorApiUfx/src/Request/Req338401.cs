/*
 * Packs function 338401, the option front-end login request, into an IT2Packer. Besides the
 * client, account, password and token, it carries a block of terminal details: login station,
 * client type, terminal version, operating system, machine and user names, IP and MAC address,
 * login type and a remark. InitParams declares all nineteen fields first and then appends nineteen
 * values in the same order. The password slot receives the encoded bytes from Pwd, built from
 * Password at the moment it is read.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /**
     * 期权前端登录
    */
    public class Req338401 : IApiReq
    {
        /**
         * 请求序号
        */
        public int RequestID { get; set; }

        /**
         * 操作分支机构
        */
        public int OpBranchNo { get; set; }

        /**
         * 操作委托方式
        */
        public char OpEntrustWay { get; set; }

        /**
         * 操作站点
        */
        public string OpStation { get; set; }

        /**
         * 客户所在分支机构代码
        */
        public int BranchNo { get; set; }

        /**
         * 客户代码
        */
        public string ClientId { get; set; }

        /**
         * 资金账号
        */
        public string FundAccount { get; set; }

        /**
         * 密码
        */
        public string Password { get; set; }

        /**
         * 密码类型
        */
        public char PasswordType { get; set; }

        /**
         * 柜台接口调用凭证
        */
        public string UserToken { get; set; }

        /**
         * 登录站点
        */
        public string LoginStation { get; set; }

        /**
         * 客户端类别
        */
        public char ClientType { get; set; }

        /**
         * 客户终端版本号
        */
        public string TerminalVersion { get; set; }

        /**
         * 操作系统信息
        */
        public string ClientOsType { get; set; }

        /**
         * 客户端机器信息
        */
        public string ClientCompName { get; set; }

        /**
         * 客户端用户信息
        */
        public string ClientUserName { get; set; }

        /**
         * 客户端IP地址
        */
        public string ClientIp { get; set; }

        /**
         * 客户端Mac地址
        */
        public string ClientMac { get; set; }

        /**
         * 登录方式
        */
        public char LoginType { get; set; }

        /**
         * 备注信息
        */
        public string Remark { get; set; }

        /// <summary>
        /// Pwd is read-only and derived from Password each time it is read, so callers set Password
        /// and leave Pwd alone.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Tool.PwdString2Byte turns the password text into bytes, and
                // Crypto.EncodeExCSharp encodes them.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        /**
         * 功能号
        */
        public int FunctionID {
            // The function number is fixed at 338401 regardless of the property values.
            get{ return 338401; }
        }

        /**
         * 初始化参数
        */
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // All nineteen fields use the same trailing arguments, 16000000 and 4. The declared
            // type of each field agrees with the property appended in the same position below.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // This field is declared raw because its value is the byte array from Pwd rather than
            // a string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The terminal description fields start here. Every one is a string except client_type
            // and login_type, which are chars.
            packer.AddField("login_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("client_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("terminal_version", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("client_os_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("client_comp_name", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("client_user_name", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The client_ip and client_mac fields are plain strings, and their values are passed
            // through exactly as set on the properties, with no formatting here.
            packer.AddField("client_ip", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("client_mac", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("login_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("remark", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            
            // Values follow the field order exactly; for example, the tenth value, LoginStation,
            // fills the tenth field, login_station.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // This is the seventh value, filling the seventh field, password, and reading Pwd here
            // runs the encoding.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.LoginStation);
            // ClientType is a char, which matches the TYPE_CHAR client_type field.
            packer.AddValue(this.ClientType);
            packer.AddValue(this.TerminalVersion);
            packer.AddValue(this.ClientOsType);
            packer.AddValue(this.ClientCompName);
            packer.AddValue(this.ClientUserName);
            packer.AddValue(this.ClientIp);
            packer.AddValue(this.ClientMac);
            // LoginType and Remark close the row, filling the char login_type field and the string
            // remark field.
            packer.AddValue(this.LoginType);
            packer.AddValue(this.Remark);
        }
    }
}
