namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Char codes; no member uses '3', and Covered is '4'.
    /// </summary>
    public enum HedgeModelType
    {
        None = '0',
        Hedge = '1',
        HedgeArbitrage = '2',
        Covered = '4',
        // Names other callers use; a name that means an existing value shares it.
        AA = 'a',
        Arbitrage = 'b',
        BuyHedge = 'c',
        Combination = 'd',
        GoldStock = 'e',
        HE = 'f',
        IndexArbitrage = 'h',
        Option = 'i',
        OptionComb = 'j',
        SellHedge = 'k',
        SP = 'l',
        Stock = 'm',
    }
}
