namespace Prironor.DataModel.Request
{
    /// <summary>
    /// Char codes: '0' queries all and '1' only working items.
    /// </summary>
    public enum QueryType
    {
        /// <summary>
        /// 查询所有
        /// </summary>
        All = '0',
        /// <summary>
        /// 查询工作中
        /// </summary>
        Working = '1',
        // Names other callers use; a name that means an existing value shares it.
        UnFinished = Working,
    }
}
