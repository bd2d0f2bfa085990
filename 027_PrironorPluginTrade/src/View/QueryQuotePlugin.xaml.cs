/*
 * A trading plugin view that hands the current user to the queryQuote control and filters that
 * control from filterTxt after a pause in typing. It also cancels everything through that control
 * and can launch an external tool. Init runs in the constructor and subscribes to the
 * ClientService singleton's user change event. PluginBase_PluginClosed unloads the control and
 * unsubscribes. The one DispatcherTimer is shared by the Tick handler and filterTxt_TextChanged.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Prironor.DataModel.Common;
using Prironor.Business.Core.Services;
using HSUCF.WPF.Core;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// QueryQuotePlugin.xaml 的交互逻辑
    /// </summary>
    public partial class QueryQuotePlugin : PluginBase
    {
        DispatcherTimer timer = new DispatcherTimer();
        const int Energy = 200;

        public QueryQuotePlugin()
        {
            InitializeComponent();
            Init();

            timer.Interval = new TimeSpan(0, 0, 0, 0, Energy);
            // Stopping first makes each Start fire once: typing "600" quickly restarts the 200 ms
            // wait on each character, so FilterDatas runs once, with the full text.
            timer.Tick += (obj, arg) =>
            {
                timer.Stop();
                this.queryQuote.FilterDatas(this.filterTxt.Text);
            };
        }

        private void Init()
        {
            this.queryQuote.UserChanged(ClientService.GetInstance().CurUserBase);
            // Removing before adding keeps a single subscription even if Init runs again.
            ClientService.GetInstance().UserChangeNotify -= UserChangedRecv;
            ClientService.GetInstance().UserChangeNotify += UserChangedRecv;
        }

        private void btAllCancel_Click(object sender, RoutedEventArgs e)
        {
            this.queryQuote.CacnelAll();
        }

        void UserChangedRecv(UserBase userBase)
        {
            this.queryQuote.UserChanged(userBase);
        }

        private void PluginBase_PluginClosed(object sender, EventArgs e)
        {
            this.queryQuote.UnLoading();
            // Without this the singleton's event would keep calling, and holding a reference to,
            // this closed plugin.
            ClientService.GetInstance().UserChangeNotify -= UserChangedRecv;
        }

        private void btOpttool_Click(object sender, RoutedEventArgs e)
        {
            CallOptionTool();
        }

        private void CallOptionTool()
        {
            UserBase user = ClientService.GetInstance().CurUserBase;
            // If no configured trade server has the user's ServerKey, nothing is launched and
            // nothing is reported.
            var server = Prironor.Common.Config.ConfigManager.GetInstance().ServerXmlConfig.TradeServer.FirstOrDefault(p => p.ServerKey == user.ServerKey);
            if (server == null)
                return;

            try
            {
                System.Diagnostics.Process.Start("GalroNorTool.exe", string.Format("{0} {1} {2} {3}", user.AccountID, user.BranchNo, server.IP, server.LicenseFile));
            }
            catch (Exception ex)
            {
                // A failed launch is logged twice, once as a business message and once with the
                // full exception, and is not rethrown.
                Prironor.Log.NLogger.LogBusiError("启动应急工具失败 " + ex.Message, "");
                Prironor.Log.NLogger.LogSysError(ex, "Start GalroNorTool");
            }
        }

        private void filterTxt_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (timer.IsEnabled)
            {
                timer.Stop();
            }

            timer.Interval = new TimeSpan(0, 0, 0, 0, Energy);
            timer.Start();
        }
    }
}
