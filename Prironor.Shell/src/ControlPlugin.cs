using System.Windows;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;

namespace Prironor.Shell
{
    /// <summary>
    /// A tab for a screen that is a user control (Plugins.xml Kind "control": the account pages of
    /// 051, say). A page that takes an account (IUCPlugin) gets the account in use when the tab
    /// opens and every later change, as 027's query plugins hand it to their pages.
    /// </summary>
    public class ControlPlugin<T> : PluginBase where T : UIElement, new()
    {
        public ControlPlugin()
        {
            var page = new T();
            Content = page;
            var accountPage = page as IUCPlugin;
            if (accountPage != null)
            {
                PluginOpened += (s, e) =>
                {
                    ClientService.GetInstance().UserChangeNotify += accountPage.UserChange;
                    accountPage.UserChange(ClientService.GetInstance().CurUserBase);
                };
            }
        }
    }
}
