namespace SELLAFEN
{
    /// <summary>
    /// 股票询单响应
    /// </summary>
    public class StockWithdrawResponse:Response
    {
        /// <summary>
        /// 倒单执行结果
        /// </summary>
        public char Result { get; set; }

        /// <summary>
        /// 倒单执行回报单的合同号
        /// </summary>
        public int EntrustNo { get; set; }
    }
}
