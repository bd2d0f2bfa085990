using IUV.Common.Models;

namespace SELLAFEN.OptionTOfferManger
{
    /// <summary>
    /// Where an option's implied-volatility quote is published: its code is the option code with
    /// the IV prefix, under the IV market (the codes the quote platform and OptionShotManager use).
    /// </summary>
    public static class SELLAFENKeyStrings
    {
        public const string StrSKCodeHead = IVManager.TopicString_IV;

        public const string StrSKMarket = IVManager.MarketCode_IV;
    }
}
