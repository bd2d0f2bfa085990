namespace SELLAFEN
{
    using System.ComponentModel;

    /// <summary>
    /// Cap on a random offset applied to sub-order quantities. Each value n allows up to n times
    /// ten percent, for example TopThirtyPersent is 3, which means at most 30 percent; Non is 0.
    /// </summary>
    public enum SubQuantityRandomOffsetType
    {
        [Description("无")]
        Non = 0,
        [Description("最大10%")]
        TopTenPersent = 1,
        [Description("最大20%")]
        TopTwentyPersent = 2,
        [Description("最大30%")]
        TopThirtyPersent = 3,
        [Description("最大40%")]
        TopFortyPersent = 4,
        [Description("最大50%")]
        TopFiftyPersent = 5
    }
}
