/*
 * Shows a strategy's total delta and one option's delta, plus a panel for its running, paused or
 * stopped state, and talks to its owner through the event aggregator. Messages come in only once
 * CurrentId is set, since its setter is where the window subscribes. A GreekDataModel message
 * refreshes the two delta figures, and an int message switches the status panel. Messages go out
 * to MsgHandId: 1 or -1 from the run and stop labels, and "Max" from the submit button just before
 * the window closes.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System.Windows.Input;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// DeltaHedgeMini.xaml 的交互逻辑
    /// </summary>
    public partial class DeltaHedgeMini : HsWindow, IHandle<GreekDataModel>, IHandle<int>
    {
        private string msgHandId;
        private string currentId = "";
        /// <summary>
        /// 消息接受处理
        /// </summary>
        public string MsgHandId { get => msgHandId; set => msgHandId = value; }
        /// <summary>
        /// 发布消息id
        /// </summary>
        public string CurrentId
        {
            get
            {
                return currentId;
            }
            set
            {
                currentId = value;
                // Each assignment subscribes this window under the value just assigned.
                UcfContext.EventAggregator.Subscribe(this, currentId);
            }
        }
        public DeltaHedgeMini(string strategyName, int statu, string MsgId, GreekDataModel greekDataModel)
        {
            InitializeComponent();
            MsgHandId = MsgId;
            init(statu);
            MoneyDelta.Text = greekDataModel.DeltaTotal;
            optionDelta.Text = greekDataModel.CurrentPageModel.Delta;
            titleTextBlock.Text = "策略" + strategyName + ":";
            optionTextBlock.Text = greekDataModel.CurrentPageModel.OptionName + ":";
            //期权代码和混合品种的代码是否一致，如果一致表明这个是混合品种
            if (greekDataModel.CurrentPageModel.CategoryCode == greekDataModel.CurrentPageModel.OptionCode)
            {
                // A code equal to the category code marks a mixed product, so the label shows the
                // code with the category name in place of the option name.
                optionTextBlock.Text = greekDataModel.CurrentPageModel.OptionCode + "(" + greekDataModel.CurrentPageModel.CategoryName + "):";
            }
            this.HedgeGoal.Text = greekDataModel.CurrentPageModel.HedgeGoal.ToString();
        }

        /// <summary>
        /// Maps -1 to the stopped panel, 1 to running and 0 to paused, hiding the other two; any
        /// other value leaves the panels as they were.
        /// </summary>
        private void init(int statu)
        {
            //停用状态
            if (statu == -1)
            {
                runStackPanel.Visibility = System.Windows.Visibility.Hidden;
                pauseStackPanel.Visibility = System.Windows.Visibility.Hidden;
                stopStackPanel.Visibility = System.Windows.Visibility.Visible;
            }
            //运行状态
            else if (statu == 1)
            {
                runStackPanel.Visibility = System.Windows.Visibility.Visible;
                pauseStackPanel.Visibility = System.Windows.Visibility.Hidden;
                stopStackPanel.Visibility = System.Windows.Visibility.Hidden;
            }
            //暂停状态
            else if (statu == 0)
            {
                runStackPanel.Visibility = System.Windows.Visibility.Hidden;
                pauseStackPanel.Visibility = System.Windows.Visibility.Visible;
                stopStackPanel.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        private void Submit_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The owner listening on MsgHandId receives the string "Max".
            UcfContext.EventAggregator.Publish<string>("Max", true, null, MsgHandId);
            Close();
        }

        public void MsgHandle(GreekDataModel value, string srcHandleID = null)
        {
            MoneyDelta.Text = value.DeltaTotal;
            optionDelta.Text = value.CurrentPageModel.Delta;
        }

        public void MsgHandle(int value, string srcHandleID = null)
        {
            init(value);
        }

        private void RunTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Asks the owner to run the strategy; the panel changes only when an int message comes
            // back.
            UcfContext.EventAggregator.Publish<int>(1,true,null, MsgHandId);
        }

        private void StopTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Asks the owner to stop the strategy, using the same status code -1 that init treats
            // as stopped.
            UcfContext.EventAggregator.Publish<int>(-1, true, null, MsgHandId);
        }
    }
}
