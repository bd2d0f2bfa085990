using Prironor.DataModel.BusinessFrame;
using System.Runtime.Serialization;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 组合持仓可平数量
    /// </summary>
    [DataContract]
    public class SpeedReqQryCombVolumeField : IRequest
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
        /// 请求编号
        /// </summary>
        [DataMember]
        public int RequestID { get; set; }
    }
}
