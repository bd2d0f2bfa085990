namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 历史成交查询请求
    /// </summary>
    public class ReqHisTradeField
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
        /// 排序方向
        /// 0:倒序（降序 大到小）1:顺序（升序 由小到大）
        /// </summary>
        public char SortDirection { get; set; }

        /// <summary>
        /// 资金账号 
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 请求笔数
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 交易员代码，参数管理里配置的交易员代码
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 产品代码，交易员代码和产品代码确定券商，如果这两项没有则传空
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        /// 券商代码
        /// 如果指定sErmId，只查指定的券商，如果不指定，服务端事先交易员权限查。
        /// </summary>
        public string BrokerId { get; set; }

        /// <summary>
        /// 访问平台类型
        /// </summary>
        public char AccessPlatType { get; set; }
    }
}
