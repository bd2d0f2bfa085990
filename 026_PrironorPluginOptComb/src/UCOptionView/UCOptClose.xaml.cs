/*
 * Binds an OptCloseViewModel as DataContext and passes close-position actions to it. The first
 * Loaded event runs the view model's full Loading. Later Loaded events only re-query combined
 * positions and the amount check. The close button checks the amount, then sends the selected
 * table row to CloseSide. A second button toggles between the gdView and wtView panels, and both
 * panels are told of user changes.
 */
using System.Windows;
using System.Windows.Controls;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Log;
using Prironor.Plugin.OptComb.Model;

namespace Prironor.Plugin.OptComb.UCOptionView
{
    /// <summary>
    /// UCOptClose.xaml 的交互逻辑
    /// </summary>
    public partial class UCOptClose : UserControl, IUCPlugin
    {
        /// <summary>
        /// Each control owns one view model, which the constructor installs as DataContext, so the
        /// bindings and the handlers below share it.
        /// </summary>
        OptCloseViewModel viewModel = new OptCloseViewModel();
        public UCOptClose()
        {
            InitializeComponent();
            this.DataContext = this.viewModel;
        }

        /// <summary>
        /// Starts false, and the first Loaded sets it to true. From then on, every Loaded takes the
        /// refresh branch instead of Loading.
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
                // An amount of 0 or less is logged and focused, and CloseSide is not run.
                NLogger.LogBusiError("平仓数量不能为0");
                this.CloseAmount.Focus();
                return;
            }
            // SelectedItem is null when no row is selected, and it is passed as it is.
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
                // Positions are re-queried first, then the amount check is requested again.
                viewModel.GetCombPosition();
                this.viewModel.ReqCheckAmount();
            }
        }

        public void UserChange(UserBase userBase)
        {
            // The view model is updated first, then both panels are notified, whether or not they
            // are visible.
            viewModel.BindUserBase = userBase;
            this.gdView.UserChange(userBase);
            this.wtView.UserChange(userBase);
        }

        private void numudprice_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the price box re-checks the amount only when FollowPriceType is the char
            // '0'.
            if (viewModel.FollowPriceType == '0')
            {
                this.viewModel.ReqCheckAmount();
            }
        }

        private void bp_Click(object sender, RoutedEventArgs e)
        {
            // Every click swaps the two captions. A panel swap happens only if the panel being
            // replaced is visible, so if both are collapsed only the captions change.
            if (this.text1.Text == "挂单")
            {
                this.text1.Text = "委托";
                this.text2.Text = "挂单";
                if (this.gdView.Visibility == Visibility.Visible)
                {
                    this.wtView.Visibility = Visibility.Visible;
                    this.gdView.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                this.text1.Text = "挂单";
                this.text2.Text = "委托";
                if (this.wtView.Visibility == Visibility.Visible)
                {
                    this.gdView.Visibility = Visibility.Visible;
                    this.wtView.Visibility = Visibility.Collapsed;
                }
            }

        }

    }
}
