/*
 * Builds the quote-inquiry request for a combination contract (function 8105005). Unlike the order
 * and cancel requests, it has no ProdAccount property and no prod_account field, so exchange_type
 * follows trader_id directly. The list ends at futu_entrust_price, with no amount, time-condition
 * or MiFID fields. InitParams declares 19 fields and appends 19 values in the same order. Password
 * reaches the packer only as the encoded bytes from Pwd, and RequestID is not packed.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;


namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// 组合合约申报询价
    /// </summary>
    public class Req8105005 : IApiReq
    {
        /// <summary>
        /// 请求识别ID，请求业务功能号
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
        /// Packed as op_station, branch_no, trader_account and operator_no, in that order, after
        /// op_entrust_way.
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
        /// 交易所类别
        /// </summary>
        public string ExchangeType { set; get; }
        /// <summary>
        /// 套保类型，空无
        /// </summary>
        public char WeaveType { set; get; }
        /// <summary>
        /// 套利组合编码
        /// </summary>
        public string ArbitCode { set; get; }
        /// <summary>
        /// 期货编码
        /// </summary>
        public string FutuCode { set; get; }
        /// <summary>
        /// 现货编码
        /// </summary>
        public string SecondCode { set; get; }
        /// <summary>
        /// 委托方向，询价储在此字段中
        /// </summary>
        public char EntrustBs { set; get; }
        /// <summary>
        /// 开平状态标志
        /// </summary>
        public char FuturesDirection { set; get; }
        /// <summary>
        /// 套保标志，投机
        /// </summary>
        public char HedgeType { set; get; }
        /// <summary>
        /// 期货委托价格
        /// </summary>
        public double FutuEntrustPrice { set; get; }

        /// <summary>
        /// 明文密码加密后的密文
        /// 密文长度等于密码Password长度
        /// </summary>
        public byte[] Pwd
        {
            // Encodes the current Password on every read; nothing is cached between reads.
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
                // Fixed function number for this request type, equal to the digits in the class
                // name.
                return 8105005;
            }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The declaration order here decides which slot each later AddValue fills, so the two
            // lists must change together.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared raw because the value supplied is the byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // This request declares no prod_account field, so exchange_type takes the 11th slot,
            // right after trader_id.
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("weave_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("second_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // The only double field in this request, and the last one declared.
            packer.AddField("futu_entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);

            // Values follow the declaration order exactly. The 11th value, ExchangeType, pairs
            // with exchange_type, the 11th field.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TraderAccount);
            packer.AddValue(this.OperatorNo);
            // Pwd is evaluated here, so Password must already hold the plain-text password.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.TraderId);

            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.WeaveType);
            packer.AddValue(this.ArbitCode);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.SecondCode);
            packer.AddValue(this.EntrustBs);
            packer.AddValue(this.FuturesDirection);
            packer.AddValue(this.HedgeType);
            // FutuEntrustPrice is the 19th and last value, matching futu_entrust_price.
            packer.AddValue(this.FutuEntrustPrice);

        }

        #endregion
    }
}
