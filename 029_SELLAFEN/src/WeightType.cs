namespace SELLAFEN
{
    using System.ComponentModel;

    /// <summary>
    /// Whether weights come from quantity or from market value; AmountWeight is 0.
    /// </summary>
    public enum WeightType
    {
        [Description("数量权重")]
        AmountWeight = 0,
        [Description("市值权重")]
        BalanceWeight = 1
    }
}
