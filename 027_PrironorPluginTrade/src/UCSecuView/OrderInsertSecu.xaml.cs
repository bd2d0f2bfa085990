/*
 * A WPF panel for entering a securities buy or sell order, whose state and commands live in a view
 * model fetched from an object locator and bound as the data context. While loaded it is
 * subscribed to the event aggregator and routes incoming order requests and quote data to that
 * view model; public setters let a host push the same data directly. The buy/sell radio buttons
 * set the view model's side flag, and the buy and sell buttons check the code and quantity before
 * running its commands. Focus handlers tidy the price and quantity inputs, and Enter, Up and Down
 * move focus between fields.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Controls.Messages;
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.UCSecuView
{
    /// <summary>
    /// OrderInsertSecu.xaml 的交互逻辑
    /// </summary>
    public partial class OrderInsertSecu : UserControl,
        IHandle<EntrustHq>,
        IHandle<ReqEntrustField>,
        IUCPlugin
    {
        public OrderInsertSecu()
        {
            InitializeComponent();
            DataContext = vm;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so vm is already set when
        /// DataContext is assigned.
        /// </summary>
        private OrderInsertSecuVm vm = Prironor.Common.Utilities.MtObjectLocator.GetOrDefault<OrderInsertSecuVm>();
        public static readonly System.Windows.RoutedEvent SuceQuoteCodeChangedEvent = EventManager.RegisterRoutedEvent("SecuQuoteCodeChangedHandler", RoutingStrategy.Bubble, typeof(EventHandler<QuoteCodeEventArgs>), typeof(OrderInsertSecu));
        public event RoutedEventHandler SecuQuoteCodeChangedHandler
        {
            add { this.AddHandler(OrderInsertSecu.SuceQuoteCodeChangedEvent, value); }
            remove { this.RemoveHandler(OrderInsertSecu.SuceQuoteCodeChangedEvent, value); }
        }

        /// <summary>
        /// Snaps the typed price to a multiple of the control's tick interval, e.g. 10.07 with
        /// interval 0.05 gives 201.4, rounded to 201, times 0.05 = 10.05.
        /// </summary>
        private void PriceLostFocus(object sender, RoutedEventArgs e)
        {
            HsNumericUpDown target = sender as HsNumericUpDown;
            // A zero interval would divide by zero, and an empty value has nothing to round, so
            // both are left untouched.
            if (target == null || !target.Value.HasValue || target.Interval == 0)
            {
                return;
            }
            double interval = (double)target.Interval;
            // Math.Round without a mode rounds halves to even, so 10.075 / 0.05 = 201.5 becomes
            // 202, i.e. 10.10.
            double v = Math.Round((double)(target.Value / target.Interval), 0) * interval;
            target.Value = (decimal)v;
        }

        private void NumLostFocus(object sender, RoutedEventArgs e)
        {
            HsNumericUpDown target = sender as HsNumericUpDown;
            if (target == null)
                return;

            // The cast drops any fraction, so 12.7 becomes 12, and an empty box becomes 0.
            int quantity = (int)(target.Value ?? 0);
            // Writing 0 first makes the final assignment differ from the current value, so the
            // control takes the whole-number quantity as a new value.
            target.Value = 0;
            target.Value = quantity;
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.None)
            {
                // The key is handled only when its states match those of Return, Up or Down; every
                // other key passes through.
                if (e.KeyStates != KeyStates.None
                    && (e.KeyStates == Keyboard.GetKeyStates(System.Windows.Input.Key.Return)
                        || e.KeyStates == Keyboard.GetKeyStates(System.Windows.Input.Key.Up)
                        || e.KeyStates == Keyboard.GetKeyStates(System.Windows.Input.Key.Down)))
                {
                    // An open drop-down keeps these keys for moving through its list.
                    if (this.cbCode.IsDropDownOpen)
                    {
                        return;
                    }
                    if (this.cbCode.IsKeyboardFocusWithin)//如果焦点在这个中
                    {
                        if (this.cbCode.CheckedItem == null && this.cbCode.HasItems)//没有选择并且有条目
                        {
                            return;//就不要在走下面的按键的了
                        }
                    }
                    // Up moves focus backwards; Return and Down both move it forwards.
                    if (e.KeyStates == Keyboard.GetKeyStates(System.Windows.Input.Key.Up))
                    {
                        FocusHelper.ToUpFocus();
                    }
                    else
                    {
                        FocusHelper.ToDownFocus();
                    }
                    // Marking the event handled keeps the key from also reaching the focused
                    // field.
                    e.Handled = true;
                }
            }
        }
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Pairs with the subscription in UserControl_Loaded, so messages stop arriving while
            // the panel is off screen.
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        //加载控件
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            UcfContext.EventAggregator.Subscribe(this, null);
            // Codes are reloaded on every load, not only the first.
            vm.LoadCodes();
        }

        #region --UC通讯--

        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            switch (value.Type)
            {
                default:
                    break;
            }
        }
        public void MsgHandle(ReqEntrustField value, string srcHandlerID = null)
        {
            // While the view model is locked, incoming requests are dropped entirely, including
            // the side switch.
            if (vm.Locked)
            { }
            else
            {
                // A sell request switches the panel to sell, and a buy request switches it to buy.
                // The other button is cleared by hand so the vm sees a single side.
                if (value.EntrustBs == '2' && rbSale.IsChecked != true)
                {
                    rbSale.IsChecked = true;
                    rbBuy.IsChecked = false;
                }
                else if (value.EntrustBs == '1' && rbBuy.IsChecked != true)
                {
                    rbBuy.IsChecked = true;
                    rbSale.IsChecked = false;
                }

                vm.MsgHandle(value, srcHandlerID);
            }
        }
        #endregion

        #region --界面事件--

        private void CbCode_OnChecked(object sender, HsCheckedEventArgs e)
        {
            HsComboBox cb = sender as HsComboBox;
            if (cb != null && cb.CheckedItem != null)
            {

                var item = cb.CheckedItem as RspQryHQSnapshot;
                if (item != null)
                {
                    // The price box shows as many decimals as the chosen quote, e.g. Digits 2
                    // gives "{0:F2}".
                    numudprice.StringFormat = "{0:F" + item.Digits + "}";
                }
            }
            // The command runs even when nothing is checked, so the view model sees every check
            // event.
            vm.CodeCheckedCommand.Execute(e);
        }

        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            //1. 检查
            if (string.IsNullOrWhiteSpace(this.cbCode.InnerText) || cbCode.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请输入合约\\代码", "");
                cbCode.Focus();
                return;
            }
            else if (numudCount.Value < 1)
            {
                NLogger.LogBusiError("委托数量不能为0", "");
                numudCount.Focus();
                numudCount.SelectAll();
                return;
            }
            // The command runs only once both the code and the quantity checks pass.
            vm.ThreeBuyCommand.Execute(null);

        }

        private void btnSale_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.cbCode.InnerText) || cbCode.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请输入合约\\代码", "");
                cbCode.Focus();
                return;
            }
            else if (numudCount.Value < 1)
            {
                NLogger.LogBusiError("委托数量不能为0", "");
                numudCount.Focus();
                numudCount.SelectAll();
                return;
            }
            vm.ThreeSaleCommand.Execute(null);

        }
        /// <summary>
        /// Unlike the aggregator path, these host entry points skip the lock check and the
        /// radio-button switch and pass no source id.
        /// </summary>
        public void UserChange(UserBase userBase)
        {
            vm.BindUserBase = userBase;
        }
        public void SetBSPrice(BSPrice bSPrice)
        {
            vm.MsgHandle(bSPrice, null);
        }
        public void SetReqEntrust(ReqEntrustField req)
        {
            vm.MsgHandle(req, null);
        }
        public void SetEntrustHq(EntrustHq req)
        {
            vm.MsgHandle(req, null);
        }
        private void rbBtn_Checked(object sender, RoutedEventArgs e)
        {
            //委托买卖标记  
            if (rbBuy.IsChecked == true)
            {
                vm.EntrustBs = '1';
            }
            else
            {
                vm.EntrustBs = '2';
            }
            // The available amount depends on the side, so it is requested again after each
            // switch.
            vm.RequestCheckEnableAmount();
        }
        private void btnReSet_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Each quick button only runs the matching view model command; the amount it sets is
        /// worked out in the view model.
        /// </summary>
        private void btnP30_Click(object sender, RoutedEventArgs e)
        {
            vm.P30Command.Execute(null);
        }
        private void btnP50_Click(object sender, RoutedEventArgs e)
        {
            vm.P50Command.Execute(null);
        }
        private void btnP70_Click(object sender, RoutedEventArgs e)
        {
            vm.P70Command.Execute(null);
        }

        #endregion
    }
}
