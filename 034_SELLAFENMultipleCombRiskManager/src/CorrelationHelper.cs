/*
 * Fetches day or minute K-lines for a set of portfolio details from the quote adapter, aligns them
 * on one timeline, and derives pairwise correlation, tracking difference and a tracking-error
 * series from the aligned values. GetMonitorKLine picks the fetch path, lets the longest fetched
 * series become the base timeline, and fills a carried-forward value per instrument for each base
 * time. The calculation methods work on dictionaries keyed by instrument, and their results can be
 * laid out as a string DataTable (CreateDataTableStructure, then FillDataTable) or as chart points
 * (CreateTrackingPoints). The only shared state is a static lock. Small helpers make random
 * colours, cloned collections and window-setting objects.
 */
using SELLAFEN.CalculateModule;
using SELLAFEN.DataCenter;
using HSUCF.Core;
using HSUCF.Log;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Component.Quote;
using IUV.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace SELLAFEN.MultipleCombRiskManager
{
    public class CorrelationHelper
    {

        /// <summary>
        /// Static, so every instance of the helper serializes GetMonitorKLine and no two
        /// fetch-and-align passes run at once.
        /// </summary>
        static readonly Object lockObject = new Object();
        /// <summary>
        /// Returns one container per instrument, keyed by StockCode+MarketCode, whose KLinesValue
        /// holds one value for each base timestamp. When klineTye is false it loads minute bars,
        /// otherwise daily bars. Null or empty details, or an empty fetch, give back the dictionary
        /// without aligned values.
        /// </summary>
        public Dictionary<String, KLineContainer> GetMonitorKLine(List<CorrelationPortfolioDetail> details, DateTime startTime, DateTime endTime, Boolean klineTye)
        {
            Dictionary<String, KLineContainer> monitorTempKLine = new Dictionary<string, KLineContainer>();
            if (details == null || details.Count == 0)
                return monitorTempKLine;
            lock (lockObject)
            {
                List<KLineInfo> baseKlines = new List<KLineInfo>();
                if (klineTye == false)
                {
                    GetGroupMinutesData(ref baseKlines, ref monitorTempKLine, details, startTime, endTime);
                }
                else
                {
                    GetGroupDaysData(ref baseKlines, ref monitorTempKLine, details, startTime, endTime);
                }
                // The fetch helpers swallow exceptions, so an empty base or container set is the
                // sign that nothing usable came back.
                if (baseKlines.Count == 0 || monitorTempKLine.Count == 0)
                    return monitorTempKLine;

                int index = 0;
                foreach (KLineInfo baseDate in baseKlines)
                {
                    foreach (var detail in monitorTempKLine)
                    {
                        // The first base time seeds each series with the instrument's own first
                        // close, even if that bar is at a later time. An instrument with no bars
                        // starts at 0.
                        if (index == 0)
                        {
                            KLineContainer.ValueEntity valueEntity = new KLineContainer.ValueEntity() { DateTime = baseDate.DateTime, Value = detail.Value.KLines.Count == 0 ? 0 : detail.Value.KLines.First().ClosePrice };
                            monitorTempKLine[detail.Key].KLinesValue.Add(valueEntity);
                            continue;
                        }
                        // A later base time needs an exact DateTime match. Without one, the
                        // previous aligned value is carried forward. With base times t0,t1,t2 and
                        // bars t0=10 and t2=12, the series is 10,10,12.
                        var kline = monitorTempKLine[detail.Key].KLines.Where(k => k.DateTime == baseDate.DateTime).FirstOrDefault();
                        KLineContainer.ValueEntity valueEntity1 = new KLineContainer.ValueEntity() { DateTime = baseDate.DateTime, Value = kline == null ? monitorTempKLine[detail.Key].KLinesValue[index - 1].Value : kline.ClosePrice };
                        monitorTempKLine[detail.Key].KLinesValue.Add(valueEntity1);
                    }
                    ++index;
                }
                return monitorTempKLine;
            }
        }

        /// <summary>
        /// Builds an upper-triangular matrix in key enumeration order. Row i fills only columns j
        /// &gt;= i, and the other cells stay null. For keys A,B,C the rows are A:[AA,AB,AC],
        /// B:[null,BB,BC], C:[null,null,CC], each rounded to four decimals. Every pair of arrays is
        /// handed to CalcCorrelation as lists.
        /// </summary>
        public Dictionary<String, decimal?[]> CalcGroupCorrelationCoefficient(Dictionary<String, decimal[]> monitorGroupHistoryValues)
        {
            Dictionary<String, decimal?[]> correlationDic = new Dictionary<string, decimal?[]>();
            if (monitorGroupHistoryValues == null || monitorGroupHistoryValues.Count == 0)
                return correlationDic;
            List<String> monitors = monitorGroupHistoryValues.Keys.ToList();

            for (int i = 0; i < monitors.Count; i++)
            {
                decimal?[] rows = new decimal?[monitors.Count];
                for (int j = i; j < monitors.Count; j++)
                {
                    rows[j] = (decimal)Math.Round(monitorGroupHistoryValues[monitors[i]].ToList().CalcCorrelation(monitorGroupHistoryValues[monitors[j]].ToList()), 4);
                }
                correlationDic.Add(monitors[i], rows);
            }
            return correlationDic;
        }

        /// <summary>
        /// For each base time, the tracking value is the instrument's change since its first
        /// dictionary entry minus the base close's change since the first base bar. An instrument
        /// going from 100 to 105 while the base goes from 3000 to 3010 gives 5 - 10 = -5. Every
        /// instrument dictionary must contain every base time, or the indexer throws
        /// KeyNotFoundException. Repeated base times make Add throw.
        /// </summary>
        public Dictionary<String, Dictionary<DateTime, decimal>> CalcGroupTrackingDifference(Dictionary<String, Dictionary<DateTime, decimal>> monitorGroupHistoryValues, IList<KLineInfo> baseValues)
        {
            Dictionary<String, Dictionary<DateTime, decimal>> trackingTempDic = new Dictionary<string, Dictionary<DateTime, decimal>>();
            foreach (KLineInfo klineInfo in baseValues)
            {
                DateTime dataTime = klineInfo.DateTime;
                foreach (var detailDic in monitorGroupHistoryValues)
                {
                    decimal trackingValue = (detailDic.Value[dataTime] - detailDic.Value.FirstOrDefault().Value) - (klineInfo.ClosePrice - baseValues.FirstOrDefault().ClosePrice);
                    if (trackingTempDic.ContainsKey(detailDic.Key))
                    {
                        trackingTempDic[detailDic.Key].Add(dataTime, trackingValue);
                    }
                    else
                    {
                        Dictionary<DateTime, decimal> detailValue = new Dictionary<DateTime, decimal>();
                        detailValue.Add(dataTime, trackingValue);
                        trackingTempDic.Add(detailDic.Key, detailValue);
                    }
                }
            }
            return trackingTempDic;
        }

        /// <summary>
        /// Uses the first entry's timestamps as the timeline and emits points time by time, with
        /// one point per instrument inside each time. An instrument lacking a timestamp throws on
        /// lookup; that is logged and only that point is skipped.
        /// </summary>
        public List<SpreadsInfo> CreateTrackingPoints(Dictionary<String, Dictionary<DateTime, decimal>> trackingDic)
        {
            List<SpreadsInfo> points = new List<SpreadsInfo>();
            if (trackingDic == null || trackingDic.Count == 0)
                return points;
            // Empty input has already returned, so the first entry is always a real pair here.
            var firstValue = trackingDic.FirstOrDefault();
            foreach (DateTime dateTime in firstValue.Value.Keys.ToList())
            {
                foreach (var spreadsInfo in trackingDic)
                {
                    try
                    {
                        points.Add(new SpreadsInfo
                        {
                            DateTime = dateTime,
                            Name = spreadsInfo.Key,
                            Value = (double)spreadsInfo.Value[dateTime]
                        });
                    }
                    catch (System.Exception e)
                    {
                        SELLAFENUserContext.Logger.LogException(e);
                    }
                }
            }
            return points;
        }

        //计算跟踪误差增量值(跟踪误差使用该值)
        public Dictionary<String, Dictionary<DateTime, decimal>> CalcGroupTrackingErrorIncrement(Dictionary<String, Dictionary<DateTime, decimal>> trackingDifferenceDic)
        {
            Dictionary<String, Dictionary<DateTime, decimal>> trackingTempDic = new Dictionary<string, Dictionary<DateTime, decimal>>();
            if (trackingDifferenceDic == null || trackingDifferenceDic.Count == 0)
                return trackingTempDic;
            // The timeline is taken from the first entry and sorted ascending, and the i-th
            // estimator value is paired with the i-th sorted time. This assumes each entry's
            // values come out in time order and that the estimator returns at least times.Count
            // values.
            List<DateTime> times = trackingDifferenceDic.FirstOrDefault().Value.Keys.ToList();
            times.Sort();
            foreach (var dicDetail in trackingDifferenceDic)
            {
                try
                {
                    TTVREstimatorValue<decimal> tvr = new TTVREstimatorValue<decimal>();
                    // The values go in dictionary enumeration order, one estimator per instrument.
                    dicDetail.Value.Values.ToList().ForEach(x => tvr.Add(x));
                    List<decimal> valueList = tvr.GetValueList();
                    for (int i = 0; i < times.Count; i++)
                    {
                        if (trackingTempDic.ContainsKey(dicDetail.Key))
                        {
                            // The square root turns each estimator value into the stored tracking
                            // error.
                            trackingTempDic[dicDetail.Key].Add(times[i], (decimal)Math.Sqrt((double)valueList[i]));
                        }
                        else
                        {
                            Dictionary<DateTime, decimal> detailValue = new Dictionary<DateTime, decimal>();
                            detailValue.Add(times[i], (decimal)Math.Sqrt((double)valueList[i]));
                            trackingTempDic.Add(dicDetail.Key, detailValue);
                        }
                    }
                    tvr.ClearValueList();
                }
                catch (System.Exception e)
                {
                    SELLAFENUserContext.Logger.LogException(e);
                }
            }
            return trackingTempDic;
        }
        /// <summary>
        /// Makes a header-only table: a name column, then one string column per key with whitespace
        /// trimmed. Two keys that trim to the same name make Columns.Add throw
        /// DuplicateNameException. Null or empty input gives a table with no columns.
        /// </summary>
        public DataTable CreateDataTableStructure(Dictionary<String, decimal[]> monitorGroupHistoryValues)
        {
            DataTable correlationDT = new DataTable();
            if (monitorGroupHistoryValues == null || monitorGroupHistoryValues.Count == 0)
                return correlationDT;
            correlationDT.Columns.Add("合约名称", typeof(string));
            var keys = monitorGroupHistoryValues.Keys.ToList();
            foreach (String name in keys)
            {
                correlationDT.Columns.Add(name.Trim(), typeof(string));
            }
            return correlationDT;
        }

        /// <summary>
        /// Adds one row per monitor: its name, then each value of its array formatted as text. A
        /// null decimal? becomes an empty string, so the blank lower triangle of the correlation
        /// matrix shows as empty cells. Monitors must follow the same order as the table's columns,
        /// and each array needs at least monitors.Count items.
        /// </summary>
        public void FillDataTable<T>(ref DataTable correlationDT, List<String> monitors, Dictionary<String, T[]> correlationDic)
        {
            for (int i = 0; i < monitors.Count; i++)
            {
                String[] rowValues = new String[monitors.Count + 1];
                rowValues[0] = monitors[i];
                var orDefault = correlationDic[monitors[i]];
                for (int j = 0; j < monitors.Count; j++)
                {
                    rowValues[j + 1] = String.Format("{0}", orDefault[j]);
                }
                correlationDT.Rows.Add(rowValues);
            }
        }
        //随机生成颜色值
        public Color GetRandomColor()
        {
            //生成随机颜色
            var iSeed = DateTime.Now.Ticks;
            // The 64-bit tick count is folded into an int seed by OR-ing its low and high 32-bit
            // halves.
            Random ran = new Random(((int)(iSeed & 0xFFFFFFFFL) | (int)(iSeed >> 32)));

            // Next(255) returns 0 to 254 for each channel.
            int red = ran.Next(255);
            int green = ran.Next(255);
            int blue = ran.Next(255);
            // When red+green is over 400, blue is replaced by the excess. For example, red 220 and
            // green 230 give blue 50.
            blue = (red + green > 400) ? red + green - 400 : blue;
            blue = (blue > 255) ? 255 : blue;
            return Color.FromRgb((Byte)red, (Byte)green, (Byte)blue);
        }

        /// <summary>
        /// Builds a new collection from each element's own Clone result, so the copy depends on how
        /// each type implements ICloneable. It is returned as object, so callers must cast it back.
        /// </summary>
        public static object Clone<T>(ObservableCollection<T> Portfolios) where T : ICloneable
        {
            ObservableCollection<T> ocoClone = new ObservableCollection<T>();
            foreach (T oc in Portfolios)
            {
                T newPortfolio = (T)oc.Clone();
                ocoClone.Add(newPortfolio); ;
            }
            return ocoClone;
        }
        /// <summary>
        /// Starts with the base set to daily bars of "RB.SHFE" on "shfe", then fetches each detail
        /// over the same range and swaps the base for any longer series. Dates are passed as their
        /// eight-digit yyyyMMdd numbers. The market argument is the MarketCode text before its
        /// first dot. Each adapter result is cast to List&lt;KLineInfo&gt;, so a different runtime
        /// type ends in the catch.
        /// </summary>
        public static Boolean GetGroupDaysData(ref List<KLineInfo> baseKlines, ref Dictionary<String, KLineContainer> monitorTempKLine, List<CorrelationPortfolioDetail> details, DateTime startTime, DateTime endTime)
        {
            try
            {
                // If this fetch or any later one throws, the exception is logged and the method
                // still returns true. The caller then sees whatever was filled so far.
                baseKlines = (List<KLineInfo>)IuvContext.QuoteAdapter.GetKLineByRange("RB.SHFE", "shfe", long.Parse(startTime.ToString("yyyyMMdd")), long.Parse(endTime.ToString("yyyyMMdd")), KLinePeriod.Day_1, RightRecoveryMode.HuiFuQian, null);
                foreach (var item in details)
                {
                    if (!monitorTempKLine.ContainsKey(item.StockCode + item.MarketCode))
                        monitorTempKLine.Add(item.StockCode + item.MarketCode, new KLineContainer(baseKlines.Count));
                    var values = (List<KLineInfo>)IuvContext.QuoteAdapter.GetKLineByRange(item.StockCode.ToUpper(), item.MarketCode.Split('.').FirstOrDefault(), long.Parse(startTime.ToString("yyyyMMdd")), long.Parse(endTime.ToString("yyyyMMdd")), KLinePeriod.Day_1, RightRecoveryMode.HuiFuQian, null);
                    monitorTempKLine[item.StockCode + item.MarketCode].KLines = values;
                    if (values.Count > baseKlines.Count)
                    {
                        baseKlines = values;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                SELLAFENUserContext.Logger.LogException(ex);
                return true;
            }
        }

        /// <summary>
        /// Reads the reference daily bars for the range, keeps the last 20 trading days (or all of
        /// them if fewer), and fetches one-minute bars for just those days. The reference and every
        /// detail use the same day list, so all minute series cover the same sessions.
        /// </summary>
        public static Boolean GetGroupMinutesData(ref List<KLineInfo> baseKlines, ref Dictionary<String, KLineContainer> monitorTempKLine, List<CorrelationPortfolioDetail> details, DateTime startTime, DateTime endTime)
        {
            try
            {
                var sharedValues = (List<KLineInfo>)IuvContext.QuoteAdapter.GetKLineByRange("RB.SHFE", "shfe", long.Parse(startTime.ToString("yyyyMMdd")), long.Parse(endTime.ToString("yyyyMMdd")), KLinePeriod.Day_1, RightRecoveryMode.HuiFuQian, null);
                List<KLineInfo> subKLines = sharedValues.Count > 20 ? sharedValues.GetRange(sharedValues.Count - 20, 20) : sharedValues;
                List<int> dates = new List<int>();
                foreach (var item in subKLines)
                {
                    dates.Add(item.Date);
                }
                baseKlines = GetKLinesMinuteByDays("RB.SHFE", "shfe", dates);
                foreach (var item in details)
                {
                    // Add has no existence check here. A repeated StockCode+MarketCode throws, and
                    // that exception is logged by the catch below.
                    monitorTempKLine.Add(item.StockCode + item.MarketCode, new KLineContainer(baseKlines.Count));
                    List<KLineInfo> kLines = GetKLinesMinuteByDays(item.StockCode.ToUpper(), item.MarketCode.Split('.').FirstOrDefault(), dates);
                    monitorTempKLine[item.StockCode + item.MarketCode].KLines = kLines;
                    if (kLines.Count > baseKlines.Count)
                    {
                        baseKlines = kLines;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                SELLAFENUserContext.Logger.LogException(ex);
                return true;
            }

        }

        /// <summary>
        /// Fetches one-minute bars day by day, with at most three days in flight, and joins them.
        /// Each day's result goes into the slot at that day's index, so the output stays in the
        /// order of the dates list whatever order the fetches finish in. A day that fails leaves
        /// its slot null and is left out of the output. An outer failure returns null.
        /// </summary>
        public static List<KLineInfo> GetKLinesMinuteByDays(String code, String market, List<int> dates)
        {
            try
            {
                List<KLineInfo> minueKlines = new List<KLineInfo>();
                IEnumerable<KLineInfo>[] dayKlines = new IEnumerable<KLineInfo>[dates.Count];
                ParallelOptions pro = new ParallelOptions()
                {
                    MaxDegreeOfParallelism = 3
                };
                //计算交易日数据，核心操作
                Parallel.ForEach(dates, pro, (date, state, dayIndex) =>
                {
                    try
                    {//计算交易日数据，核心操作
                        var tempKlines = IuvContext.QuoteAdapter.GetKLineByRange(code, market, date, date, KLinePeriod.Minute1, RightRecoveryMode.HuiFuQian, null);
                        // Each day writes its own slot, so no lock is needed.
                        dayKlines[dayIndex] = tempKlines;

                    }
                    catch (Exception ex)
                    {
                        SELLAFENUserContext.Logger.LogException(ex);
                    }
                });
                foreach (var day in dayKlines)
                {
                    if (day != null)
                        minueKlines.AddRange(day);
                }
                return minueKlines;
            }
            catch (Exception ex)
            {
                SELLAFENUserContext.Logger.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// 为ExpandoObject添加Title属性
        /// </summary>
        public static System.Dynamic.ExpandoObject CreateExpandoObject(string title)
        {
            // Apart from the title, the window settings are a fixed size and a centred startup
            // position.
            dynamic PictrueExpando = new System.Dynamic.ExpandoObject();
            PictrueExpando.ResizeMode = System.Windows.ResizeMode.NoResize;
            PictrueExpando.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            PictrueExpando.Title = title;
            return PictrueExpando;
        }

    }
}
