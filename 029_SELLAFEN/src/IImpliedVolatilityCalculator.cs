using IUV.Adapter.Quote.TradeData;
using IUV.Common.Models.MarketData;

namespace SELLAFEN
{
    /// <summary>
    /// Internal contract for computing implied volatility from option parameters, underlying and
    /// option prices, time spans and a rate. It takes a prior volatility and an iteration count,
    /// which defaults to 500.
    /// </summary>
    internal interface IImpliedVolatilityCalculator
    {
        double CalcIV(SELLAFEN.IOptionPricing optionParam, double underlyingPrice, double price, double years, double eSpeedYears, double transactionPrice, double accertainRate, SELLAFEN.OptionType sumType, double lastIv, int iterateCnt = 500);
    }
}
