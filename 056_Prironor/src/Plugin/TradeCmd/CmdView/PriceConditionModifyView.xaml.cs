/*
 * Builds a WPF user control whose markup bindings resolve against the PriceConditionCmd handed to
 * its constructor.
 */
using System.Windows.Controls;
using Prironor.Plugin.TradeCmd.Commands;

namespace Prironor.Plugin.TradeCmd.CmdView
{
    /// <summary>
    /// PriceConditionModifyView.xaml 的交互逻辑
    /// </summary>
    public partial class PriceConditionModifyView : UserControl
    {
        public PriceConditionModifyView(PriceConditionCmd cmd)
        {
            InitializeComponent();
            this.DataContext = cmd;
        }
    }
}
