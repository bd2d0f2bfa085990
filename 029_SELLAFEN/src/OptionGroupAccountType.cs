using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// Has the same members and order as AccountType.
    /// </summary>
    public enum OptionGroupAccountType
    {
        [Description("期权账户")]
        OptionAccount,
        [Description("期货账户")]
        FutuAccount,
        [Description("证券账户")]
        StockAccount,
        // Names other SELLAFEN parts use for these values.
        Unknown = 3,
        Option = OptionAccount,
        StockOption = OptionAccount,
        期权账户 = OptionAccount,
        OptionMarketAccountType = OptionAccount,
        OPTION_ACCOUNT = OptionAccount,
        OptionTradeAccount = OptionAccount,
        Options = OptionAccount,
        STK_OPT = OptionAccount,
        STOCKOPTION = OptionAccount,
        Main_STOCK_OPTION_MARGIN_ACCOUNT = OptionAccount,
        OptionTrade = OptionAccount,
        HedgeOption = OptionAccount,
        期权组合账户 = OptionAccount,
        OptionGroup = OptionAccount,
        CCPAccount = OptionAccount,
        EXCHANGE_ACCOUNT = OptionAccount,
        个股账号 = OptionAccount,
        ETF = OptionAccount,
        STOG = OptionAccount,
        OTMonitor = OptionAccount,
        OptionGroupAll = OptionAccount,
        Spec = OptionAccount,
        PositionStat = OptionAccount,
        Holding = OptionAccount,
        MITENEX = OptionAccount,
        Futu = FutuAccount,
        Future = FutuAccount,
        Futures = FutuAccount,
        期货账号 = FutuAccount,
        FutureAccount = FutuAccount,
        期货账户 = FutuAccount,
        FUTU = FutuAccount,
        FuturesAccountType = FutuAccount,
        TradeFuture = FutuAccount,
        HedgeFuture = FutuAccount,
        FUTURE_ACCOUNT = FutuAccount,
        FuturesAccount = FutuAccount,
        FUT = FutuAccount,
        FutuTrade = FutuAccount,
        FuturesGroup = FutuAccount,
        TradeAccount = FutuAccount,
        FuturesOption = FutuAccount,
        SPOTFUTURE_ACCOUNT = FutuAccount,
        Stock = StockAccount,
        STOCK = StockAccount,
        HedgeStock = StockAccount,
        TradeStock = StockAccount,
        STOCK_ACCOUNT = StockAccount,
        股票账户 = StockAccount,
        SPOT_ACCOUNT = StockAccount,
        eSpot = StockAccount,
        eStock = StockAccount,
        普通账户 = StockAccount,
        期现账户 = StockAccount,
        HardWareAccount = StockAccount,
        账号2 = StockAccount,
        三方 = StockAccount,
        EntrustAccount = StockAccount,
    }
}
