namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 交易编码代查询请求
    /// </summary>
    public class ReqTradingCodeQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 请求笔数
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
    }
}
