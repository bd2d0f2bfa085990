using System.Windows;

using Prironor.Adapter;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;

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

    /// <summary>
    /// The component helper of the strategy windows whose controls ask for their accounts
    /// (AccountNeed): it hands a control the logged-in account of the kind asked for, as
    /// OptionRiskManagerView's helper hands over the current user. The option account is the
    /// current user (the option login the start makes current and gives the data center); a stock
    /// or futures account is a logged-in account of that kind. A kind with no login gets none.
    /// </summary>
    internal sealed class LoggedInAccounts : IHSQCComponentHelper
    {
        public event AccoutChangeHandler AccountChanged;

        public event ControlCloseHandler ControlClosed;

        public event ManualRefreshHandler ManualRefreshed;

        public void Give(OptionGroupAccountType accountType)
        {
            var client = ClientService.GetInstance();
            UserBase user = accountType == OptionGroupAccountType.OptionAccount ? client.CurUserBase
                : client.GetUserBaseByBusiType(accountType == OptionGroupAccountType.FutuAccount ? BusiType.BusiFutu : BusiType.BusiSecu);
            if (user != null)
            {
                this.AccountChanged?.Invoke(new Account { AccountType = accountType, AccountID = user.AccountID, AcountName = user.AccountName });
            }
        }
    }
}
