/// <summary>
/// 询价委托接口
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 询价委托
    /// </summary>
    public class RspFutuForQuoteInsert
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
        /// 委托序号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 询价编号
        /// </summary>
        public string ForquoteReference { get; set; }
        /// <summary>
        /// 请求编号
        /// </summary>
        public int SessionNo { get; set; }
        /// <summary>
        /// 客户资金账号
        /// </summary>
        public string AccountID { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeID { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public char OrderStatus { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
    }
}
