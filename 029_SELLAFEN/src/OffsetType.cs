using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 偏移量类型
    /// </summary>
    public enum OffsetType
    {
        /// <summary>
        /// Value means an absolute offset and Percent a percentage offset.
        /// </summary>
        [Description("绝对量偏移")]
        Value,
        [Description("百分比偏移")]
        Percent,
        // Names other SELLAFEN parts use for these values.
        None = 2,
        BasePrice = 3,
        Open = 4,
        Tick = 5,
    }
}
