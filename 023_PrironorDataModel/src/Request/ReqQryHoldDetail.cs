namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 持仓明细信息查询请求
    /// </summary>
    public class ReqQryHoldDetail
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 请求笔数
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 期货资金账号
        /// </summary>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 产品类型
        /// </summary>
        public char FutuProductType { get; set; }
    }
}
