/*
 * Window for combination trading. It creates its view model as DataContext, configures the Comb
 * control and, on every Loaded, asks the view model to re-announce the current user's account.
 */
using Prironor.Adapter;

using System.Windows;

namespace Prironor.Plugin.OptionStrategy.View
{
    using HsWindow = HSUCF.WPF.Controls.HsWindow;
    /// <summary>
    /// OptionCombTradeView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionCombTradeView : HsWindow
    {
        /// <summary>
        /// 生成OptionCombTradeView实例
        /// </summary>
        public OptionCombTradeView()
        {
            this.viewModel = new Prironor.Plugin.OptionCombTrade.ViewModel.OptionCombTradeViewModel();
            DataContext = this.viewModel;

            this.Loaded += (s, e) =>
            {
                DevExpress.Xpf.Core.ThemeManager.ApplicationThemeName = "Office2019White";
            };

            InitializeComponent();

            this.Comb.MessageBox = MTMessageBoxAdapter.GetInstance();
            this.Comb.WindowType = typeof(HsWindow);


            // Added after the theme handler, so WPF runs it second. Loaded can fire more than
            // once, and each time the re-add repeats.
            this.Loaded += Change;
        }

        private void Change(object sender,RoutedEventArgs e)
        {
            if (this.DataContext != null)
            {
                // If another object has replaced DataContext, the cast gives null and nothing
                // runs.
                var dc =  this.DataContext as Prironor.Plugin.OptionCombTrade.ViewModel.OptionCombTradeViewModel;

                dc?.ReAddAccount();
            }
        }

        /// <summary>
        /// The view model
        /// </summary>
        private Prironor.Plugin.OptionCombTrade.ViewModel.OptionCombTradeViewModel viewModel;
    }
}
