namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 浮动盈亏是否计入可用
    /// </summary>
    public enum ProfitInAvailable
    {

        /// <summary>
        /// 全入
        /// </summary>
        AllIn = 0,

        /// <summary>
        /// 半入
        /// </summary>
        HalfIn = 1,

        /// <summary>
        /// 不计入
        /// </summary>
        NotIn = 2
    }
}
