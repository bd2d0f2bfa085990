using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// (封装)合约扩展信息查询
    /// </summary>
    public class Rsp360412 : IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 期货名称
        /// </summary>
        public string FutuName { get; set; }
        /// <summary>
        /// 期货代码类型
        /// </summary>
        public string FutucodeType { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 是否停牌
        /// </summary>
        public char StopFlag { get; set; }
        /// <summary>
        /// 每手股数
        /// </summary>
        public int AmountPerHand { get; set; }
        /// <summary>
        /// 期货申报单位
        /// </summary>
        public char FutuReportUnit { get; set; }
        /// <summary>
        /// 报单方式[0手 1元]
        /// </summary>
        public char PriceUnit { get; set; }
        /// <summary>
        /// 期货价变单位
        /// </summary>
        public double FutuPriceStep { get; set; }
        /// <summary>
        /// 开仓手数限制
        /// </summary>
        public double OpenUnit { get; set; }
        /// <summary>
        /// 平仓手数限制
        /// </summary>
        public double DropUnit { get; set; }
        /// <summary>
        /// 市价委托最大下单手数
        /// </summary>
        public int MaxMarketAmount { get; set; }
        /// <summary>
        /// 限价委托最大下单手数
        /// </summary>
        public int MaxLimitedAmount { get; set; }
        /// <summary>
        /// 标志有效期
        /// </summary>
        public int ExpireDate { get; set; }
        /// <summary>
        /// 开始交割日期
        /// </summary>
        public int StartDeliverDate { get; set; }
        /// <summary>
        /// 结束交割日期
        /// </summary>
        public int EndDeliverDate { get; set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 上市日期
        /// </summary>
        public int MarketDate { get; set; }
        /// <summary>
        /// 期货保证金比例
        /// </summary>
        public double OpenRatio { get; set; }
        /// <summary>
        /// 期货保证金金额
        /// </summary>
        public double OpenMargin { get; set; }
        /// <summary>
        /// 到期年月
        /// </summary>
        public string FoptExpiry { get; set; }
        /// <summary>
        /// 执行价
        /// </summary>
        public double FoptStrikePrice { get; set; }
        /// <summary>
        /// 昨日持仓Delta值
        /// </summary>
        public double PreDelta { get; set; }
        /// <summary>
        /// 期权交易品种
        /// </summary>
        public char FutuProductType { get; set; }
        /// <summary>
        /// 期权品种类型
        /// </summary>
        public char FoptType { get; set; }
        /// <summary>
        /// 期权标的合约
        /// </summary>
        public string UnderlyingCode { get; set; }
        /// <summary>
        /// 行权日期
        /// </summary>
        public int StrikeDate { get; set; }
        /// <summary>
        /// 开仓优先[1 优先/0 不优先]
        /// </summary>
        public char PreferFlag { get; set; }
        /// <summary>
        /// 择优开仓[1 上日持仓优先 2当日开仓优 先]
        /// </summary>
        public char HighSidePreferFlag { get; set; }
        /// <summary>
        /// 开仓时取Delta的值
        /// </summary>
        public double PreDeltaValue { get; set; }
        /// <summary>
        /// 开仓时最小追加保证金
        /// </summary>
        public double MinMargin { get; set; }
        /// <summary>
        /// 特定合约代码标识
        /// </summary>
        public char SpecialFutucodeFlag { get; set; }
        /// <summary>
        /// 交易所标识
        /// </summary>
        public char ReportFlag { get; set; }

        /// <summary>
        /// Fills the contract row by name. The t2 handler is not used. Properties without a read
        /// below keep their default value: null for strings, 0 for numbers and '\0' for chars.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
               
            ExchangeType = unPacker.GetStr("exchange_type");
            FutuCode = unPacker.GetStr("futu_code");
            ExchangeType = unPacker.GetStr("exchange_type");
            MoneyType = unPacker.GetStr("money_type");
            FutuReportUnit = unPacker.GetChar("futu_report_unit");
            PriceUnit = unPacker.GetChar("price_unit");
            PreferFlag = unPacker.GetChar("prefer_flag");
            StopFlag = unPacker.GetChar("stop_flag");         
            AmountPerHand = unPacker.GetInt("amount_per_hand");
            // OpenUnit and DropUnit are double properties filled from GetInt, so each value
            // arrives as a whole number widened to double.
            OpenUnit = unPacker.GetInt("open_unit");
            DropUnit = unPacker.GetInt("drop_unit");
            MaxMarketAmount = unPacker.GetInt("max_market_amount");
            MaxLimitedAmount = unPacker.GetInt("max_limited_amount");
            // FutuPriceStep is read as a double.
            FutuPriceStep = unPacker.GetDouble("futu_price_step");          
            FutucodeType = unPacker.GetStr("futucode_type");
            FutuName = unPacker.GetStr("futu_name");
            // ExpireDate is an int date read from expire_date.
            ExpireDate = unPacker.GetInt("expire_date");
        }
    }
}
