namespace SELLAFEN
{
    /// <summary>
    /// 委托撤单响应
    /// </summary>
    public class StockOptionWithDrawResponse : Response
    {
        /// <summary>
        /// 委托日期
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }


        /// <summary>
        /// 原委托号
        /// </summary>
        public int EntrustNoOld { get; set; }
    }
}
