/*
 * Hosts a BillFlowVM in a window and relays account changes and closing to it. Each constructor
 * builds the view model with CloseWnd as its close callback plus a filter flag, makes it the
 * DataContext, and runs WindowClosedCommand once the window has closed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core.Interface;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.Plugin.Trade.ViewModel;
namespace Prironor.Plugin.Trade.UCOptionView
{
    /// <summary>
    /// Interaction logic for BillFlowView.xaml
    /// </summary>
    public partial class BillFlowView :  HsWindow,Prironor.DataModel.Interface.IUCPlugin
    {
        private BillFlowVM vm;
        public BillFlowView()
        {
            InitializeComponent();
            // The parameterless form passes false as the filter flag.
            vm = new BillFlowVM(CloseWnd, false);
            this.DataContext = vm;
            Closed += (s, e) => vm.WindowClosedCommand.Execute(null);
        }

        public BillFlowView(bool filter)
        {
            InitializeComponent();
            vm = new BillFlowVM(CloseWnd,filter);
            this.DataContext = vm;
            Closed += (s, e) => vm.WindowClosedCommand.Execute(null);
        }

        public void UserChange(UserBase userBase)
        {
            // The account is assigned before ReqBillInfo is called, so the two steps run in this
            // order.
            vm.DefaultUserBase = userBase;
            vm.ReqBillInfo();
        }

        /// <summary>A new account shows or hides the monitoring-center button (UserChangedCommand).</summary>
        private void User_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The null check covers a SelectionChanged raised during InitializeComponent, before
            // vm has been assigned.
            vm?.UserChangedCommand.Execute(((ComboBox)sender).SelectedItem);
        }

        private void CloseWnd(bool dialogRet)
        {
            // DialogResult can only be set on a window shown with ShowDialog and throws otherwise,
            // so it is set only while the thread is modal.
            if (ComponentDispatcher.IsThreadModal)
            {
                this.DialogResult = dialogRet;
            }
            this.Close();
        }
    }
}
