/*
 * Code-behind for an option order-entry panel whose view model comes from MtObjectLocator and
 * serves as the DataContext. Lost-focus handlers snap the price to its tick interval and cut the
 * quantity to a whole number, and a key handler moves focus with Enter and the arrow keys. The
 * control subscribes to the event aggregator on Loaded and unsubscribes on Unloaded. While
 * subscribed, ReqEntrustField messages set the open/close radio buttons before reaching the view
 * model. The buy and sell buttons check the code and quantity before running view model commands,
 * and public setters pass outside data straight to the view model.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.CustomControls.MTControl;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.Log;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Common.Utilities;
using Prironor.Plugin.Trade.Model;

namespace Prironor.Plugin.Trade.UCOptionView
{
    /// <summary>
    /// OrderInsertOption.xaml 的交互逻辑
    /// </summary>
    public partial class OrderInsertOption : MTUserControl, IHandle<EntrustHq>, IHandle<ReqEntrustField>
    {
        /// <summary>
        /// Every handler and public setter below forwards to this instance.
        /// </summary>
        private readonly OrderInsertOptionVm vm = MtObjectLocator.GetOrDefault<OrderInsertOptionVm>();

        #region event
        /// <summary>
        /// Bubbling routed event, so ancestor elements can attach a handler through the wrapper
        /// below.
        /// </summary>
        public static readonly RoutedEvent OptionQuoteCodeChangedEvent = EventManager.RegisterRoutedEvent("OptionQuoteCodeChangedHandler", RoutingStrategy.Bubble, typeof(EventHandler<QuoteCodeEventArgs>), typeof(OrderInsertOption));
        public event RoutedEventHandler OptionQuoteCodeChangedHandler
        {
            add { AddHandler(OptionQuoteCodeChangedEvent, value); }
            remove { RemoveHandler(OptionQuoteCodeChangedEvent, value); }
        }
        #endregion 

        public OrderInsertOption()
        {
            this.InitializeComponent();
            DataContext = vm;
        }

        #region 输入数据处理
        /// <summary>
        /// Rounds the value to the nearest multiple of Interval. For example, Interval 0.05 and
        /// Value 1.23 give 24.6, which rounds to 25, giving 1.25. Math.Round sends halves to the
        /// even integer, so 1.225 gives 24.5, then 24, then 1.20. The guard skips null values and a
        /// zero interval, which would divide by zero.
        /// </summary>
        private void PriceLostFocus(object sender, RoutedEventArgs e)
        {
            var num = sender as HsNumericUpDown;
            if (num == null || num.Value == null || num.Interval == 0)
            {
                return;
            }
            var interval = (double)num.Interval;
            var f = (double)(num.Value / num.Interval);
            var intNum = Math.Round(f, 0);
            var dVal = intNum * interval;
            num.Value = (decimal)dVal;
        }

        /// <summary>
        /// The decimal-to-int cast truncates toward zero, so 1.9 becomes 1, and a value outside int
        /// range throws OverflowException. Writing 0 first means the final write is a real change
        /// whenever intNum is not zero.
        /// </summary>
        private void NumLostFocus(object sender, RoutedEventArgs e)
        {
            var num = sender as HsNumericUpDown;
            if (num == null) return;
            int intNum = (int)(num.Value ?? 0);
            num.Value = 0;
            num.Value = intNum;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Acts only on Return, Up or Down with no modifier held, found by comparing the event's
        /// key states with the current states of those keys.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.None && e.KeyStates != KeyStates.None)
            {
                if (e.KeyStates == Keyboard.GetKeyStates(Key.Return)
                    || e.KeyStates == Keyboard.GetKeyStates(Key.Up)
                    || e.KeyStates == Keyboard.GetKeyStates(Key.Down))
                {
                    // An open drop-down keeps these keys for moving through its list.
                    if (cbCode.IsDropDownOpen)
                    {
                        return;
                    }

                    if (cbCode.IsKeyboardFocusWithin)
                    {
                        // When suggestions exist but none is selected, the keys stay with the
                        // combo box so the user can pick one.
                        if (cbCode.SelectedItem == null && cbCode.ItemsSelector != null && cbCode.ItemsSelector.HasItems)
                        {
                            return;
                        }
                        // Inside the code box, Up does not move focus, but it is still marked
                        // handled below.
                        if (e.KeyStates != Keyboard.GetKeyStates(Key.Up))
                        {
                            FocusHelper.ToDownFocus();
                        }
                    }
                    else
                    {
                        if (e.KeyStates == Keyboard.GetKeyStates(Key.Up))
                        {
                            FocusHelper.ToUpFocus();
                        }
                        else
                        {
                            FocusHelper.ToDownFocus();
                        }
                    }
                    // Stops the default handling of any key that reaches this point.
                    e.Handled = true;
                }

            }

        }

        /// <summary>
        /// Paired with the Loaded subscription, so the handlers run only while the control is
        /// loaded.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            UcfContext.EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// Messages of this type are accepted and ignored; SetEntrustHq is the path that passes
        /// them on.
        /// </summary>
        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
        }

        #region IHandle<>
        public void MsgHandle(ReqEntrustField value, string srcHandlerID = null)
        {
            // A locked view model drops the message, leaving the radio buttons and the view model
            // untouched.
            if (!vm.Locked)
            {
                // '2' selects close and '1' selects open. Any other value leaves both buttons as
                // they are.
                if (value.EntrustKp == '2' && rbClose.IsChecked != true)
                {
                    rbClose.IsChecked = true;
                    rbOpen.IsChecked = false;
                }
                else if (value.EntrustKp == '1' && rbOpen.IsChecked != true)
                {
                    rbOpen.IsChecked = true;
                    rbClose.IsChecked = false;
                }
                vm.MsgHandle(value, srcHandlerID);
            }
        }
        #endregion

        private void CbCode_OnChecked(object sender, HsCheckedEventArgs e)
        {
            var cmb = sender as HsComboBox;
            if (cmb != null && cmb.CheckedItem != null)
            {
                var item = cmb.CheckedItem as RspQryHQSnapshot;
                if (item != null)
                {
                    // Shows as many decimals as the contract's Digits, so 3 gives "{0:F3}" and
                    // 1.25 shows as 1.250.
                    numudprice.StringFormat = "{0:F" + item.Digits + "}";
                }
            }
            // Runs even when the checked item is not a snapshot.
            vm.CodeCheckedCommand.Execute(e);
        }

        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            const int minCount = 1;
            // Needs non-blank text and a selected contract; when either check fails, the log shows
            // an error and focus moves to the field that failed.
            if (string.IsNullOrWhiteSpace(cbCode.Text) || cbCode.SelectedItem == null)
            {
                NLogger.LogBusiError("请输入合约\\代码");
                cbCode.Focus();
                return;
            }
            if (numudCount.Value < minCount)
            {
                NLogger.LogBusiError("委托数量不能为0");
                numudCount.Focus();
                numudCount.SelectAll();
                return;
            }

            vm.ThreeBuyCommand.Execute(null);
        }

        /// <summary>
        /// Same checks as buy, then runs the sell command.
        /// </summary>
        private void btnSale_Click(object sender, RoutedEventArgs e)
        {
            const int minCount = 1;
            if (string.IsNullOrWhiteSpace(cbCode.Text) || cbCode.SelectedItem == null)
            {
                NLogger.LogBusiError("请输入合约\\代码");
                cbCode.Focus();
                return;
            }
            if (numudCount.Value < minCount)
            {
                NLogger.LogBusiError("委托数量不能为0");
                numudCount.Focus();
                numudCount.SelectAll();
                return;
            }
            vm.ThreeSaleCommand.Execute(null);
        }

        #endregion

        private void HsCheckBox_Click(object sender, RoutedEventArgs e)
        {
            vm.clickCommon.Execute(null);
        }

        private void HsCheckBox_Click_1(object sender, RoutedEventArgs e)
        {
            vm.clickCommonFok.Execute(null);
        }

        public void UserChange(UserBase userBase)
        {
            vm.BindUserBase = userBase;
        }

        /// <summary>
        /// These setters skip the Locked check that MsgHandle applies.
        /// </summary>
        public void SetBSPrice(BSPrice bSPrice)
        {
            vm.MsgHandle(bSPrice);
        }

        public void SetReqEntrust(ReqEntrustField req)
        {
            vm.MsgHandle(req);
        }

        public void SetEntrustHq(EntrustHq req)
        {
            vm.MsgHandle(req);
        }

        private void rbBtn_Checked(object sender, RoutedEventArgs e)
        {
            // Uses the same codes as MsgHandle: '1' for open, and '2' whenever open is not
            // checked.
            if (rbOpen.IsChecked == true)
            {
                vm.EntrustKp = '1';
            }
            else
            {
                vm.EntrustKp = '2';
            }
        }

        /// <summary>
        /// Parameterless variant that runs the command with a null argument.
        /// </summary>
        private void CbCode_OnChecked()
        {
            vm.CodeCheckedCommand.Execute(null);
        }

    }
}
