using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Code check reply covering futures, stock, repurchase, fund and bond fields in one type. Any
    /// member not set reads 0, '\0' or null. So 0 in UpPrice, DownPrice, LastPrice or ClosePrice
    /// cannot be told apart from a price that was never filled. ReplaceRatio and ReplaceBalance are
    /// Strings, while RedeemReplaceBalance is a Double. Turning those strings into numbers needs
    /// parsing, and double.Parse follows the current culture, so under a culture with a decimal
    /// comma "0.5" is misread. Pass CultureInfo.InvariantCulture to avoid that. Prices and
    /// PriceStep are Double, so a tick test with % is thrown off by rounding: 0.3 % 0.1 gives
    /// 0.09999999999999998 rather than 0. BusiRiskLevel is a Char and CorpRiskLevel is an Int32.
    /// Comparing a Char with an int compares the character code, so '3' equals 51, not 3.
    /// DelistDate is an Int32, not DateTime. Counts such as EnableAmount, HighBuyAmount,
    /// LowSellAmount and TransmitAmount are Int32, while CreditBalance, FinUsedQuota and
    /// SloUsedQuota are Double.
    /// </summary>
    public class RspCheckCode
    {
        /// <summary>
        ///请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        ///错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        ///错误信息
        /// </summary>
        public String ErrorInfo { get; set; }
        /// <summary>
        ///交易市场
        /// </summary>
        public String ExchangeType { get; set; }
        /// <summary>
        ///合同编号
        /// </summary>
        public String EntrustCode { get; set; }
        /// <summary>
        ///证券名称
        /// </summary>
        public String CodeName { get; set; }
        /// <summary>
        ///最小报价单位
        /// </summary>
        public Double PriceStep { get; set; }
        /// <summary>
        ///买开数量
        /// </summary>
        public Int32 BuyAmount { get; set; }
        /// <summary>
        ///卖开数量
        /// </summary>
        public Int32 SaleAmount { get; set; }
        /// <summary>
        ///已买开持仓数量
        /// </summary>
        public Int32 RealBuyAmount { get; set; }
        /// <summary>
        ///已卖开持仓数量
        /// </summary>
        public Int32 RealSaleAmount { get; set; }
        /// <summary>
        ///平仓价格
        /// </summary>
        public Double PreSquarePrice { get; set; }
        /// <summary>
        ///涨停价
        /// </summary>
        public Double UpPrice { get; set; }
        /// <summary>
        ///跌停价
        /// </summary>
        public Double DownPrice { get; set; }
        /// <summary>
        ///最新价
        /// </summary>
        public Double LastPrice { get; set; }
        /// <summary>
        ///买价
        /// </summary>
        public Double BuyHighPrice { get; set; }
        /// <summary>
        ///卖价
        /// </summary>
        public Double SaleLowPrice { get; set; }
        /// <summary>
        ///回购证券代码
        /// </summary>
        public String ComponentCode { get; set; }
        /// <summary>
        ///回购证券代码
        /// </summary>
        public String ComponentName { get; set; }
        /// <summary>
        ///回购证券数量
        /// </summary>
        public Int32 ComponentAmount { get; set; }
        /// <summary>
        ///替代标志
        /// </summary>
        public Char ReplaceFlag { get; set; }
        /// <summary>
        ///股票替代比率
        /// </summary>
        public String ReplaceRatio { get; set; }
        /// <summary>
        ///银证替代金额
        /// </summary>
        public String ReplaceBalance { get; set; }
        /// <summary>
        ///可买数量(回购为可申购数量)
        /// </summary>
        public Int32 EnableAmount { get; set; }
        /// <summary>
        ///可卖数量(回购为质押可卖的标的证券数量)
        /// </summary>
        public Int32 EnableSellAmount { get; set; }
        /// <summary>
        ///证券状态
        /// </summary>
        public Char CodeStatus { get; set; }
        /// <summary>
        ///回购证券类型
        /// </summary>
        public Char ComponentType { get; set; }
        /// <summary>
        ///市场代码
        /// </summary>
        public String SecuMarketCode { get; set; }
        /// <summary>
        ///替代资金
        /// </summary>
        public Double RedeemReplaceBalance { get; set; }
        /// <summary>
        ///昨收价
        /// </summary>
        public Double ClosePrice { get; set; }
        /// <summary>
        ///LOF场内基金T+0的股票赎回的最小下单单位（股）
        /// </summary>
        public Int32 StoreUnit { get; set; }
        /// <summary>
        ///限价买入价格
        /// </summary>
        public Double EnableBalance { get; set; }
        /// <summary>
        ///高档委托买入价格
        /// </summary>
        public Double HighBuyPrice { get; set; }
        /// <summary>
        ///低档委托卖出价格
        /// </summary>
        public Double LowSellPrice { get; set; }
        /// <summary>
        ///高档委托买入数量
        /// </summary>
        public Int32 HighBuyAmount { get; set; }
        /// <summary>
        ///低档委托卖出数量
        /// </summary>
        public Int32 LowSellAmount { get; set; }
        /// <summary>
        ///开盘价
        /// </summary>
        public Double OpenPrice { get; set; }
        /// <summary>
        ///投机套保标志
        /// </summary>
        public Char HedgeType { get; set; }
        /// <summary>
        ///营业部代码
        /// </summary>
        public Int32 BranchNo { get; set; }
        /// <summary>
        ///交易所股东代码
        /// </summary>
        public String PtinvestAccount { get; set; }
        /// <summary>
        ///交易单元
        /// </summary>
        public String TradeUnit { get; set; }
        /// <summary>
        ///股票代码
        /// </summary>
        public String StockCode { get; set; }
        /// <summary>
        ///股票名称
        /// </summary>
        public String StockName { get; set; }
        /// <summary>
        ///股票类型
        /// </summary>
        public String StockType { get; set; }
        /// <summary>
        ///币种
        /// </summary>
        public String MoneyType { get; set; }
        /// <summary>
        ///参考申购数量/赎回数量
        /// </summary>
        public Int32 HighAmount { get; set; }
        /// <summary>
        ///低档委托买入数量
        /// </summary>
        public Int32 LowAmount { get; set; }
        /// <summary>
        ///整份分拆标识
        /// </summary>
        public Char HandFlag { get; set; }
        /// <summary>
        ///每股权息资产
        /// </summary>
        public Double StockInterest { get; set; }
        /// <summary>
        ///公告编号
        /// </summary>
        public Int32 NoticeNo { get; set; }
        /// <summary>
        ///公告内容
        /// </summary>
        public String NoticeInfo { get; set; }
        /// <summary>
        ///退市标志
        /// </summary>
        public Char DelistFlag { get; set; }
        /// <summary>
        ///退市日期
        /// </summary>
        public Int32 DelistDate { get; set; }
        /// <summary>
        ///面值
        /// </summary>
        public Double ParValue { get; set; }
        /// <summary>
        ///信用额度
        /// </summary>
        public Double CreditBalance { get; set; }
        /// <summary>
        ///融资占有额度
        /// </summary>
        public Double FinUsedQuota { get; set; }
        /// <summary>
        ///融券占有额度
        /// </summary>
        public Double SloUsedQuota { get; set; }
        /// <summary>
        ///券源类型
        /// </summary>
        public Char StbtransType { get; set; }
        /// <summary>
        ///券源状态
        /// </summary>
        public Char StbtransStatus { get; set; }
        /// <summary>
        ///分仓成本价
        /// </summary>
        public Double CostPrice { get; set; }
        /// <summary>
        ///可划转数量
        /// </summary>
        public Int32 TransmitAmount { get; set; }
        /// <summary>
        ///对敲类型
        /// </summary>
        public Char WitType { get; set; }
        /// <summary>
        ///除权除息标志
        /// </summary>
        public Char ExdividendFlag { get; set; }
        /// <summary>
        ///指定做市商
        /// </summary>
        public Int32 MarketmakerAmount { get; set; }
        /// <summary>
        ///担保证券状态
        /// </summary>
        public Char StkcodeStatus { get; set; }
        /// <summary>
        ///债券资金使用天数（审批）
        /// </summary>
        public Int32 FundUsedDays { get; set; }
        /// <summary>
        ///债券期限
        /// </summary>
        public Int32 BondTerm { get; set; }
        /// <summary>
        ///风险等级匹配结果
        /// </summary>
        public Char EligRiskFlag { get; set; }
        /// <summary>
        ///品种匹配结果
        /// </summary>
        public Char EligInvestkindFlag { get; set; }
        /// <summary>
        ///期限匹配结果
        /// </summary>
        public Char EligTermFlag { get; set; }
        /// <summary>
        ///可用总标志
        /// </summary>
        public Char EnableFlag { get; set; }
        /// <summary>
        ///视频见证流程标志
        /// </summary>
        public Char NeedVideoFlag { get; set; }
        /// <summary>
        ///投教URL链接编号
        /// </summary>
        public String UrlId { get; set; }
        /// <summary>
        ///业务风险等级
        /// </summary>
        public Char BusiRiskLevel { get; set; }
        /// <summary>
        ///公司风险级别
        /// </summary>
        public Int32 CorpRiskLevel { get; set; }
        /// <summary>
        ///加入网络表决权标志
        /// </summary>
        public Char NeedRegisteFlag { get; set; }
    }
}
