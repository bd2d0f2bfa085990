namespace Prironor.Plugin.UserComb.Data
{
    /// <summary>
    /// 用户组合下单面板配置类
    /// </summary>
    public class ComboConfig
    {
        /// <summary>
        /// 下单窗口模式
        /// </summary>
        public ComboWindowMode WindowMode { get; set; }
    }
}
