/*
 * Order-query panel whose grid, cancel buttons and filters are bound to one OptionQryOrderVM
 * created in the constructor. Registered hot keys and button commands either cancel all orders or
 * switch the status filter. Grid edits are limited to orders that are not yet in a final state.
 * Multi-selection produces one withdraw request plus a readable summary, and the grid can be
 * exported to CSV under the view model's data lock. MTPluginLoaded must run before filter text has
 * any effect, because it attaches the timer Tick handler that calls RunFilterQryOrder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using IUV.Common;
using IUV.Common.Keys;
using Microsoft.Win32;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.CustomControls.MTControl;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.ViewModel;
using IUV.Protobuf.Msg.Msg15;
using IUV.Common.OptionQuote.Data;
using IUV.Common.Exchange;
using Prironor.DataModel.Interface;

namespace Prironor.Plugin.Trade.UCOptionView
{
    /// <summary>
    /// QryOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class QryOrder : MTUserControlEx, IPluginHotKey, IUCPlugin
    {
        public double PriceTemp = 0;
        public double PriceTempIn = 0;
        /// <summary>
        /// The single view model for the control; the constructor also sets it directly as the
        /// context of the two cancel buttons.
        /// </summary>
        private OptionQryOrderVM vm;
        /// <summary>
        /// Debounce delay in milliseconds for filter text, 200 ms.
        /// </summary>
        private const int Energy = 200;
        /// <summary>
        /// Set on the first Loaded so the tool-row layout is applied once, even if Loaded fires
        /// again when the control re-enters the tree.
        /// </summary>
        private bool isLoaded;

        public QryOrder()
        {
            this.InitializeComponent();
            this.vm = new OptionQryOrderVM();
            this.DataContext = this.vm;
            this.btMutipleCancel.DataContext = this.vm;
            this.btAllCancel.DataContext = this.vm;
            this.MtLoaded += MTPluginLoaded;
        }

        /// <summary>
        /// Columns are recognised by their localized header text. For the withdraw-time column this
        /// moves keyboard focus into the date picker so typing goes straight into it.
        /// </summary>
        private void OrderInfo_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            if (e.Column.Header.ToString() == ResourceUtility.LoadString("strWithdrawOrderTime"))
            {
                HsDatePicker datePicker = TreeHelper.FindChild<HsDatePicker>(e.EditingElement, "withdrawTimePicker");
                if (datePicker != null)
                {
                    Keyboard.Focus(datePicker);
                }
            }
        }

        /// <summary>
        /// Makes the control focusable first, because the hot-key handlers ignore input while
        /// Focusable is false. If Focus fails, it falls back to Keyboard.Focus and writes that
        /// result to the console.
        /// </summary>
        void QryOrder_PluginActived(object sender, EventArgs e)
        {
            if (!this.Focusable)
            {
                this.Focusable = true;
            }
            if (!this.Focus())
            {
                Console.WriteLine(this.ToString() + @"  " + Keyboard.Focus(this));
            }
        }

        /// <summary>
        /// Single DispatcherTimer used as a one-shot debounce; it ticks on the UI thread, so the
        /// filter call there can touch bound data.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer();

        /// <summary>
        /// Stays null until RegisterPluginHotKey receives keys; while it is null, ExceteHotKey
        /// returns false.
        /// </summary>
        public List<HotKey> ControlKeys { get; set; }

        public EnumFunctionKey GetPluginKey()
        {
            return EnumFunctionKey.OptionOrderView;
        }

        /// <summary>
        /// Registers each key globally with KeyManager. It then appends the key's display text to
        /// the label of the button it drives; other function keys are registered without a label
        /// change. Each registration reads ControlKeyCommand, which builds a new command object
        /// every time.
        /// </summary>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                return;
            }
            ControlKeys = pluginKeys.ControlKeys;
            foreach (var hotKey in pluginKeys.ControlKeys)
            {
                KeyManager.RegisterGlobalKey(this, ControlKeyCommand, hotKey.Key, hotKey.ModifierKey, hotKey.FunctionKey);
                switch (hotKey.FunctionKey)
                {
                    case EnumFunctionKey.ClearAllOrders:
                        btAllCancel.Content = HotKey.AddToDisplay(hotKey, btAllCancel.Content.ToString());
                        break;
                    case EnumFunctionKey.AllOrders:
                        All.Content = HotKey.AddToDisplay(hotKey, All.Content.ToString());
                        break;
                    case EnumFunctionKey.NotTraded:
                        Unorder.Content = HotKey.AddToDisplay(hotKey, Unorder.Content.ToString());
                        break;
                    case EnumFunctionKey.AlreadyTraded:
                        Deal.Content = HotKey.AddToDisplay(hotKey, Deal.Content.ToString());
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Mirrors registration: unregisters by key and modifier and strips the key text from the
        /// four button labels. ControlKeys is left as it was.
        /// </summary>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                return;
            }
            foreach (var hotKey in pluginKeys.ControlKeys)
            {
                KeyManager.UnRegisterGlobalKey(this, hotKey.Key, hotKey.ModifierKey);
                switch (hotKey.FunctionKey)
                {
                    case EnumFunctionKey.ClearAllOrders:
                        btAllCancel.Content = HotKey.RemoveFromDisplay(btAllCancel.Content.ToString());
                        break;
                    case EnumFunctionKey.AllOrders:
                        All.Content = HotKey.RemoveFromDisplay(All.Content.ToString());
                        break;
                    case EnumFunctionKey.NotTraded:
                        Unorder.Content = HotKey.RemoveFromDisplay(Unorder.Content.ToString());
                        break;
                    case EnumFunctionKey.AlreadyTraded:
                        Deal.Content = HotKey.RemoveFromDisplay(Deal.Content.ToString());
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Scans ControlKeys in order and acts on the first entry whose key and modifier both
        /// match. A match with an unlisted function key returns false without checking later
        /// entries. A non-focusable control also returns false. For example, a match for NotTraded
        /// checks Unorder, runs its command with Pending, and returns true.
        /// </summary>
        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            if (ControlKeys == null) { return false; }
            foreach (HotKey hotKey in ControlKeys)
            {
                if (hotKey.Key.Equals(key) && hotKey.ModifierKey.Equals(modifier))
                {
                    if (this.Focusable == false) break;
                    switch (hotKey.FunctionKey)
                    {
                        case EnumFunctionKey.ClearAllOrders:
                            btAllCancel.Command.Execute(null);
                            return true;
                        case EnumFunctionKey.AllOrders:
                            // IsChecked is set before executing so the toggle's visual state
                            // agrees with the filter the command applies.
                            All.IsChecked = true;
                            All.Command.Execute(FilterEntrustStatusType.All);
                            return true;
                        case EnumFunctionKey.NotTraded:
                            Unorder.IsChecked = true;
                            Unorder.Command.Execute(FilterEntrustStatusType.Pending);
                            return true;
                        case EnumFunctionKey.AlreadyTraded:
                            Deal.IsChecked = true;
                            Deal.Command.Execute(FilterEntrustStatusType.Filled);
                            return true;
                        default:
                            return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Performs the same actions as ExceteHotKey for globally registered keys. The parameter is
        /// unboxed to EnumFunctionKey, so any other parameter type throws.
        /// </summary>
        public RegisterKeyCommand ControlKeyCommand
        {
            get
            {
                return new RegisterKeyCommand(para =>
                {
                    if (this.Focusable == false)
                    {
                        return;
                    }
                    switch ((EnumFunctionKey)para)
                    {
                        case EnumFunctionKey.ClearAllOrders:
                            btAllCancel.Command.Execute(null);
                            break;
                        case EnumFunctionKey.AllOrders:
                            All.IsChecked = true;
                            All.Command.Execute(FilterEntrustStatusType.All);
                            break;
                        case EnumFunctionKey.NotTraded:
                            Unorder.IsChecked = true;
                            Unorder.Command.Execute(FilterEntrustStatusType.Pending);
                            break;
                        case EnumFunctionKey.AlreadyTraded:
                            Deal.IsChecked = true;
                            Deal.Command.Execute(FilterEntrustStatusType.Filled);
                            break;
                        default:
                            break;
                    }
                }, this, false);
            }
        }

        /// <summary>
        /// A cancelled dialog does nothing. Any exception during export shows the failure message
        /// and returns, so the success message appears only after the file is written.
        /// </summary>
        private void MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            var dlg = new SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "委托数据"
            };
            if(dlg.ShowDialog()==true)
            {
                try
                {
                    var fileName = dlg.FileName;
                    string csvData=string.Empty;

                    // The grid rows are read while holding the view model's data lock so the
                    // collection is not changed mid-read. The file write happens after the lock is
                    // released, which keeps the lock short.
                    lock (vm.GetDataLock())
                    {
                        csvData = DataGridPlus.GetCsvData(this.OrderInfo);
                    }
                    // Encoding.UTF8 writes a byte-order mark at the start of the file.
                    File.WriteAllText(fileName, csvData,Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("strExportDataFailed"));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("strExportDataSucceed"));
            }
        }

        /// <summary>
        /// 输入价格过滤按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PriceBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Works as a whitelist: the last line blocks every key that does not return early. Any
            // key pressed with Shift is blocked, and so is every key when the sender is not a
            // TextBox.
            TextBox textbox = sender as TextBox;
            if (textbox != null)
            {
                string txt = textbox.Text;
                if (Keyboard.Modifiers != ModifierKeys.Shift )
                {
                    switch (e.Key)
                    {
                        // Returns without touching Handled, so Enter keeps its default unhandled
                        // state and passes through.
                        case Key.Enter:
                            return;
                        case Key.D0:
                        case Key.D1:
                        case Key.D2:
                        case Key.D3:
                        case Key.D4:
                        case Key.D5:
                        case Key.D6:
                        case Key.D7:
                        case Key.D8:
                        case Key.D9:
                        case Key.NumPad0:
                        case Key.NumPad1:
                        case Key.NumPad2:
                        case Key.NumPad3:
                        case Key.NumPad4:
                        case Key.NumPad5:
                        case Key.NumPad6:
                        case Key.NumPad7:
                        case Key.NumPad8:
                        case Key.NumPad9:
                            e.Handled = false;
                            return;
                        case Key.Delete:
                        case Key.Back:
                        case Key.Tab:
                        case Key.Left:
                        case Key.Right:
                            e.Handled = false;
                            return;
                        // A minus sign is accepted only with the caret at position 0 and only if
                        // the text has no '-' yet. NumPad Subtract and Decimal are not listed, so
                        // they are blocked.
                        case Key.OemMinus:
                            if (textbox.SelectionStart == 0 && txt.IndexOf('-') == -1)
                            {
                                e.Handled = false;
                                return;
                            }
                            break;
                        case Key.OemPeriod:
                            // A point is accepted only after the first character and only once.
                            // For example, with "12" and the caret at 2 it gives "12.", but with
                            // the caret at 0 it is blocked.
                            if (textbox.SelectionStart != 0 && txt.IndexOf('.') == -1)
                            {
                                e.Handled = false;
                                return;
                            }
                            break;
                        default:
                            e.Handled = true;
                            break;
                    }
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// 委托查询编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OrderInfo_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // Edits on orders in a final state are cancelled and logged as a business error.
            // Otherwise the price or amount column seeds its New value from the current one, so
            // the editor starts from the existing value.
            if (e.Column == null) return;
            RspQryOrder rowData = e.Row.DataContext as RspQryOrder;
            if (rowData == null) return;

            if (rowData.IsFinalState)
            {
                NLogger.LogBusiError("当前状态不允许撤单", "");
                e.Cancel = true;
            }
            else
            {
                if (e.Column.Header.ToString() == ResourceUtility.LoadString("strEntrustPrice"))
                {
                    rowData.NewEntrustPrice = rowData.EntrustPrice;
                }
                else if (e.Column.Header.ToString() == ResourceUtility.LoadString("strEntrustAmount"))
                {
                    rowData.NewEntrustAmount = rowData.EntrustAmount;
                }
            }
        }
        /// <summary>
        /// 多选撤单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtMutipleCancel_Click(object sender, RoutedEventArgs e)
        {
            // Builds the batch from selected orders, skipping those in a final state. For example,
            // selecting three orders where one is final produces two summary lines and two orders.
            // The view model is called only if at least one order remains.
            if (vm == null) { return; }
            if (OrderInfo.SelectedItems == null || (OrderInfo.SelectedItems != null && OrderInfo.SelectedItems.Count == 0))
            {
                return;
            }
            try
            {
                List<RspQryOrder> manyOrders = new List<RspQryOrder>();
                StringBuilder sb = new StringBuilder();
                // Each selected item is cast to RspQryOrder. Any other item type throws, and the
                // catch below logs the exception without rethrowing it.
                foreach (RspQryOrder item in OrderInfo.SelectedItems)
                {
                    if (item.IsFinalState) continue; 
                    string dir = ResourceUtility.LoadString("strUnknow");
                    // EntrustBs '1' is labelled buy, '2' sell, and any other value unknown.
                    if (item.EntrustBs == '2')
                    {
                        dir = ResourceUtility.LoadString("strSale");
                    }
                    else if (item.EntrustBs == '1')
                    {
                        dir = ResourceUtility.LoadString("strBuy");
                    }
                    sb.AppendLine(ResourceUtility.LoadString("strEntrustNumber") + ":" + item.EntrustNo + @" " + ResourceUtility.LoadString("strKLineCodeColon") + item.EntrustCode + @" " + ResourceUtility.LoadString("strKLinePriceColon") + item.EntrustPrice + @" "
                         + ResourceUtility.LoadString("strKLineSizeColon") + item.GuadanAmount + @" " + ResourceUtility.LoadString("strTradeDirection") + dir);
                    manyOrders.Add(item);
                }
                if (manyOrders.Count > 0)
                    vm.MutipleWithdraw(manyOrders,sb.ToString());
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(@"多选撤单失败",ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        public void UserChange(UserBase userBase)
        {
            vm.UserChanged(userBase);
        }

        public void MTPluginLoaded(object sender, RoutedEventArgs e)
        {
            // Loads view-model data and attaches the grid edit handlers. It then configures the
            // debounce timer, whose Tick stops it first so RunFilterQryOrder runs once per burst
            // of typing.
            vm.Loading();
            OrderInfo.BeginningEdit += OrderInfo_BeginningEdit;
            OrderInfo.PreparingCellForEdit += OrderInfo_PreparingCellForEdit;
            timer.Interval = new TimeSpan(0, 0, 0, 0, Energy);
            timer.Tick += (obj, arg) => { timer.Stop(); vm.RunFilterQryOrder(); };
        }

        private void OrderInfo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection gives null and raises nothing; otherwise the selected order
            // travels in DataClickEvent.
            RspQryOrder item = OrderInfo.SelectedItem as RspQryOrder;
            if (item != null)
            {
                DataEventArgs args = new DataEventArgs(DataClickEvent, item);
                args.Data = item;
                base.RaiseEvent(args);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.isLoaded) return;
            this.isLoaded = true;

            // Bottom placement moves the tool panel to row 2 with a 25-pixel bottom row and a
            // collapsed top row; any other placement does the reverse using row 0.
            if (this.ToolPlacement == MTDock.Bottom)
            {
                Grid.SetRow(this.toolPanel, 2);
                this.toolRowTop.Height = new GridLength(0, GridUnitType.Pixel);
                this.toolRowBottom.Height = new GridLength(25, GridUnitType.Pixel);
            }
            else
            {
                Grid.SetRow(this.toolPanel, 0);
                this.toolRowTop.Height = new GridLength(25, GridUnitType.Pixel);
                this.toolRowBottom.Height = new GridLength(0, GridUnitType.Pixel);
            }
        }

        /// <summary>
        /// Every keystroke restarts the 200 ms wait. For example, typing three characters 100 ms
        /// apart filters once, 200 ms after the last one.
        /// </summary>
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
