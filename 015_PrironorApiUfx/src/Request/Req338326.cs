/*
 * Builds the packed parameters for function 338326, a same-day appropriateness trading control
 * request. The caller sets the public properties, then calls InitParams, which writes a field
 * layout and one row of values into the given IT2Packer. All field declarations come first, and
 * the values follow in the same sequence, so the nth AddValue fills the nth declared field. The
 * password is never sent as typed: the Pwd property turns Password into bytes and encodes them
 * when InitParams reads it, and that byte array fills the raw password field.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /**
     * 适当性当日交易控制请求
    */
    public class Req338326 : IApiReq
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
         * 客户密码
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
         * 资金账号
        */
        public string FundAccount { get; set; }

        /**
         * 市场类别
        */
        public string FutuExchType { get; set; }

        /**
         * 期权帐号
        */
        public string FuturesAccount { get; set; }

        /**
         * 合约代码
        */
        public string FutuCode { get; set; }

        /**
         * 买卖方向
        */
        public char EntrustBs { get; set; }

        /**
         * 请求行数
        */
        public int RequestNum { get; set; }

        /**
         * 定位串
        */
        public string PositionStr { get; set; }

        /// <summary>
        /// Pwd is recomputed on every read rather than stored, so it always reflects the current
        /// Password value, and nothing in the class caches the encoded bytes.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // The password is converted in two steps: Tool.PwdString2Byte turns the Password
                // text into a byte array, then Crypto.EncodeExCSharp encodes that array. The
                // result is what goes out in the password field.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        /**
         * 功能号
        */
        public int FunctionID {
            // This is a fixed function number that matches the digits of the class name; it
            // reports 338326 whatever properties are set.
            get{ return 338326; }
        }

        /**
         * 初始化参数
        */
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Fifteen fields are declared here and fifteen values are appended below. Each field
            // name, its declared type and the property that supplies its value stay aligned by
            // position; for example, op_branch_no is declared as TYPE_INT and paired with the int
            // OpBranchNo.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // This field is declared as TYPE_RAW rather than TYPE_STRING because its value is the
            // encoded byte array from Pwd, not the Password text.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            
            // Values are appended only after all fields are declared, in the exact field order
            // above. Adding a property here without a matching AddField would shift every later
            // value into the wrong field.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            // Reading Pwd here is the point where the password encoding runs. This is the sixth
            // value, so it lands in the sixth field, password.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.FundAccount);
            packer.AddValue(this.FutuExchType);
            packer.AddValue(this.FuturesAccount);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.EntrustBs);
            // RequestNum and PositionStr close the row, filling the int request_num field and the
            // string position_str field declared last.
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
    }
}
