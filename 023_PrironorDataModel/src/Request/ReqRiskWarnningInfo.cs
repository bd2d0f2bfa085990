namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 获取风险警示信息
    /// </summary>
    public class ReqRiskWarnningInfo
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 操作员编号
        /// </summary>
        public string OperatorNo { get; set; }
    }
}
