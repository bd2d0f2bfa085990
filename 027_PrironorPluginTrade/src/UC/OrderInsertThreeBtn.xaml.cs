/*
 * Code-behind for an order-entry panel with buy-then-sell, sell-then-buy and drop buttons, bound
 * to the shared OrderInsertWinVm instance. When the price box loses focus, its value is snapped to
 * a multiple of its tick interval, and the quantity is cut to a whole number. Key handling marks
 * some unmodified key presses as handled unless the code or account box still needs them. Each
 * button checks the code text, plus the quantity for the two trade buttons, adds an operation
 * record and runs the matching view-model command. Loaded and Unloaded attach and detach an
 * account-remark listener that refreshes the account box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.CustomControls.MTControl;
using Prironor.External.UserOperateInfoCollect;
using Prironor.Log;
using Prironor.Common.Config;
using Prironor.Plugin.Trade.ViewModel;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// OrderInsertThreeBtn.xaml 的交互逻辑
    /// </summary>
    public partial class OrderInsertThreeBtn : UserControl
    {
        public OrderInsertThreeBtn()
        {
            InitializeComponent();
            this.DataContext = vm;
        }
        /// <summary>
        /// Field initialisers run before the constructor body, so vm is already set when it is
        /// assigned as the DataContext above.
        /// </summary>
        OrderInsertWinVm vm = OrderInsertWinVm.GetInstance();
        private void numudprice_GotFocus(object sender, RoutedEventArgs e)
        {
        }
        private void PriceLostFocus(object sender, RoutedEventArgs e)
        {
            HsNumericUpDown input = sender as HsNumericUpDown;
            // An Interval of 0 is rejected here, before the division below would divide by zero.
            if (input == null || input.Value == null || input.Interval == 0)
            {
                return;
            }
            // Snaps the price to the nearest multiple of Interval: with Interval 0.2 and Value
            // 10.33, 10.33 / 0.2 = 51.65 rounds to 52 and gives 10.4. Math.Round on a double
            // rounds midpoints to even, so Interval 0.5 and Value 1.25 give 2.5, then 2, then 1.0.
            var interval = (double)input.Interval;
            var price = input.Value / input.Interval;
            var result = Math.Round((double)price) * interval;
            input.Value = (decimal)result;
        }

        private void NumLostFocus(object sender, RoutedEventArgs e)
        {
            HsNumericUpDown input = sender as HsNumericUpDown;
            if (input == null || input.Value == null)
            {
                return;
            }
            // Truncates any fractional quantity to a whole number. A null Value is left
            // untouched.
            var v = (int)input.Value;
            // Writing 0 first makes the final write differ from the current value whenever v is
            // nonzero, even when the truncated value equals the old one.
            input.Value = 0;
            input.Value = v;
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only unmodified key presses can be suppressed; the follow-price reset further down
            // runs whatever modifiers are held.
            if (Keyboard.Modifiers == ModifierKeys.None)
            {
                if (e.KeyStates != 0)
                {
                    // Compares the event's key states with those currently reported for Return,
                    // Down and Up; on a match the event is marked handled unless one of the checks
                    // below returns first.
                    if (e.KeyStates == Keyboard.GetKeyStates(Key.Return)
                    || e.KeyStates == Keyboard.GetKeyStates(Key.Down)
                    || e.KeyStates == Keyboard.GetKeyStates(Key.Up)
                    )
                    {
                        // An open drop-down, or a focused box with no selection that still offers
                        // candidates, keeps the key so the box can use it for navigation or
                        // choosing an item.
                        if (cbCode.IsDropDownOpen)
                        {
                            return;
                        }
                        if (cbCode.IsKeyboardFocusWithin && cbCode.SelectedItem == null && cbCode.ItemsSelector != null && cbCode.ItemsSelector.HasItems)
                        {
                            return;
                        }
                        if (threecbAccount.IsDropDownOpen)
                        {
                            return;
                        }
                        if (threecbAccount.IsKeyboardFocusWithin && threecbAccount.CheckedItem == null && threecbAccount.HasItems)
                        {
                            return;
                        }
                        // Marking the preview event handled stops the key from reaching the
                        // focused control's own key handling.
                        e.Handled = true;
                    }
                }
            }
            //有时候,快速的输同样一个值,价格调整设备无法切换
            if ((numudprice.IsKeyboardFocusWithin && e.Key == Key.OemMinus) ||
                (e.Key == Key.Delete || e.Key == Key.Back))
            {
                if (vm.FollowPriceType != '0')
                {
                    vm.UpdateWithFollowPriceTypeChange('0', false);
                }
            }
        }

        private void cbCode_SelectionChanged(object sender, HsCheckedEventArgs e)
        {
            RspQryHQSnapshot raw = cbCode.SelectedItem as RspQryHQSnapshot;
            if (raw != null)
            {
                // Formats the price with as many decimals as the contract's Digits, e.g. Digits 2
                // gives "{0:F2}". A selection that is not a snapshot keeps the old format, but the
                // command below runs in either case.
                numudprice.StringFormat = "{0:F"+raw.Digits.ToString()+"}";
            }
            vm.CodeCheckedCommand.Execute(null);
        }

        #region 按钮响应
        /// <summary>
        /// 先买后卖
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            //特殊处理
            int minOrdCount = 1;
            // A blank code is reported and focused before the quantity is checked, and nothing is
            // recorded or sent until both checks pass.
            if (string.IsNullOrWhiteSpace(cbCode.Text))
            {
                NLogger.LogBusiError("请输入合约\\代码");
                cbCode.Focus();
                return;
            }
            if (numudCount.Value < minOrdCount)
            {
                NLogger.LogBusiError("委托数量不能为0");
                numudCount.Focus();
                return;
            }
            // The operation record is added only after validation, right before the command runs.
            UserOperateInfoService.GetInstance().AddOperateRecord("ThreeBtn");
            vm.ThreeBuyCommand.Execute(null);
        }

        /// <summary>
        /// 先卖后买
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSale_Click(object sender, RoutedEventArgs e)
        {
            //特殊处理
            int minOrdCount = 1;
            if (string.IsNullOrWhiteSpace(cbCode.Text))
            {
                NLogger.LogBusiError("请输入合约\\代码");
                cbCode.Focus();
                return;
            }
            if (numudCount.Value < minOrdCount)
            {
                NLogger.LogBusiError("委托数量不能为0");
                numudCount.Focus();
                return;
            }
            UserOperateInfoService.GetInstance().AddOperateRecord("ThreeBtn");
            vm.ThreeSaleCommand.Execute(null);
        }

        /// <summary>
        /// 丢手
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDrop_Click(object sender, RoutedEventArgs e)
        {
            // Dropping checks only the code, not the quantity.
            if (string.IsNullOrWhiteSpace(cbCode.Text))
            {
                NLogger.LogBusiError("请输入合约\\代码");
                cbCode.Focus();
                return;
            }
            UserOperateInfoService.GetInstance().AddOperateRecord("ThreeBtn");
            vm.ThreeDropCommand.Execute(null);
        }
        #endregion
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            vm.ResetCommand.Execute(null);
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing before adding keeps a single subscription even when Loaded fires more than
            // once.
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= OnAccountRemarkChanged;
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity += OnAccountRemarkChanged;
        }
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Detaching stops the config singleton from calling into a control that has left the
            // visual tree.
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= OnAccountRemarkChanged;
        }
        private void OnAccountRemarkChanged()
        {
            threecbAccount.NotifyRefreshItemSource();
        }
        /// <summary>
        /// Takes no event arguments; it only runs the view-model's fund-account switch command.
        /// </summary>
        private void threecbAccount_SelectionChanged()
        {
            vm.SwitchFundAccountCommand.Execute(null);
        }
    }
}
