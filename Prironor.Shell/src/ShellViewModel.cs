using HSUCF.WPF.Core;
using Prironor.Common.Config;
using Prironor.Common.Utilities;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;

namespace Prironor.Shell
{
    /// <summary>
    /// The main window's DataContext. The parts call its methods by name (054 TradeTools and its
    /// option and stock panels); a screen opens the way the menu opens it, by publishing its id.
    /// </summary>
    public class ShellViewModel
    {
        /// <summary>修改密码: 051's password screen.</summary>
        public void ShowChangePassword()
        {
            Open(ConstPluginID.PLUGIN_ACCOUNT_CHANGE_PWD);
        }

        /// <summary>日终: the settlement statement of the day, to read and confirm.</summary>
        public void SettingEndDay()
        {
            Open(ConstPluginID.PLUGIN_ACCOUNT_CONFIRM);
        }

        /// <summary>换肤: the other of the dark and light themes, kept in the client settings (the quote platform reads it at start).</summary>
        public void ChangeSkin()
        {
            SystemConfig config = ConfigManager.GetInstance().SystemConfig;
            config.CurrentTheme = config.CurrentTheme == MtTheme.MassiveWhite ? MtTheme.MassiveBlack : MtTheme.MassiveWhite;
            config.SaveSystemSetting();
        }

        private static void Open(ConstPluginID id)
        {
            UcfContext.EventAggregator.Publish(new OpenPlugined((int)id));
        }
    }
}
