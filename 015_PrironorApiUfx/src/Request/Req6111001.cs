/*
 * Builds the order request for function 6111001, a limit-price ETF subscription or redemption
 * order. Callers set the account, operator credentials and order properties. InitParams then
 * declares twenty fields and adds twenty values in the same order. The first ten fields are the
 * same header as 6111000. The order section extends that request with a price, a unit string, a
 * cash group and an organ property. The password always goes out as the encoded bytes from Pwd.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// (6111001)恒生,EOPS指定价委托(限价,上海ETF股票申购或赎回（非对称现金替代）)
    /// </summary>
    public class Req6111001 : IApiReq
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
        /// 交易所类型
        /// </summary>
		public string ExchangeType { get; set; }

        /// <summary>
        ///  证券代码
        /// </summary>
		public string StockCode { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
		public double EntrustPrice { get; set; }

        /// <summary>
        /// 委托属性
        /// </summary>
		public string EntrustProp { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
		public char EntrustBs { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
		public string TradeUnitStr { get; set; }

        /// <summary>
        /// 自营类型
        /// </summary>
		public char OrganProp { get; set; }

        /// <summary>
        /// 委托类型
        /// </summary>
		public char EntrustType { get; set; }

        /// <summary>
        /// 资金组类型
        /// </summary>
		public char CashgroupProp { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Recomputed from Password on every read. PwdString2Byte converts the text and
                // EncodeExCSharp encodes the result, with no caching.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        #region IApiReq 成员
        /// <summary>
        /// 功能编号
        /// </summary>
        public int FunctionID
        {
            // Fixed function number. InitParams never reads it, so a caller identifies the request
            // through this property.
            get { return 6111001; }
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="packer">打包器</param>
        /// <param name="t2">t2</param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Declarations first, values after. The packer matches values to fields by position
            // only, so both lists must stay in step.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // trade_unit is a header field separate from trade_unit_str below. They come from
            // different properties, TradeUnit and TradeUnitStr.
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Raw field for the encoded password bytes.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // The order section starts here with the same six fields, in the same order, as
            // 6111000.
            packer.AddField("pt_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // The price goes out as a double. EntrustPrice is a double property, so no conversion
            // happens here.
            packer.AddField("entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            // The four fields added on top of the 6111000 layout follow, in this order: price,
            // unit string, cash group, organ property.
            packer.AddField("trade_unit_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("cashgroup_prop", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("organ_prop", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

            // Header values, in the same order as the ten header fields.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Pwd encodes Password at this point, so Password must be set before InitParams runs.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);


            // Order values. PtEntrustProp comes first and EntrustType sixth, mirroring the
            // declarations, not the class's property order.
            packer.AddValue(PtEntrustProp);
            packer.AddValue(EntrustProp);
            packer.AddValue(ExchangeType);
            packer.AddValue(StockCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(EntrustType);
            // EntrustPrice, TradeUnitStr, CashgroupProp and OrganProp follow in the same order as
            // their four declarations above. Swapping two of them would put each value into the
            // other's field.
            packer.AddValue(EntrustPrice);
            packer.AddValue(TradeUnitStr);
            packer.AddValue(CashgroupProp);
            // The twentieth and last value, matching organ_prop.
            packer.AddValue(OrganProp);
        }
        #endregion
    }
}
