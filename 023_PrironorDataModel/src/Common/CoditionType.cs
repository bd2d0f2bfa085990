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
    }
}
