using Prironor.DataModel.Common;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 请求查询锁定储备冻结结构
    /// </summary>
    public class RspQryLockField
    {
        /// <summary>
        /// 客户代码
        /// </summary>
        public string AccountID { get; set; }
        /// <summary>
        /// 【出错信息】
        /// </summary>
        public string ErrorMsg { get; set; }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }
        /// <summary>
        /// 锁定流水号 
        /// </summary>
        public string LockOrderSysID { get; set; }
        /// <summary>
        /// 锁定时间（收盘交割日锁定期权行权、履约后持仓时为行权处理前持仓;收盘银期划转锁定期权行权、履约保证金为原始冻结保证金。其余情况，锁定与锁定申请保持一致。）
        /// </summary>
        public int LockTime { get; set; }
        /// <summary>
        /// 锁定类型
        /// </summary>
        public char LockType { get; set; }
        /// <summary>
        /// 锁定乘以合约乘数
        /// </summary>
        public double LockVolume { get; set; }
        /// <summary>
        /// 申请锁定来源
        /// </summary>
        public char OrderSource { get; set; }
        /// <summary>
        /// 锁定状态
        /// </summary>
        public char OrderStatus { get; set; }
        /// <summary>
        /// 日期 
        /// </summary>
        public int TradingDay { get; set; }
        /// <summary>
        /// 合约代码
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
