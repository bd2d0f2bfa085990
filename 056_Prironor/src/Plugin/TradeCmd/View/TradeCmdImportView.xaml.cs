/*
 * Window for editing a list of CombCmd entries before they are entrusted. A CombEntrustViewModel
 * does the work. The code-behind only forwards focus loss on price and amount cells to the view
 * model's commands. It also sets each price spinner's step from the contract's minimum price step.
 */
using Prironor.Business.Core.Services;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using HSUCF.WPF.Controls;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CombEntrustViews;

namespace Prironor.Plugin.TradeCmd.View
{
    /// <summary>
    /// TradeCmdImportView.xaml 的交互逻辑
    /// </summary>
    public partial class TradeCmdImportView : HsWindow
    {
        private CombEntrustViewModel vm;

        public TradeCmdImportView(List<CombCmd> cmds)
        {
            InitializeComponent();
            // Passing Close lets the view model close this window itself.
            vm = new CombEntrustViewModel(cmds,this.Close);
            this.DataContext = vm;
        }

        /// <summary>Focus leaving a price cell hands it to EntrustPriceLostFocusCommand.</summary>
        private void EntrustPrice_FocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue is false when focus has left the cell and everything inside it. The cell
            // itself is passed as the command parameter.
            if (!(bool)e.NewValue)
                vm.EntrustPriceLostFocusCommand.Execute(sender);
        }

        /// <summary>Focus leaving an amount cell hands it to EntrustAmountLostFocusCommand.</summary>
        private void UnfilledAmount_FocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue)
                vm.EntrustAmountLostFocusCommand.Execute(sender);
        }
        /// <summary>
        /// 限价单的价格控制
        /// </summary>
        private void NumericUpDown_Loaded(object sender, RoutedEventArgs e)
        {
            var numUpDown = sender as HsNumericUpDown;
            if (numUpDown == null)
            {
                return;
            }
            var item = numUpDown.DataContext as CombCmd;
            // Looks up the contract for this row's code to find its price step.
            var method = PublicDataService.GetInstance().GetUserCombContract(item.Code);

            // Uses 0.01 as the step when no contract is found. For example, a MinPriceStep of 0.2
            // makes each arrow click change the price by 0.2.
            numUpDown.Interval = method != null ? (decimal)method.MinPriceStep : 0.01M;
        }

    }
}
