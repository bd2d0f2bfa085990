/*
 * Packs the parameters for function 333017, which targets an existing order by its exchange type
 * and entrust number. InitParams declares eleven columns on the IT2Packer, from the operator and
 * account columns through batch_flag, exchange_type and entrust_no. It then adds the values in
 * that same order. The password column receives Pwd, recomputed from Password when it is read.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 买卖交易撤单
    /// </summary>
    public class Req333017: IApiReq
    {
        /// <summary>
        /// 密码
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // No cached value. Each read converts Password through Tool.PwdString2Byte and
                // Crypto.EncodeExCSharp.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }
        #region IApiReq 成员

        public int RequestID { get; set; }

        public int OpBranchNo { get; set; }

        public char OpEntrustWay { get; set; }

        public string OpStation { get; set; }

        public string PtinvestAccount { get; set; }

        public int BranchNo { get; set; }

        public string TradeUnit { get; set; }

        public string OperatorNo { get; set; }

        public string Password { get; set; }

        public char PasswordType { get; set; }

        public string UserToken { get; set; }

        /// <summary>
        /// Packed into the TYPE_CHAR batch_flag column. If it is never set, '\0' is added.
        /// </summary>
        public char BatchFlag { get; set; }

        public string ExchangeType { get; set; }

        /// <summary>
        /// An int for the TYPE_INT entrust_no column, which identifies the order. If it is never
        /// set, 0 is added.
        /// </summary>
        public int EntrustNo { get; set; }

        public string EntrustReference { get; set; }

        public string PropAuditOperatorNo { get; set; }

        public string PropAuditOpStation { get; set; }

        public int FunctionID
        {
            get { return 333017; }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The declaration order defines the column positions that the AddValue calls must
            // mirror.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // batch_flag comes before exchange_type and entrust_no, so BatchFlag must be added
            // right after UserToken.
            packer.AddField("batch_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);

            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            // TradeUnit is the fifth value, so it fills fund_account.
            packer.AddValue(this.TradeUnit);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.BatchFlag);
            packer.AddValue(this.ExchangeType);
            // The eleventh and final value, entrust_no, closes the record.
            packer.AddValue(this.EntrustNo);
        }

        #endregion
    }
}
