/*
 * Stop-loss and take-profit settings; values 0 to 7 carry Chinese display text in Description
 * attributes. Members from 8 on mostly take their own numbers, up to 61, and carry no description;
 * NONE and NULL instead share 0 with None and repeat its description. Values 30 and 33 have no
 * name, so casting them gives a number that ToString prints as digits.
 */
using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    public enum StopLossType
    {
        [Description("不设置")]
        None = 0,
        [Description("限价止损止盈")]
        LimitProfitAndLoss = 1,
        [Description("限价止盈")]
        LimitProfit = 2,
        [Description("限价止损")]
        LimitLoss = 3,
        [Description("指定价止损止盈")]
        SpecifiedProfitAndLoss = 4,
        [Description("指定价止盈")]
        SpecifiedProfit = 5,
        [Description("指定价止损")]
        SpecifiedLoss = 6,
        [Description("浮动止损")]
        FloatStopLoss = 7,
        // Names other callers use; a name that means an existing value shares it, and its
        // description (ToString may give the other name).
        Auto = 8,
        AvageMoveLoss = 9,
        AvageTemp = 10,
        Base = 11,
        Both = 12,
        BuyStayBuyIncrease = 13,
        ContinueStop = 14,
        CutPriceChange = 15,
        Disable = 16,
        EP_PROFIT = 17,
        FloatDown = 18,
        FullEyeShotOrderPrice = 19,
        FullEyeShotOrderProfit = 20,
        Gen = 21,
        IfTouch = 22,
        MOVE = 23,
        MovingProfit = 24,
        NearAvage = 25,
        NearAvageLoss = 26,
        NearLineTemp = 27,
        NewStayPriceDecrease = 28,
        NewStayPriceIncrease = 29,
        [Description("不设置")] NONE = None,
        Normal = 31,
        /// <summary>
        /// Differs from Normal only by case; C# names are case-sensitive, so both exist with
        /// separate values 31 and 32.
        /// </summary>
        NORMAL = 32,
        [Description("不设置")] NULL = None,
        OCO = 34,
        OCOProfit = 35,
        OrderPrice = 36,
        Percent = 37,
        Point = 38,
        PriceLostProfitIncrease = 39,
        RE = 40,
        SAR = 41,
        SellStayBuyDecrease = 42,
        SL_PRICE = 43,
        SL_SPREAD = 44,
        SP_PROFIT = 45,
        SP_STOP = 46,
        Spread = 47,
        StopLoss = 48,
        StopLossProfitPrice1 = 49,
        StopLossProfitSpread1 = 50,
        StopProfit = 51,
        StopSurplus = 52,
        SuccessPriceProfit = 53,
        SuccessPriceStop = 54,
        SystemLoss = 55,
        TempManualChange = 56,
        TimingQuotation = 57,
        TrackingStopLoss = 58,
        TrailingDown = 59,
        TrailingUp = 60,
        UnConstraint = 61,
    }
}
