namespace SELLAFEN
{
    using System.ComponentModel;

    /// <summary>
    /// Whether a target is given as an amount or as a share count; Balance is 0.
    /// </summary>
    public enum TargetType
    {
        [Description("目标金额")]
        Balance,
        [Description("目标数量")]
        Share
    }
}
