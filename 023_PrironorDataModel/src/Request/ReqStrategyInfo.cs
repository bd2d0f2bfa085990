namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 投顾客户持仓跟踪查询请求
    /// </summary>
    public class ReqStrategyInfo
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 交易员代码
        /// 交易员代码可以在参数管理->操作员管理中设置 
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 产品代码
        /// 交易员代码和产品代码确定券商，如果这两项没有则传空。
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        /// 组合编号
        /// </summary>
        public string CombiNo { get; set; }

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
