namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Char codes; '2' has no member, and Gfd is '3'.
    /// </summary>
    public enum TimeCondition
    {
        /// <summary>
        /// 立即完成，否则立即撤销
        /// </summary>
        Fok = '1',
        /// <summary>
        /// 本节有效
        /// </summary>
        Gfd = '3',
        /// <summary>
        /// 撤销前有效
        /// </summary>
        Gtc = '4',
        /// <summary>
        /// 指定日期前有效
        /// </summary>
        Gtd = '5',
        // Names other callers use; a name that means an existing value shares it.
        FAK = Fok,
        GFD = Gfd,
    }
}
