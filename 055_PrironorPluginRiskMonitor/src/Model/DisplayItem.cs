namespace Prironor.Plugin.RiskMonitor.Model
{
    /// <summary>
    /// 描述节点内容
    /// </summary>
    public class DisplayItem
    {
        /// <summary>
        /// 键值信息
        /// </summary>
        public string KeyInfo { get; set; }

        /// <summary>
        /// 键值内容
        /// </summary>
        public string ValueInfo { get; set; }

        /// <summary>
        /// Has no backing summary; only the three strings are held, with no change notification.
        /// </summary>
        public string DisplayName { get; set; }
    }
}
