/*
 * Requires the Option_Split permission. It rejects an amount below 1 and otherwise runs
 * FutuSplitViewModel's Split command with a null parameter.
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
    /// UCFutuSplit.xaml 的交互逻辑
    /// </summary>
    [HasPermission(Permission = "Option_Split")]
    public partial class UCFutuSplit : UserControl
    {
        FutuSplitViewModel viewModel = new FutuSplitViewModel();
        public UCFutuSplit()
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
            if (this.SplitAmount.Value < 1)
            {
                // The amount is checked no matter how many rows are checked, unlike UCSplit. The
                // message comes from resource key SplitNullTip.
                NLogger.LogBusiError(ResourceUtility.LoadString("SplitNullTip"));
                this.SplitAmount.Focus();
                return;
            }
            // The Split command gets null as its parameter.
            viewModel.Split.Execute(null);
        }
        #endregion
    }
}
