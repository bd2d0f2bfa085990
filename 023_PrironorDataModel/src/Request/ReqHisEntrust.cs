namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 股票历史委托查询
    /// </summary>
    public class ReqHisEntrust
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 查询开始日期
        /// </summary>
        public int StartDate { get; set; }
        /// <summary>
        /// 查询结束日期
        /// </summary>
        public int EndDate { get; set; }
        /// <summary>
        /// 查询类型
        /// 0:未实时成交委托  1:已成委托
        /// </summary>
        public char QueryType { get; set; }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 股票账号
        /// </summary>
        public string StockAccount { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 排序方向
        /// </summary>
        public string SortDirection { get; set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 请求笔数
        /// </summary>
        public int RequestNum { get; set; }
    }
}
