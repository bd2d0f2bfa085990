namespace Prironor.DataModel.Hq.Request
{
    /// <summary>
    /// k线类型
    /// </summary>
    public enum KlinesMode
    {
        /// <summary>
        /// 原始K线 is 0, and the adjusted modes follow as 1 and 2.
        /// </summary>
        原始K线 = 0,
        前复权K线, //起点为右
        后复权K线, //起点为左
        // Names other callers use; a name that means an existing value shares it.
        ByCount = 3,
        KLinesModeNomal = 4,
        NotUseRange = 5,
    }
}
