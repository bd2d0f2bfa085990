using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Pushed fund movement. OccurBalance is a Double, so an exact equality test on two amounts can
    /// fail after arithmetic because of binary rounding.
    /// </summary>
    public class PushFundTransfer
    {
        /// <summary>
        ///资金账号
        /// </summary>
        public String FundAccount { get; set; }
        /// <summary>
        ///批次委托序号
        /// </summary>
        public Int32 SerialNo { get; set; }
        /// <summary>
        ///币种
        /// </summary>
        public String MoneyType { get; set; }
        /// <summary>
        ///发生金额
        /// </summary>
        public Double OccurBalance { get; set; }
        /// <summary>
        ///业务名称
        /// </summary>
        public String BusinessName { get; set; }
        /// <summary>
        ///委托端点
        /// </summary>
        public String Occasion { get; set; }
    }
}
