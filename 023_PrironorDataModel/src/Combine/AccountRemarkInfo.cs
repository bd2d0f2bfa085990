using System;

namespace Prironor.DataModel.Combine
{
    /// <summary>
    /// 交易账户自定义备注信息
    /// </summary>
    [Serializable()]
    public class AccountRemarkInfo
    {
        /// <summary>
        /// 交易账户
        /// </summary>
        public string Account { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 自定义备注
        /// </summary>
        public string Remark { get; set; }
    }
}
