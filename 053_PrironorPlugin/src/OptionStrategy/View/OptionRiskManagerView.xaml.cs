/*
 * Window for option risk management. It creates its view model as DataContext, configures the Risk
 * control and, on every Loaded, asks the view model to re-announce the current user's account.
 */
using Prironor.Adapter;

using System.Windows;

namespace Prironor.Plugin.OptionStrategy.View
{
    using HsWindow = HSUCF.WPF.Controls.HsWindow;
    /// <summary>
    /// OptionRiskManagerView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionRiskManagerView : HsWindow
    {
        /// <summary>
        /// 生成OptionRiskManagerView实例
        /// </summary>
        public OptionRiskManagerView()
        {
            this.viewModel = new Prironor.Plugin.OptionRiskManager.ViewModel.OptionRiskManagerViewModel();
            DataContext = this.viewModel;

            this.Loaded += (s, e) =>
            {
                DevExpress.Xpf.Core.ThemeManager.ApplicationThemeName = "Office2019White";
            };
            // Must run before Risk is used, as named XAML elements are null until it does.
            // DataContext is set first so bindings resolve on creation.
            InitializeComponent();
            

            this.Risk.MessageBox = MTMessageBoxAdapter.GetInstance();

            this.Risk.WindowType = typeof(HsWindow);


            this.Loaded += Change;
           
        }

        private void Change(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null)
            {
                // The cast yields null for any other DataContext type, and then ReAddAccount is
                // skipped.
                var dc = this.DataContext as Prironor.Plugin.OptionRiskManager.ViewModel.OptionRiskManagerViewModel;

                dc?.ReAddAccount();
            }
        }

        /// <summary>
        /// The view model
        /// </summary>
        private Prironor.Plugin.OptionRiskManager.ViewModel.OptionRiskManagerViewModel viewModel;
    }
}
