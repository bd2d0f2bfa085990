/*
 * Checks a combination request field by field, then runs OptCombViewModel's Comb command with the
 * selected position row. Checks stop at the first failure, which is logged, and focus moves to
 * that field. Loaded runs the view model's Loading once, and on later loads it re-queries
 * positions and the maximum combinable volume.
 */
using System.Windows;
using System.Windows.Controls;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Log;
using Prironor.Plugin.OptComb.Model;

namespace Prironor.Plugin.OptComb.UCOptionView
{
    /// <summary>
    /// UCOptCombo.xaml 的交互逻辑
    /// </summary>
    public partial class UCOptCombo : UserControl, IUCPlugin
    {
        OptCombViewModel viewModel = new OptCombViewModel();
        /// <summary>
        /// Starts true, and the first Loaded clears it. The close control's flag uses the opposite
        /// starting value.
        /// </summary>
        private bool IsFirst = true;//是否第一次加载数据

        public UCOptCombo()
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
            //交易所不能为空
            if (this.Exchange.SelectedItem == null || this.Exchange.SelectedIndex == -1)
            {
                // Either a null item or an index of -1 counts as no selection.
                NLogger.LogBusiError("请选择一个交易所");
                this.Exchange.Focus();
                return;
            }
            //策略选择
            if (this.CombStrategy.SelectedItem == null || this.CombStrategy.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请选择一个组合策略");
                this.CombStrategy.Focus();
                return;
            }
            //合约1不能为空
            if (this.FirstContract.SelectedItem == null || this.FirstContract.SelectedIndex == -1)
            {
                NLogger.LogBusiError("请选择合约1");
                this.FirstContract.Focus();
                return;
            }
            //合约2不能为空
            if ((this.CombStrategy.SelectedItem as CombStrategy)?.CombStrategyCode != "ZBD")
            {
                // Contract 2 is required unless the strategy code is "ZBD". If the selected item
                // is not a CombStrategy, ?. yields null, which is not "ZBD", so contract 2 is
                // still required.
                if (this.SecondContract.SelectedItem == null || this.SecondContract.SelectedIndex == -1)
                {
                    NLogger.LogBusiError("请选择合约2");
                    this.SecondContract.Focus();
                    return;
                }
            }

            //数量不能为0
            if (this.CombAmount.Value < 1)
            {
                // The amount is checked last, so a missing selection is reported before a zero
                // amount.
                NLogger.LogBusiError("组合数量不能为0");
                this.CombAmount.Focus();
                return;
            }
            // The selected PositionTable row is the command parameter, and it may be null.
            viewModel.Comb.Execute(this.PositionTable.SelectedItem);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsFirst == true)
            {
                this.IsFirst = false;
                viewModel.Loading();
            }
            else
            {
                // Later loads skip Loading and refresh positions and then the maximum volume.
                this.viewModel.QryPosition();
                this.viewModel.GetCombMaxOrderVolume();
            }
        }

        public void UserChange(UserBase userBase)
        {
            // Only the view model receives the new user, because this control has no child panels.
            viewModel.BindUserBase = userBase;
        }

    }
}
