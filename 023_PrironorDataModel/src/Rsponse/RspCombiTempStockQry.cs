using Prironor.DataModel.BusinessFrame;
namespace Prironor.DataModel.Rsponse
{

    /// <summary>
    /// One stock in a template. Amount is a double here while RspCombiTempMod uses int, and casting
    /// to int truncates, so 150.7 becomes 150.
    /// </summary>
    public class RspCombiTempStockQry
    {
        ///// <summary>
        ///// 请求编号
        ///// </summary>
        public int RequestID
        {
            get;
            set;
        }
        /// <summary>
        /// 0表示成功，错误号
        /// </summary>
        public int ErrorNo
        {
            get;
            set;
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 模型代码
        /// </summary>
        public string ModelCode { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public double Amount { get; set; }
        /// <summary>
        /// 权限类型
        /// </summary>
        public char PowerType { get; set; }
    }
}
