/*
 * Code-behind for a price-monitoring settings window that edits a list of ConditionInfo entries
 * held by the view model from PriceMonitoringSettingViewModel.GetInstance. When a snapshot is
 * passed in, the constructor appends a new condition for that code and selects it. The OK button
 * validates the selected entry and closes the window. Closing by any other route commits the grid
 * edit first and asks about an entry still being edited: Yes keeps the window open if validation
 * fails, and No removes the entry. The _hasChecked flag set by OK lets the closing handler skip
 * that prompt.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.HQ.ViewModel;


namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// 价格监控设置
    /// </summary>
    public partial class PriceMonitorSettingView : HsWindow
    {

        private PriceMonitoringSettingViewModel _vm;
        //是否已经有验证过
        private bool _hasChecked;

        public PriceMonitorSettingView(RspQryHQSnapshot shot)
        {
            this.InitializeComponent();
            if (_vm == null)
            {
                _vm = PriceMonitoringSettingViewModel.GetInstance();
            }
            if (shot != null)
            {
                ObservableCollection<ConditionInfo> priceMonitoringInfos = _vm.PriceMonitoringInfos;
                if (priceMonitoringInfos != null)
                {
                    ConditionInfo conditionInfo = new ConditionInfo(BooksType.PriceMonitoring);
                    conditionInfo.EntrustCode = shot.Code;
                    // For a "UserComb" snapshot the reference price is its buy price, labelled
                    // with the strBuyPrice text; any other exchange type uses the last price and
                    // strLatestPrice.
                    conditionInfo.LastPriceEx = shot.ExchangeType == "UserComb" ? shot.BuyPx : shot.LastPx;
                    conditionInfo.EntrustPrice = shot.ExchangeType == "UserComb" ? ResourceUtility.LoadString("strBuyPrice") : ResourceUtility.LoadString("strLatestPrice");
                    // New conditions start with the ">" comparison.
                    conditionInfo.LastExpress = ">";
                    priceMonitoringInfos.Add(conditionInfo);
                    // Selecting the new entry makes it the one the OK and closing handlers
                    // validate.
                    _vm.SelectedPriceMonitoring = conditionInfo;
                }
            }                
            this.DataContext = _vm;
            this._hasChecked = false;
        }
        public void CommitEdit()
        {
            if (this._monitorList != null)
            {
                // Commits the row being edited so values typed into the grid reach the
                // ConditionInfo before it is validated.
                this._monitorList.CommitEdit(DataGridEditingUnit.Row, true);
            }
        }
        private void PriceMonitorSettingView_OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.CommitEdit();
            if (!this._hasChecked)
            {
                ConditionInfo selected = this._vm.SelectedPriceMonitoring;
                if (selected != null && selected.CDStatu == ConditionStatu.编辑中)
                {
                    if (System.Windows.MessageBoxResult.Yes.Equals(HsMessageBox.Show(ResourceUtility.LoadString("strSaveInfosInCreating"), ResourceUtility.LoadString("strPrompt"), MessageBoxButton.YesNo)))
                    {
                        // A failed check sets Cancel to true and keeps the window open; a passed
                        // check lets it close with the entry kept.
                        e.Cancel = !this._vm.CheckDataInfo(this._vm.SelectedPriceMonitoring);
                        return;
                    }
                    // Answering No drops the unfinished entry from the list before the window
                    // closes.
                    this._vm.PriceMonitoringInfos.Remove(selected);
                }
            }
        }
        private void Ok_OnClick(object sender, RoutedEventArgs e)
        {
            if (this._vm.CheckDataInfo(this._vm.SelectedPriceMonitoring))
            {
                // Set before Close so the closing handler does not prompt again for an entry that
                // has just passed validation.
                this._hasChecked = true;           
                this.Close();
            }
        }
        private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
            HsDataGrid dataGrid = sender as HsDataGrid;
            if (dataGrid != null)
            {
                ScrollViewer scrollViewer = dataGrid.GetScrollViewer();
                if (scrollViewer != null)
                {
                    // Scrolls to the bottom so an entry appended by the constructor is visible.
                    scrollViewer.ScrollToEnd();
                }
            }
        }
    }
}
