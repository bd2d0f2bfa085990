namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 可执行总量查询请求
    /// </summary>
    public class ReqQueryExerciseVolumeField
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
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
