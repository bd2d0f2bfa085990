/*
 * Checks, in order, the fund account, a combine preview and an amount of at least 1, then runs
 * FutuCombViewModel's Comb command with no parameter. It has no Loaded handler and does not
 * implement IUCPlugin, so it gets no UserChange calls.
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
    /// UCFutuCombo.xaml 的交互逻辑
    /// </summary>
    public partial class UCFutuCombo : UserControl
    {
        FutuCombViewModel viewModel = new FutuCombViewModel();

        public UCFutuCombo()
        {
            InitializeComponent();
            this.DataContext = this.viewModel;
        }
        /// <summary>
        /// 合并按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnComb_Click(object sender, RoutedEventArgs e)
        {
            //资金账户不能为空
            if (this.FundAccounts.SelectedItem == null || this.FundAccounts.SelectedIndex == -1)
            {
                // Messages here come from resource keys, and each failed check focuses its own
                // field.
                NLogger.LogBusiError(ResourceUtility.LoadString("strCheckAccountTip"));
                this.FundAccounts.Focus();
                return;
            }
            // Only null counts as no preview here, whereas the account check also tests for index
            // -1.
            if (this.combinePreivews.SelectedItem == null)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("strCheckComboTip"));
                this.combinePreivews.Focus();
                return;
            }
            //数量不能为0
            if (this.CombAmount.Value < 1)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("strCheckEntrustNum1Tip"));
                this.CombAmount.Focus();
                return;
            }
            // Null is passed even though a preview had to be selected above.
            viewModel.Comb.Execute(null);
        }
    }
}
