using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 查询客户品种信息 (Rsp8020019)
    /// </summary>
    public class Rsp8020019 : IApiRsp
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 品种代码
        /// </summary>
        /// <remarks>string</remarks>
        public string FutuCode { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        /// <remarks>string</remarks>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        /// <remarks>string</remarks>
        public string MoneyType { get; set; }

        /// <summary>
        /// 报价单位
        /// </summary>
        /// <remarks>char</remarks>
        public char FutuReportUnit { get; set; }

        /// <summary>
        /// 申报价格单位
        /// </summary>
        /// <remarks>char</remarks>
        public char PriceUnit { get; set; }

        /// <summary>
        /// 停牌标志
        /// </summary>
        /// <remarks>char</remarks>
        public char StopFlag { get; set; }

        /// <summary>
        /// 每手份数
        /// </summary>
        /// <remarks>double</remarks>
        public double AmountPerHand { get; set; }

        /// <summary>
        /// 开仓费（张）
        /// </summary>
        /// <remarks>double</remarks>
        public double OpenUnit { get; set; }

        /// <summary>
        /// 平仓费（张）
        /// </summary>
        /// <remarks>double</remarks>
        public double DropUnit { get; set; }

        /// <summary>
        /// 报单最大市价
        /// </summary>
        /// <remarks>long</remarks>
        public int MaxMarketAmount { get; set; }

        /// <summary>
        /// 报单最大限价
        /// </summary>
        /// <remarks>long</remarks>
        public int MaxLimitedAmount { get; set; }

        /// <summary>
        /// 报单最小市价数量
        /// </summary>
        /// <remarks>long</remarks>
        public int MinMarketAmount { get; set; }

        /// <summary>
        /// 报单最小限价数量
        /// </summary>
        /// <remarks>long</remarks>
        public int MinLimitedAmount { get; set; }

        /// <summary>
        /// 最小申报价格单位
        /// </summary>
        /// <remarks>double</remarks>
        public double FutuPriceStep { get; set; }

        /// <summary>
        /// 品种代码类型
        /// </summary>
        /// <remarks>string</remarks>
        public string FutucodeType { get; set; }

        /// <summary>
        /// 品种名称
        /// </summary>
        /// <remarks>string</remarks>
        public string FutuName { get; set; }

        /// <summary>
        /// 到期日期
        /// </summary>
        /// <remarks>long</remarks>
        public int ExpireDate { get; set; }

        /// <summary>
        /// 开始交割日
        /// </summary>
        /// <remarks>long</remarks>
        public int StartDeliverDate { get; set; }

        /// <summary>
        /// 截止交割日
        /// </summary>
        /// <remarks>long</remarks>
        public int EndDeliverDate { get; set; }

        /// <summary>
        /// 上市日期
        /// </summary>
        /// <remarks>long</remarks>
        public int MarketDate { get; set; }

        /// <summary>
        /// 品种类型
        /// </summary>
        /// <remarks>char</remarks>
        public char FutuProductType { get; set; }

        /// <summary>
        /// 最后交易日期
        /// </summary>
        /// <remarks>long</remarks>
        public int FinalTradeDate { get; set; }

        /// <summary>
        /// 升贴水报价标志
        /// </summary>
        /// <remarks>char</remarks>
        public char ReportFlag { get; set; }

        /// <summary>
        /// 位置返回串
        /// </summary>
        /// <remarks>string</remarks>
        public string PositionStr { get; set; }

        /// <summary>
        /// 期权行权价(期权)
        /// </summary>
        /// <remarks>double</remarks>
        public double FoptStrikePrice { get; set; }

        /// <summary>
        /// 标的物(期权)
        /// </summary>
        /// <remarks>string</remarks>
        public string UnderlyingCode { get; set; }

        /// <summary>
        /// 期权种类(期权)
        /// </summary>
        /// <remarks>char</remarks>
        public char FoptType { get; set; }

        /// <summary>
        /// 解析返回数据
        /// </summary>
        /// <param name="unPacker">解包器</param>
        /// <param name="t2">通讯对象</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each field falls back to a default when missing: empty for strings, a space for
            // flags, 0 for numbers.
            FutuCode = unPacker.GetStr("futu_code", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            MoneyType = unPacker.GetStr("money_type", "");
            FutuReportUnit = unPacker.GetChar("futu_report_unit", ' ');
            PriceUnit = unPacker.GetChar("price_unit", ' ');
            // A space default for the suspension flag is not a valid status, so treat it as
            // unknown rather than as trading.
            StopFlag = unPacker.GetChar("stop_flag", ' ');
            // Lot size is a double; a 0 default would make any amount-times-lot calculation come
            // out as zero.
            AmountPerHand = unPacker.GetDouble("amount_per_hand", 0);
            OpenUnit = unPacker.GetDouble("open_unit", 0);
            DropUnit = unPacker.GetDouble("drop_unit", 0);
            // Order size limits default to 0 when missing, which would reject every order if used
            // directly as bounds.
            MaxMarketAmount = unPacker.GetInt("max_market_amount", 0);
            MaxLimitedAmount = unPacker.GetInt("max_limited_amount", 0);
            // Unlike Rsp8020020, where the missing minimum falls back to 1, the minimum order
            // sizes here fall back to 0.
            MinMarketAmount = unPacker.GetInt("min_market_amount", 0);
            MinLimitedAmount = unPacker.GetInt("min_limited_amount", 0);
            // The tick size defaults to 0, so dividing or rounding by it without a check would
            // fail.
            FutuPriceStep = unPacker.GetDouble("futu_price_step", 0);
            FutucodeType = unPacker.GetStr("futucode_type", "");
            FutuName = unPacker.GetStr("futu_name", "");
            // All dates are integers that default to 0, meaning not provided.
            ExpireDate = unPacker.GetInt("expire_date", 0);
            StartDeliverDate = unPacker.GetInt("start_deliver_date", 0);
            EndDeliverDate = unPacker.GetInt("end_deliver_date", 0);
            MarketDate = unPacker.GetInt("market_date", 0);
            FutuProductType = unPacker.GetChar("futu_product_type", ' ');
            FinalTradeDate = unPacker.GetInt("final_trade_date", 0);
            ReportFlag = unPacker.GetChar("report_flag", ' ');
            PositionStr = unPacker.GetStr("position_str", "");
            // The option fields are only filled for option products; for futures they keep their
            // defaults of 0, empty and a space.
            FoptStrikePrice = unPacker.GetDouble("fopt_strike_price", 0);
            UnderlyingCode = unPacker.GetStr("underlying_code", "");
            FoptType = unPacker.GetChar("fopt_type", ' ');
        }
    }
}
