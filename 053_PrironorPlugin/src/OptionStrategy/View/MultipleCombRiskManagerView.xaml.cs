/*
 * Window hosting the multiple-combination risk control. It binds a view model, applies the
 * DevExpress theme on load, and gives the control a message-box adapter, a window type and the
 * LoggedInAccounts object as its component helper.
 */
using System.Windows;

using Prironor.Adapter;
using Prironor.Plugin.OptionRiskManager.ViewModel;

using SELLAFEN;

using HsWindow = HSUCF.WPF.Controls.HsWindow;

namespace Prironor.Plugin.OptionStrategy.View
{
    /// <summary>
    /// MultipleCombRiskManagerView.xaml 的交互逻辑
    /// </summary>
    public partial class MultipleCombRiskManagerView : HsWindow
    {
        /// <summary>
        /// 生成MultipleCombRiskManagerView实例
        /// </summary>
        public MultipleCombRiskManagerView()
        {
            this.viewModel = new Prironor.Plugin.MultipleCombRiskManager.ViewModel.MultipleCombRiskManagerViewModel();
            DataContext = this.viewModel;

            this.Loaded += (s, e) =>
            {
                DevExpress.Xpf.Core.ThemeManager.ApplicationThemeName = "Office2019White";
            };

            // Must come before the Multiple assignments, since named XAML elements are null until
            // InitializeComponent runs.
            InitializeComponent();

            // As OptionRiskManagerView sets up its control; the hedge accounts come through the helper.
            this.Multiple.MessageBox = MTMessageBoxAdapter.GetInstance();
            this.Multiple.WindowType = typeof(HsWindow);
            this.Multiple.ComponentHelper = this.accounts;
        }

        /// <summary>
        /// Passes the account type requested in the event on to the window's accounts object.
        /// </summary>
        private void OnAccountNeed(object sender, AccountNeedEventArgs e)
        {
            this.accounts.Give(e.AccountType);
        }

        /// <summary>
        /// The view model
        /// </summary>
        private Prironor.Plugin.MultipleCombRiskManager.ViewModel.MultipleCombRiskManagerViewModel viewModel;

        /// <summary>
        /// One instance per window, created with the field so it already exists when the
        /// constructor hands it to the control.
        /// </summary>
        private readonly LoggedInAccounts accounts = new LoggedInAccounts();
    }
}
