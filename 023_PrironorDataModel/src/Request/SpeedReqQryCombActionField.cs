using Prironor.DataModel.BusinessFrame;
using System.Runtime.Serialization;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 组合操作查询
    /// </summary>
    [DataContract]
    public class SpeedReqQryCombActionField : IRequest
    {
        /// <summary>
        /// 组合编码
        /// </summary>
        [DataMember]
        public string CombOrderSysID { get; set; }

        /// <summary>
        /// 交易所代码/// 交易所代码
        /// </summary>
        [DataMember]
        public string ExchangeID { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        [DataMember]
        public int RequestID { get; set; }
    }
}
