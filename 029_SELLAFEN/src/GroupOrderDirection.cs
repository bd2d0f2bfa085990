using System.ComponentModel;

namespace SELLAFEN
{
    public enum GroupOrderDirection
    {
        /// <summary>
        /// Buy leg A and sell leg B; the second member is labelled sell A, buy B.
        /// </summary>
        [Description("买A卖B")]
        BuyASellB,
        [Description("卖A买B")]
        BuyBSellA
    }
}
