/*
 * Code-behind for the loop order query plugin: it creates its view model, binds it as DataContext
 * and forwards the plugin open and close events to the view model's commands. Two Loaded handlers
 * set the step of a row's price spinner from the minimum price step of the contract found by that
 * row's EntrustCode.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.Plugin.Trade.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// QryLoopOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class QryLoopOrderView : PluginBase
    {
        public QryLoopOrderView()
        {
            InitializeComponent();

            // Kept only in a local, so the lambdas below hold the class's sole reference to it.
            QryLoopOrderVM loopOrderGetter = new QryLoopOrderVM();
            this.DataContext = loopOrderGetter;
            PluginOpened += (s, e) => loopOrderGetter.PluginOpenedCommand.Execute(null);
            PluginClosed += (s, e) => loopOrderGetter.PluginClosedCommand.Execute(null);
        }
        //根据合约的最小变动价位设置价格框的step
        private void numEntrustPrice_Loaded(object sender, RoutedEventArgs e)
        {
            HsNumericUpDown upDown = sender as HsNumericUpDown;
            // A handler attached to any other element type does nothing.
            if (upDown == null) return;
            LoopOrder loopOrder = upDown.DataContext as LoopOrder;
            UserCombContractModel userComb = PublicDataService.GetInstance().GetUserCombContract(loopOrder.EntrustCode);
            // Falls back to 0.01 when no contract is found, converted to decimal; a MinPriceStep
            // of 0.2 makes each spinner click move the price by 0.2.
            upDown.Interval = (decimal)(userComb == null ? 0.01 : userComb.MinPriceStep);
        }

        private void numReversePrice_Loaded(object sender, RoutedEventArgs e)
        {
            HsNumericUpDown upDown = sender as HsNumericUpDown;
            if (upDown == null) return;
            LoopOrder loopOrder = upDown.DataContext as LoopOrder;
            // Also looks up by EntrustCode, so the reverse price spinner gets the same step as the
            // entrust price spinner.
            UserCombContractModel userComb = PublicDataService.GetInstance().GetUserCombContract(loopOrder.EntrustCode);
            upDown.Interval = (decimal)(userComb == null ? 0.01 : userComb.MinPriceStep);
        }
    }
}
