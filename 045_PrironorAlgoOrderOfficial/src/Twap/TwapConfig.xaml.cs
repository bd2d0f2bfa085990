/*
 * Settings view for the time-weighted order; the TwapOrder constructor binds the view to that
 * order, so its fields edit that instance's parameters.
 */
using System.Windows.Controls;


namespace Prironor.AlgoOrder.Official.Twap 
{
    /// <summary>
    /// TwapConfig.xaml 的交互逻辑
    /// </summary>
    public partial class TwapConfig : UserControl
    {

        public TwapConfig()
        {
            InitializeComponent();

        }

        public TwapConfig(TwapOrder twap)
        {
            InitializeComponent();

            this.DataContext = twap;
        }

        
    }
}
