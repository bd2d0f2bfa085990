/*
 * Wraps the qryBusiness control as a plugin and keeps it on the current account. On opening, the
 * plugin starts the control through OnMTPluginLoaded and subscribes to the client service's
 * account-switch notification, so each later switch reaches the control through UserChangedRecv.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Core.Interface;
using HSUCF.WPF.Core.Models;
using HSUCF.WPF.Core.PopupMsg.Interface;
using System;
using System.Windows;
using System.Windows.Controls;
using Prironor.Business.Core.Services;
using Prironor.CustomControls.MTControl;
using Prironor.DataModel.Common;
namespace Prironor.Plugin.Trade.UCOptionView
{
    /// <summary>
    /// QryBusinessViewPlugin.xaml 的交互逻辑
    /// </summary>
    public partial class QryBusinessViewPlugin : PluginBase
    {

        public QryBusinessViewPlugin()
        {
            InitializeComponent();
        }
        private void UserChangedRecv(UserBase obj)
        {
            qryBusiness.UserChange(obj);
        }

        private void PluginBase_PluginOpened(object sender, RoutedEventArgs e)
        {
            ((MTUserControl)qryBusiness).OnMTPluginLoaded();
            //订阅账户切换通知
            ClientService.GetInstance().UserChangeNotify += new Action<Prironor.DataModel.Common.UserBase>(UserChangedRecv);
            // The current account is pushed once by hand, so the control is filled as soon as the
            // plugin opens rather than only at the next switch.
            UserBase userBase = ClientService.GetInstance().CurUserBase;
            UserChangedRecv(userBase);
        }
    }
}
