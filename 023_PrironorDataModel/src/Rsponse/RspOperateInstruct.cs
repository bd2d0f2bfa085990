namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Response to an insert, cancel or audit request; RequestID carries the request's own ID back
    /// so the caller can pair the reply with what it sent.
    /// </summary>
    public class RspOperateInstruct
    {
        /// <summary>
        /// The parameterless constructor leaves every property at its default, so ActionType and
        /// InstructStatus start as the null character until filled.
        /// </summary>
        public RspOperateInstruct() { }
        /// <summary>
        /// 对应的请求Id
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误ID
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 全系统唯一的委托编号
        /// </summary>
        public string InstructNo { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public char InstructStatus { get; set; }
        /// <summary>
        /// 经办人操作的类型,I-录入，C-撤单，A-审核，假如审核为审核通过(通过请求中的Action)那么Action也填充为A
        /// 假如审核未不通过则Action填充为撤单status填充为Rejected(审核失败)
        /// </summary>
        public char ActionType { get; set; }
        /// <summary>
        /// 撤单原因
        /// </summary>
        public string CancelReason { get; set; }
    }
}
