using System;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 审核指令
    /// </summary>
    public class ReqAuditInstruct
    {
        /// <summary>
        /// An audit either approves or rejects; the Action value decides which, and CancelReason
        /// goes with a rejection.
        /// </summary>
        public ReqAuditInstruct() { }

        /// <summary>
        /// 请求Id
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 委托编号
        /// </summary>
        public string InstructNo { get; set; }

        /// <summary>
        /// 单笔指令类型,目前只有通过和不通过，直接记为通过或者撤单
        /// </summary>
        public char Action { get; set; }

        /// <summary>
        /// 撤单原因
        /// </summary>
        public string CancelReason { get; set; }
    }
}
