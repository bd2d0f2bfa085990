/*
 * A WPF templated control for test trading. OnApplyTemplate wires the template's named buttons to
 * handlers. The stock buttons open a simulated trading window. Stock entrust responses are matched
 * to batch records, and each batch that has collected enough distinct entrusts produces a timing
 * message. Those messages wait in a concurrent queue until the message button writes them to the
 * log. Futures responses whose key is tracked are logged at once on the UI dispatcher.
 */
using DevExpress.Xpf.Core;
using SELLAFEN;
using SELLAFEN.Common;
using HSUCF.Log;
using IUV.Common.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SELLAFEN
{
    public class TestTrade : QCControl
    {

        /// <summary>
        /// Timing messages from HandleStockEntrustQueryResponse wait here until MsgRsqErr drains
        /// them, and a ConcurrentQueue allows enqueue and dequeue from different threads without a
        /// lock.
        /// </summary>
        ConcurrentQueue<string> queue = new ConcurrentQueue<string>();

        /// <summary>
        /// Holds entrust numbers already counted, across all batches, so a repeated response with
        /// the same entrust number never increments a batch twice.
        /// </summary>
        HashSet<int> entrustCollect = new HashSet<int>();

        Button btnFuturePlaceOrder;

        Button sellfutureplaceOrder;

        Button buycloseplaceOrder;

        Button sellcloseplaceOrder;

        Button placeStockBuy50;

        Button placeStockBuy300;

        Button placeStockSell50;

        Button placeStockSell300;

        Button msgBtn;

        bool flag = false;

        /// <summary>
        /// Maps a batch number to its CloneTest record, and responses whose batch number is not a
        /// key are dropped.
        /// </summary>
        Dictionary<int, CloneTest> batchNoCollect = new Dictionary<int, CloneTest>();

        public TestTrade()
        {
        }

        /// <summary>
        /// Keys built by ArbitrageHelper.GetFutureKey, and only futures responses whose key is
        /// present get logged.
        /// </summary>
        HashSet<string> FutureOrderKeys = new HashSet<string>();

        static TestTrade()
        {
            // Makes WPF resolve the default style keyed by TestTrade, which supplies the template
            // holding the buttons looked up in OnApplyTemplate.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TestTrade), new FrameworkPropertyMetadata(typeof(TestTrade)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Each FindName result is cast with as and then used without a null check, so the
            // template must contain every named Button or a NullReferenceException is thrown.
            btnFuturePlaceOrder = this.Template.FindName("btnFuturePlaceOrder", this) as Button;
            btnFuturePlaceOrder.Click += PlaceBuyOrder;
            sellfutureplaceOrder = this.Template.FindName("sellfutureplaceOrder", this) as Button;
            sellfutureplaceOrder.Click += PlaceSellOrder;

            buycloseplaceOrder = this.Template.FindName("buycloseplaceOrder", this) as Button;
            buycloseplaceOrder.Click += PlaceBuyCloseOrder;

            sellcloseplaceOrder = this.Template.FindName("sellcloseplaceOrder", this) as Button;
            sellcloseplaceOrder.Click += PlaceSellCloseOrder;

            placeStockBuy50 = this.Template.FindName("btnPlaceStockOrder50", this) as Button;
            placeStockBuy50.Click += BuyStock50;

            placeStockBuy300 = this.Template.FindName("btnPlaceStockOrder300", this) as Button;
            placeStockBuy300.Click += BuyStock300;

            placeStockSell50 = this.Template.FindName("sellStockOrder50", this) as Button;
            placeStockSell50.Click += SellStock50;

            placeStockSell300 = this.Template.FindName("sellStockOrder300", this) as Button;
            placeStockSell300.Click += SellStock300;

            msgBtn = this.Template.FindName("msgBtn", this) as Button;
            msgBtn.Click += MsgRsqErr;
        }

        void HandleStockEntrustQueryResponse(StockEntrustQueryResponse c)
        {
            if (batchNoCollect.ContainsKey(c.BatchNo))
            {
                CloneTest item = batchNoCollect[c.BatchNo];
                if (!entrustCollect.Contains(c.EntrustNo))
                {
                    entrustCollect.Add(c.EntrustNo);
                    item.returnNUm++;
                    // For example, with suscessNum 3 the third distinct entrust makes returnNUm 3
                    // and a message is enqueued, and a fourth distinct entrust in that batch gives
                    // 4 >= 3 and enqueues another.
                    if (item.returnNUm >= item.suscessNum)
                    {
                        // The message carries the batch number, the order time and the
                        // milliseconds elapsed since startTime.
                        queue.Enqueue($"批次{item.batchno}  发单时间{item.OrderTime}  回调时间{(DateTime.Now - item.startTime).TotalMilliseconds} 正常返回{item.suscessNum}");
                    }
                }
            }
        }


        void HandleFutureEntrustQueryResponse(FutureEntrustQueryResponse c)
        {
            var key = ArbitrageHelper.GetFutureKey(c);
            if (FutureOrderKeys.Contains(key))
            {
                // Invoke blocks the calling thread until the log line has been added on the UI
                // thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    LogRegion.AddLog($"{key}  当前时间 {DateTime.Now.TimeOfDay}   status {c.EntrustStatus}", HSLogLevel.Debug);
                }));
            }
        }


        protected override void OnOpened()
        {

        }

        private bool AddDataRange()
        {
            if (!flag)
            {
                return true;
            }
            return true;
        }

        private void PlaceOrder(FutureDirections directions)
        {
        }

        private void PlaceBuyOrder(object sender, RoutedEventArgs e)
        {
            PlaceOrder(FutureDirections.BuyBuild);
        }

        private void PlaceSellOrder(object sender, RoutedEventArgs e)
        {
            PlaceOrder(FutureDirections.SellBuild);
        }

        private void PlaceBuyCloseOrder(object sender, RoutedEventArgs e)
        {
            PlaceOrder(FutureDirections.BuyClose);
        }

        private void PlaceSellCloseOrder(object sender, RoutedEventArgs e)
        {
            PlaceOrder(FutureDirections.SellClose);
        }

        private void BuyStock(int secucode, int entrustNum)
        {
            var window = Window.GetWindow(this);
            // Each call adds a new ResourceDictionary to the application resources before the
            // window is created, so the window's resources resolve.
            System.Windows.Application.Current.Resources.MergedDictionaries.Add(
              new ResourceDictionary()
              {
                  Source = new Uri("/IUV.Tool.SimulateTradeTool;component/IuvSimulateTradeResource.xaml", UriKind.RelativeOrAbsolute)
              });

            IUV.Tool.SimulateTradeTool.IuvSimulateTradeWnd wnd = new IUV.Tool.SimulateTradeTool.IuvSimulateTradeWnd();
            // Setting Owner keeps the simulated window above the host window and lets it minimize
            // with it, and the host window is null if this control is not inside a window.
            wnd.Owner = window;
            wnd.Show();
        }

        private void BuyStock50(object sender, RoutedEventArgs e)
        {
            BuyStock(50, 1);
        }

        private void BuyStock300(object sender, RoutedEventArgs e)
        {
            BuyStock(300, 1);
        }


        private void SellStock50(object sender, RoutedEventArgs e)
        {
            // The sell handlers pass 2 as the second argument where the buy handlers pass 1, with
            // the same code values.
            BuyStock(50, 2);

        }

        private void SellStock300(object sender, RoutedEventArgs e)
        {
            BuyStock(300, 2);

        }


        private void MsgRsqErr(object sender, RoutedEventArgs e)
        {
            string str;
            // Drains every queued message in FIFO order, and an empty queue logs nothing.
            while (queue.TryDequeue(out str))
            {
                LogRegion.AddLog(str, HSLogLevel.Debug);
            }
        }

        private Dictionary<string, ETFDetailInfoResponse> keyEtfDetailInfoResponse = new Dictionary<string, ETFDetailInfoResponse>();
        private int wait = 1000;
    }

    /// <summary>
    /// A per-batch record in which returnNUm counts the distinct entrusts received, is compared
    /// against suscessNum, and startTime is the base for the elapsed time.
    /// </summary>
    public class CloneTest
    {
        public int batchno { get; set; }
        public int suscessNum { get; set; }
        public int returnNUm { get; set; }
        public DateTime startTime { get; set; }

        public double OrderTime { get; set; }
    }

    /// <summary>
    /// Generic base for value calculators in which only subclasses can set LastValue, while the
    /// base virtual methods do nothing and the list getters return new empty lists unless
    /// overridden.
    /// </summary>
    public class CalcValueBase<T>
    {
        private T m_lastValue;
        public T LastValue { get { return m_lastValue; } protected set { m_lastValue = value; } }

        public virtual void Add(T value)
        {
        }

        public virtual void Update(T value)
        {
        }

        public virtual void Add(List<T> list)
        {
        }

        public virtual List<T> GetValueList()
        {
            return new List<T>();
        }

        /// <summary>
        /// 获取Double值列
        /// </summary>
        /// <returns></returns>
        public virtual List<double> GetDoubleValueList()
        {
            return new List<double>();
        }

        /// <summary>
        /// 清空ValueList
        /// </summary>
        public virtual void ClearValueList()
        {

        }
    }

}
