namespace Prironor.DataModel.Request
{
    /// <summary>
    /// Cancels an existing instruction, found only by InstructNo, so that number must come from an
    /// earlier reply.
    /// </summary>
    public class ReqCancelInstruct
    {
        public ReqCancelInstruct() { }
        /// <summary>
        /// 请求Id
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 原指令的委托编号
        /// </summary>
        public string InstructNo { get; set; }
        /// <summary>
        /// 撤单原因
        /// </summary>
        public string CancelReason { get; set; }

    }
}
