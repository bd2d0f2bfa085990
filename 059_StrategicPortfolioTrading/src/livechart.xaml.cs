/*
 * Plugin view for an option strategy's payoff chart, drawn with OxyPlot from LiveChartViewModel.
 * The view model calls back through RefreshOxyPlotLiveChartData to update the price and payoff
 * labels. A string message carrying a stock code switches the selected option and the ETF type.
 * Mouse handlers run in one of two modes, switched by right-click: a tracker that follows the
 * nearest curve point, or a coordinate display. Other handlers open the situational analysis
 * dialog, reset or override the analysis volatility, and stop the view model's timers when the
 * plugin closes.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using OxyPlot;
using OxyPlot.Wpf;
namespace StrategicPortfolioTrading
{
    /// <summary>
    /// LiveChart.xaml 的交互逻辑
    /// </summary>
    public partial class LiveChart : PluginBase, IHandle<string>
    {
        private LiveChartViewModel liveChartViewModel;
        /// <summary>
        /// True while the mouse is over the plot; while it is set, left-button presses on the plot
        /// are marked handled.
        /// </summary>
        private bool allowLeftClickFlag;
        public LiveChart()
        {
            InitializeComponent();
            liveChartViewModel = new LiveChartViewModel();
            this.DataContext = liveChartViewModel;
            // The view model gets this method as a delegate so it can refresh the labels after
            // recalculating.
            liveChartViewModel.RefreshOxyPlotLiveChartData = RefreshOxyPlotLiveChartData;
            // Type 1 shows the view model's initial price and value; the datas argument is ignored
            // for this type.
            RefreshOxyPlotLiveChartData(0, 1);
        }

        /// <summary>
        /// Type 0 clears both labels and forces tracker mode, type 1 shows STInit and STInitValue,
        /// and type 2 shows datas as the payoff. The work is queued on the UI dispatcher, so the
        /// view model may call this from any thread.
        /// </summary>
        private void RefreshOxyPlotLiveChartData(double datas, int type)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(
               () =>
               {
                   if (type == 0)
                   {
                       text11.Text = "0.0";
                       text21.Text = "0.0";
                       if (!mouseFlag)
                       {
                           mouseFlag = true;
                           liveChartViewModel.oxyPlotXDataFlag = false;//显示十字星坐标
                           text111.Width = 0;
                       }
                   }
                   else if (type == 1)
                   {
                       text11.Text = liveChartViewModel.STInit.ToString("0.0000");
                       text21.Text = liveChartViewModel.STInitValue.ToString("0.0000");
                   }
                   else if (type == 2)
                   {
                       text21.Text = datas.ToString("0.0000");
                   }
               }));
        }


        /// <summary>
        /// Native user32 calls that GetWindowOwner uses to find the currently active window.
        /// </summary>
        [DllImport("user32.dll")]
        [SecurityCritical]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GetActiveWindow();

        [DllImport("user32.dll")]
        [SecurityCritical]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool IsWindow(IntPtr hWnd);

        string currentHandleId = "LiveChart";
        private void PluginBase_Loaded(object sender, RoutedEventArgs e)
        {
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);
        }

        private void Open_Analysis(object sender, RoutedEventArgs e)
        {
            // The ETF entry for the chart type on display must have underlyings ticked and a
            // nonzero STInit before analysis can run. Otherwise the user gets a message and no
            // dialog opens.
            if (liveChartViewModel.ETFModelDic[liveChartViewModel.currentShowChartType].ObCollection == null
                ||liveChartViewModel.ETFModelDic[liveChartViewModel.currentShowChartType].ObCollection.Count <= 0) 
            {
                HsMessageBox.Show(CommonDataInterfaceCenter.CommonFields.currentMainWindow(), "请勾选策略标的！");
                return;
            }
            if (liveChartViewModel.ETFModelDic[liveChartViewModel.currentShowChartType].STInit == 0)
            {
                HsMessageBox.Show(CommonDataInterfaceCenter.CommonFields.currentMainWindow(), "证券行情获取失败，请稍后重试！");
                return;
            }
            // The dialog receives the view model's state as named entries, including shared
            // objects such as ETFModelDic and allStrikePriceDic.
            Window s = new SituationalAnalysis(
                new Dictionary<string, object>()
                {
                    {"AnalysisVolatility",liveChartViewModel.SelectedAnalysisModel.AnalysisVolatility},
                    {"ETFModelDic",liveChartViewModel.ETFModelDic},
                    {"ExpireDate",liveChartViewModel.SelectedAnalysisModel.ExpireDate},
                    {"allStrikePriceDic",liveChartViewModel.allStrikePriceDic},
                    {"orderNum",liveChartViewModel.orderNum },
                    {"currentShowChartType",liveChartViewModel.currentShowChartType},
                    {"dRiskFreeRate",liveChartViewModel.dRiskFreeRate},
                    {"dDividend",liveChartViewModel.dDividend },
                    {"xMinIndex",liveChartViewModel.xMinIndex}
                });
            s.Owner = GetWindowOwner();
            s.ShowDialog();
        }

        /// <summary>
        /// Maps the active window's handle to its WPF root visual. It returns null when the handle
        /// is not a window or the root is not a Window.
        /// </summary>
        private static Window GetWindowOwner()
        {
            IntPtr hWnd = GetActiveWindow();//获取句柄
            if (IsWindow(hWnd))
            {
                return HwndSource.FromHwnd(hWnd).RootVisual as Window;//根据句柄得到源句柄，根据源句柄得到根控件（父窗体）
            }
            return null;
        }

        /// <summary>
        /// True means tracker mode, where mouse moves update the tracker and labels. False means
        /// the coordinate display, where text111 is widened to 35.
        /// </summary>
        bool mouseFlag = true;
        /// <summary>
        /// Right-clicks increment this counter, and its parity selects the mode. It starts at 1, so
        /// the first right-click (2, even) switches to the coordinate display and the second (3,
        /// odd) switches back.
        /// </summary>
        int mouseFlagNum = 1;
        /// <summary>
        /// The value is a stock code; the first option model with that code becomes selected, and
        /// if none matches the selection is left unchanged. The labels are cleared before the view
        /// model switches the ETF type.
        /// </summary>
        public void MsgHandle(string value, string srcHandleID = null)
        {
            foreach (var item in liveChartViewModel.OptionModels)
            {
                if (item.StockCode.Equals(value))
                {
                    liveChartViewModel.SelectedOptionModel = item;
                    break;
                }
            }
            text11.Text = ("0.0");
            text21.Text = ("0.0");
            liveChartViewModel.changeEtfType(value);
        }

        private void ExpireDate_ValueChanged(object sender, RoutedEventArgs e)
        {
            liveChartViewModel.AsyncMethod();
        }

        private void Restet_Click(object sender, RoutedEventArgs e)
        {
            // Restores automatic volatility updates and the white colour that marks a non-manual
            // value, then recomputes from VOLInit.
            liveChartViewModel.allowUpdateVolatility = true;
            RealAnalysisVolatility.Foreground = new SolidColorBrush(Colors.White);
            liveChartViewModel.SelectedAnalysisModel.AnalysisVolatility = liveChartViewModel.VOLInit;
            liveChartViewModel.UpdateExpireDate();
            liveChartViewModel.AsyncMethod();
        }

        private void PluginBase_PluginClosed(object sender, EventArgs e)
        {
            liveChartViewModel.dispatcherTimer.Stop();//停止
            liveChartViewModel.RefreshTimer.Stop();//停止
            // Besides stopping both timers, the close handler passes the view model's handle name
            // to T2Uint.
            CommonDataInterfaceCenter.TradeUtility.getInstance().T2Uint("LiveChartViewModel");
        }

        /// <summary>
        /// Only even counts are processed, so every second move event does the hit test and tracker
        /// update.
        /// </summary>
        int MouseMoveNum = 1;//记录鼠标移动次数
        OxyMouseEventArgs oxyMouseEventArgs = new OxyMouseEventArgs();
        private void LiveChartPlotView_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            allowLeftClickFlag = true;
            // Entering the plot blocks left clicks here and clears the view model's flag;
            // MouseLeave reverses both.
            liveChartViewModel.allowLeftClickFlag = false;
            if (mouseFlag)
            {
                if (liveChartViewModel.PayOffChart.Series.Count <= 0)
                {
                    return;
                }
                MouseMoveNum++;
                if (MouseMoveNum % 2 == 0)
                {
                    oxyMouseEventArgs = e.ToMouseEventArgs(LiveChartPlotView);
                    var m = LiveChartPlotView.ActualModel;
                    var area = m.PlotArea;
                    // Points outside the plot area, such as over the axes, leave the tracker as it
                    // is.
                    if (!area.Contains(oxyMouseEventArgs.Position.X, oxyMouseEventArgs.Position.Y))
                    {
                        return;
                    }
                    // The search uses the first series only, with interpolation, so the tracked
                    // point can lie between data points.
                    var result = liveChartViewModel.PayOffChart.Series[0].GetNearestPoint(oxyMouseEventArgs.Position, true);
                    if (result != null)
                    {
                        result.PlotModel = m;
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action
                        (() =>
                        {
                            liveChartViewModel.oxyPlotXData = result.DataPoint.X;
                            this.LiveChartPlotView.ShowTracker(result);
                            this.LiveChartPlotView.ActualModel.RaiseTrackerChanged(result);
                            text1.Text = "标的价格: ";
                            text11.Text = result.DataPoint.X.ToString("0.0000");
                            text2.Text = "到期收益: ";
                            text21.Text = result.DataPoint.Y.ToString("0.0000");
                        }));
                    }
                }
            }
        }

        private void LiveChartPlotView_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            allowLeftClickFlag = false;
            liveChartViewModel.allowLeftClickFlag = true;
            if (mouseFlag)
            {
                // In coordinate mode the labels keep their values; in tracker mode they go back to
                // the initial price and value.
                LiveChartPlotView.HideTracker();
                text1.Text = "标的价格:";
                text11.Text = liveChartViewModel.STInit.ToString("0.0000");
                text2.Text = "到期收益:";
                text21.Text = liveChartViewModel.STInitValue.ToString("0.0000");
            }

        }

        private void LiveChartPlotView_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // With no series on the chart, the mode does not change.
            if(liveChartViewModel.PayOffChart.Series.Count <= 0)
            {
                return;
            }
            mouseFlagNum++;
            if (mouseFlagNum % 2 == 0)
            {
                mouseFlag = false;
                liveChartViewModel.oxyPlotXDataFlag = true;//显示坐标
                text111.Width = 35;
            }
            else
            {
                mouseFlag = true;
                liveChartViewModel.oxyPlotXDataFlag = false;//显示十字星坐标
                text111.Width = 0;
            }
        }

        private void LiveChartPlotView_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (allowLeftClickFlag)
            {
                // Marking the event handled keeps the press from reaching the plot view.
                e.Handled = true;
            }
        }

        private void HsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double oldNum = (double)liveChartViewModel.SelectedAnalysisModel.AnalysisVolatility;
            double currentNum;
            // Text that does not parse becomes 0 and is written back to the box. Setting Text
            // raises TextChanged again, and that second pass parses 0.
            if(!Double.TryParse(RealAnalysisVolatility.Text,out currentNum))
            {
                currentNum = 0;
                RealAnalysisVolatility.Text = currentNum.ToString();
            }
            // Changes of 0.001 or less are not stored: with 0.25 stored, typing 0.2505 differs by
            // 0.0005 and is ignored. The chart is still recomputed below.
            if(Math.Abs(currentNum - oldNum) > 0.001)
            {
                liveChartViewModel.SelectedAnalysisModel.AnalysisVolatility = currentNum;
                // A manual value stops automatic volatility updates and turns the text red until
                // Restet_Click restores both.
                liveChartViewModel.allowUpdateVolatility = false;
                RealAnalysisVolatility.Foreground = new SolidColorBrush(Colors.Red);
            }
            
            liveChartViewModel.AsyncMethod();
        }
    }
}
