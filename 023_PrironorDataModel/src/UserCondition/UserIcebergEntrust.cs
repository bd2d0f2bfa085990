using Prironor.DataModel.Common;

namespace Prironor.DataModel.UserCondition
{
    /// <summary>
    /// Iceberg order: the total EntrustAmount is sent as smaller single orders, each between
    /// MinAmount and MaxAmount. Amounts are doubles here, unlike the int EntrustAmount of
    /// UserBatchOrder. Because the class is marked Serializable, binary serialization also needs
    /// User to be serializable.
    /// </summary>
    [System.Serializable]
    public class UserIcebergEntrust
    {
        public bool IsCmdServer { get; set; }
        /// <summary>
        /// 委托合约号
        /// </summary>
        public string EntrustCode { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 套保标志
        /// </summary>
        public char HedgeFlag { get; set; }
        /// <summary>
        /// 开平标志
        /// </summary>
        public char EntrustKp { get; set; }
        /// <summary>
        /// 委托量
        /// </summary>
        public double EntrustAmount { get; set; }
        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get; set; }
        /// <summary>
        /// 策略号
        /// </summary>
        public string StrategyNo { get; set; }
        /// <summary>
        /// 产品号
        /// </summary>
        public string ProductNo { get; set; }
        /// <summary>
        /// 单笔最大数量
        /// </summary>
        public double MaxAmount { get; set; }
        /// <summary>
        /// 单笔最小数量
        /// </summary>
        public double MinAmount { get; set; }
        /// <summary>
        /// 是否快速回报
        /// </summary>
        public char SwapOrderFlag { get; set; }
        /// <summary>
        /// 用户基类
        /// </summary>
        public UserBase User { get; set; }
    }
}
