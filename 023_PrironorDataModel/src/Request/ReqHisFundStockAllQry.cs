namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 综合资金股份流水请求
    /// </summary>
    public class ReqHisFundStockAllQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 起始日期
        /// </summary>
        public int StartDate { get; set; }

        /// <summary>
        /// 截止日期
        /// </summary>
        public int EndDate { get; set; }

        /// <summary>
        /// 币种代码
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 查询模式
        /// 0-所有 1-资金 2-股份 3-期货账户资金流水 4-统一账户资金流水
        /// </summary>
        public char QueryMode { get; set; }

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
