/// 交易所信息查询返回 的摘要说明
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 交易所信息查询返回 的摘要说明
    /// </summary>
    public class RspFutuExchangeQry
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
        /// <summary>
        /// 期货交易所编码
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 交易所名称
        /// </summary>
        public string ExchangeName { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 初始化日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 交易所类别
        /// </summary>
        public char EntrustKind { get; set; }
        /// <summary>
        /// 交易所状态
        /// </summary>
        public char ExchangeStatus { get; set; }
    }
}
