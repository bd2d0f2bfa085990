/*
 * Shows trade records in four grids, with only one visible at a time according to which of four
 * radio buttons is checked. Plugin hotkeys are registered through KeyManager, and each one checks
 * a radio button. Typing in the filter box restarts a shared DispatcherTimer, and its Tick handler
 * (attached in MTPluginLoaded) runs vm.FilterBusiness once the typing pauses. Each grid can be
 * exported to CSV while the view model's data lock is held. Selecting a row raises DataClickEvent
 * carrying the selected RspQryBusiness.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using HSUCF.WPF.Controls;
using IUV.Common.Keys;
using Microsoft.Win32;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.CustomControls.MTControl;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.Trade.UCOptionView
{
    public partial class QryBusiness : MTUserControlEx, IPluginHotKey
    {
        /// <summary>
        /// Debounce delay in milliseconds for the filter timer. For example, keystrokes 100 ms
        /// apart produce a single filter pass 200 ms after the last one.
        /// </summary>
        const int Energy = 200;     //能量键波动
        /// <summary>
        /// Shared by filterTxt_TextChanged, which restarts it, and the Tick handler from
        /// MTPluginLoaded, which stops it and filters.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer();      //用于波动
        /// <summary>
        /// Also the DataContext, and its GetDataLock object guards reading grid data during CSV
        /// export.
        /// </summary>
        OptionQryTradeVM vm;
        /// <summary>
        /// Makes UserControl_Loaded apply the toolbar layout only once per instance, even if Loaded
        /// is raised again.
        /// </summary>
        private bool isLoaded = false;
        /// <summary>
        /// 构造方法
        /// </summary>
        public QryBusiness()
        {
            InitializeComponent();
            // The view model is created before DataContext is assigned, so bindings resolve
            // against it from the start.
            vm = new OptionQryTradeVM();
            DataContext = vm;
            // Grid visibility and vm.Loading wait for MtLoaded, when the named elements from
            // InitializeComponent are in place.
            MtLoaded += MTPluginLoaded;
        }

        /// <summary>
        /// Makes the control focusable on activation, because both hotkey paths do nothing while
        /// Focusable is false. If Focus fails, the control becomes a focus scope with rbtnAll as
        /// its logical focused element.
        /// </summary>
        private void QryBusiness_PluginActived(object sender, EventArgs e)
        {
            if (!Focusable)
            {
                Focusable = true;
            }
            if (!Focus())
            {
                FocusManager.SetIsFocusScope(this, true);
                FocusManager.SetFocusedElement(this, rbtnAll);
            }
        }
        /// <summary>
        /// Filled by RegisterPluginHotKey and searched by ExceteHotKey; while it is null,
        /// ExceteHotKey returns false.
        /// </summary>
        public List<HotKey> ControlKeys { get; set; }
        /// <summary>
        /// 获取注册的快捷键所属的Plugin函数键
        /// </summary>
        /// <returns>注册的快捷键所属的Plugin函数键</returns>
        public EnumFunctionKey GetPluginKey()
        {
            // Function key that identifies this plugin's hotkey group.
            return EnumFunctionKey.Plugin歷史申報查詢;
        }
        /// <summary>
        /// 注册快捷键
        /// </summary>
        /// <param name="pluginKeys">Plugin快捷键</param>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            // Null input returns early and leaves any previously stored ControlKeys as they were.
            if (pluginKeys == null || pluginKeys.ControlKeys == null) return;
            ControlKeys = pluginKeys.ControlKeys;
            foreach (var hotKey in pluginKeys.ControlKeys)
            {
                // Each key is registered globally with ControlKeyCommand, which receives the key's
                // FunctionKey as its parameter. The matching radio button label is then extended
                // with the key text through AddToDisplay.
                KeyManager.RegisterGlobalKey(this, ControlKeyCommand, hotKey.Key, hotKey.ModifierKey, hotKey.FunctionKey);
                // Function keys other than these four are still registered but change no label.
                switch (hotKey.FunctionKey)
                {
                    case EnumFunctionKey.Plugin歷史申報查詢_全部:
                        rbtnAll.Content = HotKey.AddToDisplay(hotKey, rbtnAll.Content.ToString());
                        break;
                    case EnumFunctionKey.Plugin歷史申報查詢_期權:
                        rbtnContract.Content = HotKey.AddToDisplay(hotKey, rbtnContract.Content.ToString());
                        break;
                    case EnumFunctionKey.Plugin歷史申報查詢_指令:
                        rbtnEntrust.Content = HotKey.AddToDisplay(hotKey, rbtnEntrust.Content.ToString());
                        break;
                    case EnumFunctionKey.Plugin歷史申報查詢_價格:
                        rbtnPrice.Content = HotKey.AddToDisplay(hotKey, rbtnPrice.Content.ToString());
                        break;

                }
            }
        }


        /// <summary>
        /// 反注册快捷键
        /// </summary>
        /// <param name="pluginKeys">Plugin快捷键</param>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            // ControlKeys is not cleared here, so ExceteHotKey can still match these keys after
            // they are unregistered.
            if (pluginKeys == null || pluginKeys.ControlKeys == null) return;
            foreach (var hotKey in pluginKeys.ControlKeys)
            {
                KeyManager.UnRegisterGlobalKey(this, hotKey.Key, hotKey.ModifierKey);
                switch (hotKey.FunctionKey)
                {
                    case EnumFunctionKey.Plugin歷史申報查詢_全部:
                        // Labels are rebuilt from their current text, undoing what AddToDisplay
                        // appended.
                        rbtnAll.Content = HotKey.RemoveFromDisplay(rbtnAll.Content.ToString());
                        break;
                    case EnumFunctionKey.Plugin歷史申報查詢_期權:
                        rbtnContract.Content = HotKey.RemoveFromDisplay(rbtnContract.Content.ToString());
                        break;
                    case EnumFunctionKey.Plugin歷史申報查詢_指令:
                        rbtnEntrust.Content = HotKey.RemoveFromDisplay(rbtnEntrust.Content.ToString());
                        break;
                    case EnumFunctionKey.Plugin歷史申報查詢_價格:
                        rbtnPrice.Content = HotKey.RemoveFromDisplay(rbtnPrice.Content.ToString());
                        break;

                }
            }
        }

        /// <summary>
        /// 执行快捷键
        /// </summary>
        /// <param name="key">快捷键的首键</param>
        /// <param name="modifier">修饰键 默认为非修饰键</param>
        /// <returns>快捷键是否存在  true 可执行  false 不可执行</returns>
        public bool ExceteHotKey(System.Windows.Input.Key key,
            System.Windows.Input.ModifierKeys modifier = System.Windows.Input.ModifierKeys.None)
        {
            // The first entry matching both key and modifier decides the result. For example, with
            // Ctrl+A mapped to the 全部 key, passing Key.A with ModifierKeys.Control checks rbtnAll
            // and returns true, while Key.A with None does not match.
            if (ControlKeys == null) return false;
            foreach (var control in ControlKeys)
            {
                if (control.Key.Equals(key) && control.ModifierKey.Equals(modifier))
                {
                    if (!Focusable)
                    {
                        // Leaving the loop here makes the method return false for a matched key
                        // whenever the control is not focusable.
                        break;
                    }
                    switch (control.FunctionKey)
                    {
                        case EnumFunctionKey.Plugin歷史申報查詢_全部:
                            rbtnAll.IsChecked = true;
                            return true;
                        case EnumFunctionKey.Plugin歷史申報查詢_期權:
                            rbtnContract.IsChecked = true;
                            return true;
                        case EnumFunctionKey.Plugin歷史申報查詢_指令:
                            rbtnEntrust.IsChecked = true;
                            return true;
                        case EnumFunctionKey.Plugin歷史申報查詢_價格:
                            rbtnPrice.IsChecked = true;
                            return true;
                        default:
                            // A matched entry with any other function key returns false
                            // immediately, without trying later entries.
                            return false;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 定义一个委托
        /// </summary>
        public RegisterKeyCommand ControlKeyCommand
        {
            get
            {
                // A new command is built on every get. The lambda unboxes its parameter as
                // EnumFunctionKey, so the parameter must be that enum type. Setting IsChecked is
                // the same state change a user click makes on the radio button.
                return new RegisterKeyCommand(para =>
                {
                    if (!Focusable) return;
                    switch ((EnumFunctionKey)para)
                    {
                        case EnumFunctionKey.Plugin歷史申報查詢_全部:
                            rbtnAll.IsChecked = true;
                            break;
                        case EnumFunctionKey.Plugin歷史申報查詢_期權:
                            rbtnContract.IsChecked = true;
                            break;
                        case EnumFunctionKey.Plugin歷史申報查詢_指令:
                            rbtnEntrust.IsChecked = true;
                            break;
                        case EnumFunctionKey.Plugin歷史申報查詢_價格:
                            rbtnPrice.IsChecked = true;
                            break;
                    }
                }, this, false);
            }
        }
        
        private void MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            // The four export handlers are identical apart from the grid they read: BusinessData
            // here, then BusinessData1 to BusinessData3.
            var sfd = new SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "成交数据"
            };
            // ShowDialog returns a nullable bool, and anything other than true (such as cancel)
            // writes nothing and shows no message.
            if (sfd.ShowDialog() == true)
            {
                try
                {
                    string fileName = sfd.FileName;
                    string ss = string.Empty;
                    // The lock is held only while GetCsvData builds the text, so the view model's
                    // collection is read consistently; the slower file write happens after the
                    // lock is released.
                    lock (vm.GetDataLock())
                    {
                        ss = DataGridPlus.GetCsvData(BusinessData);
                    }
                    // Encoding.UTF8 makes WriteAllText emit a byte order mark before the text.
                    System.IO.File.WriteAllText(fileName, ss, System.Text.Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(Prironor.Common.Utilities.ResourceUtility.LoadString("strExportDataFailed"));
                    return;
                }
                HsMessageBox.Show(Prironor.Common.Utilities.ResourceUtility.LoadString("strExportDataSucceed"));
            }
        }

        /// <summary>
        /// Same export flow as MenuItem_OnClick, reading BusinessData1.
        /// </summary>
        private void MenuItem_OnClick1(object sender, RoutedEventArgs e)
        {
            var sfd = new SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "成交数据"
            };
            if (sfd.ShowDialog() == true)
            {
                try
                {
                    string fileName = sfd.FileName;
                    string ss = string.Empty;
                    lock (vm.GetDataLock())
                    {
                        ss = DataGridPlus.GetCsvData(BusinessData1);
                    }
                    System.IO.File.WriteAllText(fileName, ss, System.Text.Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(Prironor.Common.Utilities.ResourceUtility.LoadString("strExportDataFailed"));
                    return;
                }
                HsMessageBox.Show(Prironor.Common.Utilities.ResourceUtility.LoadString("strExportDataSucceed"));
            }
        }
        /// <summary>
        /// Same export flow, reading BusinessData2.
        /// </summary>
        private void MenuItem_OnClick2(object sender, RoutedEventArgs e)
        {
            var sfd = new SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "成交数据"
            };
            if (sfd.ShowDialog() == true)
            {
                try
                {
                    string fileName = sfd.FileName;
                    string ss = string.Empty;
                    lock (vm.GetDataLock())
                    {
                        ss = DataGridPlus.GetCsvData(BusinessData2);
                    }
                    System.IO.File.WriteAllText(fileName, ss, System.Text.Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(Prironor.Common.Utilities.ResourceUtility.LoadString("strExportDataFailed"));
                    return;
                }
                HsMessageBox.Show(Prironor.Common.Utilities.ResourceUtility.LoadString("strExportDataSucceed"));
            }
        }
        /// <summary>
        /// Same export flow, reading BusinessData3.
        /// </summary>
        private void MenuItem_OnClick3(object sender, RoutedEventArgs e)
        {
            var sfd = new SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "成交数据"
            };
            if (sfd.ShowDialog() == true)
            {
                try
                {
                    string fileName = sfd.FileName;
                    string ss = string.Empty;
                    lock (vm.GetDataLock())
                    {
                        ss = DataGridPlus.GetCsvData(BusinessData3);
                    }
                    System.IO.File.WriteAllText(fileName, ss, System.Text.Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(Prironor.Common.Utilities.ResourceUtility.LoadString("strExportDataFailed"));
                    return;
                }
                HsMessageBox.Show(Prironor.Common.Utilities.ResourceUtility.LoadString("strExportDataSucceed"));
            }
        }
        /// <summary>
        /// 单选框切换刷新Grid可见性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefreshDatagridVisibility(object sender, RoutedEventArgs e)
        {
            // Does nothing while any grid is null, because every branch below sets all four.
            if (BusinessData == null || BusinessData1 == null || BusinessData2 == null || BusinessData3 == null)
            {
                return;
            }
            // Buttons are tested in order and the first checked one wins. If none is checked,
            // visibility is left unchanged. For example, if rbtnEntrust is checked, only
            // BusinessData2 is visible.
            if (rbtnAll.IsChecked != null)
            {
                if (rbtnAll.IsChecked.Value)
                {
                    BusinessData.Visibility = Visibility.Visible;
                    BusinessData1.Visibility = Visibility.Collapsed;
                    BusinessData2.Visibility = Visibility.Collapsed;
                    BusinessData3.Visibility = Visibility.Collapsed;
                    return;
                }
            }
            if (rbtnContract.IsChecked != null)
            {
                if (rbtnContract.IsChecked.Value)
                {
                    BusinessData.Visibility = Visibility.Collapsed;
                    BusinessData1.Visibility = Visibility.Visible;
                    BusinessData2.Visibility = Visibility.Collapsed;
                    BusinessData3.Visibility = Visibility.Collapsed;
                    return;
                }
            }
            if (rbtnEntrust.IsChecked != null)
            {
                if (rbtnEntrust.IsChecked.Value)
                {
                    BusinessData.Visibility = Visibility.Collapsed;
                    BusinessData1.Visibility = Visibility.Collapsed;
                    BusinessData2.Visibility = Visibility.Visible;
                    BusinessData3.Visibility = Visibility.Collapsed;
                    return;
                }
            }
            if (rbtnPrice.IsChecked != null)
            {
                if (rbtnPrice.IsChecked.Value)
                {
                    BusinessData.Visibility = Visibility.Collapsed;
                    BusinessData1.Visibility = Visibility.Collapsed;
                    BusinessData2.Visibility = Visibility.Collapsed;
                    BusinessData3.Visibility = Visibility.Visible;
                    return;
                }
            }
        }
        /// <summary>
        /// 切换用户
        /// </summary>
        /// <param name="userBase">用户信息</param>
        public void UserChange(UserBase userBase) 
        {
            // The user change is handled entirely by the view model.
            vm.UserChanged(userBase);
        }
        /// <summary>
        /// 插件初始化
        /// </summary>
        private void MTPluginLoaded(object sender, RoutedEventArgs e)
        {
            // After vm.Loading, the first grid is shown no matter which radio button is checked.
            vm.Loading();
            BusinessData.Visibility = Visibility.Visible;
            BusinessData1.Visibility = Visibility.Collapsed;
            BusinessData2.Visibility = Visibility.Collapsed;
            BusinessData3.Visibility = Visibility.Collapsed;

            // Interval is set again here and in filterTxt_TextChanged; both use Energy.
            timer.Interval = new TimeSpan(0, 0, 0, 0, Energy);
            // The handler is added on each MtLoaded call, so a repeated load adds another handler.
            timer.Tick += (obj, arg) =>
                {
                    // Stopping first makes each restart from filterTxt_TextChanged yield exactly
                    // one FilterBusiness call. DispatcherTimer ticks on the UI thread.
                    timer.Stop();
                    vm.FilterBusiness();
                };
        }
        /// <summary>
        /// 成交回报选择发生改变触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BusinessData_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null SelectedItem (cleared selection) or an item that is not RspQryBusiness raises
            // nothing.
            RspQryBusiness rspQryBusiness = BusinessData.SelectedItem as RspQryBusiness;
            if (rspQryBusiness != null)
            {
                // The record is passed both as the constructor argument and through the Data
                // property.
                DataEventArgs arg = new DataEventArgs(MTUserControl.DataClickEvent, rspQryBusiness) { Data = rspQryBusiness };
                RaiseEvent(arg);
            }
        }
        /// <summary>
        /// 成交回报选择发生改变触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BusinessData1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RspQryBusiness rspQryBusiness = BusinessData1.SelectedItem as RspQryBusiness;
            if (rspQryBusiness != null)
            {
                // Same as BusinessData_SelectionChanged, for BusinessData1.
                DataEventArgs arg = new DataEventArgs(MTUserControl.DataClickEvent, rspQryBusiness) { Data = rspQryBusiness };
                RaiseEvent(arg);
            }
        }
        /// <summary>
        /// 成交回报选择发生改变触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BusinessData2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RspQryBusiness rspQryBusiness = BusinessData2.SelectedItem as RspQryBusiness;
            if (rspQryBusiness != null)
            {
                // Same as BusinessData_SelectionChanged, for BusinessData2.
                DataEventArgs arg = new DataEventArgs(MTUserControl.DataClickEvent, rspQryBusiness) { Data = rspQryBusiness };
                RaiseEvent(arg);
            }
        }
        /// <summary>
        /// 成交回报选择发生改变触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BusinessData3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RspQryBusiness rspQryBusiness = BusinessData3.SelectedItem as RspQryBusiness;
            if (rspQryBusiness != null)
            {
                // Same as BusinessData_SelectionChanged, for BusinessData3.
                DataEventArgs arg = new DataEventArgs(MTUserControl.DataClickEvent, rspQryBusiness) { Data = rspQryBusiness };
                RaiseEvent(arg);
            }
        }
        /// <summary>
        /// 服务Loaded状态事件
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (isLoaded == true)//修复在多窗口时会反复执行LoadedmtDock问题
            {
                return;
            }
            // The flag is set before the layout work, so later Loaded events return at the check
            // above.
            isLoaded = true;
            // For Bottom, the toolbar moves into grid row 2, with the top row at 0 px and the
            // bottom row at 25 px. Any other placement puts it in row 0 with the heights swapped.
            if (ToolPlacement == MTDock.Bottom)
            {
                Grid.SetRow(toolPanel, 2);
                toolRowTop.Height = new GridLength(0, GridUnitType.Pixel);
                toolRowBottom.Height = new GridLength(25, GridUnitType.Pixel);
            }
            else
            {
                Grid.SetRow(toolPanel, 0);
                toolRowTop.Height = new GridLength(25, GridUnitType.Pixel);
                toolRowBottom.Height = new GridLength(0, GridUnitType.Pixel);
            }
        }

        //引发过滤的事件
        private void filterTxt_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Stopping and then starting resets the countdown. For example, keys at t=0 and t=150
            // ms make the filter run at t=350 ms.
            if (timer.IsEnabled)
            {
                timer.Stop();
            }
            timer.Interval = new TimeSpan(0, 0, 0, 0, Energy);
            timer.Start();
        }
    }
}
