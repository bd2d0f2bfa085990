using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System.Windows.Input;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// 增加策略弹窗
    /// </summary>
    public partial class AddStrategyView : HsWindow, IHandle<string>, IHandle<int>
    {
        /// <summary>
        /// Built by the two-argument constructor only; the parameterless constructor leaves it null
        /// and never calls InitializeComponent.
        /// </summary>
        private readonly AddStrategyViewModel addStrategyViewModel;
        /// <summary>
        /// 是否是编辑操作
        /// </summary>
        public readonly bool IsEditOperate;
        /// <summary>
        /// 消息Id
        /// </summary>
        public static readonly string currentHandleId = "AddStrategyView";
        /// <summary>
        /// 无参构造函数
        /// </summary>
        public AddStrategyView()
        {
        }
        /// <summary>
        /// 有参构造函数
        /// </summary>
        /// <param name="IsEditOperate"></param>
        /// <param name="selectedStrategicModel"></param>
        public AddStrategyView(bool IsEditOperate, StrategicModel selectedStrategicModel)
        {
            this.InitializeComponent();
            this.IsEditOperate = IsEditOperate;
            // Subscribes under the fixed id "AddStrategyView", so every open instance receives the
            // same string and int messages.
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);
            this.addStrategyViewModel = new AddStrategyViewModel
            {
                IsEditOperate = IsEditOperate,
                SelectedStrategicModel = selectedStrategicModel
            };
            // The view model gets this window so it can close or own dialogs from its side.
            this.addStrategyViewModel.currentHsWindow = this;
            this.DataContext = this.addStrategyViewModel;
        }
        /// <summary>
        /// string 消息处理函数
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(string value, string srcHandleID = null)
        {
            // Any string message closes the window; the value itself is ignored. The same T2Uint
            // call runs on the close button so both exit paths do the same cleanup.
            TradeUtility.getInstance().T2Uint("AddStrategic");
            this.Close();
        }
        /// <summary>
        /// 关闭弹窗
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HsButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            TradeUtility.getInstance().T2Uint("AddStrategic");
            Close();
        }
        /// <summary>
        /// int消息处理函数
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(int value, string srcHandleID = null)
        {
            //数据刷新完之后再进行表头赋值，避免影响获取数据的时候横纵数据的关系
            //赋值持有场外金额的头部
            this.NewStrategyHoldAmount.SelectedIndex = value;
            //当编辑操作时拉长已有关联策略和标的多头的表头
            if (this.IsEditOperate == true && srcHandleID != null && "UpdateWidth".Equals(srcHandleID))
            {
                // Only widened when the sender id is "UpdateWidth" during an edit; each such
                // message adds another 120, so repeats keep growing the columns.
                foreach (var item in this.ClientHoldAmount.Columns)
                {
                    if ("已有关联策略".Equals(item.Header))
                    {
                        item.MinWidth += 120;
                    }
                }
                foreach (var item in this.StrategicSummary.Columns)
                {
                    if ("标的多头".Equals(item.Header))
                    {
                        // Uses ActualWidth, so the column must already be laid out; before layout
                        // ActualWidth is 0 and the width becomes 120.
                        item.Width = new System.Windows.Controls.DataGridLength(item.ActualWidth + 120);
                    }
                }
            }
        }
        /// <summary>
        /// 点击窗口外获取焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Moving focus to the zero-size box makes any cell or text box being edited lose focus
            // and commit its value.
            HiddenFocusTextBox.Focus();
        }
    }
}
