namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Per-contract margin reply for one exchange, code, buy/sell side and hedge type. OpenRatio
    /// and OpenMargin are read together according to FutucodeType, which picks how margin is
    /// computed, so neither value means anything alone.
    /// </summary>
    public class RspFutuQryMarginInfo
    {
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
        /// <summary>
        /// 计量单位编码
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 交易代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 买卖类型
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 投机套保
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 开仓保证金比例 交易所比例
        /// </summary>
        public double OpenRatio { get; set; }
        /// <summary>
        /// 每手开仓保证金额
        /// </summary>
        public double OpenMargin { get; set; }
        /// <summary>
        /// 返回数据集
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 期权类型
        /// </summary>
        public char FutuProductType { get; set; }
        /// <summary>
        /// 保证金计算类型：
        /// 0 A方式 → 按每手比例算保证金
        /// 1 B方式 → 按比例算出每手保证后再加每手保证金
        /// 2 C方式 → 按合约面值的比例算保证金
        /// 3 D方式 → 按合约面值的比例算出每手保证金
        /// 4 Z方式 → 按合约面值算保证金
        /// </summary>
        public string FutucodeType { get; set; }
    }
}
