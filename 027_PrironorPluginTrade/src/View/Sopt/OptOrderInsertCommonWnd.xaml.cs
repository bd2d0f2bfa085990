/*
 * Hosts an order entry window defined in XAML; when it closes, focus goes back to its owner window
 * if one is set.
 */
using System.ComponentModel;
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.Trade.View.Sopt
{
    public partial class OptOrderInsertCommonWnd : HsWindow
    {
        public OptOrderInsertCommonWnd()
        {
            this.InitializeComponent();
        }

        private void HsWindow_Closing(object sender, CancelEventArgs e)
        {
            Owner?.Focus();
        }
    }
}
