/*
 * Shows trade fill query results in a WPF plugin view, using one of three grids (all fills, by
 * contract, by entrust) picked with radio buttons that registered hot keys can also check. The
 * view creates its own QryTradeVM2 as data context. It reads the selected rows of the visible grid
 * to send a row count, total volume and weighted average price string to that view model, or to
 * build grouped rows for a summary window. Each CSV export holds the view model's data lock while
 * its grid is turned into text, then writes the file after releasing it. RegisterPluginHotKey
 * stores the plugin's ControlKeys, which ExceteHotKey later scans; both ExceteHotKey and
 * ControlKeyCommand act only while IsActivated is true.
 */
using HSUCF.WPF.Controls;
using IUV.Common.Keys;
using Microsoft.Win32;
using Prironor.Plugin.Trade.ViewModel.QueryVM;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Rsponse;
using Prironor.External.UserOperateInfoCollect;
using Prironor.CustomControls;
using Prironor.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Prironor.Common.Public;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// QryBusinessView.xaml 的交互逻辑
    /// </summary>
    public partial class QryBusiness : IPluginHotKey
    {
        /// <summary>
        /// Created once in the constructor and shared by the CSV exports, which lock on its data
        /// lock, and by SetStatistic, which pushes the selection statistics into it.
        /// </summary>
        private QryTradeVM2 vm;

        #region 汇总

        /// <summary>
        /// Null until the first summary request; after that the same window is reused, refreshed
        /// with new rows and made visible again if it was hidden.
        /// </summary>
        private BusinessSummaryView _summaryWindow;

        #endregion

        /// <summary>
        /// vm is assigned only after InitializeComponent, so anything that runs while the XAML
        /// loads sees a null vm and no data context yet.
        /// </summary>
        public QryBusiness()
        {
            InitializeComponent();
            vm = new QryTradeVM2();
            DataContext = vm;
            PluginActived += QryBusiness_PluginActived;
        }

        /// <summary>
        /// Makes the view focusable and tries to take keyboard focus when the plugin is activated;
        /// if Focus() fails, the view becomes a focus scope whose logical focused element is
        /// rbtnAll, so focus goes to that button when the scope later gets focus.
        /// </summary>
        private void QryBusiness_PluginActived(object sender, EventArgs e)
        {
            if(this.Focusable!=true)
            {
                this.Focusable = true;
            }
            if (!this.Focus())
            {
                FocusManager.SetIsFocusScope(this, true);
                FocusManager.SetFocusedElement(this, rbtnAll);
            }
        }

        #region 快捷键

        /// <summary>
        /// Null until RegisterPluginHotKey runs with a non-null list; while it is null,
        /// ExceteHotKey always returns false.
        /// </summary>
        public List<HotKey> ControlKeys { get; set; }

        public EnumFunctionKey GetPluginKey()
        {
            return EnumFunctionKey.CTRLBUSINESSQUERY;
        }

        /// <summary>
        /// A null argument or a null key list returns at once and leaves ControlKeys as it was.
        /// Each key is registered globally with ControlKeyCommand. Keys for the three view modes
        /// also get their text appended to the matching radio button caption; other function keys
        /// are registered but change no caption.
        /// </summary>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null) return;
            ControlKeys = pluginKeys.ControlKeys;
            foreach (var hotKey in pluginKeys.ControlKeys)
            {
                // ControlKeyCommand builds a new command object on every read, so each registered
                // key gets its own instance.
                KeyManager.RegisterGlobalKey(this, ControlKeyCommand, hotKey.Key, hotKey.ModifierKey, hotKey.FunctionKey);
                {
                    switch (hotKey.FunctionKey)
                    {
                        case EnumFunctionKey.TRADEBUSINESSSHOWALL:
                            rbtnAll.Content = HotKey.AddToDisplay(hotKey, rbtnAll.Content.ToString());
                            break;
                        case EnumFunctionKey.TRADEBUSINESSSHOWBYCONTRACT:
                            rbtnContract.Content =
                                HotKey.AddToDisplay(hotKey, rbtnContract.Content.ToString());
                            break;
                        case EnumFunctionKey.TRADEBUSINESSSHOWBYENTRUST:
                            rbtnEntrust.Content =
                                HotKey.AddToDisplay(hotKey, rbtnEntrust.Content.ToString());
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Undoes the caption changes made at registration with HotKey.RemoveFromDisplay and
        /// unregisters each key by key and modifier only; ControlKeys is left as it was.
        /// </summary>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null) return;
            foreach (var hotKey in pluginKeys.ControlKeys)
            {
                KeyManager.UnRegisterGlobalKey(this, hotKey.Key, hotKey.ModifierKey);
                {
                    switch (hotKey.FunctionKey)
                    {
                        case EnumFunctionKey.TRADEBUSINESSSHOWALL:
                            rbtnAll.Content = HotKey.RemoveFromDisplay(rbtnAll.Content.ToString());
                            break;
                        case EnumFunctionKey.TRADEBUSINESSSHOWBYCONTRACT:
                            rbtnContract.Content =
                                HotKey.RemoveFromDisplay(rbtnContract.Content.ToString());
                            break;
                        case EnumFunctionKey.TRADEBUSINESSSHOWBYENTRUST:
                            rbtnEntrust.Content =
                                HotKey.RemoveFromDisplay(rbtnEntrust.Content.ToString());
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Stops at the first entry whose key and modifier both match. It checks that entry's radio
        /// button and returns true only if the view is activated and the function key is one of the
        /// three modes; otherwise it returns false even if a later entry would match. Example: with
        /// the single entry (F2, None, TRADEBUSINESSSHOWALL), a call with F2 and Ctrl skips it and
        /// returns false at the end.
        /// </summary>
        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            if (ControlKeys != null)
            {
                foreach (var hKey in ControlKeys)
                {
                    if (hKey.Key.Equals(key))
                    {
                        if (hKey.ModifierKey.Equals(modifier))
                        {
                            if (IsActivated)
                            {
                                switch (hKey.FunctionKey)
                                {
                                    case EnumFunctionKey.TRADEBUSINESSSHOWALL:
                                        rbtnAll.IsChecked = true;
                                        return true;
                                    case EnumFunctionKey.TRADEBUSINESSSHOWBYCONTRACT:
                                        rbtnContract.IsChecked = true;
                                        return true;
                                    case EnumFunctionKey.TRADEBUSINESSSHOWBYENTRUST:
                                        rbtnEntrust.IsChecked = true;
                                        return true;
                                }
                            }
                            return false;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The parameter is cast straight to EnumFunctionKey, so it must be that enum; any other
        /// type throws. When the view is not activated the command does nothing, and function keys
        /// other than the three modes are ignored.
        /// </summary>
        public RegisterKeyCommand ControlKeyCommand
        {
            get
            {
                return new RegisterKeyCommand((para) =>
                {
                    if (!IsActivated) return;
                    switch ((EnumFunctionKey)para)
                    {
                        case EnumFunctionKey.TRADEBUSINESSSHOWALL:
                            rbtnAll.IsChecked = true;
                            break;
                        case EnumFunctionKey.TRADEBUSINESSSHOWBYCONTRACT:
                            rbtnContract.IsChecked = true;
                            break;
                        case EnumFunctionKey.TRADEBUSINESSSHOWBYENTRUST:
                            rbtnEntrust.IsChecked = true;
                            break;
                    }
                }, this, false);
            }
        }

        #endregion

        /// <summary>
        /// Exports the all-fills grid. Cancelling the dialog does nothing. Any exception while
        /// building or writing the text shows the failure message and skips the success message.
        /// </summary>
        private void MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            var sfg = new SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "成交数据",
            };
            if (sfg.ShowDialog() == true)
            {
                try
                {
                    string filePath = sfg.FileName;
                    string csvData = string.Empty;
                    // The grid is read under the view model's data lock so its rows cannot change
                    // while the CSV text is built; the file write happens after the lock is
                    // released so disk I/O does not hold up other users of the lock.
                    lock (vm.GetDataLock())
                    {
                        csvData = DataGridPlus.GetCsvData(BusinessData);
                    }
                    // Encoding.UTF8 makes File.WriteAllText write a byte order mark before the
                    // text, and an existing file at the chosen path is overwritten.
                    File.WriteAllText(filePath,csvData, Encoding.UTF8);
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
        /// Same export flow as MenuItem_OnClick, reading the by-contract grid BusinessData1.
        /// </summary>
        private void MenuItem_OnClick1(object sender, RoutedEventArgs e)
        {
            var sfg = new SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "成交数据",
            };
            if (sfg.ShowDialog() == true)
            {
                try
                {
                    string filePath = sfg.FileName;
                    string csvData = string.Empty;
                    lock (vm.GetDataLock())
                    {
                        csvData = DataGridPlus.GetCsvData(BusinessData1);
                    }
                    File.WriteAllText(filePath,csvData, Encoding.UTF8);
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
        /// Same export flow as MenuItem_OnClick, reading the by-entrust grid BusinessData2.
        /// </summary>
        private void MenuItem_OnClick2(object sender, RoutedEventArgs e)
        {
            var sfg = new SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "成交数据",
            };
            if (sfg.ShowDialog() == true)
            {
                try
                {
                    string filePath = sfg.FileName;
                    string csvData = string.Empty;
                    lock (vm.GetDataLock())
                    {
                        csvData = DataGridPlus.GetCsvData(BusinessData2);
                    }
                    File.WriteAllText(filePath,csvData, Encoding.UTF8);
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
        /// Same export flow as MenuItem_OnClick, reading BusinessData3.
        /// </summary>
        private void MenuItem_OnClick3(object sender, RoutedEventArgs e)
        {
            var sfg = new SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "成交数据",
            };
            if (sfg.ShowDialog() == true)
            {
                try
                {
                    string filePath = sfg.FileName;
                    string csvData = string.Empty;
                    lock (vm.GetDataLock())
                    {
                        csvData = DataGridPlus.GetCsvData(BusinessData3);
                    }
                    File.WriteAllText(filePath,csvData, Encoding.UTF8);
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
        /// Checks the radio buttons in the order All, Contract, Entrust, and the first checked one
        /// wins. It shows that button's grid, collapses the other three (BusinessData3 is collapsed
        /// in every branch) and recomputes the statistics from the selection of the grid now shown.
        /// If no button is checked, nothing changes.
        /// </summary>
        private void RefreshDatagridVisibility(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, and a null (indeterminate) state counts as not
            // checked.
            if (rbtnAll.IsChecked != null)
            {
                if (rbtnAll.IsChecked.Value)
                {
                    BusinessData.Visibility = Visibility.Visible;
                    BusinessData1.Visibility = Visibility.Collapsed;
                    BusinessData2.Visibility = Visibility.Collapsed;
                    BusinessData3.Visibility = Visibility.Collapsed;
                    btSummary.Visibility = Visibility.Visible;
                    SetStatistic(BusinessData);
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
                    // The summary button is hidden only in contract mode, which matches
                    // BtSummary_OnClick having no contract branch.
                    btSummary.Visibility = Visibility.Collapsed;
                    SetStatistic(BusinessData1);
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
                    btSummary.Visibility = Visibility.Visible;
                    SetStatistic(BusinessData2);
                    return;
                }
            }
        }

        /// <summary>
        /// The operation record is added on every click, before the mode or the selection is
        /// checked. Only the all and entrust modes build a summary. In each of them the branch
        /// returns when it is done, so at most one summary is built per click.
        /// </summary>
        private void BtSummary_OnClick(object sender, RoutedEventArgs e)
        {
            UserOperateInfoService.GetInstance().AddOperateRecord("TradeSummary");
            if (rbtnAll.IsChecked != null)
            {
                if (rbtnAll.IsChecked.Value)
                {
                    // With nothing selected, a warning is shown instead of opening or refreshing
                    // the summary window.
                    if (BusinessData.SelectedItems != null && BusinessData.SelectedItems.Count > 0)
                    {
                        List<RspQryBusiness> list = new List<RspQryBusiness>();

                        foreach (var o in BusinessData.SelectedItems)
                        {
                            // Selected items that are not RspQryBusiness are skipped, so they add
                            // nothing to any group.
                            if (o is RspQryBusiness) list.Add((RspQryBusiness)o);
                        }

                        // GroupBy keeps groups in the order their first row appears, so sorting by
                        // EntrustCode first puts the summary rows in code order. OrderBy is
                        // stable, so rows with the same code keep their selection order, and this
                        // decides which row supplies CodeName.
                        list = list.OrderBy(x => x.EntrustCode).ToList();

                        // One summary row is made for each exchange, code, open/close flag,
                        // buy/sell side and hedge type. Fees, amounts and both profit fields are
                        // summed, and the price is weighted by volume: 1 lot at 50 and 3 lots at
                        // 54 give (50 + 162) / 4 = 53.
                        var result = list.GroupBy(x => new { x.ExchangeType, x.EntrustCode, x.EntrustKp, x.EntrustBs, x.HedgeType })
                                .Select(x => new
                                {
                                    EntrustCode = x.Key.EntrustCode,
                                    EntrustKp = x.Key.EntrustKp,
                                    EntrustBs = x.Key.EntrustBs,
                                    HedgeType = x.Key.HedgeType,
                                    ExchangeType = x.Key.ExchangeType,
                                    CodeName = x.FirstOrDefault().CodeName,
                                    BusinessPrice = x.Sum(y => y.BusinessPrice * y.BusinessAmount) / x.Sum(y => y.BusinessAmount),
                                    BusinessFare = x.Sum(y => y.BusinessFare),
                                    BusinessAmount = x.Sum(y => y.BusinessAmount),
                                    CloseProfit=x.Sum(y=>y.CloseProfit),
                                    CloseProfitByDate=x.Sum(y=>y.CloseProfitByDate),
                                });

                        // The anonymous results are copied into new RspQryBusiness objects because
                        // BusinessSummaryView takes that type; fields not set here keep their
                        // default values.
                        List<RspQryBusiness> listSource = new List<RspQryBusiness>();

                        foreach (var element in result)
                        {
                            listSource.Add(new RspQryBusiness()
                            {
                                CodeName = element.CodeName,
                                BusinessAmount = element.BusinessAmount,
                                BusinessPrice = element.BusinessPrice,
                                BusinessFare = element.BusinessFare,
                                EntrustBs = element.EntrustBs,
                                ExchangeType = element.ExchangeType,
                                EntrustCode = element.EntrustCode,
                                EntrustKp = element.EntrustKp,
                                HedgeType = element.HedgeType,
                                CloseProfit = element.CloseProfit,
                                CloseProfitByDate = element.CloseProfitByDate
                            });
                        }

                        // The first summary creates and shows the window; later ones replace its
                        // rows through RefreshDatas.
                        if (_summaryWindow == null)
                        {
                            _summaryWindow = new BusinessSummaryView(listSource);
                            // Owning the window by the main window lets CenterOwner place it over
                            // that window.
                            _summaryWindow.Owner = PBoxContext.MainWindow;
                            _summaryWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                            _summaryWindow.Show();
                        }
                        else
                        {
                            _summaryWindow.RefreshDatas(listSource);
                            // Only a Hidden window is made visible again; a window in any other
                            // state keeps its visibility after the refresh.
                            if (_summaryWindow.Visibility == Visibility.Hidden)
                                _summaryWindow.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("strSelectDataToSummary"), ResourceUtility.LoadString("strWarn"), MessageBoxButton.OK);
                    }
                    return;
                }
            }
            // Same summary as the all-fills branch, built from the selection in BusinessData2.
            if (rbtnEntrust.IsChecked != null)
            {
                if (rbtnEntrust.IsChecked.Value)
                {
                    if (BusinessData2.SelectedItems != null && BusinessData2.SelectedItems.Count > 0)
                    {
                        List<RspQryBusiness> list = new List<RspQryBusiness>();

                        foreach (var o in BusinessData2.SelectedItems)
                        {
                            if (o is RspQryBusiness) list.Add((RspQryBusiness)o);
                        }

                        list = list.OrderBy(x => x.EntrustCode).ToList();

                        var result = list.GroupBy(x => new { x.ExchangeType, x.EntrustCode, x.EntrustKp, x.EntrustBs, x.HedgeType })
                                .Select(x => new
                                {
                                    EntrustCode = x.Key.EntrustCode,
                                    EntrustKp = x.Key.EntrustKp,
                                    EntrustBs = x.Key.EntrustBs,
                                    HedgeType = x.Key.HedgeType,
                                    ExchangeType = x.Key.ExchangeType,
                                    CodeName = x.FirstOrDefault().CodeName,
                                    BusinessPrice = x.Sum(y => y.BusinessPrice * y.BusinessAmount) / x.Sum(y => y.BusinessAmount),
                                    BusinessFare = x.Sum(y => y.BusinessFare),
                                    BusinessAmount = x.Sum(y => y.BusinessAmount),
                                    CloseProfit = x.Sum(y => y.CloseProfit),
                                    CloseProfitByDate = x.Sum(y => y.CloseProfitByDate),
                                });

                        List<RspQryBusiness> listSource = new List<RspQryBusiness>();

                        foreach (var element in result)
                        {
                            listSource.Add(new RspQryBusiness()
                            {
                                CodeName = element.CodeName,
                                BusinessAmount = element.BusinessAmount,
                                BusinessPrice = element.BusinessPrice,
                                BusinessFare = element.BusinessFare,
                                EntrustBs = element.EntrustBs,
                                ExchangeType = element.ExchangeType,
                                EntrustCode = element.EntrustCode,
                                EntrustKp = element.EntrustKp,
                                HedgeType = element.HedgeType,
                                CloseProfit=element.CloseProfit,
                                CloseProfitByDate=element.CloseProfitByDate
                            });
                        }

                        if (_summaryWindow == null)
                        {
                            _summaryWindow = new BusinessSummaryView(listSource);
                            _summaryWindow.Owner = PBoxContext.MainWindow;
                            _summaryWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                            _summaryWindow.Show();
                        }
                        else
                        {
                            _summaryWindow.RefreshDatas(listSource);
                            if (_summaryWindow.Visibility == Visibility.Hidden)
                                _summaryWindow.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("strSelectDataToSummary"), ResourceUtility.LoadString("strWarn"), MessageBoxButton.OK);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Keeps the statistics line in step with the selection of the all-fills grid.
        /// </summary>
        private void BusinessData_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetStatistic(BusinessData);
        }

        /// <summary>
        /// Keeps the statistics line in step with the selection of the by-entrust grid.
        /// </summary>
        private void BusinessData2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetStatistic(BusinessData2);
        }

        /// <summary>
        /// Keeps the statistics line in step with the selection of the by-contract grid.
        /// </summary>
        private void BusinessData1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetStatistic(BusinessData1);
        }

        /// <summary>
        /// sender must be an HsDataGrid or the cast throws. Volume is the sum of BusinessAmount and
        /// total is the sum of price times amount, both over the selected RspQryBusiness rows. An
        /// empty or null selection clears StatisticsInfo instead.
        /// </summary>
        private void SetStatistic(object sender)
        {
            if (((HsDataGrid)sender).SelectedItems != null && ((HsDataGrid)sender).SelectedItems.Count > 0)
            {
                double volume = 0;
                double total = 0;
                double average = 0;

                foreach (var o in ((HsDataGrid)sender).SelectedItems)
                {
                    if (o is RspQryBusiness)
                    {
                        RspQryBusiness temp = (RspQryBusiness)o;
                        volume += temp.BusinessAmount;
                        total += (temp.BusinessPrice * temp.BusinessAmount);
                    }
                }

                // If the selected volume is zero, the average stays 0 and is shown as "0.0000".
                // For example, 2 lots at 100 and 3 lots at 110 give total 530 and volume 5, so the
                // average is 106.0000.
                if (volume != 0)
                {
                    average = total / volume;
                }

                // F4 always gives four decimals and uses the current culture's decimal separator.
                string str = string.Format("{0:F4}", average);

                // The count passed here is every selected item, including any that were not
                // RspQryBusiness and so added nothing to volume.
                vm.RefreshStatisticsInfo(((HsDataGrid)sender).SelectedItems.Count, volume, str);

            }
            else
            {
                // The null check covers a call that comes before the constructor has assigned vm;
                // the non-empty branch above has no such check.
                if (vm != null) vm.StatisticsInfo = "";
            }

        }
    }
}
