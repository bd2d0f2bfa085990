/*
 * Validates the close amount and sends the selected row to OptCloseViewModel's CloseSide command.
 * Every Loaded refreshes the fund-account combo and subscribes to the account config's
 * remark-change event. Unloaded removes that subscription, so remark edits refresh the combo only
 * while the control is loaded.
 */
using System.Windows;
using System.Windows.Controls;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Log;
using Prironor.Plugin.OptComb.Model;

namespace Prironor.Plugin.OptComb.View
{
    /// <summary>
    /// UCClose.xaml 的交互逻辑
    /// </summary>
    public partial class UCClose : UserControl
    {
        OptCloseViewModel viewModel = new OptCloseViewModel();
        public UCClose()
        {
            InitializeComponent();
            this.DataContext = this.viewModel;
        }

        /// <summary>
        /// This flag stays false until the first Loaded, which runs Loading. Every later Loaded
        /// takes the refresh branch.
        /// </summary>
        private bool IsFirst; //是否第一次加载数据
        /// <summary>
        /// 平仓按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            //数量不能为0
            if (this.CloseAmount.Value < 1)
            {
                NLogger.LogBusiError("平仓数量不能为0");
                this.CloseAmount.Focus();
                return;
            }
            // The selected row, or null if none is selected, becomes the CloseSide parameter.
            viewModel.CloseSide.Execute(this.CombClosePosiTable.SelectedItem);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsFirst == false)
            {
                this.IsFirst = true;
                viewModel.Loading();
            }
            else
            {
                viewModel.GetCombPosition();
                this.viewModel.ReqCheckAmount();
            }
            // The combo is refreshed on every load, including the first one.
            cmbFundAccount.NotifyRefreshItemSource();
            // Removing before adding leaves this control with one subscription, however often
            // Loaded fires. Without the removal, each reload would add another handler, and the
            // combo would refresh once per handler.
            Prironor.Common.Config.ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= OnAccountRemarkChanged;
            Prironor.Common.Config.ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity += OnAccountRemarkChanged;
        }

        /// <summary>
        /// 资金账户备注改变通知
        /// </summary>
        void OnAccountRemarkChanged()
        {
            cmbFundAccount.NotifyRefreshItemSource();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // The config event stops calling into this control once the control is unloaded.
            Prironor.Common.Config.ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= OnAccountRemarkChanged;
        }

        private void numudprice_LostFocus(object sender, RoutedEventArgs e)
        {
            // The amount is re-checked after a price edit only when FollowPriceType is '0'.
            if (viewModel.FollowPriceType == '0')
            {
                this.viewModel.ReqCheckAmount();
            }
        }
    }
}
