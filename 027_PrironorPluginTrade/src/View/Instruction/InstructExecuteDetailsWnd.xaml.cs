/*
 * Shows execution details for one instruction number, which builds the view model and is put in
 * front of the title set in XAML.
 */
using Prironor.Plugin.Trade.ViewModel.Instruction;
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.Trade.View.Instruction
{
    public partial class InstructExecuteDetailsWnd : HsWindow
    {
        public InstructExecuteDetailsWnd(string instructNo)
        {
            this.InitializeComponent();
            DataContext = new InstructExecuteDetailsVM(instructNo);
            Title = instructNo + Title;
        }
    }
}
