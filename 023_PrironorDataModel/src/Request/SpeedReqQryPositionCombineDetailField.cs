using Prironor.DataModel.BusinessFrame;
using System.Runtime.Serialization;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 组合明细持仓查询
    /// </summary>
    [DataContract]
    public class SpeedReqQryPositionCombineDetailField : IRequest
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        [DataMember]
        public int RequestID { get; set; }
    }

}
