using Prironor.DataModel.BusinessFrame;
using System.Runtime.Serialization;
using Prironor.DataModel.Common;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 交割行权查询
    /// </summary>
   [DataContract]
    public class SpeedReqQryExerciseAssignField : IRequest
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
        /// 持仓类型/// 持仓类型
        /// </summary>
        [DataMember]
        public char PositionType { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        [DataMember]
        public int RequestID { get; set; }
    }
}
