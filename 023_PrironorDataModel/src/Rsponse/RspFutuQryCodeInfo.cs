/// 合约信息查询返回 
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    ///  合约信息查询返回
    /// </summary>
    public class RspFutuQryCodeInfo
    {

        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 返回码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 期货代码名称
        /// </summary>
        public string FutuName { get; set; }
        /// <summary>
        /// 类别代码
        /// </summary>
        public string FutucodeType { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 停牌标志
        /// </summary>
        public char StopFlag { get; set; }
        /// <summary>
        /// 每手货值
        /// </summary>
        public double AmountPerHand { get; set; }
        /// <summary>
        /// 报单单位
        /// </summary>
        public char FutuReportUnit { get; set; }
        /// <summary>
        /// 报价单位
        /// </summary>
        public char PriceUnit { get; set; }
        /// <summary>
        /// 变动价位
        /// </summary>
        public double FutuPriceStep { get; set; }
        /// <summary>
        /// 开仓单位
        /// </summary>
        public double OpenUnit { get; set; }
        /// <summary>
        /// 平仓单位
        /// </summary>
        public double DropUnit { get; set; }
        /// <summary>
        /// 市价指令最大委托数量
        /// </summary>
        public int MaxMarketAmount { get; set; }
        /// <summary>
        /// 限价指令最大委托数量
        /// </summary>
        public int MaxLimitedAmount { get; set; }
        /// <summary>
        /// 最后交易日
        /// </summary>
        public int ExpireDate { get; set; }
        /// <summary>
        /// 开始交割日
        /// </summary>
        public int StartDeliverDate { get; set; }
        /// <summary>
        /// 结束交割日
        /// </summary>
        public int EndDeliverDate { get; set; }
        /// <summary>
        /// 明细组成
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 最小入市日期
        /// </summary>
        public int MarketDate { get; set; }
        /// <summary>
        /// 开仓保证金比例
        /// </summary>
        public double OpenRatio { get; set; }
        /// <summary>
        /// 开仓保证金金额
        /// </summary>
        public double OpenMargin { get; set; }
        /// <summary>
        /// 行权月份
        /// </summary>
        public string FoptExpiry { get; set; }
        /// <summary>
        /// 执行价格
        /// </summary>
        public double FoptStrikePrice { get; set; }
        /// <summary>
        /// 昨收盘的delta值
        /// </summary>
        public double PreDelta { get; set; }
        /// <summary>
        /// 合约产品类型
        /// </summary>
        public char FutuProductType { get; set; }
        /// <summary>
        /// 合约类型
        /// </summary>
        public char FoptType { get; set; }
        /// <summary>
        /// 基础标的
        /// </summary>
        public string UnderlyingCode { get; set; }
        /// <summary>
        /// 基础标的行权日期
        /// </summary>
        public int StrikeDate { get; set; }
        /// <summary>
        /// 当前月份是否优先合约
        /// </summary>
        public char PreferFlag { get; set; }
        /// <summary>
        /// 当前主力合约是否优先合约
        /// </summary>
        public char HighSidePreferFlag { get; set; }
        /// <summary>
        /// Delta值
        /// </summary>
        public double PreDeltaValue { get; set; }
        /// <summary>
        /// 期权金额子段：最小维持保证金
        /// </summary>
        public double MinMargin { get; set; }
        /// <summary>
        /// 期权金额子段：特殊代码标志
        /// </summary>
        public char SpecialFutucodeFlag { get; set; }
        /// <summary>
        /// 申报合并标志
        /// </summary>
        public char ReportFlag { get; set; }
        
    }
}
