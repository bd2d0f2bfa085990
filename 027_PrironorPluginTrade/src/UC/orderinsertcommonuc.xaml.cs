/*
 * Order-entry control whose bindings go to an OrderInsertCommonVM it creates itself. While loaded,
 * it takes EntrustHq messages from the event aggregator, and a SubQuote message moves keyboard
 * focus to the order button. Its key handler makes Enter on the order button run the entrust
 * command and makes Up and Down move focus, unless a combo box is open or is still waiting for a
 * choice. It also zeroes a disabled price box and refreshes the account list when account remarks
 * change.
 */
using HSUCF.WPF.Core;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// OrderInsertCommonUC.xaml 的交互逻辑
    /// </summary>
    public partial class OrderInsertCommonUC : UserControl, IHandle<EntrustHq>
    {
        /// <summary>
        /// The same instance is the DataContext, so callers that use this field reach the object
        /// the bindings use.
        /// </summary>
        public OrderInsertCommonVM vm;
        public OrderInsertCommonUC()
        {
            this.InitializeComponent();
            this.vm = new OrderInsertCommonVM();
            this.DataContext = this.vm;
        }

        private void Price_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var val = sender as HSUCF.WPF.Controls.HsNumericUpDown;
            if (val != null && !val.IsEnabled)
            {
                // A disabled price box is set back to 0, so an old price does not stay in its
                // Value.
                val.Value = default(decimal);
            }
        }

        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {

            //先下单 再订阅行情
            if (value.Type == EntrustHqType.SubQuote)
            {
                Keyboard.Focus(this.orderBtn);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // WPF can raise Loaded more than once. Unsubscribing before subscribing, and removing
            // the handler before adding it, keeps messages and remark notices from arriving twice.
            UcfContext.EventAggregator.Unsubscribe(this);
            UcfContext.EventAggregator.Subscribe(this);
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= this.OnAccountRemarkChanged;
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity += this.OnAccountRemarkChanged;
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //只按下一个键
            if (System.Windows.Input.Keyboard.Modifiers == ModifierKeys.None && e.KeyStates != KeyStates.None)
            {
                if (e.KeyStates == Keyboard.GetKeyStates(Key.Return) ||
                    e.KeyStates == Keyboard.GetKeyStates(Key.Up) ||
                    e.KeyStates == Keyboard.GetKeyStates(Key.Down))
                {
                    // Open drop-downs, and combos that have candidates but no selection yet, keep
                    // Enter and the arrow keys for themselves.
                    if (this.cmbContract.IsDropDownOpen)
                    {
                        return;
                    }


                    if (this.cmbContract.IsKeyboardFocusWithin && this.cmbContract.SelectedItem == null && this.cmbContract.ItemsSelector != null && this.cmbContract.ItemsSelector.HasItems)
                    {
                        return;
                    }

                    if (this.cbAccount.IsDropDownOpen)
                    {
                        return;
                    }

                    if (this.cbAccount.IsKeyboardFocusWithin && this.cbAccount.CheckedItem == null && this.cbAccount.HasItems)
                    {
                        return;
                    }

                    // The product and strategy combos are checked only while cmbProd is visible.
                    if (this.cmbProd.Visibility == Visibility.Visible)
                    {
                        if (this.cmbProd.IsDropDownOpen)
                        {
                            return;
                        }

                        if (this.cmbProd.IsKeyboardFocusWithin && this.cmbProd.CheckedItem == null && this.cmbProd.HasItems)
                        {
                            return;
                        }

                        if (this.cbStrategy.IsDropDownOpen)
                        {
                            return;
                        }

                        if (this.cbStrategy.IsKeyboardFocusWithin && this.cbStrategy.CheckedItem == null && this.cbStrategy.HasItems)
                        {
                            return;
                        }
                    }


                    //不用focus的控件
                    if (this.orderBtn.IsFocused && e.KeyStates == Keyboard.GetKeyStates(Key.Return))
                    {
                        this.vm?.EntrustCommand.Execute(null);
                    }
                    else if (e.KeyStates == Keyboard.GetKeyStates(Key.Up))
                    {
                        FocusHelper.ToUpFocus();
                    }
                    else
                    {
                        FocusHelper.ToDownFocus();
                    }

                    // Marking the key handled stops the focused child from also acting on it.
                    e.Handled = true;
                }
            }
        }

        private void OnAccountRemarkChanged()
        {
            // Rebuilds the account items so a changed remark shows at once.
            this.cbAccount.NotifyRefreshItemSource();
        }
    }
}
