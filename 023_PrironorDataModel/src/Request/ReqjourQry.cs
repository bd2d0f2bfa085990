namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 资金流水查询请求
    /// </summary>
    public class ReqjourQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 人民币币种代码
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 查询方向
        /// 0 – 从起始位置向后查询
        /// 1 – 从起始位置向前查询
        /// </summary>
        public char QueryDirection { get; set; }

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
