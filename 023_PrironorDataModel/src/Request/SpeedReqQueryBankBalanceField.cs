using Prironor.DataModel.BusinessFrame;
using System.Runtime.Serialization;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 查期货资管余额
    /// </summary>
    [DataContract]
    public class SpeedReqQueryBankBalanceField : IRequest
    {
        /// <summary>
        /// 银行代码
        /// </summary>
        [DataMember]
        public string BankID { get; set; }

        /// <summary>
        /// 银行密码
        /// </summary>
        [DataMember]
        public string BankPassword { get; set; }

        /// <summary>
        /// 资金密码
        /// </summary>
        [DataMember]
        public string FundPassword { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        [DataMember]
        public int RequestID { get; set; }
    }
}
