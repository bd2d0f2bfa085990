/*
 * Builds the order request for function 6111000, a limit-price old-share transfer order. Callers
 * fill in the product account, trading unit, operator credentials and order attributes. InitParams
 * then declares sixteen fields on the packer and adds sixteen values in the same sequence. The
 * ten-field header puts ptinvest_account and trade_unit in among the operator fields, and the same
 * header opens 6111001, 6111002 and 6111003. The order is described by its properties, exchange,
 * stock code, direction and entrust type; no price or quantity field is declared here.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// (6111000)恒生,EOPS指定价委托(限价,上海老股转让)
    /// </summary>
    public class Req6111000 : IApiReq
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
        /// 产品委托属性
        /// </summary>
		public string PtEntrustProp { get; set; }

        /// <summary>
        /// 委托属性
        /// </summary>
		public string EntrustProp { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
		public string ExchangeType { get; set; }

        /// <summary>
        /// 委托类型
        /// </summary>
		public char EntrustType { get; set; }


        /// <summary>
        ///  证券代码
        /// </summary>
		public string StockCode { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
		public char EntrustBs { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Encoded each time it is read, so Password must hold its final value before
                // packing.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        #region IApiReq 成员
        /// <summary>
        /// 功能编号
        /// </summary>
        public int FunctionID
        {
            // Constant function number; RequestID is separate and is not packed.
            get { return 6111000; }
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="packer">打包器</param>
        /// <param name="t2">t2</param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Declaration order is the order on the wire. The values below are added in the same
            // order with no names, so the two lists must be edited together.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The product account sits between the operator station and the branch number, so its
            // value is the fourth AddValue.
            packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // A raw field, because it receives the encoded byte array from Pwd, not a string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);


            // The order section starts here. It declares the two property fields, then exchange,
            // stock code, direction and entrust type. This differs from the order of the
            // properties in the class, and the values must follow this order.
            packer.AddField("pt_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

            // Ten header values, in the same order as the ten header fields.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Encoded password bytes for the raw password field.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);


            // Order values follow the field order, not the property order. For example, EntrustBs
            // is added before EntrustType because entrust_bs is declared first.
            packer.AddValue(PtEntrustProp);
            packer.AddValue(EntrustProp);
            packer.AddValue(ExchangeType);
            packer.AddValue(StockCode);
            packer.AddValue(EntrustBs);
            // The sixteenth and last value, matching entrust_type.
            packer.AddValue(EntrustType);
        }
        #endregion
    }
}
