namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 可被行权合约量请求
    /// </summary>
    public class ReqQryExerciseAssignField
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 持仓类型
        /// 31:备兑持仓:39:非备兑持仓
        /// </summary>
        public char PositionType { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
