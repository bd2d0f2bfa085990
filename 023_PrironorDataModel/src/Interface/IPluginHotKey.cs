using Prironor.DataModel.Common;
using System.Collections.Generic;
using System.Windows.Input;
namespace Prironor.DataModel.Interface
{
    /// <summary>
    /// 绑定快捷键
    /// </summary>
    public interface IPluginHotKey
    {
        /// <summary>
        /// 得到插件对应的功能id
        /// </summary>
        /// <returns></returns>
        EnumFunctionKey GetPluginKey();

        /// <summary>
        /// Keys the plugin handles; the execute call defaults the modifier to None, so a bare key
        /// press is the default case.
        /// </summary>
        List<HotKey> ControlKeys { get; set; }

        /// <summary>
        /// 注册快捷键
        /// </summary>       
        void RegisterPluginHotKey (PluginHotKey pluginKeys);

        /// <summary>
        /// 注销快捷键
        /// </summary>        
        void UnRegisterPluginHotKey(PluginHotKey pluginKeys);

        /// <summary>
        /// 执行快捷键
        /// </summary>
        /// <param name="key"></param>
        /// <param name="modifier"></param>
        /// <returns>true或false：根据实施方式判断</returns>
        bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None);
    }
}
