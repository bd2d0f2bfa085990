/*
 * Drives the securities order-query grid through a SecuQryOrderVM that the constructor creates and
 * shares as DataContext with the control and both cancel buttons. RegisterPluginHotKey registers
 * each configured key with the global key manager against ControlKeyCommand and appends the key
 * text to the matching button label. ExceteHotKey and ControlKeyCommand both map those function
 * keys to cancel-all or to the all, pending and filled status filters. Grid edits are refused for
 * orders in a final state, multi-cancel hands the non-final selected orders and a text summary to
 * the view model, and CSV export reads the grid under the view model's data lock. Selecting a row
 * raises a bubbling routed event carrying that order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Text;
using System.IO;
using System.Linq.Expressions;
using Microsoft.Win32;
using HSUCF.WPF.Controls;

using Prironor.Plugin.Trade.ViewModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.CustomControls;
using Prironor.Plugin.Trade.Model;
using Prironor.Business.Cmd.Services;
using Prironor.Log;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.Common.Utilities;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.DataModel.Interface;
using IUV.Common.Keys;

namespace Prironor.Plugin.Trade.UCSecuView
{
    /// <summary>
    /// QryOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class QryOrder : UserControl, IPluginHotKey, IUCPlugin
    {
        #region
        /// <summary>
        /// Registered as a bubbling event so that containers above this control can handle the
        /// selected order without holding a reference to it.
        /// </summary>
        public static readonly RoutedEvent OrderInfoClickEvent = EventManager.RegisterRoutedEvent("OrderInfoClickHandler", RoutingStrategy.Bubble, typeof(EventHandler<RspOrderEventArgs>), typeof(QryOrder));
        #endregion
        public double PriceTemp = 0;
        public double PriceTempIn = 0;


        /// <summary>
        /// Created once in the constructor. Both the bound buttons and the export lock depend on
        /// this one instance.
        /// </summary>
        SecuQryOrderVM vm;
        public QryOrder()
        {
            InitializeComponent();
            vm = new SecuQryOrderVM();
            // Follows order pushes and sets up the filtered view, as the option order view does
            // when it loads.
            vm.Loading();
            this.DataContext = vm;
            btMutipleCancel.DataContext = vm;
            btAllCancel.DataContext = vm;
            OrderInfo.BeginningEdit += OrderInfo_BeginningEdit;
            OrderInfo.PreparingCellForEdit += OrderInfo_PreparingCellForEdit;
        }

        /// <summary>
        /// OrderInfo点击事件
        /// </summary>
        public event RoutedEventHandler OrderInfoClickHandler
        {
            add { this.AddHandler(OrderInfoClickEvent, value); }
            remove { this.RemoveHandler(OrderInfoClickEvent, value); }
        }
       
        /// <summary>
        /// Compares the column header with the localized withdraw-time caption, so a changed
        /// caption silently stops this. When it matches, the date picker named withdrawTimePicker
        /// inside the editor gets keyboard focus, so typing goes straight into the picker.
        /// </summary>
        private void OrderInfo_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            if (e.Column.Header.ToString() == ResourceUtility.LoadString("strWithdrawOrderTime"))
            {
                var schDatePicker = TreeHelper.FindChild<HsDatePicker>(e.EditingElement, "withdrawTimePicker");
                if (schDatePicker != null)
                {
                    Keyboard.Focus(schDatePicker);
                }
            }
        }


        /// <summary>
        /// Every hotkey path returns early while Focusable is false, so the control is made
        /// focusable first. If Focus() fails, it falls back to Keyboard.Focus and writes that
        /// result to the console.
        /// </summary>
        void QryOrder_PluginActived(object sender, EventArgs e)
        {
            if (!Focusable)
            {
                Focusable = true;
            }
            if (!Focus())
            {
                Console.WriteLine(this.ToString() + "  " + Keyboard.Focus(this));
            }
        }
        /// <summary>
        /// 快捷键集合
        /// </summary>
        public List<HotKey> ControlKeys { get; set; }
        /// <summary>
        /// Identifies this plugin by the pending-filter function key.
        /// </summary>
        public EnumFunctionKey GetPluginKey()
        {
            return EnumFunctionKey.OptionsEntrustmentqueryoncemit;
        }
        /// <summary>
        /// 注册窗体快捷键
        /// </summary>
        /// <param name="pluginKeys"></param>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            // A null set or null key list leaves ControlKeys unchanged, so ExceteHotKey keeps
            // returning false until a real set arrives.
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                return;
            }
            // Kept so that ExceteHotKey can match key and modifier against the same list that was
            // registered globally.
            ControlKeys = pluginKeys.ControlKeys;
            foreach (HotKey key in pluginKeys.ControlKeys)
            {
                // The command casts its parameter to EnumFunctionKey, so each registration carries
                // the key's FunctionKey as that parameter.
                IUV.Common.Keys.KeyManager.RegisterGlobalKey(this, ControlKeyCommand, key.Key, key.ModifierKey, key.FunctionKey);

                // Only the four button-backed functions get a label suffix. The refresh key is
                // registered but changes no label.
                switch (key.FunctionKey)
                {
                    case EnumFunctionKey.OptionsEntrustmentquerydel:
                        btAllCancel.Content = HotKey.AddToDisplay(key, btAllCancel.Content.ToString());
                        break;
                    case EnumFunctionKey.OptionsEntrustmentqueryAll:
                        All.Content = HotKey.AddToDisplay(key, All.Content.ToString());
                        break;
                    case EnumFunctionKey.OptionsEntrustmentqueryoncemit:
                        Unorder.Content = HotKey.AddToDisplay(key, Unorder.Content.ToString());
                        break;
                    case EnumFunctionKey.OptionsEntrustmentqueryHaveinmit:
                        Deal.Content = HotKey.AddToDisplay(key, Deal.Content.ToString());
                        break;
                }
            }
        }
        /// <summary>
        /// 取消注册快捷键
        /// </summary>
        /// <param name="pluginKeys"></param>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                return;
            }
            foreach (HotKey key in pluginKeys.ControlKeys)
            {
                // Keys are released by key and modifier only, and the labels lose their suffix
                // through RemoveFromDisplay.
                IUV.Common.Keys.KeyManager.UnRegisterGlobalKey(this, key.Key, key.ModifierKey);
                switch (key.FunctionKey)
                {
                    case EnumFunctionKey.OptionsEntrustmentquerydel:
                        btAllCancel.Content = HotKey.RemoveFromDisplay(btAllCancel.Content.ToString());
                        break;
                    case EnumFunctionKey.OptionsEntrustmentqueryAll:
                        All.Content = HotKey.RemoveFromDisplay(All.Content.ToString());
                        break;
                    case EnumFunctionKey.OptionsEntrustmentqueryoncemit:
                        Unorder.Content = HotKey.RemoveFromDisplay(Unorder.Content.ToString());
                        break;
                    case EnumFunctionKey.OptionsEntrustmentqueryHaveinmit:
                        Deal.Content = HotKey.RemoveFromDisplay(Deal.Content.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// The first entry whose key and modifier both match decides the result. Example: a key
        /// stored with ModifierKeys.None but pressed with Ctrl does not match, and the method
        /// returns false. A match returns true only for the four button functions. A match while
        /// the control isn't focusable breaks the loop and also returns false.
        /// </summary>
        public bool ExceteHotKey(System.Windows.Input.Key key, System.Windows.Input.ModifierKeys modifier = System.Windows.Input.ModifierKeys.None)
        {
            if (ControlKeys == null)
            {
                return false;
            }
            foreach (HotKey hotKey in ControlKeys)
            {
                if (hotKey.Key.Equals(key) && hotKey.ModifierKey.Equals(modifier))
                {
                    if (!Focusable)
                    {
                        break;
                    }
                    switch (hotKey.FunctionKey)
                    {
                        case EnumFunctionKey.OptionsEntrustmentquerydel:
                            btAllCancel.Command.Execute(null);
                            return true;
                        case EnumFunctionKey.OptionsEntrustmentqueryAll:
                            // IsChecked is set before the command runs so that the toggle shows
                            // the filter that a key press chose.
                            All.IsChecked = true;
                            All.Command.Execute(FilterEntrustStatusType.All);
                            return true;
                        case EnumFunctionKey.OptionsEntrustmentqueryoncemit:
                            Unorder.IsChecked = true;
                            Unorder.Command.Execute(FilterEntrustStatusType.Pending);
                            return true;
                        case EnumFunctionKey.OptionsEntrustmentqueryHaveinmit:
                            Deal.IsChecked = true;
                            Deal.Command.Execute(FilterEntrustStatusType.Filled);
                            return true;
                        // The refresh key ends up here and reports unhandled, while
                        // ControlKeyCommand accepts it as a no-op.
                        default:
                            return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        ///hotkey命令 
        /// </summary>
        public RegisterKeyCommand ControlKeyCommand
        {
            get
            {
                // The getter builds a new command on each read, so each registration in
                // RegisterPluginHotKey receives its own instance.
                return new RegisterKeyCommand(para =>
                {
                    // The same focusability gate as ExceteHotKey, so global keys do nothing until
                    // PluginActived has made the control focusable.
                    if (!Focusable)
                        return;
                    switch ((EnumFunctionKey)para)
                    {
                        case EnumFunctionKey.OptionsEntrustmentqueryrefresh:
                            break;
                        case EnumFunctionKey.OptionsEntrustmentquerydel:
                            btAllCancel.Command.Execute(null);
                            break;
                        case EnumFunctionKey.OptionsEntrustmentqueryAll:
                            All.IsChecked = true;
                            All.Command.Execute(FilterEntrustStatusType.All);
                            break;
                        case EnumFunctionKey.OptionsEntrustmentqueryoncemit:
                            Unorder.IsChecked = true;
                            Unorder.Command.Execute(FilterEntrustStatusType.Pending);
                            break;
                        case EnumFunctionKey.OptionsEntrustmentqueryHaveinmit:
                            Deal.IsChecked = true;
                            Deal.Command.Execute(FilterEntrustStatusType.Filled);
                            break;
                    }
                }, this, false);
            }
        }

        /// <summary>
        /// Exports the grid as shown, through DataGridPlus.GetCsvData, to a UTF-8 CSV file that the
        /// user picks. Cancelling the dialog does nothing.
        /// </summary>
        private void MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            var fileDlg = new SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "委托数据"
            };
            if (fileDlg.ShowDialog() == true)
            {
                try
                {
                    var path = fileDlg.FileName;
                    string strData = string.Empty;
                    // The grid text is built while holding the view model's data lock, so it is
                    // read while the view model holds the lock guarding its data.
                    lock (vm.GetDataLock())
                    {
                        strData = DataGridPlus.GetCsvData(OrderInfo);
                    }
                    File.WriteAllText(path, strData, Encoding.UTF8);
                }
                catch
                {
                    // Any failure, in the CSV building or the file write, shows the failure
                    // message and skips the success message.
                    HsMessageBox.Show(ResourceUtility.LoadString("strExportDataFailed"));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("strExportDataSucceed"));
            }
        }

        /// <summary>
        /// Filters keys for a price box. Only digits, editing and navigation keys, one leading
        /// minus and one decimal point get through. Example: with text "12" and the caret at 2, a
        /// period is accepted; with the caret at 0 it is rejected.
        /// </summary>
        private void PriceBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox box = sender as TextBox;
            if (box != null)
            {
                string text = box.Text;
                // While Shift is held, every key falls through to the final rejection.
                if (Keyboard.Modifiers != ModifierKeys.Shift)
                {
                    Key key = e.Key;
                    if (key == Key.Return)
                    {
                        // Return leaves Handled at its incoming value, so the grid still sees it
                        // and can commit the edit.
                        return;
                    }
                    if ((key >= Key.D0 && key <= Key.D9) || (key >= Key.NumPad0 && key <= Key.NumPad9))
                    {
                        e.Handled = false;
                        return;
                    }
                    if (key == Key.Delete || key == Key.Back || key == Key.Tab || key == Key.Left || key == Key.Right)
                    {
                        e.Handled = false;
                        return;
                    }
                    // A minus sign is allowed only at position 0 and only when the text has none
                    // yet.
                    if (key == Key.OemMinus && box.SelectionStart == 0 && text.IndexOf('-') == -1)
                    {
                        e.Handled = false;
                        return;
                    }
                    // A point is allowed only after the first character and only when the text has
                    // none yet.
                    if (key == Key.OemPeriod && (box.SelectionStart != 0 && text.IndexOf('.') == -1))
                    {
                        e.Handled = false;
                        return;
                    }
                }
            }

            // Everything else is swallowed, including the numeric keypad's minus and decimal keys.
            e.Handled = true;
        }

        /// <summary>
        /// Cancels any edit on an order in a final state and logs a business error. For the price
        /// and amount columns, which are found by localized header, the new value is seeded from
        /// the current one so that the editor opens with the existing figure.
        /// </summary>
        private void OrderInfo_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            if (e.Column == null)
                return;
            RspQryOrder order = e.Row.DataContext as RspQryOrder;
            if (order == null)
                return;
            if (order.IsFinalState)
            {
                NLogger.LogBusiError("当前状态不允许撤单", "");
                e.Cancel = true;
                return;
            }
            if (e.Column.Header.ToString() == ResourceUtility.LoadString("strEntrustPrice"))
            {
                order.NewEntrustPrice = order.EntrustPrice;
            }
            else if (e.Column.Header.ToString() == ResourceUtility.LoadString("strEntrustAmount"))
            {
                order.NewEntrustAmount = order.EntrustAmount;
            }
        }

        /// <summary>
        /// Cancels every non-final selected order in one request. Each order adds one summary line
        /// with its number, code, price, GuadanAmount and direction. EntrustBs '1' reads as buy,
        /// '2' as sell, and anything else as unknown. Example: three rows selected with one final
        /// gives two lines and two orders. Errors are logged, not rethrown.
        /// </summary>
        private void BtMutipleCancel_Click(object sender, RoutedEventArgs e)
        {
            if (vm == null)
                return;
            if (OrderInfo.SelectedItems == null || OrderInfo.SelectedItems.Count == 0)
                return;
            try
            {
                List<RspQryOrder> orderlist = new List<RspQryOrder>();
                StringBuilder sb = new StringBuilder();
                foreach (RspQryOrder selectedItemItem in OrderInfo.SelectedItems)
                {
                    if (!selectedItemItem.IsFinalState)
                    {
                        string tradeDirection = ResourceUtility.LoadString("strUnknow");
                        if (selectedItemItem.EntrustBs == '2')
                        {
                            tradeDirection = ResourceUtility.LoadString("strSale");
                        }
                        else if (selectedItemItem.EntrustBs == '1')
                        {
                            tradeDirection = ResourceUtility.LoadString("strBuy");
                        }
                        sb.AppendLine(ResourceUtility.LoadString("strEntrustNumber") + ":" + selectedItemItem.EntrustNo + " "
                            + ResourceUtility.LoadString("strKLineCodeColon") + selectedItemItem.EntrustCode + " " +
                            ResourceUtility.LoadString("strKLinePriceColon") + selectedItemItem.EntrustPrice + " "
                            + ResourceUtility.LoadString("strKLineSizeColon") + selectedItemItem.GuadanAmount + " " + ResourceUtility.LoadString("strTradeDirection") + tradeDirection);
                        orderlist.Add(selectedItemItem);
                    }
                }
                // When every selected order is final, no request is sent.
                if (orderlist.Count > 0)
                {
                    vm.MutipleWithdraw(orderlist, sb.ToString());
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError("多选撤单失败", ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Forwards an account switch to the view model.
        /// </summary>
        public void UserChange(UserBase userBase)
        {
            this.vm.UserChanged(userBase);
        }

        /// <summary>
        /// SelectedItem is null when the selection is cleared, and then no event is raised.
        /// Otherwise the order is both the event source and OrderInfo.
        /// </summary>
        private void OrderInfo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var order = OrderInfo.SelectedItem as RspQryOrder;
            if (order == null)
                return;

            RspOrderEventArgs eventArgs = new RspOrderEventArgs(QryOrder.OrderInfoClickEvent, order) { OrderInfo = order };
            RaiseEvent(eventArgs);
        }
    }

    /// <summary>
    /// Reuses the option five-level quote control but replaces its DataContext with the securities
    /// quote view model from the object locator.
    /// </summary>
    public class UCFiveQuotesSecu : Prironor.Plugin.Trade.UCOptionView.UCFiveQuotes
    {
        public UCFiveQuotesSecu() : base()
        {
            this.DataContext = MtObjectLocator.GetOrDefault<ViewModel.NewFiveQuotesSecuVm>();
        }
    }
}
