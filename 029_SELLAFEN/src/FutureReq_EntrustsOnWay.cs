namespace SELLAFEN
{
    /// <summary>
    /// Futures order request; FrontId, SessionId and OrderRef together are the same triple the
    /// reply and history query carry.
    /// </summary>
    public class FutureEntrustRequest : Request
    {
        /// <summary>
        /// 交易所代码.
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 合约代码.
        /// </summary>
        public string ContractCode { get; set; }

        /// <summary>
        /// 买卖方向.
        /// </summary>
        public EntrustBS EntrustBS { get; set; }

        /// <summary>
        /// 期货/期权买卖方向.
        /// </summary>
        public FuturesDirection FuturesDirection { get; set; }

        /// <summary>
        /// 委托数量.
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 委托价格.
        /// </summary>
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 委托属性,一般为'0'，标识开仓。
        /// </summary>
        public char EntrustProp { get; set; }

        /// <summary>
        /// 前置编号.
        /// </summary>
        public int FrontId { get; set; }

        /// <summary>
        /// 会话编号.
        /// </summary>
        public int SessionId { get; set; }

        /// <summary>
        /// 报单编号.
        /// </summary>
        public string OrderRef { get; set; }

        /// <summary>
        /// 资金账户.
        /// </summary>
        public string Account { get; set; }

        /// <summary>
        /// 策略ID
        /// </summary>
        public string ModelID { get; set; }
    }

    /// <summary>
    /// Reply to a futures order, matched back to its request by FrontId, SessionId and OrderRef
    /// rather than by account.
    /// </summary>
    public class FutureEntrustResponse : Response
    {
        /// <summary>
        /// 前置编号.
        /// </summary>
        public int FrontId { get; set; }

        /// <summary>
        /// 会话编号.
        /// </summary>
        public int SessionId { get; set; }

        /// <summary>
        /// 报单编号.
        /// </summary>
        public string OrderRef { get; set; }

        /// <summary>
        /// 委托状态.
        /// </summary>
        public EntrustStatus EntrustStatus { get; set; }

        /// <summary>
        /// 委托提交状态.
        /// </summary>
        public char EntrustSubmitStatus { get; set; }

        /// <summary>
        /// 撤单信息，限定长度为31个字符，可以用于在撤单错误信息的传递
        /// </summary>
        public string CancleInfo { get; set; }

        /// <summary>
        /// 资金账户.
        /// </summary>
        public string AccountID { get; set; }
    }
}
