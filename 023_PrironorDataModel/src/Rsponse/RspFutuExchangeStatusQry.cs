/// 交易所交易状态查询返回
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 交易所交易状态查询
    /// </summary>
    public class RspFutuExchangeStatusQry : RspExchangeStatus
    {


        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 交易所类型、品种类型、可交易标志
        /// </summary>
        public string FutuExchType { get; set; }
        public string FutuCodeType { get; set; }
        public char EntradeFlag { get; set; }
        /// <summary>
        /// 返回码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 明细信息
        /// </summary>
        public string PositionStr { get; set; }
    }

}
