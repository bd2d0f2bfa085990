namespace Prironor.DataModel.Rsponse
{

    /// <summary>
    /// 应答基金申赎委托
    /// </summary>
    public class RspSwapAction
    {
        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 交易日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 发生日期
        /// </summary>
        public int CurrDate { get; set; }
        /// <summary>
        /// 基金申赎有效开放时间
        /// </summary>
        public int FuswapTime { get; set; }
        /// <summary>
        /// 业务流水号
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// 基金申赎标志
        /// </summary>
        public char FuswapFlag { get; set; }
        /// <summary>
        /// 基金申赎类型
        /// </summary>
        public char FuswapType { get; set; }
        /// <summary>
        /// 申赎金额
        /// </summary>
        public double AskBalance { get; set; }

        /// <summary>
        /// 基金申赎状态
        /// </summary>
        public char FuswapStatus { get; set; }
    }
}
