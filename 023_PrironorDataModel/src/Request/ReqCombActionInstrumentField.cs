namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 组合行权对照信息请求
    /// </summary>
    public class ReqCombActionInstrumentField
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 账号
        /// </summary>
        public string AccountID { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }
    }
}
