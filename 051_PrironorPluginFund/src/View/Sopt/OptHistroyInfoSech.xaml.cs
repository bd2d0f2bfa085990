/*
 * Reuses the base history search view for option accounts. It collapses the tabDeliver,
 * tabHisTransfer and tabCapitalFlow tabs after the base constructor has set them up and leaves the
 * other tabs shown.
 */
using System.Windows;
using HSUCF.WPF.Controls;
using Prironor.CustomControls.MTControl;

namespace Prironor.Plugin.Fund.View.Sopt
{
    public class OptHistroyInfoSech : HistroyInfoSech
    {
        public OptHistroyInfoSech():
            base()
        {
            tabDeliver.Visibility = Visibility.Collapsed;
            tabHisTransfer.Visibility = Visibility.Collapsed;
            tabCapitalFlow.Visibility = Visibility.Collapsed;
        }
    }
}
