/*
 * Builds a WPF user control bound to whatever object is passed in, since its constructor takes an
 * untyped parameter.
 */
using System.Windows.Controls;
using Prironor.Plugin.TradeCmd.Commands;

namespace Prironor.Plugin.TradeCmd.CmdView
{
    /// <summary>
    /// GridStatusView.xaml 的交互逻辑
    /// </summary>
    public partial class GridStatusView : UserControl
    {
        public GridStatusView(object comboGridCmd)
        {
            InitializeComponent();
            this.DataContext = comboGridCmd;
        }
    }
}
