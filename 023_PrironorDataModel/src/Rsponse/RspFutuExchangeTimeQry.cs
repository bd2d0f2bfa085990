using System;
///  交易所时间查询返回 的摘要说明
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 交易所时间查询返回
    /// </summary>
    public class RspFutuExchangeTimeQry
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
        ///返回信息 
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 期货交易所编码
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 当前时间
        /// </summary>
        public int CurrTime { get; set; }
        /// <summary>
        /// 时间差值
        /// </summary>
        public int DiffTime { get; set; }
        /// <summary>
        /// 服务器时间
        /// </summary>
        public DateTime ServerTime { get; set; }
        /// <summary>
        /// 交易所时间
        /// </summary>
        public DateTime ExchangeTime { get; set; }

    }
}
