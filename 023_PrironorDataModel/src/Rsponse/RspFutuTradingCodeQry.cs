namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// One trading code held by the fund account on an exchange. MainFlag marks the main account
    /// among several codes on the same exchange, and FutuacctStatus tells whether the code is
    /// valid.
    /// </summary>
    public class RspFutuTradingCodeQry
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 交易类别	
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 交易编码	
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 是否有效				
        /// </summary>
        public char FutuacctStatus { get; set; }
        /// <summary>
        /// 帐户类别 权益级别
        /// </summary>
        public char FutuacctType { get; set; }
        /// <summary>
        /// 科目编码				
        /// </summary>
        public string FutuacctRestricts { get; set; }
        /// <summary>
        /// 主帐户标志	
        /// </summary>
        public char MainFlag { get; set; }
        /// <summary>
        /// 返回数据集				
        /// </summary>
        public string PositionStr { get; set; }
    }
}
