/*
 * Builds the amend request for a combination-contract order (function 8105008). It identifies the
 * order to change by the same keys as the cancel request: EntrustNo, PtEntrustReference,
 * PtSessionNo, WithdrawReference, InitDate and ConfirmId. It also carries the new EntrustAmount,
 * FutuEntrustPrice and SpringPrice. InitParams declares 24 fields and appends 24 values in
 * matching positions. There is no telephone field, Password is sent only as the encoded bytes from
 * Pwd, and RequestID is not packed.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// 组合合约委托改单
    /// </summary>
    public class Req8105008 : IApiReq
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
        /// These undescribed properties are packed as op_station, branch_no, trader_account and
        /// operator_no, after op_entrust_way.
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
        /// Packed as prod_account, the 11th field, ahead of exchange_type.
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
        /// 委托日期，委托日期
        /// </summary>
        public int InitDate { set; get; }
        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { set; get; }
        /// <summary>
        /// 期货委托价格
        /// </summary>
        public double FutuEntrustPrice { set; get; }
        /// <summary>
        /// 套利价差
        /// </summary>
        public double SpringPrice { set; get; }
        /// <summary>
        /// 交易确认编号
        /// </summary>
        public string ConfirmId { set; get; }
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
            // Recomputed from the current Password each time it is read.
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
                // Fixed function number; it is what separates this amend request from the cancel
                // request, which has a similar field list.
                return 8105008;
            }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Fields are declared first, and the AddValue calls below fill them strictly by
            // position.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared raw because its value is the byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // entrust_no starts the fields that identify the existing order; as an int, EntrustNo
            // must stay within the range given in its property comment.
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("pt_entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("pt_session_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("withdraw_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("init_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // The new amount and prices follow the identifying fields. The amount is an int field,
            // and the two prices are doubles.
            packer.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("futu_entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("spring_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);

            // Here confirm_id is declared after the prices, unlike the cancel request, where it
            // comes before init_date. Its value follows this local order.
            packer.AddField("confirm_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("manual_order_indicator", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("mifid_algorithm_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("mifid_algorithm_id_type", T2PackerFieldType.TYPE_INT, 16000000, 4);

            // Values are appended in declaration order. For example, the 13th value, EntrustNo,
            // fills entrust_no.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TraderAccount);
            packer.AddValue(this.OperatorNo);
            // Pwd is read here, so Password must be set before InitParams is called.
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
            packer.AddValue(this.InitDate);
            // EntrustAmount, FutuEntrustPrice and SpringPrice are the 18th, 19th and 20th values,
            // matching the int field and the two double fields.
            packer.AddValue(this.EntrustAmount);
            packer.AddValue(this.FutuEntrustPrice);
            packer.AddValue(this.SpringPrice);
            packer.AddValue(this.ConfirmId);
            packer.AddValue(this.ManualOrderIndicator);
            packer.AddValue(this.MifidAlgorithmId);
            // MifidAlgorithmIdType is the 24th and last value. No telephone value follows, because
            // no telephone field was declared.
            packer.AddValue(this.MifidAlgorithmIdType);

        }

        #endregion
    }
}
