namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Char codes; '2' has no member, and Min is '4'.
    /// </summary>
    public enum VolumeCondition
    {
        /// <summary>
        /// 全部数量
        /// </summary>
        All = '1',
        /// <summary>
        /// 任何数量
        /// </summary>
        Any = '3',
        /// <summary>
        /// 最小数量
        /// </summary>
        Min = '4',
        // Names other callers use; a name that means an existing value shares it.
        AV = Any,
        CV = All,
        FAK = Any,
        MMQuote = 'a',
    }
}
