/// 汇率信息查询返回 的摘要说明
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 汇率信息查询返回
    /// </summary>
    public class RspFutuExchangeRateQry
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
        /// 初始化日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 汇率类型
        /// </summary>
        public char ExchrateType { get; set; }
        /// <summary>
        /// 兑换货币符号
        /// </summary>
        public string MoneyTypeSrc { get; set; }
        /// <summary>
        /// 兑换货币符号
        /// </summary>
        public string MoneyTypeDest { get; set; }
        /// <summary>
        /// 当前汇率
        /// </summary>
        public double ExchangeRate { get; set; }
        /// <summary>
        /// 昨日汇率
        /// </summary>
        public double PreExchangeRate { get; set; }
        /// <summary>
        /// 汇率单位 
        /// </summary>
        public int ExchangeUnit { get; set; }
        /// <summary>
        /// 明细信息
        /// </summary>
        public string PositionStr { get; set; }

    }
}
