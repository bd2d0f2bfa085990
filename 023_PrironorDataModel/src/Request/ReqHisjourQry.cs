namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 历史资金流水查询
    /// </summary>
    public class ReqHisjourQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        ///  资金账号 
        /// </summary>
        public string FundAccount { get; set; }

		/// <summary>
        /// 币种 
        /// </summary>
		public string MoneyType { get; set; }

        /// <summary>
        /// 起始日期 
        /// </summary>
        public int BeginDate { get; set; }

        /// <summary>
        /// 截止日期 
        /// </summary>
		public int EndDate { get; set; }

        /// <summary>
        /// 定位串
        /// 第一次置空；如果有后续记录，服务端返回； 客户端不需要关心内容。
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 查询模式 
        /// 0-期货账户查询流水; 1-统一账户查询流水。
        /// 默认不传是0
        /// </summary>
        public char QueryMode { get; set; }

        /// <summary>
        /// 请求笔数
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 业务标志Ibiz  
        /// </summary>
		public string EnBusinessFlag { get; set; }
    }
}
