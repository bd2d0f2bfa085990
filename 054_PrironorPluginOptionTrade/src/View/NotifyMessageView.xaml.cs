using System.ComponentModel;
using HSUCF.WPF.Controls;
using Prironor.Plugin.Trade.ViewModel;

namespace Prironor.Plugin.OptionTrade.View
{
    /// <summary>
    /// The client notice window (PBoxContext.WinClientNotice): pages through the notices of 027's
    /// NotifyMessageVM. It is registered once and shown again and again, so closing only hides it.
    /// </summary>
    public partial class NotifyMessageView : HsWindow
    {
        public NotifyMessageView()
        {
            InitializeComponent();
            DataContext = NotifyMessageVM.GetInstance();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }
    }
}
