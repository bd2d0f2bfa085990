/*
 * Requires the Option_Combo permission and checks only the amount before running
 * OptCombViewModel's Comb command with the selected position row. Loaded runs Loading the first
 * time, and afterwards it re-queries positions and the maximum combinable volume.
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
    /// UCCombo.xaml 的交互逻辑
    /// </summary>
    [HasPermission(Permission = "Option_Combo")]
    public partial class UCCombo : UserControl, IUCPlugin
    {
        OptCombViewModel viewModel = new OptCombViewModel();
        private bool IsFirst = true;//是否第一次加载数据

        public UCCombo()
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
            //数量不能为0
            if (this.CombAmount.Value < 1)
            {
                // The message comes from resource key CombNullTip. Unlike UCOptCombo, no exchange,
                // strategy or contract selection is checked.
                NLogger.LogBusiError(ResourceUtility.LoadString("CombNullTip"));
                this.CombAmount.Focus();
                return;
            }
            // The selected PositionTable row, possibly null, is the command parameter.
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
                // Later loads refresh positions and then the maximum volume instead of running
                // Loading.
                this.viewModel.QryPosition();
                this.viewModel.GetCombMaxOrderVolume();
            }
        }

        public void UserChange(UserBase userBase)
        {
            viewModel.BindUserBase = userBase;
        }
    }
}
