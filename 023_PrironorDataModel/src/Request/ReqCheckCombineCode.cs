namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 合约组合验证请求
    /// </summary>
    public class ReqCheckCombineCode
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 开平标志
        /// </summary>
        public char EntrustKp { get; set; }

        /// <summary>
        /// 对手方合约代码
        /// </summary>
        public string SecondCode { get; set; }

        /// <summary>
        /// 套利合约代码
        /// </summary>
        public string ArbitCode { get; set; }
    }
}
