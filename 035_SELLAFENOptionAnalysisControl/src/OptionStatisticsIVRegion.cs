/*
 * Builds one-year volatility statistics for a product name and keeps a live percentile up to date.
 * Init resolves two quote codes and then, on a background task, loads a year of daily bars for
 * each. Futures bars are turned into a volatility series whose range and last-value rank fill the
 * YearHistory properties. The other code's close prices give the YearIV range and the sorted array
 * used for ranking. The constructor hooks the quote feed, so every later snapshot for the first
 * code updates CurrentIV and YearIVPercentile, and Dispose unhooks it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SELLAFEN.CalculateModule;
using SELLAFEN.OptionBase;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;

namespace SELLAFEN.OptionAnalysisControl
{
    public class OptionStatisticsIVRegion : ViewModelBase, IDisposable
    {
        QuoteCode ivCode;
        QuoteCode futureCode;
        public double YearIVHigh
        {
            get { return GetValue(() => YearIVHigh); }
            set { SetValue(() => YearIVHigh, value); }
        }
        public double YearIVLow
        {
            get { return GetValue(() => YearIVLow); }
            set { SetValue(() => YearIVLow, value); }
        }
        public double? YearIVPercentile
        {
            get { return GetValue(() => YearIVPercentile); }
            set { SetValue(() => YearIVPercentile, value); }
        }
        public double YearHistoryIVHigh
        {
            get { return GetValue(() => YearHistoryIVHigh); }
            set { SetValue(() => YearHistoryIVHigh, value); }
        }
        public double YearHistoryIVLow
        {
            get { return GetValue(() => YearHistoryIVLow); }
            set { SetValue(() => YearHistoryIVLow, value); }
        }
        public double YearHistoryIVPercentile
        {
            get { return GetValue(() => YearHistoryIVPercentile); }
            set { SetValue(() => YearHistoryIVPercentile, value); }
        }
        public double CurrentIV
        {
            get { return GetValue(() => CurrentIV); }
            set { SetValue(() => CurrentIV, value); }
        }
        private double[] sortedIVs;
        private double[] sortedHistoryIVs;
        private bool disposedValue = false;
        /// <summary>
        /// The codes are set before the task starts, so the quote handler can match them at once.
        /// Everything after that runs on a pool thread, and any exception there is swallowed, which
        /// leaves the properties at their earlier values.
        /// </summary>
        public void Init(string BreadName)
        {
            ivCode = GetOptionIVName(BreadName);
            futureCode = GetFutureName(BreadName);
            Task.Factory.StartNew(() =>
            {
                try
                {
                    long end = DateTimeHelper.DateTimeToLongDate(DateTime.Now);
                    long begin = DateTimeHelper.DateTimeToLongDate(DateTime.Now.AddYears(-1));
                    var optionKLines = IuvContext.QuoteAdapter.GetKLineByRange(ivCode.ProdCode,
                        ivCode.MarketCode,
                        begin,
                        end,
                        KLinePeriod.Day);
                    // When GetFutureName finds no matching option info, this block is skipped and
                    // the YearHistory values keep the zeros set in the constructor.
                    if (futureCode != null)
                    {

                        var market_price_low = double.MaxValue;
                        // Starting the high at zero assumes the volatilities are non-negative.
                        var market_price_high = 0.0;
                        List<double> ivs = new List<double>();
                        var futureKLines = IuvContext.QuoteAdapter.GetKLineByRange(futureCode.ProdCode,
                        futureCode.MarketCode,
                        begin,
                        end,
                        KLinePeriod.Day);
                        sortedHistoryIVs = new double[futureKLines.Count];
                        // The four price lists are built from the same bars in the same order, so
                        // each index refers to one trading day.
                        var iv = new YangZhangHVEstimator().CalcRV(futureKLines.Select(daily2 => (double)daily2.OpenPrice).ToList(),
                                                            futureKLines.Select(daily2 => (double)daily2.ClosePrice).ToList(),
                                                            futureKLines.Select(daily2 => (double)daily2.HighPrice).ToList(),
                                                            futureKLines.Select(daily2 => (double)daily2.LowPrice).ToList(),
                                                            10,
                                                            245);
                        foreach (var value_iv in iv)
                        {

                            // CalcRV gives annualized volatilities; the range and rank are taken on them.
                            double value2 = (double)value_iv;
                            market_price_low = Math.Min(market_price_low, value2);
                            market_price_high = Math.Max(market_price_high, value2);
                            ivs.Add(value2);
                        }

                        // The last estimate is taken as the current value. If the series is empty,
                        // Last throws and the outer catch skips the whole option-range step and
                        // the subscription as well.
                        var current_iv = ivs.Last();
                        sortedHistoryIVs = ivs.OrderBy(value => value).ToArray();
                        YearHistoryIVHigh = market_price_high;
                        YearHistoryIVLow = market_price_low;
                        // The rank compares the newest value with the whole year of values it was
                        // taken from, so it lies between 0 and 1 and needs at least two values.
                        YearHistoryIVPercentile = CalcPercentileRank(this.sortedHistoryIVs, current_iv);

                    }
                    // Close prices are decimal, so the range is tracked in decimal and only
                    // converted to double when the properties are set.
                    var market_p_low = decimal.MaxValue;
                    var market_p_high = 0m;
                    sortedIVs = new double[optionKLines.Count];
                    List<double> l_ivs = new List<double>();
                    foreach (var daily2 in optionKLines)
                    {
                        market_p_low = Math.Min(market_p_low, daily2.ClosePrice);
                        market_p_high = Math.Max(market_p_high, daily2.ClosePrice);
                        l_ivs.Add((double)daily2.ClosePrice);
                    }
                    // The array is replaced in a single assignment, so the quote handler sees
                    // either the old ordered array or the new one.
                    sortedIVs = l_ivs.OrderBy(value => value).ToArray();
                    YearIVHigh = (double)market_p_high;
                    YearIVLow = (double)market_p_low;
                    IuvContext.QuoteAdapter.Subscribe(new List<QuoteCode>()
                    {
                        ivCode, futureCode
                    }, this, SubscribeType.Common);

                }
                catch (Exception)
                {

                }
            });
        }
        public OptionStatisticsIVRegion()
        {
            // The handler is hooked before Init runs. Until ivCode is set, the null-conditional
            // comparison keeps snapshots from being matched against a code.
            IuvContext.QuoteAdapter.OnPublished += this.OnQuotePublishedInBack;
            YearHistoryIVHigh = 0.0;
            YearHistoryIVLow = 0.0;
        }



        void OnQuotePublishedInBack(object e, QuoteSnapshot o)
        {
            if (o.ProdCode == ivCode?.ProdCode)
            {
                this.CurrentIV = (double)o.LastPrice;
                // Before the background load has finished, sortedIVs is null and the rank comes
                // back as NaN.
                YearIVPercentile = CalcPercentileRank(sortedIVs, CurrentIV);
            }
        }
        public QuoteCode GetOptionIVName(string breadName)
        {
            // The exchange is always CZCE. For example, "m" becomes "99M" and is then padded to
            // "99M00000".
            return new QuoteCode(("99" + breadName).ToUpper().PadRight(8, '0'), "CZCE");
        }
        public QuoteCode GetFutureName(string breadName)
        {
            // The name is matched case-insensitively against the option infos, and null is
            // returned when no entry matches.
            var option_class = SELLAFENOptionHelper.Instance.GetOptionInfos().
                FirstOrDefault(value => value.Name.ToUpper() == breadName.ToUpper());
            if (option_class == null)
            {
                return null;
            }
            else
            {
                // For "io", the name keeps its original casing on CFFEX. A single letter such as
                // "a" becomes "A0", and any other name such as "sr" becomes "SR99", both on the
                // option info's CTP market code.
                if (breadName.ToUpper() == "IO")
                {
                    return new QuoteCode(breadName, "CFFEX");
                }
                else if (breadName.Length == 1)
                {
                    return new QuoteCode(breadName.ToUpper() + "0", option_class.CTPMarketCode);
                }
                else
                {
                    return new QuoteCode(breadName.ToUpper() + "99", option_class.CTPMarketCode);
                }
            }
        }
        /// <summary>
        /// Counts the sorted values at or below the given value, allowing a tolerance of 1e-8, and
        /// divides by the array length. For example, with [0.1, 0.2, 0.3, 0.4] and a value of 0.2
        /// the count is 2, so the result is 0.5.
        /// </summary>
        private double CalcPercentileRank(double[] sorted, double value)
        {
            if (sorted == null || sorted.Length < 2)
                return double.NaN;

            try
            {
                int count = sorted.Count(x => (value - x) > -0.00000001);
                return count / (double)sorted.Length;
            }
            catch 
            {
                return double.NaN;
            }
         
        }
        /// <summary>
        /// The disposing flag is not read. The disposedValue guard ensures the handler is removed
        /// only once, even if Dispose is called repeatedly.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                IuvContext.QuoteAdapter.OnPublished -= OnQuotePublishedInBack;
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            // 不要更改此代码。请将清理代码放入“Dispose(bool disposing)”方法中
            Dispose(disposing: true);
        }
    }
}
