/*
 * Shows the shared list of ConditionInfo items in a grid, switches it between Entrust and
 * StopLossEntrust rows, and lets the user act on or edit a selected row. On open,
 * PluginBase_PluginOpened subscribes RefreshConditon to the ConditionModel singleton's
 * ConditionsChanged event, loads the list, binds the grid and applies the Entrust filter.
 * PluginBase_PluginClosed removes that subscription. Context-menu handlers pass the selected row
 * to ConditionModel and log the action. Cell edits are checked, written back through UpdateDB, and
 * reverted on rejection. Hot keys Key299 and Key300 check one of the two radio buttons, and the
 * Checked handler then applies the matching filter.
 */
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.Trade.ViewModel;
using HSUCF.WPF.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd;
using HSUCF.WPF.Core.MVVM;
using IUV.Common.Keys;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Interface;
using Prironor.Log;

namespace Prironor.Plugin.Trade.View
{
    public partial class ConditonEntrustView : PluginBase,IPluginHotKey
    {
        /// <summary>
        /// Holds the ConditionModel singleton; PluginBase_PluginOpened assigns GetInstance again.
        /// vm.list is the collection the grid shows, so every holder of the singleton sees the same
        /// items.
        /// </summary>
        public ConditionModel vm = ConditionModel.GetInstance();

        public ConditonEntrustView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on PluginActived, which is hooked up in PluginBase_PluginOpened. If the view cannot
        /// take keyboard focus, it becomes a focus scope and CDEntrustRad is made its logically
        /// focused element.
        /// </summary>
        void ConditonEntrustView_PluginActived(object sender, EventArgs e)
        {
            if (!this.Focusable)
            {
                this.Focusable = true;
            }

            if (!this.Focus())
            {
                FocusManager.SetIsFocusScope(this, true);
                FocusManager.SetFocusedElement(this, this.CDEntrustRad);
            }
        }


        /// <summary>
        /// Rebuilds vm.list from GetAllConditionEntrust on the UI thread. A null or empty result
        /// leaves the list empty after the Clear.
        /// </summary>
        void GetDataContext()
        {
           
            // Dispatcher.Invoke blocks the caller until the delegate finishes. Callers such as
            // RefreshConditon and table_CellEditEnding therefore continue only after the list has
            // been reloaded.
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                vm.list.Clear();
                 var dbInfos= ConditionModel.GetInstance().GetAllConditionEntrust();
                if (dbInfos != null && dbInfos.Count >0)
                {
                    foreach (var info in dbInfos)
                    {
                        // This call is already on the dispatcher thread, so the inner Invoke runs
                        // at once and items keep their returned order.
                        Application.Current.Dispatcher.Invoke((Action) (() =>
                        {
                            // Contains uses ConditionInfo equality, so an item that appears twice
                            // in the returned collection is added only once.
                            if (!vm.list.Contains(info))
                            {
                               vm.list.Add(info);
                              
                                   
                            }
                        }));
                    }
                }
            }));
        }

        /// <summary>
        /// Handles ConditionsChanged by applying the pushed change on the UI thread: add first,
        /// then remove. When IsReload is true, a full reload follows and replaces the list,
        /// including the item just added.
        /// </summary>
        private void RefreshConditon(ConditionInfo add, ConditionInfo del, bool IsReload)
        {
            Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    if (add != null)
                    {
                        vm.list.Add(add);
                    }
                    if (del != null)
                    {
                        vm.list.Remove(del);
                    }
                }));

            if (IsReload)
            {

                GetDataContext();
            }
           
        }

        /// <summary>
        /// Without this unsubscription the singleton would keep a reference to the closed view and
        /// keep calling RefreshConditon on it.
        /// </summary>
        void PluginBase_PluginClosed(object sender, EventArgs e)
        {
           ConditionModel.GetInstance().ConditionsChanged -= RefreshConditon;
        }

        /// <summary>
        /// Also called directly from PluginBase_PluginOpened with CDEntrustRad and a null event
        /// argument; e is never read. The filter goes on the default view of vm.list, which WPF
        /// shares among all bindings to that same collection.
        /// </summary>
        private void HsRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (sender == null)
                return;

            ICollectionView view = CollectionViewSource.GetDefaultView(vm.list);
            if (view == null)
                return;

            // The senders are compared by reference, so any other sender leaves the filter and the
            // columns unchanged.
            if (sender == CDEntrustRad)
            {
                // Entrust mode hides BusPxCol and shows ConditionCol. Stop-loss mode does the
                // reverse, and vm.StopLossChecked tracks which mode is active.
                view.Filter = new Predicate<object>(info => 
                    (info as ConditionInfo).BookType == BooksType.Entrust
                        ? true
                        : false);

                this.BusPxCol.Visibility = Visibility.Collapsed;
                this.ConditionCol.Visibility=Visibility.Visible;
                vm.StopLossChecked = false;
            }
            else if (sender == SLEntrustRad)
            {
                view.Filter = new Predicate<object>(info =>
                    (info as ConditionInfo).BookType == BooksType.StopLossEntrust
                        ? true
                        : false);

                this.BusPxCol.Visibility = Visibility.Visible;
                this.ConditionCol.Visibility = Visibility.Collapsed;
                vm.StopLossChecked = true;

            }
        }
        private void DataGridRow_MouseRightButtonUp(object sender, MouseButtonEventArgs e)

        {
           
        }


        /// <summary>
        /// Set only by RegisterPluginHotKey when it receives a non-null key list. ExceteHotKey
        /// returns false while this is null.
        /// </summary>
        public List<HotKey> ControlKeys { get; set; }
        public EnumFunctionKey GetPluginKey()
        {
            return EnumFunctionKey.Key303;
        }

        /// <summary>
        /// Registers each key globally with a new ControlKeyCommand, because the getter builds a
        /// new instance on every access. For Key299 and Key300, the key text is also added to the
        /// caption of CDEntrustRad or SLEntrustRad.
        /// </summary>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
                return;
            ControlKeys = pluginKeys.ControlKeys;

            foreach (HotKey hotKey in pluginKeys.ControlKeys)
            {

                KeyManager.RegisterGlobalKey(this, ControlKeyCommand, hotKey.Key, hotKey.ModifierKey, hotKey.FunctionKey);

                switch (hotKey.FunctionKey)
                {
                    case EnumFunctionKey.Key299:
                        CDEntrustRad.Content = HotKey.AddToDisplay(hotKey, CDEntrustRad.Content.ToString());

                        break;
                    case EnumFunctionKey.Key300:
                        SLEntrustRad.Content = HotKey.AddToDisplay(hotKey, SLEntrustRad.Content.ToString());

                        break;
                }
            }
        }

        /// <summary>
        /// Undoes the registration by key and modifier and strips the hot-key text from the two
        /// radio captions. ControlKeys is left as it is.
        /// </summary>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
                return;
            foreach (HotKey hotKey in pluginKeys.ControlKeys)
            {
                KeyManager.UnRegisterGlobalKey(this, hotKey.Key, hotKey.ModifierKey);

                switch (hotKey.FunctionKey)
                {
                    case EnumFunctionKey.Key299:
                        CDEntrustRad.Content = HotKey.RemoveFromDisplay(CDEntrustRad.Content.ToString());

                        break;
                    case EnumFunctionKey.Key300:
                        SLEntrustRad.Content = HotKey.RemoveFromDisplay(SLEntrustRad.Content.ToString());

                        break;
                }
            }
        }

        /// <summary>
        /// Finds the first entry whose key and modifier both match, then stops scanning whatever
        /// the outcome. For example, a Key299 match while the plugin is activated checks
        /// CDEntrustRad, which fires HsRadioButton_Checked, and returns true. An inactive plugin,
        /// or any other function key, returns false.
        /// </summary>
        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            if (ControlKeys == null)
                return false;
            foreach (HotKey hotKey in ControlKeys)
            {
                if (hotKey.Key.Equals(key))
                {
                    if (hotKey.ModifierKey.Equals(modifier))
                    {
                        //验证插件是否被激活
                        if (!this.IsActivated) break;
                        switch (hotKey.FunctionKey)
                        {
                            case EnumFunctionKey.Key299:
                                CDEntrustRad.IsChecked = true;
                                return true;

                            case EnumFunctionKey.Key300:
                                SLEntrustRad.IsChecked = true;
                                return true;

                        }
                        break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The action casts its parameter to EnumFunctionKey and, like ExceteHotKey, only acts
        /// while the plugin is activated. Checking a radio button is enough, because its Checked
        /// handler applies the filter and the column changes.
        /// </summary>
        public RegisterKeyCommand ControlKeyCommand
        {
            get
            {
                return new RegisterKeyCommand
                    (
                        para =>
                            {
                                //验证插件是否被激活
                                if (this.IsActivated)
                                {
                                    switch ((EnumFunctionKey)para)
                                    {
                                        case EnumFunctionKey.Key299:
                                            CDEntrustRad.IsChecked = true;
                                            break;

                                        case EnumFunctionKey.Key300:
                                            SLEntrustRad.IsChecked = true;
                                            break;

                                       
                                    }
                                }
                                
                            }, this, false);
            }

        }

        /// <summary>
        /// Decides which menu items to show. The right-click counts as being on a row when
        /// RowHeight times (item count minus scroll offset) reaches CursorTop. For example, with
        /// height 20, 10 items and offset 4, the limit is 120, so a cursor at 130 hides every
        /// action item.
        /// </summary>
        private void Table_OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if ((table.RowHeight * (table.Items.Count - table.VerticalScrollBar.Value)) >= e.CursorTop)
            {
                if (table.SelectedItem != null)
                {
                    if (table.SelectedItem is ConditionInfo)
                    {
                        ConditionInfo info = table.SelectedItem as ConditionInfo;

                        // Send and ReStart appear only while SLEntrustRad is unchecked; a null
                        // IsChecked counts as unchecked. Stop shows only for Ready rows and Start
                        // only for Stop rows. For any other status, only Delete changes and the
                        // other items keep their previous visibility. _miModify and _miRefresh are
                        // never toggled here.
                        switch (info.CDStatu)
                        {
                            case ConditionStatu.Ready:
                                if (this.SLEntrustRad.IsChecked == null || this.SLEntrustRad.IsChecked.Value == false)
                                {
                                    this._miSend.Visibility = Visibility.Visible;

                                }
                                else
                                {
                                    this._miSend.Visibility = Visibility.Collapsed;
                                }

                                this._miStop.Visibility = Visibility.Visible;
                                this._miStart.Visibility = Visibility.Collapsed;
                                this._miReStart.Visibility = Visibility.Collapsed;
                                break;
                            case ConditionStatu.Stop:
                                if (this.SLEntrustRad.IsChecked == null || this.SLEntrustRad.IsChecked.Value == false)
                                {
                                    this._miSend.Visibility = Visibility.Visible;

                                }
                                else
                                {
                                    this._miSend.Visibility = Visibility.Collapsed;
                                }

                                this._miStart.Visibility = Visibility.Visible;
                                this._miStop.Visibility = Visibility.Collapsed;
                                this._miReStart.Visibility = Visibility.Collapsed;
                                break;
                            case ConditionStatu.Triggered:
                                if (this.SLEntrustRad.IsChecked == null || this.SLEntrustRad.IsChecked.Value == false)
                                {
                                    this._miReStart.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    this._miReStart.Visibility = Visibility.Collapsed;
                                }

                                this._miSend.Visibility = Visibility.Collapsed;
                                this._miStop.Visibility = Visibility.Collapsed;
                                this._miStart.Visibility = Visibility.Collapsed;
                                break;
                            default:
                                break;
                        }

                        // Delete is shown for any selected ConditionInfo, whatever its status. If
                        // the selected item is not a ConditionInfo, no item changes.
                        this._miDelete.Visibility = Visibility.Visible;

                    }
                }
                else
                {
                    this._miReStart.Visibility = Visibility.Collapsed;

                    this._miSend.Visibility = Visibility.Collapsed;
                    this._miStop.Visibility = Visibility.Collapsed;
                    this._miStart.Visibility = Visibility.Collapsed;
                    this._miDelete.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                this._miReStart.Visibility = Visibility.Collapsed;

                this._miSend.Visibility = Visibility.Collapsed;
                this._miStop.Visibility = Visibility.Collapsed;
                this._miStart.Visibility = Visibility.Collapsed;
                this._miDelete.Visibility = Visibility.Collapsed;
            }

        }


        /// <summary>
        /// Logs the row, then passes it to MualEntrustAction. The Send item is offered only for
        /// Ready or Stop rows outside stop-loss mode.
        /// </summary>
        private void _miSend_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.table != null && this.table.SelectedItem != null)
            {
                ConditionInfo info = this.table.SelectedItem as ConditionInfo;
                if (info != null)
                {

                    NLogger.LogBusiBasic(string.Format("[条件单发送]编号:{0},类型:{1},合约:{2} ", info.ConditionID, info.CDType.ToString(), info.EntrustCode));
                    ConditionModel.GetInstance().MualEntrustAction(info);
                }

            }
        }

        /// <summary>
        /// Sets the status to Stop through the model. The grid changes only through bindings or
        /// model notifications, not through this handler.
        /// </summary>
        private void _miStop_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.table != null && this.table.SelectedItem != null)
            {
                ConditionInfo info = this.table.SelectedItem as ConditionInfo;
                if (info != null)
                {

                    NLogger.LogBusiBasic(string.Format("[条件单停止]编号:{0},类型:{1},合约:{2} ", info.ConditionID, info.CDType.ToString(), info.EntrustCode));
                    ConditionModel.GetInstance().ModifyConditionInfoStatu(info, ConditionStatu.Stop);
                }

            }
        }

        /// <summary>
        /// Sets the status back to Ready, which the context menu offers only for rows in the Stop
        /// status.
        /// </summary>
        private void _miStart_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.table != null && this.table.SelectedItem != null)
            {
                ConditionInfo info = this.table.SelectedItem as ConditionInfo;
                if (info != null)
                {
                    NLogger.LogBusiBasic(string.Format("[条件单启动]编号:{0},类型:{1},合约:{2} ", info.ConditionID, info.CDType.ToString(), info.EntrustCode));
                    ConditionModel.GetInstance().ModifyConditionInfoStatu(info, ConditionStatu.Ready);
                }

            }
        }

        /// <summary>
        /// ShowDialog blocks until ConditionView closes. Items.Refresh then redraws the rows so any
        /// changes made in the dialog to the same ConditionInfo object appear.
        /// </summary>
        private void _miModify_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.table != null && this.table.SelectedItem != null)
            {
                ConditionInfo info = this.table.SelectedItem as ConditionInfo;
                if (info != null)
                {
                    NLogger.LogBusiBasic(string.Format("[条件单发起修改]编号:{0},类型:{1},合约:{2} ", info.ConditionID, info.CDType.ToString(), info.EntrustCode));

                    Window win = new ConditionView(info);
                    win.Owner = PBoxContext.MainWindow;
                    win.ShowDialog();
                    table.Items.Refresh();
                }
            }
        }

        /// <summary>
        /// AgainTrigger is used for Triggered rows, the only status for which the context menu
        /// shows ReStart.
        /// </summary>
        private void _miReStart_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.table != null && this.table.SelectedItem != null)
            {
                ConditionInfo info = this.table.SelectedItem as ConditionInfo;
                if (info != null)
                {
                    NLogger.LogBusiBasic(string.Format("[条件单重新启动]编号:{0},类型:{1},合约:{2} ", info.ConditionID, info.CDType.ToString(), info.EntrustCode));
                    ConditionModel.GetInstance().AgainTrigger(info);
                }

            }
        }

        /// <summary>
        /// Discards the current contents of vm.list and reloads everything from ConditionModel.
        /// </summary>
        private void _miRefresh_OnClick(object sender, RoutedEventArgs e)
        {
            GetDataContext();
        }

        /// <summary>
        /// The model call comes before the log line, and vm.list is not touched here.
        /// </summary>
        private void _miDelete_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.table != null && this.table.SelectedItem != null)
            {
                ConditionInfo info = this.table.SelectedItem as ConditionInfo;
                if (info != null)
                {

                    ConditionModel.GetInstance().DelConditionEntrust(info);
                    NLogger.LogBusiBasic(string.Format("[条件单删除]：编号:{0},类型:{1},合约:{2} ", info.ConditionID, info.CDType.ToString(), info.EntrustCode));
                }
            }
        }

        /// <summary>
        /// Assigns AreAllSelected to itself so its setter runs again after a binding pushes a value
        /// from the grid.
        /// </summary>
        private void table_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            vm.AreAllSelected = vm.AreAllSelected;
        }

        /// <summary>
        /// The order matters: subscribing first lets later model changes reach RefreshConditon.
        /// DataContext and the list must exist before ItemsSource binds to vm.list. The Entrust
        /// filter is applied whatever IsChecked says.
        /// </summary>
        private void PluginBase_PluginOpened(object sender, RoutedEventArgs e)
        {
            vm = ConditionModel.GetInstance();
            vm.ConditionsChanged += RefreshConditon;
            this.DataContext = vm;

            GetDataContext();

            table.ItemsSource = vm.list;
            table.RowStyle = (Style) FindResource("TipDataGridRowStyle");

            HsRadioButton_Checked(CDEntrustRad, null);

            // This handler is added each time the plugin opens, and this file never removes it.
            this.PluginActived += new EventHandler(ConditonEntrustView_PluginActived);
            btnImport.DataContext = vm;
            btnExport.DataContext = vm;
            btnDelete.DataContext = vm;
        }

        /// <summary>
        /// Finds which column was edited by looking up a named HsNumericUpDown inside the editing
        /// element. The price branch returns early, so at most one column is handled per edit.
        /// Every rejected value is written back to the control from the stored field.
        /// </summary>
        private void table_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            ConditionInfo info = e.Row.DataContext as ConditionInfo;
            if (info == null)
                return;

            HsNumericUpDown SG = TreeHelper.FindChild<HsNumericUpDown>(e.EditingElement, "GridLastPriceEx");
            if (SG != null)
            {
                // On a Triggered row, only a changed value is refused. An unchanged value falls
                // through to the later checks and to the save.
                if (info.CDStatu == ConditionStatu.Triggered && info.LastPriceEx !=(double)SG.Value)
                {
                    HsMessageBox.Show("条件单已触发！");
                    SG.Value =(decimal) info.LastPriceEx;
                    return;
                }
               
                // Zero or negative prices are reverted without any message.
                if (SG.Value <=0)
                {
                    SG.Value = (decimal)info.LastPriceEx;
                    return;
                }
              
                // If no snapshot is returned, the market check is skipped and the new price is
                // saved.
                RspQryHQSnapshot rsp = PublicDataService.GetInstance().GetLastHQ(info.EntrustCode,"");
                if(rsp!=null)
                {
                    // Builds one string with no separators, such as "10.5" + LastExpress + "10"
                    // for LastPx 10.5 and a new value of 10. If ExpressCal returns true for this
                    // string, the trigger would already be met, so the edit is refused.
                    var express = string.Concat(rsp.LastPx, info.LastExpress, (double)SG.Value);
                    if (ConditionModel.GetInstance().ExpressCal(express, null))
                    {
                        HsMessageBox.Show(string.Format("当前最新价{0}已经满足！", rsp.LastPx));
                        SG.Value = (decimal)info.LastPriceEx;
                        return;
                    }
                }

                NLogger.LogBusiBasic(string.Format("[条件单修改]: 编号:{0},类型:{1},合约:{2} 价格{3} --> {4} ", info.ConditionID, info.CDType.ToString(), info.EntrustCode, info.LastPriceEx,(double)SG.Value));

                // After the price is saved, the whole list is reloaded so the grid shows the
                // stored state.
                info.LastPriceEx = (double)SG.Value;
                vm.UpdateDB(info);
                GetDataContext();
                return;
            }
            SG = TreeHelper.FindChild<HsNumericUpDown>(e.EditingElement, "GridEntrustAmount");
            if (SG != null)
            {
                if (info.CDStatu == ConditionStatu.Triggered && info.EntrustAmount != (double)SG.Value)
                {
                    HsMessageBox.Show("条件单已触发！");
                    SG.Value = (decimal)info.EntrustAmount;
                    return;
                }

                if (SG.Value <= 0)
                {
                    SG.Value = (decimal)info.EntrustAmount;
                    return;
                }

                NLogger.LogBusiBasic(string.Format("[条件单修改]: 编号:{0},类型:{1},合约:{2} 数量{3} --> {4} ", info.ConditionID, info.CDType.ToString(), info.EntrustCode, info.EntrustAmount, (int)SG.Value));
                // The cast from decimal to int truncates toward zero, so 12.7 is stored as 12.
                // This branch does not reload the list.
                info.EntrustAmount =(int) SG.Value;
                vm.UpdateDB(info);
                return;
            }
        }

        /// <summary>
        /// Blocks an edit before it starts. The trigger-price column is found by comparing its
        /// header text with the localized strTriggerPrice string, so that column is editable only
        /// for CoditionType.Price rows. No cell on a Triggered row can be edited.
        /// </summary>
        private void table_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {

            if (e.Column == null)
                return;
            ConditionInfo info = e.Row.DataContext as ConditionInfo;
            if (info == null)
                 return;

            string header = e.Column.Header.ToString();
            if (info.CDType !=CoditionType.Price  && header == ResourceUtility.LoadString("strTriggerPrice"))
            {
                e.Cancel = true;
                return;
            }
            if (info.CDStatu == ConditionStatu.Triggered)
            {
                e.Cancel = true;
                return;
            }
        }
    }
}
