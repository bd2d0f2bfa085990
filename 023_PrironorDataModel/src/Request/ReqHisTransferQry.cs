namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 历史出入金流水查询请求
    /// </summary>
    public class ReqHisTransferQry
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
        /// 银行机构代码
        /// </summary>
        public string BankNo { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 请求笔数
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 查询类型
        /// </summary>
        public char QueryType { get; set; }

        /// <summary>
        /// 排序方向 默认为
        /// 0:倒序（降序 大到小）
        /// 1:顺序（升序 由小到大）
        /// </summary>
        public char SortDirection { get; set; }

        /// <summary>
        /// 银行账号
        /// </summary>
        public string BankAccount { get; set; }

        /// <summary>
        /// 币种
        /// 0.人民币 1.港币 2.美元 
        /// </summary>
        public string MoneyType { get; set; }
    }
}
