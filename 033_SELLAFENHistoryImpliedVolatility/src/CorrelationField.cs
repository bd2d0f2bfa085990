/*
 * Holds one row of the historical implied-volatility correlation table: an underlying's name, the
 * statistics period text, and one correlation coefficient for each look-back window from 5 to 120
 * days. Each property reads and writes through the ViewModelBase GetValue/SetValue pair, passing a
 * lambda that names the property itself.
 */
using HSUCF.WPF.Core;


namespace SELLAFEN.HistoryImpliedVolatilityCorrelation
{
    /// <summary>
    /// 历史隐波相关性记录
    /// </summary>
    public class CorrelationField : ViewModelBase
    {
        /// <summary>
        /// 标的名称
        /// </summary>
        public string SceneName
        {
            // CorrelationClickConvert sorts on header clicks only for a column named SceneName, so
            // the grid column bound here must keep that name.
            get { return GetValue<string>(() => SceneName); }
            set { SetValue<string>(() => SceneName, value); }
        }
        /// <summary>
        /// 统计时间段
        /// </summary>
        public string PeriodOfTime
        {
            get { return GetValue<string>(() => PeriodOfTime); }
            set { SetValue<string>(() => PeriodOfTime, value); }
        }
        /// <summary>
        /// 5日相关系数
        /// </summary>
        public double FiveDay
        {
            // When the grid columns carry these property names, CorrelationClickConvert maps them
            // to day counts: FiveDay to 5, TenDay to 10, and so on. Renaming a property without
            // also renaming its column and the switch case makes clicks on that column report 0
            // days.
            get { return GetValue<double>(() => FiveDay); }
            set { SetValue<double>(() => FiveDay, value); }
        }
        /// <summary>
        /// 10日相关系数
        /// </summary>
        public double TenDay
        {
            get { return GetValue<double>(() => TenDay); }
            set { SetValue<double>(() => TenDay, value); }
        }
        /// <summary>
        /// 15日相关系数
        /// </summary>
        public double FifteenDay
        {
            get { return GetValue<double>(() => FifteenDay); }
            set { SetValue<double>(() => FifteenDay, value); }
        }
        /// <summary>
        /// 22日相关系数
        /// </summary>
        public double TwentyTwoDay
        {
            get { return GetValue<double>(() => TwentyTwoDay); }
            set { SetValue<double>(() => TwentyTwoDay, value); }
        }
        /// <summary>
        /// 30日相关系数
        /// </summary>
        public double ThirtyDay
        {
            get { return GetValue<double>(() => ThirtyDay); }
            set { SetValue<double>(() => ThirtyDay, value); }
        }
        /// <summary>
        /// 40日相关系数
        /// </summary>
        public double FortyDay
        {
            get { return GetValue<double>(() => FortyDay); }
            set { SetValue<double>(() => FortyDay, value); }
        }
        /// <summary>
        /// 50日相关系数
        /// </summary>
        public double FiftyDay
        {
            // FiftyDay maps to 50 in the click converter's switch, even though that case is listed
            // after NinetyDay there.
            get { return GetValue<double>(() => FiftyDay); }
            set { SetValue<double>(() => FiftyDay, value); }
        }
        /// <summary>
        /// 60日相关系数
        /// </summary>
        public double SixtyDay
        {
            get { return GetValue<double>(() => SixtyDay); }
            set { SetValue<double>(() => SixtyDay, value); }
        }
        /// <summary>
        /// 90日相关系数
        /// </summary>
        public double NinetyDay
        {
            get { return GetValue<double>(() => NinetyDay); }
            set { SetValue<double>(() => NinetyDay, value); }
        }
        /// <summary>
        /// 120日相关系数
        /// </summary>
        public double OneHundredAndtwentyDay {
            // The lowercase t in OneHundredAndtwentyDay is part of the exact string the click
            // converter matches, so the spelling must stay as it is for 120-day clicks to report
            // 120.
            get { return GetValue<double>(() => OneHundredAndtwentyDay); }
            set { SetValue<double>(() => OneHundredAndtwentyDay, value); }
        }

    }
}
