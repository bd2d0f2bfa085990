namespace SELLAFEN.OptionTOfferManger
{
    /// <summary>
    /// Where the board reads an option's implied-volatility quote: under the option's own code (no
    /// head) in the quote platform's option analytics market QH, the market whose snapshots
    /// OnSnapshotReceived takes as volatility quotes and UpdateOptionIVData matches by option code.
    /// </summary>
    public static class SELLAFENKeyStrings
    {
        public const string StrSKCodeHead = "";

        public const string StrSKMarket = "QH";
    }
}
