/*
 * Handles the option combination page: the constructor makes a view model the data context, and
 * the Combo button validates the selections before running the view model's combine command with
 * the selected position row. On the first Loaded event the view model does a full load. Later
 * Loaded events only re-query positions and the maximum combinable volume. While loaded, the
 * control listens for account remark changes and refreshes the account drop-down. It also holds a
 * converter that maps a trade-mode character to a localized label.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Config;
using Prironor.Log;
using Prironor.Plugin.OptComb.Model;
using Prironor.Plugin.Trade.API;
using Prironor.Plugin.Trade.View;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Prironor.Plugin.OptComb.View
{
    /// <summary>
    /// 组合页面
    /// </summary>
    public partial class UCCombo : UserControl
    {
        /// <summary>
        /// The single view model instance is both the DataContext and the target of every call
        /// below, so bindings and code-behind share one state.
        /// </summary>
        OptCombViewModel viewModel = new OptCombViewModel();

        public UCCombo()
        {
            InitializeComponent();

            DataContext = viewModel;
        }

        #region 事件处理函数
        /// <summary>
        /// 组合
        /// </summary>
        private void btnComb_Click(object sender, RoutedEventArgs e)
        {
            // Smallest accepted combination quantity; amounts below this value are rejected.
            int intPosition = 1;

            // Checks run in on-screen order. The first failure logs a business error, moves focus
            // to the offending control and returns, so later fields are not checked.
            if (FundAccounts.SelectedItem == null || FundAccounts.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请选择一个账户", "");
                FundAccounts.Focus();
                return;
            }

            if (Exchange.SelectedItem == null || Exchange.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请选择一个交易所", "");
                Exchange.Focus();
                return;
            }

            if (CombStrategy.SelectedItem == null || CombStrategy.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请选择一个组合策略", "");
                CombStrategy.Focus();
                return;
            }

            if (FirstContract.SelectedItem == null || FirstContract.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请选择合约1", "");
                FirstContract.Focus();
                return;
            }

            // The `as` cast gives null for any other item type. Then `?.` yields null, which is
            // not equal to "ZBD", so the second contract stays required.
            var comstrystep = CombStrategy.SelectedItem as Model.CombStrategy;


            if (comstrystep?.CombStrategyCode != "ZBD")
            {

                if (SecondContract.SelectedItem == null || SecondContract.SelectedIndex == -1)
                {
                    NLogger.LogBusiError("请选择合约2", "");
                    SecondContract.Focus();
                    return;
                }
            }

            // Rejects zero and negatives. For example, Value 0 is less than 1, so the command
            // never runs.
            if (CombAmount.Value < intPosition)
            {
                NLogger.LogBusiError("组合数量不能为0", "");
                CombAmount.Focus();
                return;
            }

            //组合
            viewModel.Comb.Execute(PositionTable.SelectedItem);
        }
        #endregion




        bool IsFirst = true;
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the first Loaded runs the full Loading. Reloads, such as switching back to this
            // tab, just refresh positions and the maximum volume.
            if (IsFirst)
            {
                IsFirst = false;
                viewModel.Loading();
            }
            else
            {
                viewModel.QryPosition();
                viewModel.GetCombMaxOrderVolume();
            }
            this.FundAccounts.NotifyRefreshItemSource();//账户下拉框刷新
            // Removing the handler before adding it keeps repeated Loaded events from attaching it
            // more than once.
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= OnAccountRemarkChanged;
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity += OnAccountRemarkChanged;

        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Detaching on unload stops remark changes from refreshing a control that is off
            // screen.
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= OnAccountRemarkChanged;
        }

        private void OnAccountRemarkChanged()
        {
            this.FundAccounts.NotifyRefreshItemSource();//账户下拉框刷新
        }


    }
}

namespace Prironor.Plugin.OptComb.Model
{
    /// <summary>
    /// 成交方式
    /// </summary>
    public class TradeConvert : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// One-way mapping: '0', '1' and '2' each map to a resource string, and any other character
        /// maps to an empty string.
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // The value must be a boxed char. Any other type, or null, makes this cast throw.
            if ((char)value == '0')
            {
                return Common.Utilities.ResourceUtility.LoadString("strTradeLimitPrice");
            }
            else if ((char)value == '1')
            {
                return Common.Utilities.ResourceUtility.LoadString("strArbOpponetPrice");
            }
            else if ((char)value == '2')
            {

                return Common.Utilities.ResourceUtility.LoadString("strArbQueuePrice");
            }
            else
            {
                return "";
            }

        }

        /// <summary>
        /// Returning null means an edited label is never converted back to a character.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
