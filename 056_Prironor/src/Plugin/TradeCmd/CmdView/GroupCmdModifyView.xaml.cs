/*
 * Builds a WPF user control whose markup bindings read from the GroupCmd handed to its
 * constructor.
 */
using System.Windows.Controls;
using Prironor.Plugin.TradeCmd.Commands;

namespace Prironor.Plugin.TradeCmd.CmdView
{
    /// <summary>
    /// GroupCmdModifyView.xaml 的交互逻辑
    /// </summary>
    public partial class GroupCmdModifyView : UserControl
    {
        public GroupCmdModifyView(GroupCmd groupCmd)
        {
            InitializeComponent();
            this.DataContext = groupCmd;
        }
    }
}
