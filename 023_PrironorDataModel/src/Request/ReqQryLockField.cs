namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 锁定信息请求
    /// </summary>
    public class ReqQryLockField
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 锁仓编码
        /// </summary>
        public string LockOrderSysID { get; set; }

        /// <summary>
        /// 标的合约ID
        /// </summary>
        public string UnderlyingInstrID { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
