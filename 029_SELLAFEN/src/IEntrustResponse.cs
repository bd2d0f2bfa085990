namespace SELLAFEN
{
    /// <summary>
    /// 委托返回对象
    /// </summary>
    public interface IEntrustResponse
    {
        /// <summary>
        /// 获取委托数量
        /// </summary>
        long GetEntrsutAmount();
        /// <summary>
        /// 获取成交数量
        /// </summary>
        long GetBusinessAmount();
        /// <summary>
        /// 获取挂单数量
        /// </summary>
        long GetPlanAmpount();
    }
}
