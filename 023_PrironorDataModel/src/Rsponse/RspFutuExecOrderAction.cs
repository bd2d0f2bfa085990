namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 期权行权撤消数据结构
    /// </summary>
    public class RspFutuExecOrderAction
    {

        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 返回码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 行权编号
        /// </summary>
        public int ExerciseNo { get; set; }
        /// <summary>
        /// 委托场所
        /// </summary>
        public string EntrustOccasion { get; set; }
        /// <summary>
        /// 行权申请编号
        /// </summary>
        public string ExerciseReference { get; set; }
        /// <summary>
        /// 请求编号
        /// </summary>
        public int SessionNo { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        ///客户资金账号 
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        ///客户密码
        /// </summary>
        public string ConfirmId { get; set; }
        /// <summary>
        ///期货交易所编码 
        /// </summary>
        public string FutuExchType { get; set; }

        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 操作类型
        /// </summary>
        public char ExecReportType { get; set; }
    }
}
