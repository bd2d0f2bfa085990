/*
 * Builds a WPF user control whose markup bindings resolve against the GridCmd passed to its
 * constructor.
 */
using System.Windows.Controls;
using Prironor.Plugin.TradeCmd.Commands;

namespace Prironor.Plugin.TradeCmd.CmdView
{
    /// <summary>
    /// GridRestartView.xaml 的交互逻辑
    /// </summary>
    public partial class GridRestartView : UserControl
    {
        public GridRestartView(GridCmd gridCmd)
        {
            InitializeComponent();
            this.DataContext = gridCmd;
        }
    }
}
