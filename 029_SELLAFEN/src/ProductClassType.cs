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
        StockOption,
        // Names other SELLAFEN parts use for these values.
        Stock = 3,
        Combination = 4,
        PT_FUTURE = Futures,
        Future = Futures,
        FUTURES = Futures,
        期货 = Futures,
        PT_OPTION = Option,
        OPTION = Option,
        ETF期权 = StockOption,
    }
}
