using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 交易所份额类型
    /// </summary>
    public enum ProductClassType
    {
        /// <summary>
        /// Futures is 0, options 1 and stock options 2.
        /// </summary>
        [Description("期货类型")]
        Futures,
        [Description("期权类型")]
        Option,
        [Description("股票期权类型")]
        StockOption
    }
}
