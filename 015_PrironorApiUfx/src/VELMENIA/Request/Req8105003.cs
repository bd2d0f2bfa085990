/*
 * Builds the cancel request for a combination-contract order (function 8105003). It shares the
 * leading account and password fields with the order request, then identifies the order to
 * withdraw through EntrustNo, PtEntrustReference, PtSessionNo, WithdrawReference, ConfirmId and
 * InitDate. InitParams declares 22 fields and appends 22 values in matching order. The encoded Pwd
 * takes the place of Password, and RequestID is not packed.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// 组合合约撤单
    /// </summary>
    public class Req8105003 : IApiReq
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
        /// These four undescribed properties are packed as op_station, branch_no, trader_account
        /// and operator_no, directly after op_entrust_way.
        /// </summary>
        public string OpStation { set; get; }
        public int BranchNo { set; get; }
        public string TraderAccount { set; get; }
        public string OperatorNo { set; get; }
        /// <summary>
        /// 委托密码，密码明文，16字节长度
        /// </summary>
        public string Password { set; get; }
        /// <summary>
        /// 密码类别，委托密码
        /// </summary>
        public char PasswordType { set; get; }
        /// <summary>
        /// 令牌品种号+特征码
        /// </summary>
        public string UserToken { set; get; }
        /// <summary>
        /// 交易员ID
        /// </summary>
        public string TraderId { set; get; }
        /// <summary>
        /// Packed as prod_account, between trader_id and exchange_type.
        /// </summary>
        public string ProdAccount { set; get; }
        /// <summary>
        /// 交易所类别
        /// </summary>
        public string ExchangeType { set; get; }
        /// <summary>
        /// UFX合约委托编号，须保证0 &lt;EntrustNo&lt;= MAX_INT
        /// </summary>
        public int EntrustNo { set; get; }
        /// <summary>
        /// 产品系统返回引用
        /// </summary>
        public string PtEntrustReference { set; get; }
        /// <summary>
        /// 产品组合委托会话号，用于快速定位委托簿中的记录
        /// </summary>
        public int PtSessionNo { set; get; }
        /// <summary>
        /// 撤单引用
        /// </summary>
        public string WithdrawReference { set; get; }
        /// <summary>
        /// 交易确认编号
        /// </summary>
        public string ConfirmId { set; get; }
        /// <summary>
        /// 委托日期，委托日期
        /// </summary>
        public int InitDate { set; get; }
        /// <summary>
        /// 委托联系电话
        /// </summary>
        public string Telephone { set; get; }
        /// <summary>
        /// 手工委托标志
        /// </summary>
        public char ManualOrderIndicator { set; get; }
        /// <summary>
        /// 交易算法标识
        /// </summary>
        public string MifidAlgorithmId { set; get; }
        /// <summary>
        /// 算法标识类型
        /// </summary>
        public int MifidAlgorithmIdType { set; get; }

        /// <summary>
        /// 明文密码加密后的密文
        /// 密文长度等于密码Password长度
        /// </summary>
        public byte[] Pwd
        {
            // Recomputed on every read from the current Password, so it reflects the latest
            // assignment.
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
                // Fixed function number; it is what separates this cancel request from the order
                // and amend requests, which use similar field lists.
                return 8105003;
            }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The AddValue calls below are matched to these fields by position, so both lists must
            // keep the same order and length.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared raw because its value is the encoded byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // From here on, the fields identify an existing order rather than describe a new one.
            // entrust_no is an int field, so EntrustNo must fit the range given in its property
            // comment.
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("pt_entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("pt_session_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("withdraw_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("confirm_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("init_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("manual_order_indicator", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("mifid_algorithm_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("mifid_algorithm_id_type", T2PackerFieldType.TYPE_INT, 16000000, 4);

            // telephone comes after the MiFID fields here, so the Telephone value is appended
            // last.
            packer.AddField("telephone", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // One value per declared field, in the same order. For example, the 13th value,
            // EntrustNo, fills entrust_no, the 13th field.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TraderAccount);
            packer.AddValue(this.OperatorNo);
            // The Pwd getter runs here, so Password must be set before InitParams is called.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.TraderId);
            packer.AddValue(this.ProdAccount);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.EntrustNo);
            packer.AddValue(this.PtEntrustReference);
            packer.AddValue(this.PtSessionNo);
            packer.AddValue(this.WithdrawReference);
            packer.AddValue(this.ConfirmId);
            // InitDate is an int and fills the int init_date field, the 18th slot, right after
            // confirm_id.
            packer.AddValue(this.InitDate);
            packer.AddValue(this.ManualOrderIndicator);
            packer.AddValue(this.MifidAlgorithmId);
            packer.AddValue(this.MifidAlgorithmIdType);
            // Telephone is the 22nd and last value, matching telephone.
            packer.AddValue(this.Telephone);
        }

        #endregion
    }
}
