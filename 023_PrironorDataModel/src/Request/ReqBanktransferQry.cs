namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 请求银期流水查询
    /// </summary>
    public class ReqBanktransferQry
    {
        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 银行代码
        /// </summary>
        public string BankNo { get; set; }

        /// <summary>
        /// 委托序号
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 查询类别
        /// </summary>
        public char QueryType { get; set; }

        /// <summary>
        /// 动作标志(查询:其他,下翻:2)
        /// </summary>
        public int ActionIn { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 请求数量
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 排序方向
        /// </summary>
        public char SortDirection { get; set; }
    }
}
