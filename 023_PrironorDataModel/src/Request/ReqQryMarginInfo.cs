namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 保证金信身请求(全信息查询时,交易账户外均可以为空)
    /// </summary>
    public class ReqQryMarginInfo
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 交易账户
        /// 如果是以统一账户登陆则输入期货账户。
        /// </summary>
        public string PtinvestAccount { get; set; }

        /// <summary>
        /// 产品代码
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 请求笔数
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 标的物对冲类型
        /// 馈警示保证金可传入此参数 空：重新计算 1：对冲  0：非对冲   对冲情况计算局部警示保证金；         非对冲则不计算局部警示保证金
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 期权类型 0认购 1认沽
        /// 留空为混合合约时传入
        /// </summary>
        public string FutucodeType { get; set; }

        /// <summary>
        /// 买卖方向
        /// 警示保证金可传入此参数 空：重新计算  买卖方向默认为买入方向 Bs-BfmInfo.EntrustBs
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 合约产品类别
        /// </summary>
        public char FutuProductType { get; set; }
    }
}
