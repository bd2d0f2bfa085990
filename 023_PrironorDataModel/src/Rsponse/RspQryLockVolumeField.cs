namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 请求查询备兑持仓返回结构
    /// </summary>
    public class RspQryLockVolumeField
    {
        /// <summary>
        /// 客户代码
        /// </summary>
        public string AccountID { get; set; }
        /// <summary>
        /// 可获得数量
        /// </summary>
        public double AvailablePositionVolume { get; set; }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }
        /// <summary>
        /// 锁定类型
        /// </summary>
        public char LockType { get; set; }
        /// <summary>
        /// 标的券代码
        /// </summary>
        public string UnderlyingInstrID { get; set; }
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
    }
}
