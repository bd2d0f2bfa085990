/*
 * Creates the loop order configuration view and sets the given LoopOrder as its data context, so
 * the view's bindings resolve against it.
 */
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Common;

namespace Prironor.AlgoOrder.Official.Grid
{
    /// <summary>
    /// LoopOrderConfigUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class LoopConfig
    {
        public LoopConfig(LoopOrder loopOrder)
        {
            InitializeComponent();
            this.DataContext = loopOrder;
        }
    }
}
