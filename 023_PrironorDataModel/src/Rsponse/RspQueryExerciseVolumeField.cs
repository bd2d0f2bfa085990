namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 行权数量应答
    /// </summary>
    public class RspQueryExerciseVolumeField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID { get; set; }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 今日可行权数量
        /// </summary>
        public double MaxOrderVolumeUnit { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误描述
        /// </summary>
        public string ErrorInfo { get; set; }
    }
}
