/*
 * Order for sending the two legs of a portfolio trade: A first or B first.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 组合交易委托顺序
    /// </summary>
    public enum PortfolioEntrustOrder
    {
        [Description("先A后B")]
        AFirst,
        [Description("先B后A")]
        BFirst
    }
}
