using Prironor.DataModel.BusinessFrame;
using System.Runtime.Serialization;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 查询银期账户
    /// </summary>
   [DataContract]
    public class SpeedReqQueryBankAccountField : IRequest
    {
        /// <summary>
        /// 银行代码
        /// </summary>
        [DataMember]
        public string BankID { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        [DataMember]
        public int RequestID { get; set; }
    }

}
