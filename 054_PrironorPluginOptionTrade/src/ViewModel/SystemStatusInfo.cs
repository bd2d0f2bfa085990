/*
 * Holds one label-and-value row of the system status list that the view model fills and displays.
 */
namespace Prironor.Plugin.OptionTrade.ViewModel
{
    public class SystemStatusInfo
    {

        /// <summary>
        /// 系统状态名称
        /// </summary>
        public string SystemStatusName { set; get; }

        /// <summary>
        /// 参数数值
        /// </summary>
        public string Value { set; get; }

        /// <summary>
        /// Continuation rows pass an empty label, so either argument may be empty.
        /// </summary>
        public SystemStatusInfo(string _SystemStatusName, string _Value)
        {
            this.SystemStatusName = _SystemStatusName;
            this.Value = _Value;
        }

    }
}
