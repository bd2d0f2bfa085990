using Prironor.DataModel.BusinessFrame;
using System.Runtime.Serialization;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 查询可伊行权数量
    /// </summary>
    [DataContract]
    public class SpeedReqQueryExerciseVolumeField : IRequest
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
        /// 请求编号
        /// </summary>
        [DataMember]
        public int RequestID { get; set; }
    }
}
