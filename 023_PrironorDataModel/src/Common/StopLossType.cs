using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// None is 0; members 1–3 use limit prices, 4–6 specified prices, and 7 is floating.
    /// </summary>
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
    }
}
