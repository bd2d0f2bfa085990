namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// Normal is 0, so the default appends to the end of the list.
    /// </summary>
    public enum SubscribePriority
    {
        /// <summary>
        /// 普通优先级，提交订阅列表结尾
        /// </summary>
        Normal = 0,
        /// <summary>
        /// 高优先级，提交到订阅列表头部
        /// </summary>
        High,
        // Names other callers use; a name that means an existing value shares it.
        First = High,
        OUTSIDE = 2,
    }
}
