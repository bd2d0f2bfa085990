/*
 * Packs function 338331, a same-day investor permission query, into an IT2Packer. InitParams
 * declares ten fields and appends ten values position by position. The values cover the client
 * identity, account, password and token, along with the row count and position string. The
 * password field receives the bytes that the Pwd property produces from Password, not the plain
 * text.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /**
     * 当日投资者权限查询
    */
    public class Req338331 : IApiReq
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
         * 柜台接口调用凭证
        */
        public string UserToken { get; set; }

        /**
         * 请求行数
        */
        public int RequestNum { get; set; }

        /**
         * 定位串
        */
        public string PositionStr { get; set; }

        public byte[] Pwd
        {
            get
            {
                // Password is converted with Tool.PwdString2Byte, and the result is encoded with
                // Crypto.EncodeExCSharp. Both steps run again on every read.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        /**
         * 功能号
        */
        public int FunctionID {
            // This returns 338331 on every call.
            get{ return 338331; }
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
            // This is a raw field because it receives a byte array. There is no password_type
            // field in this layout.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            
            // Ten values are appended in the order of the ten fields above, starting with the int
            // OpBranchNo for op_branch_no.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // This is the seventh value, filling the seventh field, password.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
    }
}
