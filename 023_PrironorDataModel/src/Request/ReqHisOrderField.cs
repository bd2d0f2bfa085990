namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 历史委托查询请求
    /// </summary>
    public class ReqHisOrderField
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestId { get; set; }
        /// <summary>
        /// 查询开始日期
        /// </summary>
        public int BeginDate { get; set; }
        /// <summary>
        /// 查询截止日期
        /// </summary>
        public int EndDate { get; set; }
        /// <summary>
        /// 查询方向
        /// 0 – 从起始位置向后查询，找相关记录,一般为点击下一页
        /// 1 – 向起始位置前查找 ，，一般为点击上一页
        /// </summary>
        public char QueryDirection { get; set; }
        /// <summary>
        /// 排序方向
        /// 0:倒序降序，，从大到小
        /// 1:顺序，从小到大
        /// 注意：针对无权重的委托 有权重的委托不受排序方向的约束
        /// </summary>
        public char SortDirection { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 请求笔数
        /// </summary>
        public int RequestNum { get; set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 交易员代码
        /// </summary>
        public string TraderId { get; set; }
        /// <summary>
        /// 产品代码
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 组合编号
        /// </summary>
        public string CombiNo { get; set; }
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
