/*
 * Builds the margin-requirement-rate query for combination contracts (function 8106000). It
 * carries only the operator and account fields plus MoneyType and TraderId: InitParams declares 10
 * fields and appends 10 values in the same order. The field order differs from the order, cancel,
 * quote-inquiry and amend requests, with operator_no, password and user_token placed ahead of
 * branch_no, and there is no password_type field.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// 组合合约保证金需求率查询
    /// </summary>
    public class Req8106000 : IApiReq
    {
        /// <summary>
        /// 请求识别ID
        /// </summary>
        public int RequestID { set; get; }
        /// <summary>
        /// 操作分支号，二级代理商
        /// </summary>
        public int OpBranchNo { set; get; }
        /// <summary>
        /// 委托方式，标准委托
        /// </summary>
        public char OpEntrustWay { set; get; }
        /// <summary>
        /// OpStation and OperatorNo are packed as the 3rd and 4th fields, op_station and
        /// operator_no.
        /// </summary>
        public string OpStation { set; get; }
        public string OperatorNo { set; get; }
        /// <summary>
        /// 委托密码，密码明文，16字节长度
        /// </summary>
        public string Password { set; get; }
        /// <summary>
        /// 令牌品种号+特征码
        /// </summary>
        public string UserToken { set; get; }
        /// <summary>
        /// BranchNo and TraderAccount are packed after user_token, as the 7th and 8th fields.
        /// </summary>
        public int BranchNo { set; get; }
        public string TraderAccount { set; get; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { set; get; }
        /// <summary>
        /// 交易员ID
        /// </summary>
        public string TraderId { set; get; }

        /// <summary>
        /// 明文密码加密后的密文
        /// 密文长度等于密码Password长度
        /// </summary>
        public byte[] Pwd
        {
            // Encodes the current Password on each read, with no caching.
            get
            {
                return Crypto.EncodeExCSharp(
                    Tool.PwdString2Byte(this.Password));
            }
        }

        #region IApiReq 成员

        public int FunctionID
        {
            get
            {
                // Fixed function number for this query, equal to the digits in the class name.
                return 8106000;
            }
        }

        /// <summary>
        /// The declarations and values below pair up by position, so reordering one list without
        /// the other would put values into the wrong fields.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared raw because its value is the byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values follow the declaration order. For example, the 5th value, Pwd, fills the 5th
            // field, password.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TraderAccount);
            packer.AddValue(this.MoneyType);
            // TraderId is the 10th and last value, matching trader_id.
            packer.AddValue(this.TraderId);

        }

        #endregion
    }
}
