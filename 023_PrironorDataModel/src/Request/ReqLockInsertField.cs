namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 锁定类请求
    /// </summary>
    public class ReqLockInsertField
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 锁定类型
        /// </summary>
        public char LockType { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public double OrderVolume { get; set; }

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
