using System.ComponentModel;
namespace SELLAFEN
{
    /// <summary>
    /// Validity flag in which Valid is 0, so a default value counts as valid.
    /// </summary>
    public enum ValueStatusMode
    {
        // 有效
        [Description("有效")]
        Valid=0,

        // 无效
        [Description("无效")]
        Invalid = 1,
    }
}
