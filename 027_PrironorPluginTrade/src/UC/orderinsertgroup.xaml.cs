/*
 * A WPF input panel for combination orders that binds to the view model from
 * OrderInsertGroupVm.GetInstance and reacts to two kinds of event-aggregator messages while it is
 * loaded. Lost-focus handlers snap the price to its tick interval and truncate the quantity to a
 * whole number. A preview key handler turns Return, Up and Down into focus moves or an order
 * click.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// 组合单下单
    /// </summary>
    public partial class OrderInsertGroup : UserControl, IHandle<EntrustHq>, IHandle<GroupEntrust>
    {
        /// <summary>
        /// Obtained from GetInstance rather than constructed here, and used as DataContext so every
        /// binding in the markup resolves against it.
        /// </summary>
        private OrderInsertGroupVm vm = OrderInsertGroupVm.GetInstance();

        public OrderInsertGroup()
        {
            InitializeComponent();
            this.DataContext = vm;
        }


        public void MsgHandle(GroupEntrust value, string srcHandleID = null)
        {
            // Only messages tagged "CombCmd" are handled. Afterwards the quantity box gets focus
            // with its text selected, so typing replaces the old count.
            if (srcHandleID == "CombCmd")
            {
                vm.EntrustFromCombCMD(value);
                numudCount.Focus();
                Keyboard.Focus(numudCount);
                numudCount.SelectAll();
            }
        }
        private void PriceLostFocus(object sender, RoutedEventArgs e)
        {
            var numiud = sender as HSUCF.WPF.Controls.HsNumericUpDown;
            // The Interval check prevents a division by zero.
            if (numiud == null || numiud.Value == null || numiud.Interval == 0)
                return;
            var interval = (double)numiud.Interval;
            var mod = (double)(numiud.Value / numiud.Interval);
            // Example: Value 10.37 and Interval 0.05 give 207.4, which rounds to 207 and yields
            // 10.35. Math.Round uses banker's rounding here, so an exact half such as 2.5 goes to
            // 2.
            var result = System.Math.Round(mod, 0) * interval;

            numiud.Value = (decimal)result;
        }

        private void NumLostFocus(object sender, RoutedEventArgs e)
        {
            var numiud = sender as HSUCF.WPF.Controls.HsNumericUpDown;
            if (numiud == null)
                return;

            // The cast truncates toward zero, so 12.7 becomes 12, and a null value becomes 0.
            var temp = (int)(numiud.Value ?? 0);
            // Assigning 0 first means the final assignment changes the value even when temp equals
            // the old value.
            numiud.Value = 0;
            numiud.Value = temp;
        }

        //键盘事件
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.None && (byte)e.KeyStates > 0)
            {
                if (e.KeyStates == Keyboard.GetKeyStates(Key.Return) || e.KeyStates == Keyboard.GetKeyStates(Key.Up) ||
                    e.KeyStates == Keyboard.GetKeyStates(Key.Down))
                {
                    // While a drop-down is open, or the box has focus and items but nothing
                    // checked, the keys are left to the combo box for selecting an item.
                    if (cbCode.IsDropDownOpen) return;
                    if (cbCode.IsKeyboardFocusWithin && cbCode.CheckedItem == null && cbCode.HasItems) return;
                    if (cbAccount.IsDropDownOpen) return;
                    if (cbAccount.IsKeyboardFocusWithin && cbAccount.CheckedItem == null && cbAccount.HasItems) return;

                    if (btnOrder.IsFocused && e.KeyStates == Keyboard.GetKeyStates(Key.Return))
                    {
                        btnOrder.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
                    }
                    else if (e.KeyStates == Keyboard.GetKeyStates(Key.Up))
                    {
                        FocusHelper.ToUpFocus();
                    }
                    else
                    {
                        FocusHelper.ToDownFocus();
                    }
                    // Marked handled so the child control under focus does not also act on the
                    // key.
                    e.Handled = true;
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            UcfContext.EventAggregator.Subscribe(this);
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing on unload stops a detached control from receiving messages.
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        //外部传入 合约 买或卖操作
        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            // Moving focus to the order button lets the next Return submit the order through the
            // key handler.
            if (value.Type == EntrustHqType.MultiSubmit)
                Keyboard.Focus(btnOrder);
        }

        private void btnOrder_Click(object sender, RoutedEventArgs e)
        {
            vm.EntrustOrder();
        }

        private void numudprice_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            //修改价格则标志位定价价格
            vm.FollowPriceType = '0';
        }

        //合约的代目选择或者切换
        private void CbCode_OnChecked(object sender, HSUCF.WPF.Controls.HsCheckedEventArgs e)
        {
            var combobox = sender as HSUCF.WPF.Controls.HsComboBox;
            if (combobox != null && combobox.CheckedItem != null)
            {
                var temp = combobox.CheckedItem as RspQryHQSnapshot;
                if (temp != null)
                    numudprice.StringFormat = "{0:F" + temp.Digits + "}";
            }
            // The command runs even when no snapshot is checked, so the view model sees every
            // change.
            vm.CodeCheckedCommand.Execute(e);
        }

        private void btnShowPop_Click(object sender, RoutedEventArgs e)
        {
            popCfg.IsOpen = !popCfg.IsOpen;
        }

        private void cbCode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
