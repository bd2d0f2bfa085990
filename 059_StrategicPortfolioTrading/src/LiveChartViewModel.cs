/*
 * Keeps the legs it is sent grouped by underlying in ETFModelDic and draws one expiry payoff line
 * for currentShowChartType. Option-leg messages replace every group's option legs, and dictionary
 * messages add, drop or resize the security leg of a code. An int message sets orderNum. Each
 * message redraws, except an option message whose source id is "N". Two dispatcher timers keep
 * prices current and redraw every three seconds, and Calculate borrows PriceRange and Evaluate
 * from SituationAnalysisViewModel.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace StrategicPortfolioTrading
{
    /// <summary>
    /// 实时损益图：StrategyBuild 把勾选的期权腿（ObservableCollection&lt;OneKeyStrategyModel&gt;，"Y" 表示要画）、
    /// 证券腿（dic：代码 → 是否参与，代码_amount → 数量）和下单倍数（int）发到 "LiveChartViewModel"，
    /// 这里按标的分组，画出到期日（SelectedAnalysisModel.ExpireDate）的组合损益曲线。
    /// </summary>
    public class LiveChartViewModel : ViewModelBase,
        IHandle<ObservableCollection<OneKeyStrategyModel>>, IHandle<Dictionary<string, object>>, IHandle<int>
    {
        public static readonly string currentHandleId = "LiveChartViewModel";

        /// <summary>回调视图：(值, 类型) 类型 0 清零，1 显示初始价与损益，2 只显示损益。</summary>
        public Action<double, int> RefreshOxyPlotLiveChartData;
        /// <summary>
        /// Keyed by CategoryCode; each group holds its option legs, security legs whose OptionCode
        /// equals the key, and that code's STInit and VolInit.
        /// </summary>
        public Dictionary<string, ETFModel> ETFModelDic = new Dictionary<string, ETFModel>();
        public Dictionary<string, List<string>> allStrikePriceDic = new Dictionary<string, List<string>>();
        /// <summary>
        /// Set by the first leg received while empty; Calculate draws nothing while it has no
        /// group.
        /// </summary>
        public string currentShowChartType = "";
        public int orderNum = 1;
        public double dRiskFreeRate = ObvaVelUtils.StringToDouble(CommonFields.ReadConfig("dRiskFreeRate"));
        public double dDividend = ObvaVelUtils.StringToDouble(CommonFields.ReadConfig("dDividend"));
        public string xMinIndex = "";
        public double STInit;
        public double STInitValue;
        public double VOLInit;
        /// <summary>
        /// While true, every price refresh overwrites AnalysisVolatility with the market figure.
        /// </summary>
        public bool allowUpdateVolatility = true;
        public bool allowLeftClickFlag = true;
        public double oxyPlotXData;
        public bool oxyPlotXDataFlag;
        public DispatcherTimer dispatcherTimer;
        public DispatcherTimer RefreshTimer;
        /// <summary>证券腿：代码 → 是否参与；代码_amount → 数量</summary>
        private readonly Dictionary<string, object> stockLegs = new Dictionary<string, object>();

        public PlotModel PayOffChart { get { return GetValue(() => PayOffChart); } set { SetValue(() => PayOffChart, value); } }
        public AnalysisModel SelectedAnalysisModel { get { return GetValue(() => SelectedAnalysisModel); } set { SetValue(() => SelectedAnalysisModel, value); } }
        public ObservableCollection<OptionModel> OptionModels { get { return GetValue(() => OptionModels); } set { SetValue(() => OptionModels, value); } }
        public OptionModel SelectedOptionModel { get { return GetValue(() => SelectedOptionModel); } set { SetValue(() => SelectedOptionModel, value); } }

        public LiveChartViewModel()
        {
            PayOffChart = new PlotModel();
            SelectedAnalysisModel = new AnalysisModel { ExpireDate = DateTime.Today };
            OptionModels = new ObservableCollection<OptionModel>();
            // Both timers tick on the creating thread's dispatcher. RefreshTimer only updates
            // prices, and the next dispatcherTimer tick draws with them.
            dispatcherTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(3) };
            dispatcherTimer.Tick += (s, e) => AsyncMethod();
            RefreshTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(3) };
            RefreshTimer.Tick += (s, e) => RefreshUnderlying();
            // 图表打开即跟随行情：定时取标的现价并重画（关闭时 livechart 停止）
            dispatcherTimer.Start();
            RefreshTimer.Start();
            // Subscribing under currentHandleId lets the three MsgHandle overloads receive
            // messages addressed to that id.
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);
        }

        /// <summary>期权腿：按标的（CategoryCode）分组放入 ETFModelDic；"N" 只更新数据不重画。</summary>
        public void MsgHandle(ObservableCollection<OneKeyStrategyModel> value, string srcHandleID = null)
        {
            if (value == null) return;
            foreach (ETFModel etf in ETFModelDic.Values)
            {
                // Option legs from earlier messages are dropped from every group, keeping legs
                // whose OptionCode equals CategoryCode, so each message is the complete option
                // set. Groups that become empty stay in the dictionary.
                etf.ObCollection = new ObservableCollection<OneKeyStrategyModel>(etf.ObCollection.Where(l => l.OptionCode.Equals(l.CategoryCode)));
            }
            foreach (OneKeyStrategyModel leg in value.ToList())
            {
                ETFModel etf = GetEtf(leg.CategoryCode);
                etf.ObCollection.Add(leg);
                // Only the first leg received while no type is set picks the shown underlying;
                // later messages leave the choice alone.
                if (string.IsNullOrEmpty(currentShowChartType)) currentShowChartType = leg.CategoryCode;
            }
            UpdateExpireDate();
            // Null or any source id other than "N" redraws.
            if (!"N".Equals(srcHandleID)) AsyncMethod();
        }

        /// <summary>证券腿的参与标记与数量。</summary>
        public void MsgHandle(Dictionary<string, object> value, string srcHandleID = null)
        {
            if (value == null) return;
            foreach (var item in value)
            {
                // Every entry, amounts included, is stored before the flags are handled, so an
                // amount sent in the same message is found.
                stockLegs[item.Key] = item.Value;
            }
            foreach (var item in value.Where(i => i.Value is bool))
            {
                ETFModel etf = GetEtf(item.Key);
                // The code's security leg is always removed first and re-added only when the flag
                // is true, so repeated true flags still leave one leg. For example, {"X": true,
                // "X_amount": 200} gives one buy leg of 200, and {"X": true} with no amount ever
                // sent gives 1.
                etf.ObCollection = new ObservableCollection<OneKeyStrategyModel>(etf.ObCollection.Where(l => !l.OptionCode.Equals(item.Key)));
                if ((bool)item.Value)
                {
                    double amount = stockLegs.ContainsKey(item.Key + "_amount") ? Convert.ToDouble(stockLegs[item.Key + "_amount"]) : 1;
                    etf.ObCollection.Add(new OneKeyStrategyModel { OptionCode = item.Key, CategoryCode = item.Key, DirectionType = 1, OrderTotalAmount = amount, IsCheck = true });
                }
            }
            // Amount-only entries resize an existing security leg; "X_amount" addresses code "X",
            // and a code without a group is ignored rather than created.
            foreach (var item in value.Where(i => i.Key.EndsWith("_amount")))
            {
                string code = item.Key.Substring(0, item.Key.Length - "_amount".Length);
                if (!ETFModelDic.ContainsKey(code)) continue;
                foreach (var leg in ETFModelDic[code].ObCollection.Where(l => l.OptionCode.Equals(code)))
                {
                    leg.OrderTotalAmount = Convert.ToDouble(item.Value);
                }
            }
            AsyncMethod();
        }

        /// <summary>下单倍数变化（或清空后的 1）：记下倍数并重画。</summary>
        public void MsgHandle(int value, string srcHandleID = null)
        {
            orderNum = value;
            AsyncMethod();
        }

        private ETFModel GetEtf(string code)
        {
            // A new group pulls prices at once, so a code already in the security market data can
            // be drawn without waiting for RefreshTimer; otherwise its STInit stays 0 and
            // Calculate returns false.
            if (!ETFModelDic.ContainsKey(code))
            {
                ETFModelDic.Add(code, new ETFModel { StockCode = code, ObCollection = new ObservableCollection<OneKeyStrategyModel>() });
                RefreshUnderlying();
            }
            return ETFModelDic[code];
        }

        /// <summary>切换显示的标的。</summary>
        public void changeEtfType(string code)
        {
            currentShowChartType = code;
            UpdateExpireDate();
            // Clears the view's figures first, so values of the previous underlying are not shown
            // while the new one is calculated.
            RefreshOxyPlotLiveChartData?.Invoke(0, 0);
            AsyncMethod();
        }

        /// <summary>分析到期日取当前标的下最近到期的期权腿（OptionMonth yyyyMMdd）。</summary>
        public void UpdateExpireDate()
        {
            if (!ETFModelDic.ContainsKey(currentShowChartType)) return;
            var dates = new List<DateTime>();
            foreach (var leg in ETFModelDic[currentShowChartType].ObCollection)
            {
                DateTime d;
                // Legs with an empty or non-yyyyMMdd OptionMonth, such as the security legs built
                // here, add no date.
                if (DateTime.TryParseExact(leg.OptionMonth, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) dates.Add(d);
            }
            if (dates.Count > 0)
            {
                // The earliest expiry wins; e.g. legs expiring in one and in three months put the
                // date one month out. xMinIndex keeps the same date as yyyyMMdd text.
                SelectedAnalysisModel.ExpireDate = dates.Min();
                xMinIndex = dates.Min().ToString("yyyyMMdd");
            }
        }

        /// <summary>从行情取标的现价与历史波动率（百分数）。</summary>
        private void RefreshUnderlying()
        {
            Dictionary<string, CommonSecMarketInfo> sec = TradeUtility.getInstance().GetMarketSecData();
            foreach (ETFModel etf in ETFModelDic.Values)
            {
                // Groups missing from the market data keep their last price and volatility.
                if (sec == null || !sec.ContainsKey(etf.StockCode)) continue;
                etf.STInit = ObvaVelUtils.StringToDouble(sec[etf.StockCode].last_price);
                // Stored as a percent, e.g. 0.25 becomes 25, which Calculate divides by 100 again.
                etf.VolInit = sec[etf.StockCode].HistoryVolatility * 100;
            }
            if (ETFModelDic.ContainsKey(currentShowChartType))
            {
                STInit = ETFModelDic[currentShowChartType].STInit;
                VOLInit = ETFModelDic[currentShowChartType].VolInit;
                if (allowUpdateVolatility) SelectedAnalysisModel.AnalysisVolatility = VOLInit;
            }
        }

        public void AsyncMethod()
        {
            Task.Factory.StartNew(() =>
            {
                // Runs off the UI thread, so the callback arrives on a pool thread, and only after
                // a successful draw; type 1 carries STInitValue.
                if (Calculate()) RefreshOxyPlotLiveChartData?.Invoke(STInitValue, 1);
            });
        }

        /// <summary>画当前标的在分析到期日的组合损益曲线；STInitValue 为现价处的损益。</summary>
        public bool Calculate()
        {
            if (!ETFModelDic.ContainsKey(currentShowChartType)) return false;
            ETFModel etf = ETFModelDic[currentShowChartType];
            var legs = etf.ObCollection.Where(l => l.IsCheck).Select(PayoffLeg.From).ToList();
            // Nothing is drawn without checked legs or a positive price, and the previous chart
            // stays.
            if (legs.Count == 0 || etf.STInit <= 0) return false;
            STInit = etf.STInit;
            double vol = SelectedAnalysisModel.AnalysisVolatility / 100.0;
            var series = new LineSeries { Title = "到期收益" };
            // 81 prices from 80% to 120% of the current price; only index 0 of Evaluate's six
            // values, the profit and loss, is plotted.
            foreach (double s in SituationAnalysisViewModel.PriceRange(etf.STInit))
            {
                series.Points.Add(new DataPoint(s, SituationAnalysisViewModel.Evaluate(legs, s, etf.STInit, SelectedAnalysisModel.ExpireDate, vol, dRiskFreeRate, dDividend)[0]));
            }
            // Evaluated at the current price itself, where security legs add 0 and option legs add
            // their value minus their price.
            STInitValue = SituationAnalysisViewModel.Evaluate(legs, etf.STInit, etf.STInit, SelectedAnalysisModel.ExpireDate, vol, dRiskFreeRate, dDividend)[0];
            var model = new PlotModel();
            model.Axes.Add(new LinearAxis { Position = AxisPosition.Bottom });
            model.Axes.Add(new LinearAxis { Position = AxisPosition.Left });
            model.Series.Add(series);
            // A new model is built each time, so the view gets the whole chart through one
            // property change.
            PayOffChart = model;
            return true;
        }
    }
}
