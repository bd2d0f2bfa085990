/*
 * Maximum random offset: none, or up to 10, 20, 30 or 40 percent, so member value n allows at most
 * n×10 percent.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 随机偏移量类型
    /// </summary>
    public enum RandomOffsetType
    {
        [Description("无")]
        Non,
        [Description("最大10%")]
        TopTenPersent,
        [Description("最大20%")]
        TopTwentyPersent,
        [Description("最大30%")]
        TopThirtyPersent,
        [Description("最大40%")]
        TopFortyPersent 
    }
}
