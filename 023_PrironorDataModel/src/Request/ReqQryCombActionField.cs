namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 组合行权请求
    /// </summary>
    public class ReqQryCombActionField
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
        /// 组合编码
        /// </summary>
        public string CombOrderSysID { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
