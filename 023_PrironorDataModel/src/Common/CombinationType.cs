namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 组合类型,定义成与MTAPI操作类型一致
    /// </summary>
    public enum CombinationType
    {
        /// <summary>
        /// Values must stay equal to the MTAPI operation type codes.
        /// </summary>
        None = 78,
        CustomComb = 67,
        Swap = 83,
        // Names other callers use; a name that means an existing value shares it.
        LockedPair = 84,
        MarketMakerComb = 85,
    }
}
