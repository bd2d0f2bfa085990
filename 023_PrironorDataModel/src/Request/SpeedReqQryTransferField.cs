using Prironor.DataModel.BusinessFrame;
using System.Runtime.Serialization;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 转账查询
    /// </summary>
    [DataContract]
    public class SpeedReqQryTransferField : IRequest
    {
        /// <summary>
        /// 银行代码
        /// </summary>
        [DataMember]
        public string BankID { get; set; }

        /// <summary>
        /// 转账流水号
        /// </summary>
        [DataMember]
        public int TransferSerialID { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        [DataMember]
        public int RequestID { get; set; }
    }
}
