namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 股票已实时成交查询
    /// </summary>
    public class ReqHisRealtime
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
        /// 交易所代码
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 股东代码
        /// </summary>
        public string StockAccount { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }

        /// <summary>
        /// 排序方向
        /// UI_STR_REVERSE:倒序(降序 大到小) 
        /// UI_STR_POSITIVE:顺序(升序 由小到大)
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
