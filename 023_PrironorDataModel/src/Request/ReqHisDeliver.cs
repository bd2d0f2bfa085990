namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 股票实物交割信息查询
    /// </summary>
    public class ReqHisDeliver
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
        /// 交割类型
        /// 0:交割 1:行权
        /// </summary>
        public char DeliverType { get; set; }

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
        /// 币种代码
        /// 0.人民币 1.港币
        /// </summary>
        public string MoneyType { get; set; }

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
