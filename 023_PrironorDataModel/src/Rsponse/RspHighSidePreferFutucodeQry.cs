namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Paged list of codes under one rule number. PositionStr is the cursor for the next page.
    /// </summary>
    public class RspHighSidePreferFutucodeQry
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
        /// 返回数据集				
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 交易类别				    		
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 交易代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 记录号	
        /// </summary>
        public int RuleNo { get; set; }
    }
}
