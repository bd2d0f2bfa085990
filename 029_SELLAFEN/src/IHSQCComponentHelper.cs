namespace SELLAFEN
{
    /// <summary>
    /// 控件处理接口
    /// </summary>
    public interface IHSQCComponentHelper
    {
        /// <summary>
        /// 监控停止回调函数
        /// </summary>
        event ControlCloseHandler ControlClosed;
        /// <summary>
        /// 账户登录切换
        /// </summary>
        event AccoutChangeHandler AccountChanged;
        /// <summary>
        /// 手动刷新事件
        /// </summary>
        event ManualRefreshHandler ManualRefreshed;
    }
}
