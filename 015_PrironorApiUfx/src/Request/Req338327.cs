/*
 * Packs the parameters of function 338327, a domestic QDII foreign-exchange transfer request, into
 * an IT2Packer. The caller fills the properties, and InitParams declares fourteen fields, then
 * appends fourteen values in matching order. The Pwd property encodes Password into bytes for the
 * raw password field at the moment it is read. In this layout password_type comes before password,
 * unlike request 338326, so field order cannot be copied from one request class to another.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /**
     * 境内QDII外汇划转
    */
    public class Req338327 : IApiReq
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
         * 分支机构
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
         * 柜台接口调用凭证
        */
        public string UserToken { get; set; }

        /**
         * 密码类型
        */
        public char PasswordType { get; set; }

        /**
         * 密码
        */
        public string Password { get; set; }

        /**
         * 资金账号币种
        */
        public string MoneyTypeSrc { get; set; }

        /**
         * 划入币种
        */
        public string MoneyTypeDest { get; set; }

        /**
         * 汇率类型
        */
        public char ExchrateType { get; set; }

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
                // The Password text becomes bytes through Tool.PwdString2Byte, and
                // Crypto.EncodeExCSharp then encodes them. The getter repeats both steps on each
                // read.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        /**
         * 功能号
        */
        public int FunctionID {
            // This constant, 338327, matches the digits in the class name.
            get{ return 338327; }
        }

        /**
         * 初始化参数
        */
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every field here uses the same trailing arguments, 16000000 and 4; only the name and
            // the type change from one line to the next.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // This field is TYPE_RAW because its value is the encoded byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("money_type_src", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("money_type_dest", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchrate_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            
            // Values are appended in field order. The eighth value, PasswordType, fills
            // password_type, and the ninth, Pwd, fills password.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.MoneyTypeSrc);
            packer.AddValue(this.MoneyTypeDest);
            // ExchrateType is a char, which matches the TYPE_CHAR declared for the exchrate_type
            // field.
            packer.AddValue(this.ExchrateType);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
    }
}
