using System.Collections.Generic;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// Combination order request. It inherits the manual-order indicator, defaulting to a normal
    /// order, and the algorithm fields from ReqLMEStrategyVerify. LegInfo is not initialised, so it
    /// stays null until a caller assigns a leg list.
    /// </summary>
    public class RequestCombEntrust:ReqLMEStrategyVerify
    {
        
        /// <summary>
        /// 证券代码
        /// </summary>
        public string EntrustCode { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string CodeName { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 组合合约信息
        /// </summary>
        public List<CombLeg> LegInfo { get; set; }
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 券商代码
        /// </summary>
        public string BrokerId { get; set; }
        /// <summary>
        /// 访问平台类型
        /// </summary>
        public char AccessPlatType { get; set; }
    }
}
