using Prironor.DataModel.BusinessFrame;
using System.Runtime.Serialization;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 组合操作录入
    /// </summary>
    [DataContract]
    public class ReqCombActionInsertField 
    {
        /// <summary>
        /// 交易所代码/// 交易所代码
        /// </summary>
        [DataMember]
        public string ExchangeID { get; set; }

        /// <summary>
        /// 合约代码/// 合约代码
        /// </summary>
        [DataMember]
        public string InstrumentID { get; set; }

        /// <summary>
        /// 组合策略ID/// 组合策略ID
        /// </summary>
        [DataMember]
        public string CombStrategyID { get; set; }

        /// <summary>
        /// 组合持仓ID/// 组合持仓ID
        /// </summary>
        [DataMember]
        public string CombPositionID { get; set; }

        /// <summary>
        /// 组合方向/// 组合方向
        /// </summary>
        [DataMember]
        public char CombDirection { get; set; }

        /// <summary>
        /// 数量/// 数量
        /// </summary>
        [DataMember]
        public double OrderVolume { get; set; }

        /// <summary>
        /// 投机套保标志/// 投机套保标志
        /// </summary>
        [DataMember]
        public char HedgeType { get; set; }

        /// <summary>
        /// 投机套保标志(第二腿)/// 投机套保标志(第二腿)
        /// </summary>
        [DataMember]
        public char SecondHedgeType { get; set; }

        /// <summary>
        /// 买卖/// 买卖
        /// </summary>
        [DataMember]
        public char Direction { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        [DataMember]
        public int RequestID { get; set; }
    }
}
