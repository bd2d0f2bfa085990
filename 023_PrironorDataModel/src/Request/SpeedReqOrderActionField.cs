using Prironor.DataModel.BusinessFrame;
using System.Runtime.Serialization;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 委托撤单
    /// </summary>
    [DataContract]
    public class SpeedReqOrderActionField : IRequest
    {
        /// <summary>
        /// 交易所代码/// 交易所代码
        /// </summary>
        [DataMember]
        public string ExchangeID { get; set; }

        /// <summary>
        /// 报单引用/// 报单引用
        /// </summary>
        [DataMember]
        public string OrderRef { get; set; }

        /// <summary>
        /// 报单编号/// 报单编号
        /// </summary>
        [DataMember]
        public string OrderSysID { get; set; }

        /// <summary>
        /// 会话编号/// 会话编号
        /// </summary>
        [DataMember]
        public int SessionID { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        [DataMember]
        public int RequestID { get; set; }
    }

}
