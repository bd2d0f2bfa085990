/*
 * Binds FundDrawerVM as the DataContext, runs its LoadedCommand on the first Loaded event only,
 * reruns SwitchDirection when the direction selection changes, and passes user changes on to the
 * view model.
 */
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Plugin.Fund.ViewModel;

namespace Prironor.Plugin.Fund.UCOptionView
{
    /// <summary>
    /// FundDrawerView.xaml 的交互逻辑
    /// </summary>
    public partial class FundDrawerView : UserControl, IUCPlugin
    {
        private FundDrawerVM fundDrawerVM;
        /// <summary>
        /// WPF raises Loaded each time the control re-enters the visual tree. This flag keeps
        /// LoadedCommand to the first of those events.
        /// </summary>
        private bool _isFirstCallEvent = true;
        public FundDrawerView()
        {
            fundDrawerVM = new FundDrawerVM();
            _isFirstCallEvent = true;
            InitializeComponent();
            this.DataContext = fundDrawerVM;
        }
        public void UserChange(UserBase userBase)
        {
            fundDrawerVM.BindUserBase = userBase;
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (_isFirstCallEvent)
            { 
                _isFirstCallEvent = false;
                fundDrawerVM.LoadedCommand.Execute(null);
            }
        }

        /// <summary>A new direction shows its transferable balance (SwitchDirection).</summary>
        private void Direction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            fundDrawerVM.SwitchDirection.Execute(null);
        }
    }
}
