namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 可被行权合约量信息请求
    /// </summary>
    public class ReqQryOptUnderlyField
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
        /// 交易所ID
        /// </summary>
        public string ExchangeID { get; set; }
    }
}
