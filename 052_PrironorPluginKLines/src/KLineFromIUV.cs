/*
 * Shows a docked quote chart with bid/offer, snapshot and trade-detail panels for either one
 * instrument or a group. Codes arrive through ChangeCodeKey or through EntrustHq and RspCheckCode
 * messages from the event aggregator. An exchange of "Group" becomes a one-element group list, and
 * any other exchange becomes an upper-cased code with a converted exchange. Both paths queue a
 * dispatcher update at Loaded priority that pushes the key to all four quote controls and then
 * repositions the volume toggle button. The button's caption "关   闭" doubles as the flag saying
 * the volume panel is shown.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Core.Dock.Layout;
using IUV.Common.Models;
using IUV.Component.Quote;
using Prironor.Common;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Prironor.Plugin.KLines
{
    /// <summary>
    /// KLineFromIUV.xaml 的交互逻辑
    /// </summary>
    public partial class KLineFromIUV : PluginBase, IHandle<EntrustHq>, IHandle<RspCheckCode>
    {
        /// <summary>
        /// Last single code given to SetCodeKey. Action_ChCodeKey reads this field when it runs,
        /// not when it was queued, so two quick calls both apply the newer code.
        /// </summary>
        public QuoteCode CodeKey;

        /// <summary>
        /// Chart type recorded when the volume panel was last opened or re-laid out.
        /// QuoteChartTypeSelector_ChartTypeChanged compares against it to detect a switch to or
        /// from KLine.
        /// </summary>
        StockChartType stockChartType;

        public KLineFromIUV()
        {
            InitializeComponent();

            StockChartProperties.UseQFormulaEngine = true;

            // 设置可选图类型
            QuoteChartTypeSelector.ChartTypeCollection = new System.Collections.ObjectModel.ObservableCollection<StockChartType>();
            // The selector offers these nine types, and KLine is made the default a few lines
            // below.
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.KLine);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.MHLine);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Form);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Fenshi);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Line);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.MinuteK);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Column);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Tick);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Copper);

            // The volume panel and its toggle button stay hidden until a code arrives, because
            // SetCodeKey and SetGroupCodeKey are what make the button visible.
            StockChartProperties.SetShowVolumePanel(QuoteStockChart, false);
            volButton.Visibility = Visibility.Hidden;
            QuoteChartTypeSelector.ChartType = StockChartType.KLine;//设置默认值

            // The side column starts open, so only the hide button is shown. hide_Click collapses
            // the column to width 0 and show_Click restores it to 300.
            show.Visibility = Visibility.Hidden;
            hide.Visibility = Visibility.Visible;

            // Takes the codes the quote screens publish (EntrustHq, RspCheckCode).
            UcfContext.EventAggregator.Subscribe(this);
        }

        public void ChangeCodeKey(string code, string exchange)
        {
            // The comparison is exact and case-sensitive. A group code is passed as given, not
            // upper-cased, and its exchange stays "Group".
            if (exchange == "Group")
            {
                List<QuoteCode> groupCodes = new List<QuoteCode>();
                groupCodes.Add(new QuoteCode(code, exchange));
                SetGroupCodeKey(groupCodes);
            }
            else
            {
                // For example, code "abc" becomes "ABC", and the exchange is mapped through
                // SelfTypeToH5.
                var codeKey = new QuoteCode(code.ToUpper(), exchange.SelfTypeToH5());
                SetCodeKey(codeKey);
            }
        }

        public void SetCodeKey(QuoteCode product)
        {
            if (volButton.Visibility == Visibility.Hidden)
            {
                volButton.Visibility = Visibility.Visible;
            }
            // The field must be set before queuing, since the queued Action_ChCodeKey takes the
            // code from CodeKey rather than from a captured argument.
            CodeKey = product;
            // Loaded priority lets pending layout work finish before the controls receive the new
            // code.
            Dispatcher.BeginInvoke(new Action(Action_ChCodeKey), System.Windows.Threading.DispatcherPriority.Loaded);
        }

        public void SetGroupCodeKey(List<QuoteCode> groupCodes)
        {
            if (volButton.Visibility == Visibility.Hidden)
            {
                volButton.Visibility = Visibility.Visible;
            }
            // The lambda captures the list, so all four controls get the same list instance.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                QuoteStockChart.GroupStockCodeKey = groupCodes;
                IUVQuoteSnapshot.GroupStockCodeKey = groupCodes;
                QuoteBidOffer.GroupStockCodeKey = groupCodes;
                IuvQuoteBusinessDetails.GroupStockCodeKey = groupCodes;
                // Waiting 1000 ms gives the chart time to rebuild its panels before the button
                // position is measured.
                RefreshVolBotLocation(1000);
            }),
                       System.Windows.Threading.DispatcherPriority.Loaded);

        }

        private void Action_ChCodeKey()
        {
            QuoteStockChart.StockCodeKey = CodeKey;
            QuoteBidOffer.StockCodeKey = CodeKey;
            IUVQuoteSnapshot.StockCodeKey = CodeKey;
            IuvQuoteBusinessDetails.StockCodeKey = CodeKey;
            RefreshVolBotLocation(1000);
        }

        /// <summary>
        /// 成交量显示按钮触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void volButton_Click(object sender, RoutedEventArgs e)
        {
            // Clicks do nothing until the chart has either a single code or a group list.
            if (QuoteStockChart.StockCodeKey == null && QuoteStockChart.GroupStockCodeKey == null) return;
            // The caption alternates between "成交量" (panel hidden) and "关   闭" (panel shown). Other
            // methods test the caption text to know which state is active.
            if (StockChartProperties.GetShowVolumePanel(QuoteStockChart))
            {
                volButton.Content = "成交量";
                StockChartProperties.SetShowVolumePanel(QuoteStockChart, false);
                volButton.VerticalAlignment = VerticalAlignment.Bottom;
                volButton.Margin = new Thickness(5, 5, 5, 5);
            }
            else
            {
                volButton.Content = "关   闭";
                StockChartProperties.SetShowVolumePanel(QuoteStockChart, true);

                // The 100 ms sleep runs off the UI thread, and the continuation then returns to
                // the dispatcher, so the volume panel has been added before PanelsCollection is
                // read.
                Task.Factory.StartNew(() =>
                {
                    System.Threading.Thread.Sleep(100);
                })
              .ContinueWith(task =>
              {
                  Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                  {
                      var panels = QuoteStockChart.Chart.PanelsCollection;

                      // Two panels means the price chart plus the volume panel. The button's top
                      // margin becomes the first panel's height, so a 320-high panel puts the
                      // button 320 down, at the boundary.
                      if (panels != null && panels.Count() == 2)
                      {
                          volButton.VerticalAlignment = VerticalAlignment.Top;
                          FrameworkElement secondPanel = panels.FirstOrDefault();
                          // Removing the handler before adding it keeps repeated opens from
                          // attaching QuoteStockChart_SizeChanged twice to the same panel.
                          secondPanel.SizeChanged -= new SizeChangedEventHandler(QuoteStockChart_SizeChanged);
                          secondPanel.SizeChanged += new SizeChangedEventHandler(QuoteStockChart_SizeChanged);
                          double bottomchange = secondPanel.ActualHeight;
                          volButton.Margin = new Thickness(5, bottomchange, 5, 5);
                      }
                      else
                      {
                          volButton.VerticalAlignment = VerticalAlignment.Bottom;
                          volButton.Margin = new Thickness(5, 5, 5, 5);
                      }

                      stockChartType = QuoteChartTypeSelector.ChartType;
                  }));
              });
            }
        }

        private void QuoteStockChart_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // While the panel is shown, the button follows the panel's new height. Heights of 10
            // or less are ignored, so the button keeps its last position during a collapse.
            if (volButton.Content.ToString() == "关   闭")
            {
                var size = e.NewSize;
                var height = size.Height;
                if (height > 10)
                {
                    volButton.VerticalAlignment = VerticalAlignment.Top;
                    volButton.Margin = new Thickness(5, height, 5, 5);
                }
            }
            else
            {
                volButton.VerticalAlignment = VerticalAlignment.Bottom;
                volButton.Margin = new Thickness(5, 5, 5, 5);
            }
        }

        /// <summary>
        /// When the panel is shown, the button is placed after waitingtime milliseconds. When it is
        /// hidden, the button is reset to the bottom at once, on the calling thread.
        /// </summary>
        public void RefreshVolBotLocation(int waitingtime)
        {
            if (volButton.Content.ToString() == "关   闭")
            {
                Task.Factory.StartNew(() =>
                {
                    System.Threading.Thread.Sleep(waitingtime);
                })
                .ContinueWith(task =>
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        var panels = QuoteStockChart.Chart.PanelsCollection;

                        if (panels != null && panels.Count() == 2)
                        {
                            FrameworkElement secondPanel = panels.FirstOrDefault();
                            secondPanel.SizeChanged -= new SizeChangedEventHandler(QuoteStockChart_SizeChanged);
                            secondPanel.SizeChanged += new SizeChangedEventHandler(QuoteStockChart_SizeChanged);

                            double bottomchange = secondPanel.ActualHeight;
                            // The same 10-unit threshold as in the SizeChanged handler applies. At
                            // 10 or less, the button is left where it was.
                            if (bottomchange > 10)
                            {
                                volButton.VerticalAlignment = VerticalAlignment.Top;
                                volButton.Margin = new Thickness(5, bottomchange, 5, 5);
                            }
                        }
                        else
                        {
                            volButton.VerticalAlignment = VerticalAlignment.Bottom;
                            volButton.Margin = new Thickness(5, 5, 5, 5);
                        }
                    }));
                });
            }
            else
            {
                volButton.VerticalAlignment = VerticalAlignment.Bottom;
                volButton.Margin = new Thickness(5, 5, 5, 5);
            }
        }

        private void show_Click(object sender, RoutedEventArgs e)
        {
            show.Visibility = Visibility.Hidden;
            hide.Visibility = Visibility.Visible;
            this.QuoteColumnDefinition.Width = new GridLength(300);
        }

        private void hide_Click(object sender, RoutedEventArgs e)
        {
            show.Visibility = Visibility.Visible;
            hide.Visibility = Visibility.Hidden;
            this.QuoteColumnDefinition.Width = new GridLength(0);
        }


        /// <summary>
        /// 向图表窗口发送订阅信号
        /// </summary>
        /// <param name="value"></param>

        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            Application.Current.Dispatcher.BeginInvoke(  System.Windows.Threading.DispatcherPriority.Normal,
                new Action(() =>
                {
                    // Only the selected tab reacts, so instances of this view that are docked but
                    // not selected ignore the message.
                    if (this.LayoutContent is LayoutAnchorable)
                    {
                        LayoutAnchorable a = this.LayoutContent as LayoutAnchorable;
                        if (a != null && a.IsSelected)
                        {
                            // This follows the same Group-versus-single rule as ChangeCodeKey, but
                            // only while the view's tab is selected.
                            if (value.ExchangeType == "Group")
                            {
                                var groupCodes = new List<QuoteCode>() { new QuoteCode(value.Code, "Group") };
                                SetGroupCodeKey(groupCodes);
                            }
                            else
                            {
                                var codeKey = new QuoteCode(value.Code.ToUpper(), value.ExchangeType.SelfTypeToH5());
                                SetCodeKey(codeKey);
                            }
                        }
                    }
                })
            );
        }

        /// <summary>
        /// 反向接受选择合约
        /// </summary>
        /// <param name="value"></param>
        public void MsgHandle(RspCheckCode value, string srcHandleID = null)
        {
            Application.Current.Dispatcher.BeginInvoke(
  System.Windows.Threading.DispatcherPriority.Normal,
                new Action(() =>
                {
                    if (this.LayoutContent is LayoutAnchorable)
                    {
                        LayoutAnchorable a = this.LayoutContent as LayoutAnchorable;
                        if (a != null && a.IsSelected)
                        {
                            // This repeats the EntrustHq handling but takes the code from
                            // EntrustCode.
                            if (value.ExchangeType == "Group")
                            {
                                var groupCodes = new List<QuoteCode>() { new QuoteCode(value.EntrustCode, "Group") };
                                SetGroupCodeKey(groupCodes);
                            }
                            else
                            {
                                var codeKey = new QuoteCode(value.EntrustCode.ToUpper(), value.ExchangeType.SelfTypeToH5());
                                SetCodeKey(codeKey);
                            }
                        }
                    }
                })
              );
        }


        private void QuoteStockChart_KeyDown(object sender, KeyEventArgs e)
        {
            // Backspace publishes the chart's single StockCodeKey, not the group list, and only
            // while the view is docked rather than floating.
            if (e.Key == Key.Back)//按住退格键
            {
                if (!this.IsFloat)
                {
                    UcfContext.EventAggregator.Publish(this.QuoteStockChart.StockCodeKey);
                }
            }
        }

    

        private void QuoteChartTypeSelector_ChartTypeChanged(object sender, RoutedEventArgs e)
        {
            // Guards against the handler running before the volButton field has been assigned.
            if (volButton != null)
            {
                if (volButton.Content.ToString() == "关   闭")
                {
                    // A re-layout happens only when switching to or from KLine. KLine→Line or
                    // Line→KLine triggers a 200 ms refresh, while Line→Column does nothing and
                    // leaves stockChartType unchanged.
                    if (QuoteChartTypeSelector.ChartType == StockChartType.KLine || this.stockChartType==StockChartType.KLine)
                    {
                        RefreshVolBotLocation(200);
                        stockChartType = QuoteChartTypeSelector.ChartType;
                    }
                }
            }
           
        }
    }
}
