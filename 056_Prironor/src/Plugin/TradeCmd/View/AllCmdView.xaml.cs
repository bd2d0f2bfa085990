/*
 * Hosts the all-commands plugin screen, with one shared view model from
 * TradeCmdViewModel.GetInstance() backing the screen, its four action buttons and the plugin
 * open/close hooks. Modifying a command takes two steps in order: ModifyCmd loads the selected
 * command's ModifyView into a popup anchored to its grid row, then btnModify_Click applies the
 * change through ICmd.Modify and closes the popup.
 */
namespace Prironor.Plugin.TradeCmd.View
{
    using HSUCF.WPF.Core;
    using HSUCF.WPF.Util;

    using Prironor.CustomControls;
    using Prironor.DataModel.TradeCmd;
    using Prironor.Plugin.TradeCmd.ViewModel;

    public partial class AllCmdView : PluginBase
    {
        public AllCmdView()
        {
            this.InitializeComponent();
            this.DataContext = TradeCmdViewModel.GetInstance();
            // The buttons get the view model directly as well, so their bindings resolve against
            // it even if an enclosing element in the XAML sets another DataContext.
            this.btnStart.DataContext = TradeCmdViewModel.GetInstance();
            this.btnPause.DataContext = TradeCmdViewModel.GetInstance();
            this.btnStop.DataContext = TradeCmdViewModel.GetInstance();
            this.btnDelete.DataContext = TradeCmdViewModel.GetInstance();
            // The view model subscribes to CMDService and queries the commands when the screen opens.
            PluginOpened += (s, e) => TradeCmdViewModel.GetInstance().PluginOpenedCommand.Execute(null);
            // Closing the plugin runs the matching close command on the same singleton, so open
            // and close always act on one view model.
            PluginClosed += (s, e) => TradeCmdViewModel.GetInstance().PluginClosedCommand.Execute(null);
        }

        private void dgAllCmd_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            // Assigns the property its own current value so that its setter runs again each time a
            // bound value in the grid changes.
            TradeCmdViewModel.GetInstance().AreAllSelected = TradeCmdViewModel.GetInstance().AreAllSelected;
        }

        private void ModifyCmd(object sender, System.Windows.RoutedEventArgs e)
        {
            // Closed first so a popup left open for an earlier row never stays attached to it; if
            // the new row has no container, it stays closed.
            this.popModify.IsOpen = false;
            if (this.dgAllCmd.SelectedItem != null)
            {
                ICmd cmd = this.dgAllCmd.SelectedItem as ICmd;
                if (cmd == null)
                {
                    return;
                }

                this.modifyContent.Content = cmd.ModifyView;

                // ContainerFromItem returns null when no row container has been generated for the
                // item, such as a virtualized row scrolled out of view, and then no popup opens.
                var ctr = this.dgAllCmd.ItemContainerGenerator.ContainerFromItem(this.dgAllCmd.SelectedItem) as System.Windows.UIElement;
                if (ctr != null)
                {
                    this.popModify.PlacementTarget = ctr;
                    this.popModify.IsOpen = true;
                }
            }
        }

        private void btnModify_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ICmd cmd = this.dgAllCmd.SelectedItem as ICmd;
            if (cmd == null)
            {
                return;
            }

            cmd.Modify();
            // Closed only after Modify returns, so if Modify throws, the popup stays open with the
            // edit view still shown.
            this.popModify.IsOpen = false;
        }

        private void WithdrawCmd(object sender, System.Windows.RoutedEventArgs e)
        {
        }
    }
}
