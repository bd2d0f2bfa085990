/*
 * Computes summary statistics of a dated deviation series against a symmetric threshold and
 * exposes each figure as a view-model property. GetStaticData reads the values of the DateValue
 * list and sets the extreme, mean and standard-deviation properties. It then splits the series
 * into runs of consecutive days at or above +limit and at or below -limit, and returns fourteen
 * rounded figures in a fixed order. The three cumulative day counts are not derived from the
 * series: they come from the current lengths of the three list properties, so those lists must be
 * filled before the call for the counts and ratios to mean anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HSUCF.WPF.Core;
using MathNet.Numerics.Statistics;

namespace SELLAFEN.HistoryImpliedVolatilityCorrelation
{
    public class HistoryImpliedVolatilityCorrelationStatistical : ViewModelBase
    {

        #region  属性
        /// <summary>
        /// 最大偏离度
        /// </summary>
        public double MaximuDeviation
        {
            // Every property in this region stores its value through the base class
            // GetValue/SetValue pair, keyed by the property expression, rather than in a backing
            // field.
            get { return GetValue(() => MaximuDeviation); }
            set { SetValue(() => MaximuDeviation, value); }
        }

        /// <summary>
        /// 最小偏离度
        /// </summary>
        public double MinimumDeviation
        {
            get { return GetValue(() => MinimumDeviation); }
            set { SetValue(() => MinimumDeviation, value); }
        }
        /// <summary>
        /// 平均偏离度
        /// </summary>
        public double AverageDeviation
        {
            get { return GetValue(() => AverageDeviation); }
            set { SetValue(() => AverageDeviation, value); }
        }
        /// <summary>
        /// 偏离度波动率
        /// </summary>
        public double DeviationVolatility
        {
            get { return GetValue(() => DeviationVolatility); }
            set { SetValue(() => DeviationVolatility, value); }
        }
        /// <summary>
        /// 最大高估连续天数(大于等于限制值)
        /// </summary>
        public int MaxOvervaluedDays
        {
            get { return GetValue(() => MaxOvervaluedDays); }
            set { SetValue(() => MaxOvervaluedDays, value); }
        }
        /// <summary>
        /// 最小高估连续天数(大于等于限制值)
        /// </summary>
        public  int MinOvervaluedDays
        {
            get { return GetValue(() => MinOvervaluedDays); }
            set { SetValue(() => MinOvervaluedDays, value); }
        }
        /// <summary>
        /// 最大低估连续天数(小于等于限制值)
        /// </summary>
        public int MaxUnderestimateDays
        {
            get { return GetValue(() => MaxUnderestimateDays); }
            set { SetValue(() => MaxUnderestimateDays, value); }
        }
        /// <summary>
        /// 最小低估连续天数(小于等于限制值)
        /// </summary>
        public int MinUnderestimateDays
        {
            get { return GetValue(() => MinUnderestimateDays); }
            set { SetValue(() => MinUnderestimateDays, value); }
        }
        /// <summary>
        /// 累计高估天数
        /// </summary>
        public int OvervaluedCumulativeDays
        {
            get { return GetValue(() => OvervaluedCumulativeDays); }
            set { SetValue(() => OvervaluedCumulativeDays, value); }
        }
        /// <summary>
        /// 累计高估天数比例
        /// </summary>
        public  double OvervaluedCumulativeDaysRatio
        {
            get { return GetValue(() => OvervaluedCumulativeDaysRatio); }
            set { SetValue(() => OvervaluedCumulativeDaysRatio, value); }
        }
        /// <summary>
        /// 累计低估天数
        /// </summary>
        public int UnderestimateCumulativeDays
        {
            get { return GetValue(() => UnderestimateCumulativeDays); }
            set { SetValue(() => UnderestimateCumulativeDays, value); }
        }
        /// <summary>
        /// 累计低估天数比例
        /// </summary>
        public double UnderestimateCumulativeDaysRatio
        {
            get { return GetValue(() => UnderestimateCumulativeDaysRatio); }
            set { SetValue(() => UnderestimateCumulativeDaysRatio, value); }
        }
        /// <summary>
        /// 累计平均天数
        /// </summary>
        public int AverageCumulativeDays
        {
            get { return GetValue(() => AverageCumulativeDays); }
            set { SetValue(() => AverageCumulativeDays, value); }
        }
        /// <summary>
        /// 累计平均天数比例
        /// </summary>
        public  double AverageCumulativeDaysRatio
        {
            get { return GetValue(() => AverageCumulativeDaysRatio); }
            set { SetValue(() => AverageCumulativeDaysRatio, value); }
        }

        /// <summary>
        /// 累计高估天数
        /// </summary>
        public List<double> OvervaluedDaysList
        {
            // GetStaticData reads only the element count of this list and of the two below; their
            // contents are not inspected there.
            get { return GetValue(() => OvervaluedDaysList); }
            set { SetValue(() => OvervaluedDaysList, value); }
        }
        /// <summary>
        /// 累计低估天数
        /// </summary>
        public List<double>UnderestimateDaysList
        {
            get { return GetValue(() => UnderestimateDaysList); }
            set { SetValue(() => UnderestimateDaysList, value); }
        }
        /// <summary>
        /// 累计平均天数
        /// </summary>
        public List<double> AverageDaysList
        {
            get { return GetValue(() => AverageDaysList); }
            set { SetValue(() => AverageDaysList, value); }
        }
        #endregion



        public HistoryImpliedVolatilityCorrelationStatistical()
        {
            // Starting with empty lists lets GetStaticData read their Count without a null check,
            // and the cumulative counts stay zero until items are added to these lists.
            OvervaluedDaysList = new List<double>();
            UnderestimateDaysList = new List<double>();
            AverageDaysList = new List<double>();
        }
        /// <summary>
        /// 统计指标
        /// </summary>
        /// <param name="dataLists"></param>
        /// <param name="limitValue"></param>
        /// <returns></returns>
        public List<double> GetStaticData(List<DateValue> dataLists,double limitValue)
        {
            var resultList = new List<double>();
            // The total number of observations, used as the denominator for the three ratios
            // further down.
            int cumDayCounts = dataLists.Count;
            // dataLists must contain at least one item: LINQ Max, Min and Average throw
            // InvalidOperationException on an empty sequence, and the run counting below also
            // indexes the last element.
            MaximuDeviation = dataLists.Max(d => d.Value);
            MinimumDeviation = dataLists.Min(d=>d.Value);
            AverageDeviation= dataLists.Average(d=>d.Value);
            //偏离度
            OvervaluedCumulativeDays = OvervaluedDaysList.Count;
            UnderestimateCumulativeDays = UnderestimateDaysList.Count;
            AverageCumulativeDays = AverageDaysList.Count;

            var overValueList=new List<int>();
            var underestimateList = new List<int>();

            // A day is flagged overvalued when its value is at or above +limitValue and
            // undervalued when at or below -limitValue. With a limit of 0.1, a value of 0.1 is
            // overvalued, -0.1 is undervalued and 0.05 is neither. Both flag lists have the same
            // length as dataLists.
            var moreList = dataLists.Select(d => d.Value >= limitValue).ToList();
            var lessList = dataLists.Select(d => d.Value <= -limitValue).ToList();
            int count1 = 0;int count2 = 0;
            // The loop stops before the last element and accumulates the current run length in
            // count1, recording it whenever a false day ends a non-empty run. With flags
            // [T,T,F,T], i=0 and i=1 raise count1 to 2, then i=2 records 2 and resets, leaving the
            // last element to the checks below.
            for(var i=0;i<moreList.Count-1;i++)
            {
                if (moreList[i])
                {
                    count1 += 1;
                }
                else
                {
                    if(count1!=0)
                    {
                        overValueList.Add(count1);
                        count1 = 0;
                    }
                }
            }
            // The last day is handled separately: if it is flagged, it extends the open run by one
            // and that run is recorded, so [T,T,F,T] yields runs [2,1]. lessList.Count equals
            // moreList.Count, so this index is the last element of moreList.
            if(moreList[lessList.Count-1])
            {
                count1 += 1;
                overValueList.Add(count1);
            }
            // Records a run still open when the last day is not flagged. For example, [F,T,T,F]
            // leaves count1 at 2 after the loop, and this branch records it.
            if((!moreList[lessList.Count - 1])&&count1!=0)
            {
                overValueList.Add(count1);
            }
            // The same run counting is applied to undervalued days, using count2 and
            // underestimateList.
            for (var i = 0; i < lessList.Count - 1; i++)
            {
                if (lessList[i])
                {
                    count2 += 1;
                }
                else
                {
                    if (count2 != 0)
                    {
                        underestimateList.Add(count2);
                        count2 = 0;
                    }
                }
            }
            if (lessList[lessList.Count - 1])
            {
                count2 += 1;
                underestimateList.Add(count2);
            }
            if ((!lessList[lessList.Count - 1]) && count2 != 0)
            {
                underestimateList.Add(count2);
            }

            // With no runs at all, max and min are set to 0 instead of calling Max/Min, which
            // would throw on an empty list.
            if(overValueList.Count==0)
            {
                MaxOvervaluedDays = 0;
                MinOvervaluedDays = 0;
            }
            else
            {
                MaxOvervaluedDays = overValueList.Max();
                MinOvervaluedDays = overValueList.Min();
            }

            if (underestimateList.Count == 0)
            {
                MaxUnderestimateDays = 0;
                MinUnderestimateDays =0;
            }
            else
            {
                MaxUnderestimateDays = underestimateList.Max();
                MinUnderestimateDays = underestimateList.Min();
            }
            //偏离度波动率
            var deviationStatistic = new DescriptiveStatistics(dataLists.Select(d => d.Value), false);
            DeviationVolatility = deviationStatistic.StandardDeviation*100;
      
            //比例
            if (cumDayCounts > 0)
            {
                OvervaluedCumulativeDaysRatio = OvervaluedCumulativeDays/(double)cumDayCounts;
                UnderestimateCumulativeDaysRatio = UnderestimateCumulativeDays/(double)cumDayCounts;
                AverageCumulativeDaysRatio = AverageCumulativeDays/(double)cumDayCounts;
            }
            #region 添加结果集
            //最大偏离度
            resultList.Add(Math.Round(MaximuDeviation * 100, 4, MidpointRounding.AwayFromZero));
//最小偏离度
resultList.Add(Math.Round(MinimumDeviation * 100, 4, MidpointRounding.AwayFromZero));
            //平均偏离度
            resultList.Add(Math.Round(AverageDeviation * 100, 4, MidpointRounding.AwayFromZero));
            //偏离度波动率
            resultList.Add(Math.Round(DeviationVolatility, 4, MidpointRounding.AwayFromZero));
            //最大高估连续天数
            resultList.Add(MaxOvervaluedDays);
            //最小高估连续天数
            resultList.Add(MinOvervaluedDays);
            //最大低估连续天
            resultList.Add(MaxUnderestimateDays);
            //最小低估连续天
            resultList.Add(MinUnderestimateDays);
            //累计高估天数
            resultList.Add(OvervaluedCumulativeDays);
            //累计高估天数比例
            resultList.Add(Math.Round(OvervaluedCumulativeDaysRatio * 100, 2, MidpointRounding.AwayFromZero));
            //累计低估天数
            resultList.Add(UnderestimateCumulativeDays);
            //累计低估天数比例
            resultList.Add(Math.Round(UnderestimateCumulativeDaysRatio * 100, 2, MidpointRounding.AwayFromZero));
            //累计平均天数
            resultList.Add(AverageCumulativeDays);
            //累计平均天数比例
            resultList.Add(Math.Round(AverageCumulativeDaysRatio * 100, 2, MidpointRounding.AwayFromZero));
            #endregion

            return resultList;
        }
    }
}
