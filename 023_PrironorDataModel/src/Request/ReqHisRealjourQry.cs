namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 历史实时资金流水查询请求（LETF只查本地历史流水信息）
    /// </summary>
    public class ReqHisRealjourQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 查询开始日期
        /// </summary>
        public int BeginDate { get; set; }

        /// <summary>
        /// 查询截止日期
        /// </summary>
        public int EndDate { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 期货资金账号
        /// </summary>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 排序方向
        /// 0:倒序 降序     大到小
        /// 1:顺序 升序 由小到大
        /// </summary>
        public char SortDirection { get; set; }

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
