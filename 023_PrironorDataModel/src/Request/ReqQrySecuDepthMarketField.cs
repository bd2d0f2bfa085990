namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 标的证券实时行情请求
    /// </summary>
    public class ReqQrySecuDepthMarketField
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 标的合约ID
        /// </summary>
        public string UnderlyingInstrID { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }
    }
}
