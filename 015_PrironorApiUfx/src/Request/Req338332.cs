/*
 * Packs function 338332, an investor risk tolerance assessment result query, into an IT2Packer.
 * InitParams declares nine fields and then appends the nine matching values. There are no row
 * count or position string fields in this request, so the row ends with user_token. Password is
 * sent only in encoded form, through the Pwd property.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /**
     * 投资者风险承受评估结果查询
    */
    public class Req338332 : IApiReq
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

        public byte[] Pwd
        {
            get
            {
                // The password goes through Tool.PwdString2Byte, then Crypto.EncodeExCSharp, and
                // the encoded array is rebuilt on each read.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        /**
         * 功能号
        */
        public int FunctionID {
            // This is the constant function number 338332.
            get{ return 338332; }
        }

        /**
         * 初始化参数
        */
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The password field is TYPE_RAW and is paired below with Pwd. The password type
            // follows as a separate char field, password_type.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            
            // Values are appended in field order, so the last value, UserToken, fills the last
            // field, user_token.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // Reading Pwd here runs the encoding, and PasswordType follows as the eighth value.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
        }
    }
}
