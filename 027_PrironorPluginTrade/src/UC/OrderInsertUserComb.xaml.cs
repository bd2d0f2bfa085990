/*
 * Code-behind for a user-defined combination order panel whose view-model is a static field, so
 * every instance of the control shares one OrderInsertUserCombViewModel. The control subscribes to
 * the event aggregator and reacts only to EntrustHq and RequestCombEntrust messages whose
 * ExchangeType is "UserComb", passing them to the view-model. Before sending, the order button
 * requires a selected code, a positive amount and an account on every leg. The legs grid reports
 * through UserCombSizeChanged how much wider it needs to be. Account-remark changes refresh the
 * fund-account box in each visible leg cell.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Common.Config;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.Log;
using Prironor.Plugin.Trade.ViewModel;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// OrderInsertUserComb.xaml 的交互逻辑
    /// </summary>
    public partial class OrderInsertUserComb : UserControl
        , IHandle<EntrustHq>
        , IHandle<RequestCombEntrust>
    {
        /// <summary>
        /// Makes the first width report use ScrollableWidth + 10; later reports use ExtentWidth -
        /// ActualWidth.
        /// </summary>
        private bool _isFirstTimes = true;
        /// <summary>
        /// Receives the extra width the legs grid needs; it is invoked only when the grid's content
        /// is wider than the grid itself.
        /// </summary>
        public Action<double> UserCombSizeChanged;
        public OrderInsertUserComb()
        {
            InitializeComponent();
            DataContext = vm;
            UcfContext.EventAggregator.Subscribe(this);
            // Marks the one-time ItemsSource binding as pending until the first Loaded.
            _isIntial = true;
        }
        /// <summary>
        /// Static: created once for the type and shared by every instance, as DataContext and in
        /// the message handlers.
        /// </summary>
        static OrderInsertUserCombViewModel vm = new OrderInsertUserCombViewModel();

        private void numudprice_GotFocus(object sender, RoutedEventArgs e)
        {

        }
        private void PriceLostFocus(object sender, RoutedEventArgs e)
        {
            HsNumericUpDown input = sender as HsNumericUpDown;
            // Rounds Value to the nearest multiple of Interval (Interval 0.5, Value 3.3: 6.6
            // rounds to 7, giving 3.5); an Interval of 0 is skipped so nothing divides by zero.
            if (input == null || input.Value == null || input.Interval == 0)
            {
                return;
            }
            var interval = (double)input.Interval;
            var price = input.Value / input.Interval;
            var result = Math.Round((double)price) * interval;
            input.Value = (decimal)result;
        }
        private void NumLostFocus(object sender, RoutedEventArgs e)
        {
            HsNumericUpDown input = sender as HsNumericUpDown;
            if (input == null || input.Value == null)
            {
                return;
            }
            // The cast truncates toward zero (3.9 gives 3, -3.9 gives -3); writing 0 first makes
            // the final write a change whenever v is nonzero.
            var v = (int)input.Value;
            input.Value = 0;
            input.Value = v;
        }
        /// <summary>
        /// 委托买卖
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOrder_Click(object sender, RoutedEventArgs e)
        {
            // Both text and a selected item are required; text alone with SelectedIndex -1 is
            // rejected the same way as a blank code.
            if (string.IsNullOrWhiteSpace(cbCode.InnerText) || cbCode.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请输入合约\\代码");
                cbCode.Focus();
                return;
            }
            // Checks the view-model amount rather than the box text, and selects the box contents
            // so a new amount can be typed over them.
            if (vm.EntrustAmount <= 0)
            {
                NLogger.LogBusiError("委托数量必须大于0");
                numudCount.Focus();
                numudCount.SelectAll();
                return;
            }
            if (vm.CombEntrustLegsList == null || vm.CombEntrustLegsList.Count < 1)
            {
                NLogger.LogBusiError("合约腿不存在");
                return;
            }
            // The first leg without an account stops the order and is named by its code; later
            // legs are not checked.
            foreach (CombEntrustLegModel item in vm.CombEntrustLegsList)
            {
                if (item.Account == null)
                {
                    NLogger.LogBusiError("合约 " + item.Code + " 未选择账号");
                    return;
                }
            }
            vm.EntrustUserCombOrder();
        }

        /// <summary>
        /// 自适应组合腿的宽度
        /// </summary>
        public void AdaptCombLegsWidth()
        {
            if (_combLegsGrid == null)
            {
                return;
            }
            // Column widths are adapted before the scroll extent is read below.
            var columHeaderPresenter = TreeHelper.FindChild<System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter>(_combLegsGrid, "PART_ColumnHeadersPresenter");
            if (columHeaderPresenter != null)
            {
                SettingDataGrid.AdaptiveColumnWidthCommand.Execute(columHeaderPresenter);
            }
            var sc = _combLegsGrid.GetScrollViewer();
            if (sc != null && sc.ExtentWidth > 0)
            {
                // The else binds to the inner if. With an extent of 600 and an actual width of
                // 500, the first call reports ScrollableWidth + 10 and later calls report 100.
                if (UserCombSizeChanged != null && sc.ExtentWidth > sc.ActualWidth)
                    if (_isFirstTimes)
                    {
                        UserCombSizeChanged(sc.ScrollableWidth + 10);
                        _isFirstTimes = false;
                    }
                    else
                    {
                        UserCombSizeChanged(sc.ExtentWidth - sc.ActualWidth);
                    }
            }
        }

        private void _combLegsGrid_OnLoaded(object sender, RoutedEventArgs e)
        {
            AdaptCombLegsWidth();
        }

        private void CbCode_OnChecked(object sender, HsCheckedEventArgs e)
        {
            // An empty added key means the selection was cleared, so the selected code is reset.
            if (string.IsNullOrEmpty(e.AddedKey))
            {
                vm.SelectedCode = null;
            }
        }

        #region IHandle
        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            // Messages for any other exchange type are ignored.
            if (value.ExchangeType != "UserComb")
            {
                return;
            }
            vm.EntrustFromHq(value);
        }

        public void MsgHandle(RequestCombEntrust value, string srcHandleID = null)
        {
            if (value.ExchangeType != "UserComb" || vm == null)
            {
                return;
            }
            vm.EntrustFromCombCMD(value);
            // After the view-model fills in the order, logical and keyboard focus both move to the
            // quantity box and its text is selected, ready for an amount.
            this.numudCount.Focus();
            Keyboard.Focus(this.numudCount);
            this.numudCount.SelectAll();
        }
        #endregion

        #region///修改
        /// <summary>
        /// Set in the constructor and cleared on the first Loaded, so the AllCode binding is
        /// created once per instance.
        /// </summary>
        bool _isIntial;
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (_isIntial)
            {
                cbCode.SetBinding(HsComboBox.ItemsSourceProperty, new Binding("AllCode"));
                _isIntial = false;
            }
            // Refreshes once on every load, then listens; removing the handler before adding keeps
            // a single subscription across repeated Loaded events.
            OnAccountRemarkChanged();
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= OnAccountRemarkChanged;
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity += OnAccountRemarkChanged;
        }
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= OnAccountRemarkChanged;
        }
        private void OnAccountRemarkChanged()
        {
            // Walks every item row. Hidden columns are skipped, and so are cells where
            // GetCellContent returns null because no row has been generated for the item.
            for (int i = 0, row = this._combLegsGrid.Items.Count; i < row; i++)
            {
                DataGridPlus.GetRow(this._combLegsGrid, i);
                foreach (var col in _combLegsGrid.Columns)
                {
                    var item = this._combLegsGrid.Items[i];
                    if (col.Visibility == Visibility.Visible)
                    {
                        var fe = col.GetCellContent(item);
                        if (fe != null)
                        {
                            // Only cells containing a combo box named cmbFundAccount are
                            // refreshed.
                            var cbb = TreeHelper.FindChild<HsComboBox>(fe, "cmbFundAccount");
                            if (cbb != null)
                            {
                                cbb.NotifyRefreshItemSource();
                            }
                        }
                    }
                }
            }

        }
        #endregion

        private void numudprice_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Minus, Delete or Backspace in the price box sets the follow-price type to '0' unless
            // it already is '0'.
            if (e.Key == Key.OemMinus || (e.Key == Key.Delete || e.Key == Key.Back))
            {
                if (vm.FollowPriceType != '0')
                {
                    vm.UpdateWithFollowPriceTypeChange('0', false);
                }
            }
        }
    }
}
