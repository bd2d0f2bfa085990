using Prironor.DataModel.BusinessFrame;
using System.Runtime.Serialization;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 行权指令查询
    /// </summary>
    [DataContract]
    public class SpeedReqQryExerciseField : IRequest
    {
        /// <summary>
        /// 交易所代码/// 交易所代码
        /// </summary>
        [DataMember]
        public string ExchangeID { get; set; }

        /// <summary>
        /// 行权指令申报单在交易所的编号
        /// </summary>
        [DataMember]
        public string ExerciseOrderSysID { get; set; }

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
