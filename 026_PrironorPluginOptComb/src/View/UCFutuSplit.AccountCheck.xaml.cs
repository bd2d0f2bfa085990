/*
 * Validates and runs splitting of a futures combined position. The Split button checks the
 * account, the selected combined hold and the quantity in that order, then runs the view model's
 * split command. The view model is also the data context, so the command works from the bound
 * state.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;
using Prironor.Log;
using Prironor.Plugin.OptComb.Model;
using Prironor.Plugin.Trade.API;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.OptComb.View
{
    /// <summary>
    /// 期货组合拆分
    /// </summary>
    public partial class UCFutuSplit : UserControl
    {
        FutuSplitViewModel viewModel = new FutuSplitViewModel();

        public UCFutuSplit()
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
            // The split quantity must be at least this value.
            int intPosition = 1;

            if (FundAccounts.SelectedItem == null || FundAccounts.SelectedIndex == -1)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("strCheckAccountTip"), "");

                FundAccounts.Focus();
                return;
            }

            // Only SelectedItem is checked here, unlike the account check, which also tests the
            // index.
            if (combineHolds.SelectedItem == null)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("strCheckSplitTip"), "");

                combineHolds.Focus();
                return;
            }
           
            // A quantity of 0 fails this check. The command is passed null, so it reads the
            // account, hold and amount from its own bound properties.
            if (SplitAmount.Value < intPosition)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("strCheckEntrustNum2Tip"), "");

                SplitAmount.Focus();
                return;
            }

            //拆分
            viewModel.CombineSpilt.Execute(null);
            
        }
        #endregion
        bool IsFirst = true;
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

    }
}
