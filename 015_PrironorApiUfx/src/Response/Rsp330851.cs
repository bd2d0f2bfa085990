/*
 * Maps the reply to one futures contract query, read field by field from a T2 unpacker, into a
 * flat object implementing IApiRsp. The caller hands a positioned unpacker to Parser, and Parser
 * copies each named field into a property of matching type: strings, ints, single chars or
 * doubles. Parser keeps no state beyond these properties and makes no checks. After it returns,
 * the object only holds values. Properties are declared in a different order from the one Parser
 * reads them in, so a new field needs both a property and a read line.
 */
namespace Prironor.Api.Ufx.Response
{
    using System.Runtime.CompilerServices;
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;

    /// <summary>
    /// Each property has a public setter, and Parser overwrites all of them except RequestID.
    /// </summary>
    public class Rsp330851 : IApiRsp
    {
        public string ErrorInfo { get; set; }

        public int ErrorNo { get; set; }

        /// <summary>
        /// Filled from the futu_exch_type field, so the property name and the wire name differ
        /// here.
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// Kept as text, while ExpireDate, StrikeDate and the delivery dates are read as ints.
        /// </summary>
        public string FoptExpiry { get; set; }

        public double FoptStrikePrice { get; set; }

        public string FutuCode { get; set; }

        public string FutuName { get; set; }

        public char FutuProductType { get; set; }

        public char FutuReportUnit { get; set; }
        public double FutuPriceStep { get; set; }
        /// <summary>
        /// Parser never assigns RequestID, so its value depends entirely on code outside Parser.
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// Every read passes a fallback as the second argument, and each type has its own default:
        /// 0 for ints, an empty string for text, a space for chars and 0.0 for doubles. The two
        /// minimum-amount fields are the exceptions.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            this.ExchangeType = unPacker.GetStr("futu_exch_type", "");
            this.FutuCode = unPacker.GetStr("futu_code", "");
            this.FutuName = unPacker.GetStr("futu_name", "");
            // MarketDate and the fields after it are declared below Parser but are set here in the
            // same pass.
            this.MarketDate = unPacker.GetInt("market_date", 0);
            this.FutucodeType = unPacker.GetStr("futucode_type", "");
            this.MoneyType = unPacker.GetStr("money_type", "");
            this.StopFlag = unPacker.GetChar("stop_flag", ' ');
            this.AmountPerHand = unPacker.GetInt("amount_per_hand", 0);
            this.FutuReportUnit = unPacker.GetChar("futu_report_unit", ' ');
            this.PriceUnit = unPacker.GetChar("price_unit", ' ');
            this.FutuPriceStep = unPacker.GetDouble("futu_price_step", 0.0);
            this.OpenUnit = unPacker.GetDouble("open_unit", 0.0);
            this.DropUnit = unPacker.GetDouble("drop_unit", 0.0);
            // The two minimum amounts use a fallback of 1 while the maximum amounts use 0, so an
            // absent minimum reads as one lot and an absent maximum reads as zero.
            this.MinMarketAmount = unPacker.GetInt("min_market_amount", 1);
            this.MinLimitedAmount = unPacker.GetInt("min_limited_amount", 1);
            this.MaxMarketAmount = unPacker.GetInt("max_market_amount", 0);
            this.MaxLimitedAmount = unPacker.GetInt("max_limited_amount", 0);
            this.OpenRatio = unPacker.GetDouble("open_ratio", 0.0);
            this.OpenMargin = unPacker.GetDouble("open_margin", 0.0);
            this.FoptExpiry = unPacker.GetStr("fopt_expiry", "");
            this.FoptStrikePrice = unPacker.GetDouble("fopt_strike_price", 0.0);
            // PreDelta and PreDeltaValue come from two separate fields, pre_delta and
            // pre_delta_value, and are never derived from each other.
            this.PreDelta = unPacker.GetDouble("pre_delta", 0.0);
            this.FutuProductType = unPacker.GetChar("futu_product_type", ' ');
            this.FoptType = unPacker.GetChar("fopt_type", ' ');
            this.UnderlyingCode = unPacker.GetStr("underlying_code", "");
            this.ExpireDate = unPacker.GetInt("expire_date", 0);
            this.StrikeDate = unPacker.GetInt("strike_date", 0);
            this.PreferFlag = unPacker.GetChar("prefer_flag", ' ');
            this.HighSidePreferFlag = unPacker.GetChar("high_side_prefer_flag", ' ');
            this.PreDeltaValue = unPacker.GetDouble("pre_delta_value", 0.0);
            // PositionStr is kept as the raw text received, and nothing in this class splits it.
            this.PositionStr = unPacker.GetStr("position_str", "");
            this.MinMargin = unPacker.GetDouble("min_margin", 0.0);
            this.StartDeliverDate = unPacker.GetInt("start_deliver_date", 0);
            this.EndDeliverDate = unPacker.GetInt("end_deliver_date", 0);
            this.SpecialFutucodeFlag = unPacker.GetChar("special_futucode_flag", ' ');
            this.ReportFlag = unPacker.GetChar("report_flag", ' ');
        }
        /// <summary>
        /// 合约类型
        /// </summary>
        public string FutucodeType { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        ///停止标志 stop_all:否
        ///stop_flag :0
        /// </summary>
        public char StopFlag { get; set; }

        /// <summary>
        /// 每手数量 单边持仓手数=amount_per_hand*(开仓数量-平仓数量)]单位/每手
        /// </summary>
        public int AmountPerHand { get; set; }

        /// <summary>
        /// 报价单位
        /// </summary>
        public char PriceUnit { get; set; }

        /// <summary>
        /// 开仓单位 [开仓最小数量(即开仓数量的倍数)]
        /// </summary>
        public double OpenUnit { get; set; }

        /// <summary>
        /// 平仓单位
        /// </summary>
        public double DropUnit { get; set; }

        /// <summary>
        /// 市价最小数量
        /// </summary>
        public int MinMarketAmount { get; set; }

        /// <summary>
        /// 限价最小数量
        /// </summary>
        public int MinLimitedAmount { get; set; }

        /// <summary>
        /// 市价最大数量
        /// </summary>
        public int MaxMarketAmount { get; set; }

        /// <summary>
        /// 限价最大数量
        /// </summary>
        public int MaxLimitedAmount { get; set; }

        /// <summary>
        /// 到期日期
        /// </summary>
        public int ExpireDate { get; set; }

        /// <summary>
        /// 交割日期
        /// </summary>
        public int StartDeliverDate { get; set; }

        /// <summary>
        /// 交割截止日期
        /// </summary>
        public int EndDeliverDate { get; set; }

        public string PositionStr { get; set; }

        /// <summary>
        /// 市场日期
        /// </summary>
        public int MarketDate { get; set; }

        public double OpenRatio { get; set; }
        public double OpenMargin { get; set; }

        /// <summary>
        /// PreDelta has no summary, and Parser fills it from pre_delta as a double.
        /// </summary>
        public double PreDelta { get; set; }
        /// <summary>
        /// 合约类型 期权:return 'O';生成期权
        ///合约类型 期货:return ’T‘;正常期货
        /// </summary>
        public char FoptType { get; set; }

        /// <summary>
        /// 期权对应正股代码
        /// </summary>
        public string UnderlyingCode { get; set; }
        /// <summary>
        /// 行权日期
        /// </summary>
        public int StrikeDate { get; set; }

        /// <summary>
        /// 优先报价标志 1：优先报价合约
        /// </summary>
        public char PreferFlag { get; set; }

        /// <summary>
        /// Read from high_side_prefer_flag as a single char, with a space as fallback, separately
        /// from PreferFlag.
        /// </summary>
        public char HighSidePreferFlag { get; set; }

        /// <summary>
        /// 优先报价的变量值
        /// </summary>
        public double PreDeltaValue { get; set; }

        /// <summary>
        /// 最小保证金
        /// </summary>
        public double MinMargin { get; set; }

        /// <summary>
        /// Read from special_futucode_flag as a single char, with a space as fallback.
        /// </summary>
        public char SpecialFutucodeFlag { get; set; }

        /// <summary>
        /// 行权委托上报标志
        ///’0‘：非上报
        ///’1‘：行权类合约上报
        /// </summary>
        public char ReportFlag { get; set; }
    }
}
