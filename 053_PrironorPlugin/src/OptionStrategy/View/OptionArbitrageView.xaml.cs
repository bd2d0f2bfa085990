using System.Windows;

using Prironor.Adapter;
using Prironor.Plugin.OptionRiskManager.ViewModel;

using SELLAFEN;

namespace Prironor.Plugin.OptionStrategy.View
{
    using HsWindow = HSUCF.WPF.Controls.HsWindow;
    /// <summary>
    /// OptionArbitrageView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionArbitrageView : HsWindow
    {
        /// <summary>
        /// 生成OptionArbitrageView实例
        /// </summary>
        public OptionArbitrageView()
        {
            // The view model is created and assigned before InitializeComponent, so bindings in
            // the XAML resolve against it from the start.
            this.viewModel = new Prironor.Plugin.OptionArbitrage.ViewModel.OptionArbitrageViewModel();
            DataContext = this.viewModel;

            // ThemeManager.ApplicationThemeName is global; setting it here also restyles every
            // other open window.
            this.Loaded += (s, e) =>
            {
                DevExpress.Xpf.Core.ThemeManager.ApplicationThemeName = "Office2019White";
            };

            InitializeComponent();

            // As OptionRiskManagerView sets up its control. The control raises AccountNeed from its
            // opening task through the dispatcher, so the helper is in place before the first one.
            this.Arbitrage.MessageBox = MTMessageBoxAdapter.GetInstance();
            this.Arbitrage.WindowType = typeof(HsWindow);
            this.Arbitrage.ComponentHelper = this.accounts;
        }

        private void OnAccountNeed(object sender, AccountNeedEventArgs e)
        {
            this.accounts.Give(e.AccountType);
        }

        /// <summary>
        /// The view model
        /// </summary>
        private Prironor.Plugin.OptionArbitrage.ViewModel.OptionArbitrageViewModel viewModel;

        private readonly LoggedInAccounts accounts = new LoggedInAccounts();
    }
}
