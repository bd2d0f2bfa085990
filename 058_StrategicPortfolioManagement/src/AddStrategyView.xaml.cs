using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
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
            // Holdings, the chosen legs (in an edit) and the summary are built when the window loads.
            Loaded += (s, e) => this.addStrategyViewModel.LoadedCommand.Execute(null);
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
        /// The chosen leg selected goes to the view model (NewStrategyHoldAmountSelectionChanged).
        /// </summary>
        private void NewStrategyHoldAmount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.addStrategyViewModel.NewStrategyHoldAmountSelectionChanged.Execute(this.NewStrategyHoldAmount.SelectedIndex);
        }

        /// <summary>
        /// The holding selected goes to the view model (ClientHoldAmountSelectionChanged).
        /// </summary>
        private void ClientHoldAmount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.addStrategyViewModel.ClientHoldAmountSelectionChanged.Execute(this.ClientHoldAmount.SelectedIndex);
        }

        /// <summary>
        /// 选入/取消选入 acts on its own row: the row is selected first, since the button keeps the click from the grid.
        /// </summary>
        private void OperatorButton_Click(object sender, RoutedEventArgs e)
        {
            this.ClientHoldAmount.SelectedItem = ((FrameworkElement)sender).DataContext;
            this.addStrategyViewModel.AddOneStrategy.Execute(null);
        }

        /// <summary>
        /// Stock legs step by 100 shares, option legs by 1.
        /// </summary>
        private void HoldAmount_Loaded(object sender, RoutedEventArgs e)
        {
            var row = ((FrameworkElement)sender).DataContext as OpenInterestModel;
            if (row != null)
                ((HsNumericUpDown)sender).Interval = row.CollapsedComboBox ? 1 : 100;
        }

        private void ChooseHoldAmount_ValueIncremented(object sender, NumericUpDownChangedRoutedEventArgs e)
        {
            RunForRow(sender, this.addStrategyViewModel.ChooseHoldAmountValueIncremented1, this.addStrategyViewModel.ChooseHoldAmountValueIncremented2);
        }

        private void ChooseHoldAmount_ValueDecremented(object sender, NumericUpDownChangedRoutedEventArgs e)
        {
            RunForRow(sender, this.addStrategyViewModel.ChooseHoldAmountValueDecremented1, this.addStrategyViewModel.ChooseHoldAmountValueDecremented2);
        }

        private void ChooseHoldAmount_FocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
                RunForRow(sender, this.addStrategyViewModel.ChooseHoldAmountGotFocus1, this.addStrategyViewModel.ChooseHoldAmountGotFocus2);
            else
                RunForRow(sender, this.addStrategyViewModel.ChooseHoldAmountLostFocus1, this.addStrategyViewModel.ChooseHoldAmountLostFocus2);
        }

        private void ChooseHoldAmount_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            RunForRow(sender, this.addStrategyViewModel.ChooseHoldAmountUpdated1, this.addStrategyViewModel.ChooseHoldAmountUpdated2);
        }

        private void TheoryHoldAmount_ValueDecremented(object sender, NumericUpDownChangedRoutedEventArgs e)
        {
            RunForRow(sender, this.addStrategyViewModel.ChooseTheoryAmountValueDecremented1, this.addStrategyViewModel.ChooseTheoryAmountValueDecremented2);
        }

        private void TheoryHoldAmount_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            RunForRow(sender, this.addStrategyViewModel.TheoryHoldAmountUpdated1, this.addStrategyViewModel.TheoryHoldAmountUpdated2);
        }

        /// <summary>
        /// Runs an amount cell's command for its leg: the option one (…1) for an option leg, the stock one (…2) for a stock leg.
        /// </summary>
        private static void RunForRow(object sender, ICommand optionCommand, ICommand stockCommand)
        {
            var row = ((FrameworkElement)sender).DataContext as OpenInterestModel;
            if (row == null)
                return;
            if (row.CollapsedComboBox)
                optionCommand.Execute(row.UniqueIdentification);
            else
                stockCommand.Execute(row.UniqueIdentification);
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
