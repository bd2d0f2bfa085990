namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 组合可用持仓量查询请求
    /// </summary>
    public class ReqQryCombVolumeField
    {

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 组合策略类型
        /// </summary>
        public string CombStrategyID { get; set; }

        /// <summary>
        /// 组合持仓编号
        /// </summary>
        public string CombPositionID { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char CombDirection { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
