/*
 * Window whose button hides it instead of closing it, after focusing the owner if one is set, so
 * the same instance can be shown again.
 */
using HSUCF.WPF.Controls;
using System.Windows;



namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// StrategyOrderIcebergView.xaml 的交互逻辑
    /// </summary>
    public partial class StrategyOrderIcebergView : HsWindow
    {
        public StrategyOrderIcebergView()
        {
            InitializeComponent();

        }


        private void HsButton_Click(object sender, RoutedEventArgs e)
        {
            Owner?.Focus();
            Hide();
        }
    }
}
