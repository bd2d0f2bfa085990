/*
 * Kind of underlying instrument, with explicit values 0 to 7. Index, StockIndexApply and
 * OptionApply carry no Description text.
 */
namespace SELLAFEN
{
    using System.ComponentModel;

    public enum UnderlyingTypeEnum
    {
        [Description("股票")]
        Stock = 0,
        [Description("期货")]
        Futures = 1,
        [Description("期权")]
        Options = 2,
        [Description("基金")]
        Fund = 3,
        [Description("债券")]
        Bond = 4,
        // Names other SELLAFEN parts use for these values.
        Index = 5,
        StockIndexApply = 6,
        OptionApply = 7,
        /// <summary>
        /// The aliases from here down reuse earlier numbers, for example Future and 期货 both equal
        /// 1, so a switch can list only one name from each group.
        /// </summary>
        Secu = Stock,
        HsCode = Stock,
        股票 = Stock,
        SecurityStock = Stock,
        Future = Futures,
        FuturesCode = Futures,
        期货 = Futures,
        Option = Options,
        期权 = Options,
        EtfCode = Fund,
        FundETF = Fund,
    }
}
