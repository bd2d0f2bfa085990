/*
 * A WPF user control that shows securities trade-query results in four data grids, with only one
 * grid visible at a time. Four radio buttons (all, contract, entrust, price) pick the grid, and
 * RefreshDatagridVisibility reads their state to switch visibility. Hotkeys registered through the
 * plugin key interfaces only check one of those radio buttons. Each grid has an export handler
 * that writes its rows to a CSV file while holding the view model's data lock. Selecting a row
 * raises a bubbling routed event that carries the selected record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using IUV.Common.Keys;
using Microsoft.Win32;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;

namespace Prironor.Plugin.Trade.UCSecuView
{
    /// <summary>
    /// QryBussiness.xaml 的交互逻辑
    /// </summary>
    public partial class QryBusiness : UserControl, IPluginHotKey, IUCPlugin
    {
        /// <summary>
        /// Bubbling routed event raised when a row is selected in any of the four grids. It is
        /// registered under the name "BusinessInfoClickHandler" with handler type
        /// EventHandler&lt;RspBusinessEventArgs&gt;, while the wrapper below exposes it as
        /// RoutedEventHandler.
        /// </summary>
        public static readonly RoutedEvent BusinessInfoClickEvent =
            EventManager.RegisterRoutedEvent("BusinessInfoClickHandler", RoutingStrategy.Bubble,
                typeof (EventHandler<RspBusinessEventArgs>), typeof (QryBusiness));

        /// <summary>
        /// View model used as the DataContext. Its data lock is held while any grid is turned into
        /// CSV text, and user changes are forwarded to it.
        /// </summary>
        private SecuQryTradeVM vm;

        public QryBusiness()
        {
            InitializeComponent();
            vm = new SecuQryTradeVM();
            DataContext = vm;
            // The starting visibility matches the "all" selection: the first grid is shown and the
            // others are hidden. Hidden, unlike Collapsed, still reserves layout space.
            BusinessData.Visibility = Visibility.Visible;
            BusinessData1.Visibility = Visibility.Hidden;
            BusinessData2.Visibility = Visibility.Hidden;
            BusinessData3.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Event wrapper that passes add and remove through the routed event system, so handlers
        /// can also be attached by ancestors in the tree.
        /// </summary>
        public event RoutedEventHandler BusinessInfoClickHandler
        {
            add { AddHandler(BusinessInfoClickEvent, value); }
            remove { RemoveHandler(BusinessInfoClickEvent, value); }
        }

        /// <summary>
        /// On plugin activation, makes the control focusable; ExceteHotKey and ControlKeyCommand
        /// both do nothing while Focusable is false. If Focus() fails, the control becomes a focus
        /// scope and its logical focus is set to rbtnAll.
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
        /// Set by RegisterPluginHotKey and read by ExceteHotKey, which returns false while it is
        /// null. UnRegisterPluginHotKey does not clear it.
        /// </summary>
        public List<HotKey> ControlKeys { get; set; }

        public EnumFunctionKey GetPluginKey()
        {
            return EnumFunctionKey.Others;
        }

        /// <summary>
        /// For each configured hotkey, registers a global key bound to ControlKeyCommand and adds
        /// the key's display text to the matching radio button's label. A null argument or a null
        /// key list leaves everything unchanged.
        /// </summary>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if ((pluginKeys == null) || (pluginKeys.ControlKeys == null))
            {
                return;
            }
            ControlKeys = pluginKeys.ControlKeys;
            foreach (var hotKey in pluginKeys.ControlKeys)
            {
                // The ControlKeyCommand getter builds a new command object for every key
                // registered here.
                KeyManager.RegisterGlobalKey(this, ControlKeyCommand, hotKey.Key, hotKey.ModifierKey, hotKey.FunctionKey);
                // Only the four listed function keys change a label; any other FunctionKey is
                // still registered as a global key.
                switch (hotKey.FunctionKey)
                {
                    case EnumFunctionKey.All:
                        rbtnAll.Content = HotKey.AddToDisplay(hotKey, rbtnAll.Content.ToString());
                        break;
                    case EnumFunctionKey.Contact:
                        rbtnContract.Content = HotKey.AddToDisplay(hotKey, rbtnContract.Content.ToString());
                        break;
                    case EnumFunctionKey.Entrust:
                        rbtnEntrust.Content = HotKey.AddToDisplay(hotKey, rbtnEntrust.Content.ToString());
                        break;
                    case EnumFunctionKey.Price:
                        rbtnPrice.Content = HotKey.AddToDisplay(hotKey, rbtnPrice.Content.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Reverses the registration: unregisters each key by key and modifier, and strips the key
        /// display from the matching radio button label. RemoveFromDisplay is given only the
        /// current label text, not the hotkey.
        /// </summary>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if ((pluginKeys == null) || (pluginKeys.ControlKeys == null))
            {
                return;
            }
            foreach (var hotKey in pluginKeys.ControlKeys)
            {
                KeyManager.UnRegisterGlobalKey(this, hotKey.Key, hotKey.ModifierKey);

                switch (hotKey.FunctionKey)
                {
                    case EnumFunctionKey.All:
                        rbtnAll.Content = HotKey.RemoveFromDisplay(rbtnAll.Content.ToString());
                        break;
                    case EnumFunctionKey.Contact:
                        rbtnContract.Content = HotKey.RemoveFromDisplay(rbtnContract.Content.ToString());
                        break;
                    case EnumFunctionKey.Entrust:
                        rbtnEntrust.Content = HotKey.RemoveFromDisplay(rbtnEntrust.Content.ToString());
                        break;
                    case EnumFunctionKey.Price:
                        rbtnPrice.Content = HotKey.RemoveFromDisplay(rbtnPrice.Content.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Walks ControlKeys and acts on the first entry whose key and modifier both match.
        /// Example: if the matching entry has FunctionKey Entrust, rbtnEntrust is checked and the
        /// method returns true.
        /// </summary>
        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            if (ControlKeys == null)
            {
                return false;
            }

            foreach (var hotKey in ControlKeys)
            {
                if (hotKey.Key.Equals(key))
                {
                    if (hotKey.ModifierKey.Equals(modifier))
                    {
                        // If the control is not focusable, the loop breaks and the method returns
                        // false without looking at later entries.
                        if (!Focusable)
                        {
                            break;
                        }
                        switch (hotKey.FunctionKey)
                        {
                            case EnumFunctionKey.All:
                                rbtnAll.IsChecked = true;
                                return true;
                            case EnumFunctionKey.Contact:
                                rbtnContract.IsChecked = true;
                                return true;
                            case EnumFunctionKey.Entrust:
                                rbtnEntrust.IsChecked = true;
                                return true;
                            case EnumFunctionKey.Price:
                                rbtnPrice.IsChecked = true;
                                return true;
                            // A matching entry with an unhandled FunctionKey returns false at
                            // once; later entries are not searched.
                            default:
                                return false;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Each get returns a new command. Its parameter is unboxed to EnumFunctionKey, so the
        /// parameter must be a boxed EnumFunctionKey value.
        /// </summary>
        public RegisterKeyCommand ControlKeyCommand
        {
            get
            {
                return new RegisterKeyCommand(
                    para =>
                    {
                        // Uses the same Focusable gate as ExceteHotKey, so global keys have no
                        // effect until the control has been made focusable.
                        if (Focusable)
                        {
                            switch ((EnumFunctionKey) para)
                            {
                                case EnumFunctionKey.All:
                                    rbtnAll.IsChecked = true;
                                    break;
                                case EnumFunctionKey.Contact:
                                    rbtnContract.IsChecked = true;
                                    break;
                                case EnumFunctionKey.Entrust:
                                    rbtnEntrust.IsChecked = true;
                                    break;
                                case EnumFunctionKey.Price:
                                    rbtnPrice.IsChecked = true;
                                    break;
                            }
                        }
                    }, this, false);
            }
        }

        /// <summary>
        /// Exports the first grid to a CSV file the user picks. Cancelling the dialog does nothing.
        /// Any exception while building or writing the file shows the failure message and skips the
        /// success message.
        /// </summary>
        private void MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog
                {
                    DefaultExt = "csv",
                    Filter = "CSV Files (*.csv)|*.csv",
                    FilterIndex = 1,
                    FileName = "成交数据"
                };

            if (dialog.ShowDialog() == true)
            {
                //保存数据到文件
                try
                {
                    var filePath = dialog.FileName;
                    var filecontext = string.Empty;
                    // Holds the view model's data lock only while the grid is turned into text, so
                    // code taking the same lock cannot change the rows mid-read. The file write
                    // happens after the lock is released.
                    lock (vm.GetDataLock())
                    {
                        filecontext = DataGridPlus.GetCsvData(BusinessData);
                    }
                    // File.WriteAllText with Encoding.UTF8 writes a byte order mark before the
                    // text.
                    File.WriteAllText(filePath, filecontext, Encoding.UTF8);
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
        /// Same export as MenuItem_OnClick, but for BusinessData1, using the same default file
        /// name.
        /// </summary>
        private void MenuItem_OnClick1(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "成交数据"
            };

            if (dialog.ShowDialog() == true)
            {
                //保存数据到文件
                try
                {
                    var filePath = dialog.FileName;
                    var filecontext = string.Empty;
                    lock (vm.GetDataLock())
                    {
                        filecontext = DataGridPlus.GetCsvData(BusinessData1);
                    }
                    File.WriteAllText(filePath, filecontext, Encoding.UTF8);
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
        /// Same export as MenuItem_OnClick, but for BusinessData2.
        /// </summary>
        private void MenuItem_OnClick2(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "成交数据"
            };

            if (dialog.ShowDialog() == true)
            {
                //保存数据到文件
                try
                {
                    var filePath = dialog.FileName;
                    var filecontext = string.Empty;
                    lock (vm.GetDataLock())
                    {
                        filecontext = DataGridPlus.GetCsvData(BusinessData2);
                    }
                    File.WriteAllText(filePath, filecontext, Encoding.UTF8);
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
        /// Same export as MenuItem_OnClick, but for BusinessData3.
        /// </summary>
        private void MenuItem_OnClick3(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "成交数据"
            };

            if (dialog.ShowDialog() == true)
            {
                //保存数据到文件
                try
                {
                    var filePath = dialog.FileName;
                    var filecontext = string.Empty;
                    lock (vm.GetDataLock())
                    {
                        filecontext = DataGridPlus.GetCsvData(BusinessData3);
                    }
                    File.WriteAllText(filePath, filecontext, Encoding.UTF8);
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
        /// Shows exactly one grid, chosen from the radio buttons in the order all, contract,
        /// entrust, price; the first one found checked wins.
        /// </summary>
        private void RefreshDatagridVisibility(object sender, RoutedEventArgs e)
        {
            // Returns early while any grid is still null, for example if called before all named
            // elements exist.
            if (BusinessData == null || BusinessData1 == null || BusinessData2 == null || BusinessData3 == null)
            {
                return;
            }
            if (rbtnAll.IsChecked != null)
            {
                if (rbtnAll.IsChecked.Value)
                {
                    BusinessData.Visibility = Visibility.Visible;
                    BusinessData1.Visibility = Visibility.Hidden;
                    BusinessData2.Visibility = Visibility.Hidden;
                    BusinessData3.Visibility = Visibility.Hidden;
                    return;
                }
            }
            if (rbtnContract.IsChecked != null)
            {
                if (rbtnContract.IsChecked.Value)
                {
                    BusinessData.Visibility = Visibility.Hidden;
                    BusinessData1.Visibility = Visibility.Visible;
                    BusinessData2.Visibility = Visibility.Hidden;
                    BusinessData3.Visibility = Visibility.Hidden;
                    return;
                }
            }
            if (rbtnEntrust.IsChecked != null)
            {
                if (rbtnEntrust.IsChecked.Value)
                {
                    BusinessData.Visibility = Visibility.Hidden;
                    BusinessData1.Visibility = Visibility.Hidden;
                    BusinessData2.Visibility = Visibility.Visible;
                    BusinessData3.Visibility = Visibility.Hidden;
                    return;
                }
            }
            // If no radio button is checked, the current visibility is left as it is. This branch
            // is last, so it needs no return.
            if (rbtnPrice.IsChecked != null)
            {
                if (rbtnPrice.IsChecked.Value)
                {
                    BusinessData.Visibility = Visibility.Hidden;
                    BusinessData1.Visibility = Visibility.Hidden;
                    BusinessData2.Visibility = Visibility.Hidden;
                    BusinessData3.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Forwards the new user to the view model and changes nothing in the view directly.
        /// </summary>
        public void UserChange(UserBase userBase)
        {
            vm.UserChanged(userBase);
        }

        /// <summary>
        /// Raises BusinessInfoClickEvent with the grid as source and the selected RspQryBusiness as
        /// BusinessInfo. A cleared selection, or an item of another type, raises nothing.
        /// </summary>
        private void BusinessData_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = BusinessData.SelectedItem as RspQryBusiness;
            if (item != null)
            {
                var evt = new RspBusinessEventArgs(BusinessInfoClickEvent, BusinessData) {BusinessInfo = item};
                RaiseEvent(evt);
            }
        }

        /// <summary>
        /// Same as BusinessData_SelectionChanged, for BusinessData1.
        /// </summary>
        private void BusinessData1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = BusinessData1.SelectedItem as RspQryBusiness;
            if (item != null)
            {
                var evt = new RspBusinessEventArgs(BusinessInfoClickEvent, BusinessData1) {BusinessInfo = item};
                RaiseEvent(evt);
            }
        }

        /// <summary>
        /// Same as BusinessData_SelectionChanged, for BusinessData2.
        /// </summary>
        private void BusinessData2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = BusinessData2.SelectedItem as RspQryBusiness;
            if (item != null)
            {
                var evt = new RspBusinessEventArgs(BusinessInfoClickEvent, BusinessData2) {BusinessInfo = item};
                RaiseEvent(evt);
            }
        }

        /// <summary>
        /// Same as BusinessData_SelectionChanged, for BusinessData3.
        /// </summary>
        private void BusinessData3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = BusinessData3.SelectedItem as RspQryBusiness;
            if (item != null)
            {
                var evt = new RspBusinessEventArgs(BusinessInfoClickEvent, BusinessData3) {BusinessInfo = item};
                RaiseEvent(evt);
            }
        }
    }
}
