/*
 * A WPF user control that loads its XAML layout and binds it to its own new OrderInsertCommonVM,
 * built with the argument false.
 */
using Prironor.CustomControls.MTControl;
using Prironor.DataModel;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.ViewModel;
using System.Windows;
using System.Windows.Controls;
namespace Prironor.Plugin.Trade.UC.Sopt
{
    public partial class OptOrderInsertCommonUC : UserControl
    {
        public OptOrderInsertCommonUC()
        {
            InitializeComponent();

            OrderInsertCommonVM orderInsertCommonVM = new OrderInsertCommonVM(false);
            // Bindings declared in the XAML resolve against this view model, so each instance of
            // the control gets a separate one.
            this.DataContext = orderInsertCommonVM;
        }
    }
}
