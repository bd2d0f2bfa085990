/*
 * Lets the user edit a strategy's pricing settings (risk-free rate, expiration days, volatility
 * type and own volatility) and publishes the edited model back. Values are shown as percentages
 * and stored as fractions. Loading fills the fields from selectedStrategicModel and market data,
 * and only after that do edits mark the window as changed and enable submit. A five-second timer
 * refreshes the historical volatility of the first leg's category until the window closes. Closing
 * with unsaved edits asks whether to save, and the window stays open if that save fails.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// 期权模型设置
    /// </summary>
    public partial class GreekSetting : HsWindow
    {
        /// <summary>
        /// Stays false while the Loaded handler fills the fields, so the ValueChanged events they
        /// raise are not counted as user edits.
        /// </summary>
        private bool loadedFlag = false;
        /// <summary>
        /// Set by any edit after loading and cleared by a save; it decides whether closing asks to
        /// save.
        /// </summary>
        private bool hadChanged = false;
        public StrategicModel selectedStrategicModel = new StrategicModel();
        /// <summary>
        /// Started in the constructor, so it already ticks before Loaded has run.
        /// </summary>
        public DispatcherTimer dispatcherTimer = new DispatcherTimer();

        /// <summary>
        /// 构造函数
        /// </summary>
        public GreekSetting()
        {
            //初始化控件
            InitializeComponent();
            //定时器
            SetTimer();
            //加载默认数据
            this.Loaded += GreekSetting_Loaded;
        }

        /// <summary>
        /// 设置定时器
        /// </summary>
        private void SetTimer()
        {
            //绑定时间超时事件
            dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
            //设置时间限制:5秒
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 5, 0);
            //启动定时器
            dispatcherTimer.Start();
        }

        /// <summary>
        /// 每隔5秒钟 获取标的最新的历史波动率
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (selectedStrategicModel != null)
            {
                // Expects the strategy to have at least one leg and uses the first leg's category
                // code for the volatility.
                var info = TradeUtility.getInstance().GetSingleSecMarketInfo(selectedStrategicModel.OpenInterests[0].CategoryCode);
                AnalysisVolatilityValueHistory.Text = (info.HistoryVolatility * 100).ToString("0.00");
            }
        }

        /// <summary>
        /// 获取默认数据加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GreekSetting_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            BackDefalutData();
            loadedFlag = true;
        }

        /// <summary>
        /// 默认数据赋值
        /// </summary>
        private void BackDefalutData()
        {
            // The stored fraction is shown as a percentage, e.g. 0.0275 becomes "2.75" and then
            // 2.75.
            dRiskFreeRate.Value = decimal.Parse((selectedStrategicModel.d_riskFreeRate * 100).ToString("0.###"));
            dExpirationTime.Value = decimal.Parse(selectedStrategicModel.d_expirationTime.ToString());
            VolatilityComboBox.SelectedIndex = selectedStrategicModel.volatility_type;

            var strategiesDataInfo = TradeUtility.getInstance().GetMarketSecData();
            AnalysisVolatilityValue.Value = decimal.Parse((selectedStrategicModel.self_volatility * 100).ToString("0.00"));
            // Reads the same figure as the timer, but from the full market data keyed by category
            // code, so the field is filled before the first tick.
            AnalysisVolatilityValueHistory.Text = (strategiesDataInfo[selectedStrategicModel.OpenInterests[0].CategoryCode].HistoryVolatility*100).ToString("0.00");//分析波动率该项为主动计算出来
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="close">是否关闭该页面</param>
        private bool FlushData(bool close)
        {
            var expirtDate = selectedStrategicModel.strategic_expire_date;
            var daybyToday = DateTime.Now.Date;
            // Both sides are whole dates, so the difference counts whole days from today to the
            // strategy's expiry.
            var betweendate = DateTime.ParseExact(expirtDate.ToString("yyyyMMdd"), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture) - daybyToday;
            // Entered days may not exceed the days left to expiry: with expiry 10 days away,
            // entering 12 gives -2 and is rejected, while entering 10 passes.
            if (betweendate.Days - CommonDataInterfaceCenter.ObvaVelUtils.StringToInt(dExpirationTime.Value.ToString()) < 0)
            {
                HsMessage.Show(this, "期权到期日不能小于0", MessageTypes.Warning);
                return false;
            }
            var riskFreeRate = CommonDataInterfaceCenter.ObvaVelUtils.StringToDouble(dRiskFreeRate.Value.ToString());
            // Converts the percentage back to a fraction rounded to five decimals, e.g. 3.5
            // becomes 0.035.
            selectedStrategicModel.d_riskFreeRate = CommonDataInterfaceCenter.ObvaVelUtils.StringToDouble((riskFreeRate * 0.01).ToString("0.#####"));
            selectedStrategicModel.volatility_type = VolatilityComboBox.SelectedIndex;
            // Own volatility is entered as a percentage, e.g. 25 is stored as 0.25.
            selectedStrategicModel.self_volatility = ((double)AnalysisVolatilityValue.Value.Value) * 0.01;
            selectedStrategicModel.d_expirationTime = CommonDataInterfaceCenter.ObvaVelUtils.StringToInt(dExpirationTime.Value.ToString());
            HsMessage.Show(CommonFields.currentMainWindow(), "保存成功！", MessageTypes.Warning);
            // Cleared before Close, so the Closing handler that Close triggers does not ask again.
            hadChanged = false;
            // Sends the updated model to the handler registered as StrategicManagementViewModel.
            UcfContext.EventAggregator.Publish(selectedStrategicModel, true, "StrategicPortfolioManagementGreekSetting", "StrategicManagementViewModel");
            if (close)
            {      
                dispatcherTimer.Stop();
                Close();
            }

            return true;
		}



		private void Submit_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            FlushData(true);
        }

        private void ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<decimal?> e)
        {
            chageSub();
        }

        /// <summary>
        /// 是否被修改
        /// </summary>
        private void chageSub()
        {
            // Edits made while the fields are being filled on load are ignored here.
            if (loadedFlag)
            {
                hadChanged = true;
                submitButton.IsEnabled = true;
                submitButton.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#B8309A"));
            }
        }

        /// <summary>
        /// 窗口关闭提示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HsWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (hadChanged)
            {
                var res = HsMessageBox.Show(CommonDataInterfaceCenter.CommonFields.currentMainWindow(), "保存修改?", "提示", System.Windows.MessageBoxButton.YesNo);
                if (res == System.Windows.MessageBoxResult.Yes)
                {
                    // A failed save cancels the close and returns early, so the timer keeps
                    // running with the window still open.
                    if (!FlushData(false))
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            //关闭定时器
            dispatcherTimer.Stop();
        }

        /// <summary>
        /// 重置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Reset_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Refills the fields from the model, which holds the last saved values; because
            // loading has finished, the refilled fields mark the window as changed again.
            BackDefalutData();
        }

        /// <summary>
        /// 分析波动率下拉事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AnalysisVolatility_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 shows the read-only historical volatility, and index 1 shows the editable
            // own volatility.
            if (VolatilityComboBox.SelectedIndex == 0)
            {
                this.AnalysisVolatilityValueHistory.Visibility = System.Windows.Visibility.Visible;
                this.AnalysisVolatilityValue.Visibility = System.Windows.Visibility.Hidden;
            }
            else if (VolatilityComboBox.SelectedIndex == 1)
            {
                this.AnalysisVolatilityValueHistory.Visibility = System.Windows.Visibility.Hidden;
                this.AnalysisVolatilityValue.Visibility = System.Windows.Visibility.Visible;
            }
        }
    }
}
