using Prironor.DataModel.Common;
using System;

namespace Prironor.DataModel.UserBatchOrder
{
    /// <summary>
    /// Batch order: EntrustAmount contracts, an int here, are split into SplitAmount orders, with
    /// Spread as the price gap between them. Because the class is marked Serializable, binary
    /// serialization also needs User to be serializable.
    /// </summary>
    [Serializable]
    public class UserBatchOrder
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
        public int EntrustAmount { get; set; }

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
        /// 市价单委托拆分笔数
        /// </summary>
        public int SplitAmount { get; set; }

        /// <summary>
        /// 拆分报单最小跳动价差
        /// </summary>
        public double Spread { get; set; }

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
