namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 标的券行情推送结构 
    /// </summary>
    public class RspQryOptUnderlyField
    {
        #region 服务器扩展字段
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        #endregion        
        /// <summary>
        /// 标的券类型
        /// </summary>
        public string UnderlyingType { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public char CurrencyID { get; set; }
        /// <summary>
        /// 标的券交易状态 
        /// </summary>
        public char UnderlyingStatus { get; set; }
        /// <summary>
        /// 涨停板价位
        /// </summary>
        public double UpperLimitPrice { get; set; }
        /// <summary>
        /// 跌停板价位
        /// </summary>
        public double LowerLimitPrice { get; set; }
        /// <summary>
        /// 开仓量限制
        /// </summary>
        public double UnderlyingHighAmount { get; set; }
        /// <summary>
        /// 平仓量限制
        /// </summary>
        public double UnderlyingLowAmount { get; set; }
        /// <summary>
        /// 合约乘数
        /// </summary>
        public double VolumeMultiple { get; set; }
        /// <summary>
        /// 限价单买入数量单位
        /// </summary>
        public int BuyUnit { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string UnderlyingInstrID { get; set; }
        /// <summary>
        /// 限价单卖出数量单位
        /// </summary>
        public int SellUnit { get; set; }
        /// <summary>
        /// 上市日期
        /// </summary>
        public int MarketDate { get; set; }
        /// <summary>
        /// 摘牌日
        /// </summary>
        public int DelistDate { get; set; }
        /// <summary>
        /// 市价单开仓量限制
        /// </summary>
        public double UnderlyingMarketHighAmount { get; set; }
        /// <summary>
        /// 市价单平仓量限制
        /// </summary>
        public double UnderlyingMarketLowAmount { get; set; }
        /// <summary>
        /// 合约名称
        /// </summary>
        public string UnderlyingName { get; set; }
        /// <summary>
        /// 市价单买入数量单位 
        /// </summary>
        public int MarketBuyUnit { get; set; }
        /// <summary>
        /// 市价单卖出数量单位 
        /// </summary>
        public int MarketSellUnit { get; set; }
        /// <summary>
        /// 有效截止日 
        /// </summary>
        public int UnderlyingValidDate { get; set; }
        /// <summary>
        /// 该合约信息更新类型 
        /// </summary>
        public int UpdateType { get; set; }
        /// <summary>
        /// 最小报价单元
        /// </summary>
        public int PriceStep { get; set; }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }
    }
}
