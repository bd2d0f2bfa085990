using HSUCF.WPF.Core;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using Prironor.Common.Utilities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace StrategicPortfolioTrading
{
    /// <summary>
    /// 情景分析：按标的价格区间计算策略各腿在分析日的损益与希腊字母，画出到期损益及 Delta/Gamma/Theta/Vega/Rho 曲线。
    /// dateModelType 1 只画分析到期日；2 另画“当前日期 + DateAmount 天”的一条。
    /// </summary>
    public class SituationAnalysisViewModel : ViewModelBase, IHandle<Dictionary<string, double>>
    {
        public static readonly string currentHandleId = "SituationAnalysisViewModel";
        /// <summary>
        /// The order is fixed: index k of Evaluate's result, of the chart array and of the value
        /// keys all mean Names[k]. Index 0 is profit and loss, and 1 to 5 are the Greeks.
        /// </summary>
        private static readonly string[] Names = { "损益", "Delta", "Gamma", "Theta", "Vega", "Rho" };

        public Action<int> RefreshOxyPlotData;
        public Dictionary<string, List<string>> allStrikePriceDic = new Dictionary<string, List<string>>();
        public int orderNum = 1;
        public string currentShowChartType;
        public double dRiskFreeRate;
        public double dDividend;
        public string xMinIndex;
        public Dictionary<string, ETFModel> ETFModelDic = new Dictionary<string, ETFModel>();
        /// <summary>
        /// Keys are Names[k] for the first date and "n" + Names[k] for the second. Values are text,
        /// with two decimals for profit and loss and four for the Greeks.
        /// </summary>
        public ConcurrentDictionary<string, string> oxyValueConcurrentDictionary = new ConcurrentDictionary<string, string>();
        public DispatcherTimer dispatcherTimer;
        /// <summary>
        /// DateAmount is the day offset from today used for the second date.
        /// </summary>
        public DateArgModel SelectedDateRemainModel = new DateArgModel { DateAmount = 1, DateAmountLimit = 1 };
        public bool UseAnalysisVolatility;
        public int dateModelType = 1;
        /// <summary>波动率上下浮动系数（volatilityargs 发来）</summary>
        public double VolatilityTop = 1.0;
        public double VolatilityDown = 1.0;

        public AnalysisModel SelectedAnalysisModel { get { return GetValue(() => SelectedAnalysisModel); } set { SetValue(() => SelectedAnalysisModel, value); } }
        public SituationAnalysisReslut AnalysisResultModel { get { return GetValue(() => AnalysisResultModel); } set { SetValue(() => AnalysisResultModel, value); } }
        public PlotModel ExpireChartModel { get { return GetValue(() => ExpireChartModel); } set { SetValue(() => ExpireChartModel, value); } }
        public PlotModel DeltaChartModel { get { return GetValue(() => DeltaChartModel); } set { SetValue(() => DeltaChartModel, value); } }
        public PlotModel GammaChartModel { get { return GetValue(() => GammaChartModel); } set { SetValue(() => GammaChartModel, value); } }
        public PlotModel ThetaChartModel { get { return GetValue(() => ThetaChartModel); } set { SetValue(() => ThetaChartModel, value); } }
        public PlotModel VegaChartModel { get { return GetValue(() => VegaChartModel); } set { SetValue(() => VegaChartModel, value); } }
        public PlotModel RhoChartModel { get { return GetValue(() => RhoChartModel); } set { SetValue(() => RhoChartModel, value); } }

        public SituationAnalysisViewModel() : this(currentHandleId)
        {
        }

        /// <param name="handleId">事件订阅号（策略管理的情景分析用自己的号）</param>
        protected SituationAnalysisViewModel(string handleId)
        {
            // Every chart starts with axes only, so the view has a model to bind before the first
            // calculation; the timer is created but not started here.
            ExpireChartModel = NewChart();
            DeltaChartModel = NewChart();
            GammaChartModel = NewChart();
            ThetaChartModel = NewChart();
            VegaChartModel = NewChart();
            RhoChartModel = NewChart();
            dispatcherTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(5) };
            dispatcherTimer.Tick += (s, e) => AsyncMethod();
            // Subscribing under handleId routes messages addressed to that id to MsgHandle.
            UcfContext.EventAggregator.Subscribe(this, handleId);
        }

        /// <summary>参与计算的腿：当前标的下勾选的腿。</summary>
        protected virtual List<PayoffLeg> Legs()
        {
            // The indexer throws for a missing key; Calculate calls Ready, which checks it, before
            // this.
            ETFModel etf = ETFModelDic[currentShowChartType];
            return etf.ObCollection == null ? new List<PayoffLeg>() : etf.ObCollection.Where(l => l.IsCheck).Select(PayoffLeg.From).ToList();
        }

        /// <summary>标的现价。</summary>
        protected virtual double Underlying()
        {
            // A group that was never priced returns 0, which Calculate treats as no data.
            return ETFModelDic[currentShowChartType].STInit;
        }

        protected virtual bool Ready()
        {
            return currentShowChartType != null && ETFModelDic != null && ETFModelDic.ContainsKey(currentShowChartType);
        }

        private static PlotModel NewChart()
        {
            var model = new PlotModel();
            model.Axes.Add(new LinearAxis { Position = AxisPosition.Bottom });
            model.Axes.Add(new LinearAxis { Position = AxisPosition.Left });
            return model;
        }

        /// <summary>
        /// datetypeargs（DateArg 天数）与 volatilityargs（VolatilityTop/VolatilityDown）的参数。
        /// </summary>
        public void MsgHandle(Dictionary<string, double> value, string srcHandleID = null)
        {
            if (value == null) return;
            // The day count is truncated, e.g. 3.9 becomes 3; absent keys leave their values
            // unchanged.
            if (value.ContainsKey("DateArg")) SelectedDateRemainModel.DateAmount = (int)value["DateArg"];
            if (value.ContainsKey("VolatilityTop")) VolatilityTop = value["VolatilityTop"];
            if (value.ContainsKey("VolatilityDown")) VolatilityDown = value["VolatilityDown"];
            AsyncMethod();
        }

        /// <summary>后台重算全部曲线，算完回调视图。</summary>
        public void AsyncMethod()
        {
            Task.Factory.StartNew(() =>
            {
                int num = Calculate();
                // 0 means nothing was calculated, and the view is not called.
                if (num > 0 && RefreshOxyPlotData != null) RefreshOxyPlotData(num);
            });
        }

        /// <summary>
        /// All five redo the full calculation; none computes a single Greek.
        /// </summary>
        public void UpdateDeltaRiskValue() { AsyncMethod(); }
        public void UpdateGammaRiskValue() { AsyncMethod(); }
        public void UpdateThetaRiskValue() { AsyncMethod(); }
        public void UpdateVegaRiskValue() { AsyncMethod(); }
        public void UpdateRhoRiskValue() { AsyncMethod(); }

        /// <summary>
        /// 计算并填充六张图和当前价处的值；返回曲线条数（0 表示无可算数据）。
        /// </summary>
        public int Calculate()
        {
            // A missing analysis model also counts as no data, so no chart changes.
            if (!Ready() || SelectedAnalysisModel == null)
            {
                return 0;
            }
            List<PayoffLeg> legs = Legs();
            double st = Underlying();
            // Without checked legs or a positive price, the previous charts and values stay as
            // they were.
            if (legs.Count == 0 || st <= 0)
            {
                return 0;
            }
            // The stored volatility is a percent, e.g. 25 becomes 0.25.
            double vol = SelectedAnalysisModel.AnalysisVolatility / 100.0;
            var dates = new List<KeyValuePair<string, DateTime>> { new KeyValuePair<string, DateTime>(SelectedAnalysisModel.ExpireDate.ToString("yyyy-MM-dd"), SelectedAnalysisModel.ExpireDate) };
            if (dateModelType == 2)
            {
                // The second curve is drawn only for type 2, at today plus DateAmount days, e.g. 5
                // days ahead.
                DateTime d = DateTime.Today.AddDays(SelectedDateRemainModel.DateAmount);
                dates.Add(new KeyValuePair<string, DateTime>(d.ToString("yyyy-MM-dd"), d));
            }

            // New charts are filled completely and only then assigned, so bound views never see
            // half-built series.
            PlotModel[] charts = { NewChart(), NewChart(), NewChart(), NewChart(), NewChart(), NewChart() };
            for (int n = 0; n < dates.Count; n++)
            {
                // One series per output for this date, all titled with the date label, so each
                // chart shows one line per date.
                var series = Names.Select(name => new LineSeries { Title = dates[n].Key }).ToArray();
                foreach (double s in PriceRange(st))
                {
                    double[] v = Evaluate(legs, s, st, dates[n].Value, vol, dRiskFreeRate, dDividend);
                    for (int k = 0; k < Names.Length; k++) series[k].Points.Add(new DataPoint(s, v[k]));
                }
                // Taken at the current price itself rather than read from the grid.
                double[] now = Evaluate(legs, st, st, dates[n].Value, vol, dRiskFreeRate, dDividend);
                for (int k = 0; k < Names.Length; k++)
                {
                    charts[k].Series.Add(series[k]);
                    oxyValueConcurrentDictionary[(n == 0 ? "" : "n") + Names[k]] = now[k].ToString(k == 0 ? "0.00" : "0.0000");
                }
                // The summary comes from the first date's profit and loss curve only.
                if (n == 0)
                {
                    FillResult(series[0].Points, legs);
                }
            }
            ExpireChartModel = charts[0];
            DeltaChartModel = charts[1];
            GammaChartModel = charts[2];
            ThetaChartModel = charts[3];
            VegaChartModel = charts[4];
            RhoChartModel = charts[5];
            return dates.Count;
        }

        /// <summary>标的价格区间：当前价上下 20%，共 81 个点。</summary>
        public static IEnumerable<double> PriceRange(double st)
        {
            // Steps of 0.5%: i = -40 gives 0.8 × st and 40 gives 1.2 × st; e.g. st 3.0 yields 2.4,
            // 2.415, … 3.6.
            for (int i = -40; i <= 40; i++)
            {
                yield return st * (1 + i * 0.005);
            }
        }

        /// <summary>
        /// 组合在标的价 s、分析日 date 时的 {损益, Delta, Gamma, Theta, Vega, Rho}。
        /// 期权腿按 BS 定价（剩余期限 = 合约到期日 OptionMonth(yyyyMMdd) − 分析日，到期后取内在价值），
        /// 损益 = 方向 ×（理论价 − 现价）× 数量 × 合约乘数；标的腿（OptionCode == CategoryCode）损益 = 方向 ×（s − 当前价）× 数量。
        /// </summary>
        public static double[] Evaluate(IEnumerable<PayoffLeg> legs, double s, double st, DateTime date, double vol, double rate, double dividend)
        {
            double[] sum = new double[6];
            foreach (PayoffLeg leg in legs)
            {
                // Direction 1 is long; every other value, including 2, is short.
                double sign = leg.DirectionType == 1 ? 1 : -1;
                double amount = leg.Amount;
                // A security leg adds only linear profit, (s − st) × amount with no multiplier,
                // plus a delta of ±amount; it adds nothing to the other Greeks.
                if (leg.IsStock)
                {
                    sum[0] += sign * (s - st) * amount;
                    sum[1] += sign * amount;
                    continue;
                }
                double unit = leg.Multiplier * amount * sign;
                double k = leg.Strike;
                bool call = leg.IsCall;
                DateTime expiry;
                // Time is in years of 365 days from the analysis date, e.g. 73 days gives 0.2. An
                // expiry already passed gives 0, and so does an unparseable expiry, so the leg is
                // valued at intrinsic value.
                double t = DateTime.TryParseExact(leg.Expiry, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out expiry)
                    ? Math.Max((expiry - date).TotalDays, 0) / 365.0 : 0;
                double value;
                // At or past expiry the leg is worth its intrinsic value, and its delta is a step:
                // +1 for a call above the strike, −1 for a put below it, 0 otherwise. With time
                // left but no positive volatility, the intrinsic value is used and no Greek is
                // added.
                if (t <= 0 || vol <= 0)
                {
                    value = call ? Math.Max(s - k, 0) : Math.Max(k - s, 0);
                    if (t <= 0)
                    {
                        sum[1] += (call ? (s > k ? 1 : 0) : (s < k ? -1 : 0)) * unit;
                    }
                }
                else
                {
                    // The OptionUtility functions take price, strike, rate, volatility, years and
                    // dividend, in that order, for the value and each Greek.
                    value = call ? OptionUtility.OptionPriceCall(s, k, rate, vol, t, dividend) : OptionUtility.OptionPricePut(s, k, rate, vol, t, dividend);
                    sum[1] += unit * (call ? OptionUtility.CalcDeltaCall(s, k, rate, vol, t, dividend) : OptionUtility.CalcDeltaPut(s, k, rate, vol, t, dividend));
                    sum[2] += unit * (call ? OptionUtility.CalcGamMaCall(s, k, rate, vol, t, dividend) : OptionUtility.CalcGamMaPut(s, k, rate, vol, t, dividend));
                    sum[3] += unit * (call ? OptionUtility.CalcThetaCall(s, k, rate, vol, t, dividend) : OptionUtility.CalcThetaPut(s, k, rate, vol, t, dividend));
                    sum[4] += unit * (call ? OptionUtility.CalcVegaCall(s, k, rate, vol, t, dividend) : OptionUtility.CalcVegaPut(s, k, rate, vol, t, dividend));
                    sum[5] += unit * (call ? OptionUtility.CalcRhoCall(s, k, rate, vol, t, dividend) : OptionUtility.CalcRhoPut(s, k, rate, vol, t, dividend));
                }
                // For example, long 2 calls with multiplier 10000, leg price 0.05 and model value
                // 0.08 give 2 × 10000 × 0.03 = 600.
                sum[0] += unit * (value - leg.Price);
            }
            return sum;
        }

        public static double ToDouble(string text, double fallback)
        {
            double d;
            // Parsed with the invariant culture, so "1.5" is read the same under any system
            // locale; null or bad text returns the fallback.
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : fallback;
        }

        /// <summary>由到期损益曲线得出最大盈利、最大亏损、盈亏平衡点与权利金。</summary>
        private void FillResult(List<DataPoint> points, List<PayoffLeg> legs)
        {
            // With no result model or no points, the earlier summary stays.
            if (AnalysisResultModel == null || points.Count == 0) return;
            // Extremes are taken over the 81 grid points only, so a payoff still rising at 120% of
            // the price reports the grid's edge value.
            AnalysisResultModel.MaxProfit = points.Max(p => p.Y).ToString("0.00");
            AnalysisResultModel.MaxLoss = points.Min(p => p.Y).ToString("0.00");
            var balance = new List<string>();
            for (int i = 1; i < points.Count; i++)
            {
                // A sign change between neighbours gives a crossing found by linear interpolation;
                // e.g. (2.9, −100) and (2.915, 50) give 2.9 + 100 × 0.015 / 150 = 2.91. The
                // inequality check keeps the divisor nonzero.
                if (Math.Sign(points[i - 1].Y) != Math.Sign(points[i].Y) && points[i].Y != points[i - 1].Y)
                {
                    double x = points[i - 1].X - points[i - 1].Y * (points[i].X - points[i - 1].X) / (points[i].Y - points[i - 1].Y);
                    balance.Add(x.ToString("0.0000"));
                }
            }
            // Comma-separated, and empty when the curve never changes sign.
            AnalysisResultModel.BalancePoint = string.Join(",", balance);
            // Option legs only: a bought leg counts as paid (negative) and a sold leg as received;
            // e.g. selling 1 at 0.05 with multiplier 10000 gives 500.00.
            AnalysisResultModel.Royalty = legs.Where(l => !l.IsStock).Sum(l => (l.DirectionType == 1 ? -1 : 1) * l.Price * l.Amount * l.Multiplier).ToString("0.00");
        }
    }

    /// <summary>
    /// 情景分析/损益图的一条腿：方向（1买2卖）、数量、是否标的证券、合约乘数、行权价、认购/认沽、到期日 yyyyMMdd、现价。
    /// </summary>
    public class PayoffLeg
    {
        public int DirectionType;
        public double Amount;
        public bool IsStock;
        public double Multiplier = 1;
        public double Strike;
        public bool IsCall;
        public string Expiry;
        public double Price;

        /// <summary>
        /// Text fields become numbers with fallbacks: an unparseable AmountPerHand gives multiplier
        /// 1 and a missing strike gives 0. Only OptionType exactly "C" is a call, and a nonzero
        /// NowPrice_ wins over parsing NowPrice. A leg is a security leg when OptionCode equals
        /// CategoryCode.
        /// </summary>
        public static PayoffLeg From(OneKeyStrategyModel leg)
        {
            return new PayoffLeg
            {
                DirectionType = leg.DirectionType,
                Amount = leg.OrderTotalAmount,
                IsStock = leg.OptionCode != null && leg.OptionCode.Equals(leg.CategoryCode),
                Multiplier = SituationAnalysisViewModel.ToDouble(leg.AmountPerHand, 1),
                Strike = SituationAnalysisViewModel.ToDouble(leg.StrikePrice, 0),
                IsCall = "C".Equals(leg.OptionType),
                Expiry = leg.OptionMonth,
                Price = leg.NowPrice_ != 0 ? leg.NowPrice_ : SituationAnalysisViewModel.ToDouble(leg.NowPrice, 0)
            };
        }
    }
}
