/*
 * Row kind in an option group: option, underlying, summary or blank, numbered 1 to 4, so zero has
 * no name.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    public enum OptionGroupCodeType
    {
        [Description("期权")]
        Option = 1,
        [Description("标的")]
        Subject = 2,
        [Description("汇总")]
        Summary = 3,
        [Description("空白")]
        Blank = 4,
        // Names other SELLAFEN parts use for these values.
        AbLine = 5,
        DpLine = 6,
        /// <summary>
        /// AbLine and DpLine hold new values 5 and 6; the rest are aliases, and Call and Put both
        /// equal Option (1), so the two cannot be told apart by value.
        /// </summary>
        Contract = Option,
        OPTION = Option,
        Call = Option,
        Put = Option,
        UnderlyingInfo = Subject,
        UnderlyingCode = Subject,
        UnderlyingStock = Subject,
        Underlyings = Subject,
        SUBJECT = Subject,
        UNDERLYING = Subject,
        SubCode = Subject,
        FuturesCode = Subject,
        SummaryInfo = Summary,
        AbSummary = Summary,
        BlankInfo = Blank,
    }
}
