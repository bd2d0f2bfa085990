/*
 * Hosts the combination list window: it builds its view model, forwards grid loading and window
 * closing to that model's load and unload commands, and groups the grid rows by ClassName once
 * loading has run.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using HSUCF.WPF.Core.Message;
using System.ComponentModel;
using MessageBox = HSUCF.WPF.Controls.HsMessageBox;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using Prironor.Plugin.UserComb.ViewModel;

namespace Prironor.Plugin.UserComb.View
{
    /// <summary>
    /// UserCombView.xaml 的交互逻辑
    /// </summary>
    public partial class UserCombView : HsWindow
    {
        public UserCombView()
        {
            InitializeComponent();
            this.DataContext = new UserCombViewModel(this);
            this.Closing += AddClosed;

        }
        private void AddClosed(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Focus goes back to the owner before the link is cleared; this line assumes an owner
            // was set before the window is shown.
            this.Owner.Activate();
            this.Owner = null;
            (this.DataContext as UserCombViewModel).UnLoadedCommand.Execute(null);
        }
        private void HsDataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // Follows the service's added, deleted and updated combinations and fills the list.
            (this.DataContext as UserCombViewModel).LoadedCommand.Execute(null);
            // The view is null while ItemsSource is unset, so grouping is skipped.
            ICollectionView view = CollectionViewSource.GetDefaultView(UserCombDataGrid.ItemsSource);
            if (view != null)
            {
                // Clearing first keeps a repeated Loaded event from stacking duplicate ClassName
                // groupings.
                view.GroupDescriptions.Clear();
                view.GroupDescriptions.Add(new PropertyGroupDescription("ClassName"));
            }
        }
    }
}
