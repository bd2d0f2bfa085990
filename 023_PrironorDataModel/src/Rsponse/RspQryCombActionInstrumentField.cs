namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Response row of the combination-action instrument query. Each row gives an exchange and an
    /// instrument with a combination strategy code, a margin conversion coefficient and a priority
    /// level, after the usual request and error fields.
    /// </summary>
    public class RspQryCombActionInstrumentField
    {


        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 返回码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public string ErrorInfo { get; set; }
        ///交易所代码
        public string ExchangeID { get; set; }
        /// <summary>
        /// 合约编号
        /// </summary>
        public string InstrumentID { get; set; }
        /// <summary>
        ///买卖方向
        /// </summary>
        public char Direction { get; set; }
        /// <summary>
        ///套保标志
        /// </summary>
        public char SecondDirection { get; set; }
        /// <summary>
        /// 折算系数
        /// </summary>
        public double CombMarginCoeff { get; set; }
        /// <summary>
        /// 优先级
        /// </summary>
        public double PriorityLevel { get; set; }
        /// <summary>
        /// 组合策略代码
        /// </summary>
        public string CombStrategyID { get; set; }
    }
}
