/*
 * Modal dialog that asks for a reason, with its title chosen by the cancel mode. Confirm copies
 * the text box into Reason and returns true, and cancel returns false, so callers should read
 * Reason only after ShowDialog returns true.
 */
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.Trade.View.Instruction
{
    public partial class RejectInstructWnd : HsWindow
    {
        public RejectInstructWnd(CancelMode mode)
        {
            this.InitializeComponent();
            if (mode == CancelMode.Cancel)
                this.Title = "撤销原因";
            else
                this.Title = "驳回原因";
        }


        public string Reason
        {
            get;
            set;
        }

        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void btnConfirm_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Reason = tbReason.Text;
            DialogResult = true;
            Close();
        }
    }
}
