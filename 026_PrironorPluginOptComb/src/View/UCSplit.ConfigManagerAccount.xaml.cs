/*
 * Drives the combination-split page. The Split button checks the quantity and then runs the view
 * model's split command with no parameter. The first Loaded event does a full load; later loads
 * only refresh combined positions and the maximum volume. While loaded, the account drop-down
 * refreshes whenever an account remark changes.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Config;
using Prironor.Log;
using Prironor.Plugin.OptComb.Model;
using Prironor.Plugin.Trade.API;
using Prironor.Plugin.Trade.View;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.OptComb.View
{
    /// <summary>
    /// 组合拆分
    /// </summary>
    public partial class UCSplit : UserControl
    {
        OptSplitViewModel viewModel = new OptSplitViewModel();

        public UCSplit()
        {
            InitializeComponent();

            DataContext = viewModel;
        }

        #region 事件处理函数
        /// <summary>
        /// 拆分
        /// </summary>
        private void btnSplit_Click(object sender, RoutedEventArgs e)
        {
            int intPosition = 1;

            // The quantity is only checked when at most one row is ticked. For example, with three
            // checked rows and an amount of 0, the condition is false and the split still runs.
            if (viewModel.SplitPositionCombList.Count(x=>x.Checked) <= 1 && SplitAmount.Value < intPosition)
            {
                NLogger.LogBusiError("拆分数量不能为0", "");
                SplitAmount.Focus();
                return;
            }

            //拆分
            viewModel.Split.Execute(null);
        }
        #endregion
        bool IsFirst = true;
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The first load initialises everything. Later loads re-query only the combined
            // positions and the maximum order volume.
            if (IsFirst)
            {
                IsFirst = false;
                viewModel.Loading();
            }
            else
            {
                viewModel.GetCombPosition();
                viewModel.GetCombMaxOrderVolume();
            }
            this.cmbFundAccount.NotifyRefreshItemSource();//账户下拉框刷新
            // Unsubscribing first keeps a single handler attached across repeated Loaded events.
            // Unloaded removes it again.
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= OnAccountRemarkChanged;
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity += OnAccountRemarkChanged;
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= OnAccountRemarkChanged;
        }

        private void OnAccountRemarkChanged()
        {
            this.cmbFundAccount.NotifyRefreshItemSource();//账户下拉框刷新
        }

    }
}
