/*
 * Condition-order kinds whose Description attributes hold the display text. The four base kinds
 * use 0 to 3, and every alias of them repeats the matching description, so a Description lookup on
 * any alias returns the same text as its base kind.
 */
using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    public enum CoditionType
    {
        [Description("价格条件单")]
        PriceEntrust = 0,
        [Description("时间条件单")]
        TimeEntrust = 1,
        [Description("开盘触发单")]
        OpenEntrust = 2,
        [Description("手动触发单")]
        ManualEntrust = 3,
        // Names other callers use; a name that means an existing value shares it, and its
        // description (ToString may give the other name).
        CheckPrice = 4,
        /// <summary>
        /// CodeType_cond and CommRiskDegree have their own values and no Description, so a
        /// description lookup finds none.
        /// </summary>
        CodeType_cond = 5,
        CommRiskDegree = 6,
        [Description("手动触发单")] EndHand = ManualEntrust,
        [Description("开盘触发单")] EndOpposite = OpenEntrust,
        [Description("价格条件单")] EndPrice = PriceEntrust,
        [Description("时间条件单")] EndTime = TimeEntrust,
        [Description("开盘触发单")] fromOpenTriggerOrder = OpenEntrust,
        /// <summary>
        /// The grid members take 12 to 15, leaving 7 to 11 without a name.
        /// </summary>
        GridOnOffAlwaysOn = 12,
        GridOnOffBUYSELL = 13,
        GridOnOffPri = 14,
        GridOnOffTime = 15,
        [Description("手动触发单")] manual = ManualEntrust,
        [Description("开盘触发单")] Open = OpenEntrust,
        [Description("开盘触发单")] OpenCondition = OpenEntrust,
        [Description("价格条件单")] price = PriceEntrust,
        [Description("价格条件单")] Price = PriceEntrust,
        [Description("价格条件单")] Price_cond = PriceEntrust,
        [Description("价格条件单")] PriceCondition = PriceEntrust,
        [Description("时间条件单")] time = TimeEntrust,
        [Description("时间条件单")] Time = TimeEntrust,
        [Description("时间条件单")] Time_cond = TimeEntrust,
        [Description("时间条件单")] TimeCondition = TimeEntrust,
    }
}
