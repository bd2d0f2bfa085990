using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Descriptions hold the display name of each trigger kind.
    /// </summary>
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
        // Names other callers use; a name that means an existing value shares it.
        CheckPrice = 4,
        CodeType_cond = 5,
        CommRiskDegree = 6,
        EndHand = 7,
        EndOpposite = 8,
        EndPrice = 9,
        EndTime = 10,
        fromOpenTriggerOrder = 11,
        GridOnOffAlwaysOn = 12,
        GridOnOffBUYSELL = 13,
        GridOnOffPri = 14,
        GridOnOffTime = 15,
        manual = 16,
        Open = 17,
        OpenCondition = 18,
        price = 19,
        Price = 20,
        Price_cond = 21,
        PriceCondition = 22,
        time = 23,
        Time = 24,
        Time_cond = 25,
        TimeCondition = 26,
    }
}
