/*
 * Shows a grid of pending orders as a WPF plugin, with price and amount edits, bulk and cancel-all
 * withdrawal, and hotkeys. The constructor creates one QryGuaDanVM as the DataContext, and the
 * opening handler later loads data and wires handlers at background priority. A cell edit runs in
 * order: BeginningEdit seeds the New* fields, then CellEditEnding rounds them, asks for
 * confirmation and hands the order to a PriceChangeView. The hotkey members record the key map,
 * register each key with KeyManager, and send the cancel-all function to btAllCancel's command
 * only while the plugin is activated.
 */
using HSUCF.WPF.Controls;
using IUV.Common.Keys;
using Prironor.Business.Cmd;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Plugin.Trade.ViewModel.QueryVM;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// QryGuaDan.xaml 的交互逻辑
    /// </summary>
    public partial class QryGuaDan : HSUCF.WPF.Core.PluginBase, Prironor.DataModel.Interface.IPluginHotKey
    {
        /// <summary>
        /// 存储插件热键映射字典
        /// </summary>
        public List<HotKey> ControlKeys { get; set; }

        /// <summary>
        /// Built once in the constructor and shared as DataContext by the control and, after
        /// opening, by the four buttons.
        /// </summary>
        private QryGuaDanVM vm;

        public QryGuaDan()
        {
            InitializeComponent();
            vm = new QryGuaDanVM();
            this.DataContext = vm;
        }

        /// <summary>
        /// Subscribed in PluginOpened; it makes the control focusable and takes focus so key
        /// presses reach it, and if Focus() fails it retries through Keyboard.Focus and writes that
        /// call's result to the console.
        /// </summary>
        private void QryGuaDan_PluginActived(object sender, EventArgs e)
        {
            if (!(this.Focusable))
            {
                this.Focusable = true;
            }

            if (!(this.Focus()))
            {
                Console.WriteLine(this.ToString() + "  " + System.Windows.Input.Keyboard.Focus(this));
            }
        }

        public bool isnumber(string str)
        {
            try
            {
                Convert.ToDouble(str);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Works with PriceBox_GotFocus, which makes the box read-only, so the text becomes
        /// editable only after a double-click.
        /// </summary>
        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender == null)
            {
                return;
            }

            TextBox tb = sender as TextBox;
            if ((tb.IsReadOnly))
            {
                tb.IsReadOnly = false;
            }
            tb.Focus();
        }

        /// <summary>
        /// Filters typed characters for a price box: any key not explicitly let through below
        /// reaches the final line and is swallowed.
        /// </summary>
        private void PriceBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if ((tb != null))
            {
                String strOld = (tb).Text;
                // With Shift held every key is rejected, which also blocks the shifted symbols on
                // the digit row.
                if (((Keyboard.Modifiers != ModifierKeys.Shift)))
                {
                    Key key = e.Key;
                    switch (key)
                    {
                        // Enter returns without touching Handled, so it passes on unchanged (for
                        // example to commit a grid edit).
                        case Key.Enter:
                            return;
                        default:

                            // Top-row and numeric-keypad digits are both accepted; the single |
                            // and & give the same result as || and && here.
                            if (((key >= Key.D0) && (key <= Key.D9)) | ((key >= Key.NumPad0) & (key <= Key.NumPad9)))
                            {
                                e.Handled = false;
                                return;
                            }
                            else if ((key == Key.Delete) || (key == Key.Back) || (key == Key.Tab) || (key == Key.Left) || (key == Key.Right))
                            {
                                e.Handled = false;
                                return;
                            }
                            else if ((key == Key.OemMinus))
                            {
                                // A minus sign is accepted only with the caret at position 0 and
                                // no '-' already in the text, e.g. "" becomes "-" but "-5" cannot
                                // take a second one.
                                if (((tb).SelectionStart == 0 && strOld.IndexOf('-') == -1))
                                {
                                    e.Handled = false;
                                    return;
                                }
                            }
                            else if (key == Key.OemPeriod)
                            {
                                // A period is accepted only when the caret is not at the start and
                                // the text has no '.' yet: with "12" and the caret at 2 it gives
                                // "12.", but a second '.' is rejected.
                                if ((tb).SelectionStart != 0 && strOld.IndexOf('.') == -1)
                                {
                                    e.Handled = false;
                                    return;
                                }
                            }

                            break;
                    }
                }
            }

            // Reached by rejected keys and by a null or non-TextBox sender.
            e.Handled = true;



        }


        /// <summary>
        /// Each time the box gains focus it is locked again, so an edit needs a fresh double-click.
        /// </summary>
        private void PriceBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender == null)
            {
                return;
            }

            TextBox tb = sender as TextBox;
            if (!(tb.IsReadOnly))
            {
                tb.IsReadOnly = true;
            }
        }



        #region IPluginHotKey 成员

        /// <summary>
        /// Returns the function key that identifies this plugin when hotkeys are handed out.
        /// </summary>
        public EnumFunctionKey GetPluginKey()
        {
            return EnumFunctionKey.QueryLocalOrderAll;
        }

        /// <summary>
        /// Keeps the map for ExceteHotKey, then registers each key globally with a new
        /// ControlKeyCommand carrying its function key; for cancel-all it also appends the key to
        /// the button caption via HotKey.AddToDisplay.
        /// </summary>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null) return;
            ControlKeys = pluginKeys.ControlKeys;  //记录下键值与热键映射关系备
            foreach (var keyItem in pluginKeys.ControlKeys)
            {
                KeyManager.RegisterGlobalKey(this, ControlKeyCommand, keyItem.Key, keyItem.ModifierKey, keyItem.FunctionKey);
                switch (keyItem.FunctionKey)
                {
                    case EnumFunctionKey.QueryLocalOrderCancelAll:
                        this.btAllCancel.Content = HotKey.AddToDisplay(keyItem, this.btAllCancel.Content.ToString());
                        break;

                }
            }
        }

        /// <summary>
        /// Unregisters each key by key and modifier and strips the hotkey text from the cancel-all
        /// caption.
        /// </summary>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null) return;
            foreach (var keyItem in pluginKeys.ControlKeys)
            {
                KeyManager.UnRegisterGlobalKey(this, keyItem.Key, keyItem.ModifierKey);
                switch (keyItem.FunctionKey)
                {
                    case EnumFunctionKey.QueryLocalOrderCancelAll:
                        this.btAllCancel.Content = HotKey.RemoveFromDisplay(this.btAllCancel.Content.ToString());
                        break;

                }
            }
        }

        /// <summary>
        /// Looks for the first entry whose key and modifier both match; on that entry it stops
        /// searching, so later entries are never tried.
        /// </summary>
        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            if (ControlKeys == null) return false;
            foreach (var item in ControlKeys)
            {
                if (item.Key.Equals(key))
                {
                    if (item.ModifierKey.Equals(modifier))
                    {
                        // A match on an inactive plugin ends the loop and the method returns
                        // false.
                        if (!(base.IsActivated)) break;
                        switch (item.FunctionKey)
                        {
                            //全部撤单
                            case EnumFunctionKey.QueryLocalOrderCancelAll:
                                // Only cancel-all acts, by running the same command as the button;
                                // every other function key falls through to false.
                                this.btAllCancel.Command.Execute(null);
                                return true;
                            default:
                                break;
                        }
                        break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Each read builds a new RegisterKeyCommand; the parameter is cast to EnumFunctionKey, and
        /// only cancel-all does anything, and only while activated.
        /// </summary>
        public RegisterKeyCommand ControlKeyCommand
        {
            get
            {
                return new RegisterKeyCommand(
                    (para) =>
                    {
                        if (base.IsActivated)
                        {
                            switch ((EnumFunctionKey)para)
                            {
                                case EnumFunctionKey.QueryLocalOrderCancelAll:
                                    this.btAllCancel.Command.Execute(null);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }, this, false);
            }
        }

        #endregion

        #region 修改委托价格和数量
        private void OrderInfo_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            // Columns are matched by their localized header text, so the resource key must match
            // the header shown; for the withdraw-timer column the inner date picker gets keyboard
            // focus so typing goes straight into it.
            if (e.Column.Header.ToString() == ResourceUtility.LoadString("strWithDrawTimer"))
            {
                HsDatePicker withDrawTime = TreeHelper.FindChild<HsDatePicker>(e.EditingElement, "withdrawTimePicker");
                if (withDrawTime != null)
                {
                    Keyboard.Focus(withDrawTime);
                }
            }
        }


        private void OrderInfo_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // 判断列是否为空，如果为空则返回
            if (e.Column == null)
                return;

            // 获取列表行数据
            RspQryOrder model = e.Row.DataContext as RspQryOrder;
            if (null == model)
                return;

            // Orders in a final state cannot be edited: the edit is cancelled and a business error
            // is logged.
            if (model.IsFinalState)
            {
                NLogger.LogBusiError("当前状态不允许撤单","");
                e.Cancel = true;
                return;
            }

            if (e.Column.Header.ToString() == ResourceUtility.LoadString("strEntrustPrice"))
            {
                // Seeding the new value from the current one lets the editor start from the live
                // price, and lets CellEditEnding detect "no change" by comparing the two.
                model.NewEntrustPrice = model.EntrustPrice;
                return;
            }

            if (e.Column.Header.ToString() == ResourceUtility.LoadString("strEntrustAmount"))
            {
                model.NewEntrustAmount = model.EntrustAmount;
                return;
            }
        }

        /// <summary>
        /// 单元格编辑事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OrderInfo_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataGridColumn editingColumn = e.Column;
            // Price and amount edits follow the same steps: round the new value, do nothing if it
            // equals the original, re-check the final state, confirm, then open the change view.
            if (editingColumn != null && editingColumn.Header.ToString() == ResourceUtility.LoadString("strEntrustPrice"))
            {
                RspQryOrder model = e.Row.DataContext as RspQryOrder;
                if (null != model)
                {
                    // 根据最小变动价位，对价格进行四舍五入
                    double priceTick = PublicDataService.GetInstance().GetStepPrice(model.EntrustCode, model.ExchangeType);
                    model.NewEntrustPrice = Prironor.Common.Extend.Util.RoundByTick(model.NewEntrustPrice, priceTick);
                    // If rounding brings the price back to the original, no dialog appears and
                    // nothing is sent.
                    if (model.EntrustPrice != model.NewEntrustPrice)
                    {
                        if (model.IsFinalState)
                        {
                            HsMessageBox.Show("当前状态不允许撤单改价！");
                            return;
                        }

                        // 询问用户是否要修改价格
                        if (HsMessageBox.Show(string.Format("修改委托价格为[{0}]？", model.NewEntrustPrice), "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                        {
                            // When PriceChangeModel.GetInstance returns null, the view is built
                            // with the order and value; otherwise it is built empty and filled
                            // through setInfo, and OtherVmAction runs in both cases.
                            PriceChangeModel mdl = PriceChangeModel.GetInstance();
                            PriceChangeView pv = null;
                            if (mdl == null)
                            {
                                pv = new PriceChangeView(model, model.NewEntrustPrice);
                            }
                            else
                            {
                                pv = new PriceChangeView();
                                pv.setInfo(model, model.NewEntrustPrice);
                            }
                            pv.OtherVmAction();
                        }
                    }
                }
            }
            else if (editingColumn != null && editingColumn.Header.ToString() == ResourceUtility.LoadString("strEntrustAmount"))
            {
                RspQryOrder model = e.Row.DataContext as RspQryOrder;
                if (null != model)
                {
                    // Falls back to a lot of 1 share when there is no snapshot or its lot size is
                    // not positive, which leaves the amount unchanged by the rounding below.
                    int size = 1;

                    // 股票每手数量，在hq时候获取到
                    RspQryHQSnapshot currentHQ = PublicDataService.GetInstance().GetLastHQ(model.EntrustCode, model.ExchangeType);
                    if (currentHQ != null && currentHQ.SharesPerHand > 0)
                    {
                        size = currentHQ.SharesPerHand;
                    }

                    // 委托数量四舍五入到手
                    model.NewEntrustAmount = (int)Decimal.Round(((Decimal)(model.NewEntrustAmount)) / size, 0) * size;
                    if (model.NewEntrustAmount != model.EntrustAmount)
                    {
                        if (model.IsFinalState)
                        {
                            HsMessageBox.Show("当前状态不允许撤单改价！");
                            return;
                        }

                        // 询问用户是否要修改数量
                        if (HsMessageBox.Show(string.Format("修改委托数量为[{0}]？", model.NewEntrustAmount), "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                        {
                            PriceChangeModel mdl = PriceChangeModel.GetInstance();
                            PriceChangeView pv = null;
                            if (mdl == null)
                            {
                                pv = new PriceChangeView(model, model.NewEntrustAmount);
                            }
                            else
                            {
                                pv = new PriceChangeView();
                                pv.setInfo(model, model.NewEntrustAmount);
                            }
                            pv.OtherVmAction();
                        }
                    }
                }
            }
        }
        #endregion

        #region 按钮点击事件
        private void BtMutipleCancel_Click(object sender, RoutedEventArgs e)
        {
            var vm = this.DataContext as QryGuaDanVM;
            if (vm == null)
            {
                return;
            }
            // With nothing selected the click does nothing.
            if (this.OrderInfo.SelectedItems == null || this.OrderInfo.SelectedItems.Count == 0)
            {
                return;
            }
            try
            {
                List<RspQryOrder> lst = new List<RspQryOrder>();
                StringBuilder strMsg = new StringBuilder();
                // Final-state orders are skipped, and each remaining order adds one line to the
                // confirmation text, showing entrust number, code, price, pending amount and side.
                foreach (RspQryOrder dt in this.OrderInfo.SelectedItems)
                {
                    if (!dt.IsFinalState)
                    {
                        string strBs = ResourceUtility.LoadString("strUnknow");
                        // Side '2' is shown as sell and '1' as buy; any other value is shown as
                        // unknown.
                        if (dt.EntrustBs == '2')
                        {
                            strBs = ResourceUtility.LoadString("strSale");
                        }
                        else if (dt.EntrustBs == '1')
                        {
                            strBs = ResourceUtility.LoadString("strBuy");
                        }
                        strMsg.AppendLine(ResourceUtility.LoadString("strEntrustNumber") + ":" + dt.EntrustNo + " " +
                        ResourceUtility.LoadString("strKLineCodeColon") + dt.EntrustCode + " " + ResourceUtility.LoadString("strKLinePriceColon") + dt.EntrustPrice + " " +
                        ResourceUtility.LoadString("strKLineSizeColon") + dt.GuadanAmount + " " +
                        ResourceUtility.LoadString("strTradeDirection") + strBs);
                        lst.Add(dt);
                    }
                }
                // The view model is called only when at least one cancellable order is left, and
                // it receives both the orders and the prepared message text.
                if (lst.Count > 0)
                {
                    vm.MutipleWithdraw(lst, strMsg.ToString());
                }


            }
            catch (Exception ex)
            {
                // Any exception, including a selected item that is not an RspQryOrder, is logged
                // as a system error and not rethrown.
                NLogger.LogSysError("多选撤单失败", ex.Message + "\r\n" + ex.StackTrace);
            }
        }
        #endregion

        private void PluginBase_PluginOpened(object sender, RoutedEventArgs e)
        {
            // Queued at Background priority, so loading and wiring run after the dispatcher's
            // pending higher-priority work instead of inside the open event.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                vm.Loading();
                this.PluginActived += QryGuaDan_PluginActived;
                this.btMutipleCancel.DataContext = vm;
                this.btAllCancel.DataContext = vm;
                this.btnImport.DataContext = vm;
                this.btnExport.DataContext = vm;

                // PreparingCellForEdit is hooked here in code, so focusing the withdraw-timer
                // picker starts working only after the plugin has opened.
                this.OrderInfo.PreparingCellForEdit += new EventHandler<DataGridPreparingCellForEditEventArgs>(OrderInfo_PreparingCellForEdit);
            }));
        }
    }
}
