/*
 * Edit-mode window for one user combination contract, a thin shell over an
 * EditUserCombContractViewModel held as its DataContext. Save asks the view model to add the
 * combination and closes only when that succeeds. Closing always records Advanced as the last
 * window mode. With ForceWindowHidden set, closing hides the window instead, so the caller can
 * keep the instance and load a new contract into it through RefreshUserCombContractView.
 */
using System;
using System.Windows;
using System.ComponentModel;
using Prironor.DataModel.Common;
using System.Windows.Controls;
using Prironor.Plugin.UserComb.ViewModel;
using HSUCF.WPF.Core.Common;
using Prironor.Log;
using Prironor.Common.Extend;
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.UserComb.View
{
    public partial class EditUserCombContractView : HsWindow
    {
        /// <summary>
        /// Legs are set up in edit form (false) before the optional page is selected, and the page
        /// is also remembered in currentInsertUserCombPage.
        /// </summary>
        public EditUserCombContractView(UserCombContractModel userCombContract, bool forceWindowHidden = false, UserCombPageModel insertUserCombPage = null)
        {
            InitializeComponent();
            this.ForceWindowHidden = forceWindowHidden;
            this.ViewModel = new EditUserCombContractViewModel(userCombContract);
            this.ViewModel.InitLegs(false);
            if (insertUserCombPage != null)
            {
                this.ViewModel.SelectedUserPage = insertUserCombPage;
                this.currentInsertUserCombPage = insertUserCombPage;
            }
        }
        /// <summary>
        /// Takes a view model built elsewhere and turns hide-on-close on unconditionally.
        /// </summary>
        public EditUserCombContractView(EditUserCombContractViewModel viewModel)
        {
            InitializeComponent();
            this.ForceWindowHidden = true;
            viewModel.InitLegs(false);
            this.ViewModel = viewModel;
        }


        private UserCombPageModel currentInsertUserCombPage = null;

        /// <summary>
        /// Reads back DataContext and gives null when it holds anything other than this view model
        /// type.
        /// </summary>
        public Prironor.Plugin.UserComb.ViewModel.EditUserCombContractViewModel ViewModel
        {
            get { return this.DataContext as Prironor.Plugin.UserComb.ViewModel.EditUserCombContractViewModel; }
            set { this.DataContext = value; }
        }

        bool forceWindowHidden = false;
        public bool ForceWindowHidden
        {
            get { return forceWindowHidden; }
            set { forceWindowHidden = value; }
        }

        public void RefreshUserCombContractView(UserCombContractModel userCombContract, UserCombPageModel insertUserCombPage = null)
        {
            // Collapses every expandable tree node and clears its selection before the reset, so a
            // reused window does not keep the previous contract's tree state.
            SetNodeExpandedState(codeTreeView, false);
            this.ViewModel.ReSetEditUserCombContractViewModel(userCombContract, false);
            if (insertUserCombPage != null)
            {
                this.currentInsertUserCombPage = insertUserCombPage;
                this.ViewModel.SelectedUserPage = insertUserCombPage;
            }
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void SaveButtonClick(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                // A false result keeps the window open; with no view model the window closes
                // without saving.
                if (!this.ViewModel.AddUserComb())
                    return;
            }
            this.Close();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            new Common.Config.SimpleConfig("").Save(new Data.ComboConfig 
            { 
                WindowMode = Data.ComboWindowMode.Advanced
            });
            // Without ForceWindowHidden the close goes ahead; with it, Hide plus e.Cancel keeps
            // the window object alive.
            if (!this.ForceWindowHidden)
            {
                return;
            }
            this.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// Walks the tree depth-first, setting IsExpanded on each node that has children and
        /// deselecting it. Nodes whose containers do not exist yet are skipped. UpdateLayout forces
        /// child containers to be generated so the recursive call can find them. Any exception is
        /// logged and ends the walk.
        /// </summary>
        private void SetNodeExpandedState(System.Windows.Controls.ItemsControl control, bool expandNode)
        {
            try
            {
                if (control != null)
                {
                    foreach (var item in control.Items)
                    {
                        TreeViewItem treeItem = (control.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem);
                        if ((treeItem != null) && (treeItem.HasItems))
                        {
                            treeItem.IsExpanded = expandNode;
                            if (treeItem.IsSelected)
                            {
                                treeItem.IsSelected = false;
                            }
                            if (treeItem.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                            {
                                treeItem.UpdateLayout();
                            }
                            this.SetNodeExpandedState(treeItem, expandNode);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                NLogger.LogSysError(exception, "[EditUserCombContractView].[SetNodeExpandedState]");
            }
        }


    }
}
