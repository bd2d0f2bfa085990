/*
 * Simple-mode window for a user combination contract. It shares EditUserCombContractViewModel with
 * the edit window but sets up legs in simple form (true). OK marks the combination aggressive,
 * asks the view model to add it and closes only on success. Closing records Simple as the last
 * window mode and, with ForceWindowHidden, hides rather than closes so the instance can be
 * refreshed and reused. The drop-down and focus handlers detach the enclosing ScrollViewer's
 * animated wheel and key handlers while a combo box is open or focused, and attach them again
 * afterwards.
 */
using HSUCF.WPF.Controls;
using Prironor.DataModel.Common;
using Prironor.Plugin.UserComb.Data;
using Prironor.Plugin.UserComb.ViewModel;
using System;
using System.Windows;

using System.Windows.Controls;



namespace Prironor.Plugin.UserComb.View
{
    public partial class SimpleUserCombContractView : HsWindow
    {
        /// <summary>
        /// Unlike the edit window, the optional page is selected before InitLegs runs.
        /// </summary>
        public SimpleUserCombContractView(UserCombContractModel userCombContract, bool forceWindowHidden = false, UserCombPageModel insertUserCombPage = null)
        {
            InitializeComponent();
            this.ForceWindowHidden = forceWindowHidden;
            var viewModel = new EditUserCombContractViewModel(userCombContract);
            if (insertUserCombPage != null)
            {
                viewModel.SelectedUserPage = insertUserCombPage;
            }
            viewModel.InitLegs(true);
            this.DataContext = viewModel;
        }

        /// <summary>
        /// Used with a view model built elsewhere; this window always hides rather than closes.
        /// </summary>
        public SimpleUserCombContractView(EditUserCombContractViewModel viewModel)
        {
            InitializeComponent();
            this.ForceWindowHidden = true;
            viewModel.InitLegs(true);
            this.DataContext = viewModel;
        }


        #region 交互

        private void DropDownOpened(object sender, EventArgs e)
        {
            // Finds the nearest ScrollViewer above the sender; if there is none, nothing changes.
            ScrollViewer sv = Prironor.Common.Utilities.VisualTreeUtility.FindVisualParent<ScrollViewer>(sender as UIElement);
            if (sv != null)
            {
                // While the list is open, the ScrollViewer's animated preview handlers no longer
                // run on wheel and key input.
                sv.PreviewMouseWheel -= CustomControls.Extend.ScrollAnimationBehavior.DelOnMouseWheel;
                sv.PreviewKeyDown -= CustomControls.Extend.ScrollAnimationBehavior.DelOnKeyDown;
            }
        }

        private void DropDownClosed(object sender, EventArgs e)
        {
            ScrollViewer sv = Prironor.Common.Utilities.VisualTreeUtility.FindVisualParent<ScrollViewer>(sender as UIElement);
            if (sv != null)
            {
                sv.PreviewMouseWheel += CustomControls.Extend.ScrollAnimationBehavior.DelOnMouseWheel;
                sv.PreviewKeyDown += CustomControls.Extend.ScrollAnimationBehavior.DelOnKeyDown;
            }
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            var vm = this.DataContext as EditUserCombContractViewModel;
            if (vm != null)
            {
                // SetAggressive runs before AddUserComb, so the added combination carries that
                // setting; a false result keeps the window open.
                vm.SetAggressive();
                if (!vm.AddUserComb())
                    return;
            }
            this.Close();
        }
        #endregion

        #region 外部接口

        public void RefreshUserCombContractView(UserCombContractModel userComb, UserCombPageModel insertUserCombPage = null)
        {
            (this.DataContext as EditUserCombContractViewModel)?.ReSetEditUserCombContractViewModel(userComb, true);
            if (insertUserCombPage != null)
            {
                (this.DataContext as EditUserCombContractViewModel).SelectedUserPage = insertUserCombPage;
            }
        }

        #endregion

        bool forceWindowHidden = false;
        public bool ForceWindowHidden
        {
            get { return forceWindowHidden; }
            set { forceWindowHidden = value; }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            new Common.Config.SimpleConfig("").Save(new Data.ComboConfig
            {
                WindowMode = Data.ComboWindowMode.Simple
            });
            // When ForceWindowHidden is set, Hide plus e.Cancel keeps the window object alive.
            if (!ForceWindowHidden)
            {
                return;
            }
            this.Hide();
            e.Cancel = true;
        }

        private void cbCode_GotFocus(object sender, RoutedEventArgs e)
        {

            ScrollViewer sv = Prironor.Common.Utilities.VisualTreeUtility.FindVisualParent<ScrollViewer>(sender as UIElement);
            if (sv != null)
            {
                sv.PreviewMouseWheel -= CustomControls.Extend.ScrollAnimationBehavior.DelOnMouseWheel;
                sv.PreviewKeyDown -= CustomControls.Extend.ScrollAnimationBehavior.DelOnKeyDown;
            }
        }

        private void cbCode_LostFocus(object sender, RoutedEventArgs e)
        {
            ScrollViewer sv = Prironor.Common.Utilities.VisualTreeUtility.FindVisualParent<ScrollViewer>(sender as UIElement);
            if (sv != null)
            {
                // Removing before adding leaves exactly one subscription of each handler from this
                // code, because removing a handler that is not attached does nothing.
                sv.PreviewMouseWheel -= CustomControls.Extend.ScrollAnimationBehavior.DelOnMouseWheel;
                sv.PreviewKeyDown -= CustomControls.Extend.ScrollAnimationBehavior.DelOnKeyDown;
                sv.PreviewMouseWheel += CustomControls.Extend.ScrollAnimationBehavior.DelOnMouseWheel;
                sv.PreviewKeyDown += CustomControls.Extend.ScrollAnimationBehavior.DelOnKeyDown;
            }
        }


    }
}
