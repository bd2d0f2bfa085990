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
        Percent
    }
}
