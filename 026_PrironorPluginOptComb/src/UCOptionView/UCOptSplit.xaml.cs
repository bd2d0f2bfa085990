/*
 * Runs OptSplitViewModel's Split command after an amount check that depends on how many combined
 * rows are checked. Loaded runs a full Loading once, and later loads refresh positions and the
 * maximum volume.
 */
using System.Linq;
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
    /// UCOptSplit.xaml 的交互逻辑
    /// </summary>
    public partial class UCOptSplit : UserControl, IUCPlugin
    {
        OptSplitViewModel viewModel = new OptSplitViewModel();
        private bool IsFirst = true;//是否第一次加载数据

        public UCOptSplit()
        {
            InitializeComponent();
            this.DataContext = viewModel;
        }
        #region 窗口事件
        /// <summary>
        /// 拆分按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSplit_Click(object sender, RoutedEventArgs e)
        {
            //数量不能为0
            if (this.viewModel.SplitPositionCombList.Count(x => x.Checked) <= 1)
            {
                // The amount matters only when at most one row is checked. For example, with 3
                // checked rows Split runs even if the amount is 0.
                if (this.SplitAmount.Value < 1)
                {
                    NLogger.LogBusiError("拆分数量不能为0");
                    this.SplitAmount.Focus();
                    return;
                }
            }
           // The parameter is null, whereas the combine and close handlers pass a selected row.
           viewModel.Split.Execute(null);
        }
        #endregion
       
        #region 页面加载事件
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsFirst == true)
            {
                this.IsFirst = false;
                viewModel.Loading();
            }
            else
            {
                // Later loads re-query positions and then the maximum volume instead of running
                // Loading again.
                viewModel.GetCombPosition();
                viewModel.GetCombMaxOrderVolume();
            }
        }

        public void UserChange(UserBase userBase)
        {
            // Only the view model receives the new user.
            viewModel.BindUserBase = userBase;
        }
        #endregion

    }
}
