/*
 * Combo box that reloads its items when account remarks change in the shared account config. It
 * subscribes to AccountRemarkChangeNofity while loaded and unsubscribes when unloaded, and it
 * calls NotifyRefreshItemSource on each notification.
 */
using Prironor.Common.Config;
using Prironor.Common.Public;
using Prironor.DataModel.Common;
using HSUCF.WPF.Controls;

namespace Prironor.CustomControls.MTControl
{
    public class MTFundAccountCombobox : HsComboBox
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The handlers stay across unload and reload; removing before adding keeps one of each
            // if the template is applied again.
            this.Loaded -= OnLoaded;
            this.Loaded += OnLoaded;
            this.Unloaded -= OnUnLoaded;
            this.Unloaded += OnUnLoaded;
        }
        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {

            // Removing first means repeated Loaded events leave only one subscription on the
            // singleton config.
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= OnAccountRemarkChanged;
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity += OnAccountRemarkChanged;

        }
        private void OnUnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {


            // Without this, the shared config would keep a reference to the unloaded control and
            // keep refreshing it.
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= OnAccountRemarkChanged;
        }
        private void OnAccountRemarkChanged()
        {
            NotifyRefreshItemSource();
        }
    }
}
