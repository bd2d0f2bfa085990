/*
 * Builds the cancel request for function 6111003. It identifies the order to cancel by exchange
 * type, entrust number and a front-end reference, together with a batch flag and audit operator
 * fields. InitParams declares sixteen fields and then adds sixteen values in the same order. The
 * ten header fields are the same as in the other EOPS requests. The password goes out as the
 * encoded bytes from Pwd.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// (6111003)恒生,EOPS撤单
    /// </summary>
    public class Req6111003 : IApiReq
    {
        /// <summary>
        /// 功能编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 操作分支机构
        /// </summary>
		public int OpBranchNo { get; set; }

        /// <summary>
        /// 委托方式
        /// </summary>
		public char OpEntrustWay { get; set; }

        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }


        /// <summary>
        /// 产品账号
        /// </summary>
		public string PtinvestAccount { get; set; }

        /// <summary>
        /// 分支机构
        /// </summary>
		public int BranchNo { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 操作员号
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 操作员密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 操作员密码类型
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 操作员令牌
        /// </summary>
        public string UserToken { get; set; }


        /// <summary>
        /// 批量标志
        /// </summary>
		public char BatchFlag { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
		public string ExchangeType { get; set; }

        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 前置委托索引
        /// </summary>
		public string EntrustReference { get; set; }


        /// <summary>
        /// 产品经理审计操作员
        /// </summary>
		public string PropAuditOperatorNo { get; set; }

        /// <summary>
        /// 产品经理审计操作
        /// </summary>
		public string PropAuditOpStation { get; set; }


        /// <summary>
        /// 密码
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Encodes Password each time it is read, so Password must be set before
                // InitParams.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        #region IApiReq 成员
        /// <summary>
        /// 功能编号
        /// </summary>
        public int FunctionID
        {
            // Fixed function number for the cancel request; RequestID is not used by InitParams.
            get { return 6111003; }
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="packer">打包器</param>
        /// <param name="t2">t2</param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The shared ten-field header. Values must be added later in exactly this order,
            // because the packer pairs them by position.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Raw field for the encoded password bytes.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);


            // The cancel-specific fields begin here. The batch flag comes first, followed by the
            // exchange type and the integer entrust number.
            packer.AddField("batch_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as an int to match the int EntrustNo property.
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);

            // The front-end reference goes out under pt_entrust_reference, fed from
            // EntrustReference. The two audit fields use the prop_audit prefix, fed from
            // PropAuditOperatorNo and PropAuditOpStation.
            packer.AddField("pt_entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("prop_audit_operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("prop_audit_op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Values start immediately after the last declaration. The first ten match the header
            // fields one for one.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Reading Pwd here encodes Password for the raw field.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);


            // The batch flag and exchange type fill the first two cancel fields.
            packer.AddValue(BatchFlag);
            packer.AddValue(ExchangeType);

            // The last four values, EntrustNo, EntrustReference, PropAuditOperatorNo and
            // PropAuditOpStation, follow the last four declarations in order.
            packer.AddValue(EntrustNo);
            packer.AddValue(EntrustReference);
            packer.AddValue(PropAuditOperatorNo);
            // The sixteenth and last value, matching prop_audit_op_station.
            packer.AddValue(PropAuditOpStation);
        }
        #endregion
    }
}
