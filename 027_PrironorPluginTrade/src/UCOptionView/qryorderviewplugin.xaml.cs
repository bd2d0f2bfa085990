/*
 * Wraps the orderView control as a plugin and keeps it on the current account. On opening, the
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

using Prironor.DataModel.Common;
using Prironor.Business.Core.Services;
using Prironor.CustomControls.MTControl;
namespace Prironor.Plugin.Trade.UCOptionView
{
    /// <summary>
    /// QryOrderViewPlugin.xaml 的交互逻辑
    /// </summary>
    public partial class QryOrderViewPlugin : PluginBase
    {
        public QryOrderViewPlugin()
        {
            InitializeComponent();
        }
        private void UserChangedRecv(UserBase obj)
        {
            orderView.UserChange(obj);
        }
        private void PluginBase_PluginOpened(object sender, RoutedEventArgs e)
        {
            ((MTUserControl)orderView).OnMTPluginLoaded();
            //订阅账户切换通知
            ClientService.GetInstance().UserChangeNotify += new Action<Prironor.DataModel.Common.UserBase>(UserChangedRecv);
            // The current account is pushed once by hand, so the control is filled at open instead
            // of waiting for a switch.
            UserBase userBase = ClientService.GetInstance().CurUserBase;
            UserChangedRecv(userBase);
        }
    }
}
