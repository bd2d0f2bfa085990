/*
 * Bindable row model for one index's quote: id, name, code, range, latest value, change, volume,
 * amplitudes, open, high, low and close. It also holds the market date and four differences from
 * the close. Every property is stored through the base view model's GetValue and SetValue, keyed
 * by the property expression. The constructors fill the quote fields from their arguments; they
 * never set the four difference properties, which must be assigned separately.
 */
using System;

namespace OptionsCommonLibs
{
    /// <summary>
    /// 波动率编辑模型
    /// </summary>
    public class VolatilityIndelModel : HSUCF.WPF.Core.ViewModelBase
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int IndexId
        {
            // Each accessor pair reads and writes the base class store under this property's name;
            // no range or format check is done.
            get { return GetValue<int>(() => IndexId); }
            set { SetValue<int>(() => IndexId, value); }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string IndexName
        {
            get { return GetValue<string>(() => IndexName); }
            set { SetValue<string>(() => IndexName, value); }
        }

        /// <summary>
        /// 代码
        /// </summary>
        public string IndexCode
        {
            get { return GetValue<string>(() => IndexCode); }
            set { SetValue<string>(() => IndexCode, value); }
        }
        /// <summary>
        /// 区间(正数)
        /// </summary>
        public string Range
        {
            // Range and the price fields are plain strings, so parsing and formatting are left to
            // whoever fills or reads them.
            get { return GetValue<string>(() => Range); }
            set { SetValue<string>(() => Range, value); }
        }


        /// <summary>
        /// 最新(浮点数)
        /// </summary>
        public string LastIndex
        {
            get { return GetValue<string>(() => LastIndex); }
            set { SetValue<string>(() => LastIndex, value); }
        }

        /// <summary>
        /// 涨跌(浮点数)
        /// </summary>
        public string RiseAndDown
        {
            get { return GetValue<string>(() => RiseAndDown); }
            set { SetValue<string>(() => RiseAndDown, value); }
        }

        /// <summary>
        /// 成交量(整型)
        /// </summary>
        public int TotalAmount
        {
            // Volume is the one quote field stored as int, so it cannot hold values above
            // int.MaxValue.
            get { return GetValue<int>(() => TotalAmount); }
            set { SetValue<int>(() => TotalAmount, value); }
        }


        /// <summary>
        /// 10/50/300当日总振幅和成交量(浮点数)
        /// </summary>
        public string Amplitudes
        {
            get { return GetValue<string>(() => Amplitudes); }
            set { SetValue<string>(() => Amplitudes, value); }
        }


        /// <summary>
        /// 开盘指数(浮点数)
        /// </summary>
        public string OpenIndex
        {
            get { return GetValue<string>(() => OpenIndex); }
            set { SetValue<string>(() => OpenIndex, value); }
        }

        /// <summary>
        /// 最高指数(浮点数)
        /// </summary>
        public string HighestIndex
        {
            get { return GetValue<string>(() => HighestIndex); }
            set { SetValue<string>(() => HighestIndex, value); }
        }


        /// <summary>
        /// 最低指数(浮点数)
        /// </summary>
        public string LowestIndex
        {
            get { return GetValue<string>(() => LowestIndex); }
            set { SetValue<string>(() => LowestIndex, value); }
        }

        /// <summary>
        /// 收盘指数(浮点数)
        /// </summary>
        public string CloseIndex
        {
            get { return GetValue<string>(() => CloseIndex); }
            set { SetValue<string>(() => CloseIndex, value); }
        }



        /// <summary>
        /// 行情日期
        /// </summary>
        public DateTime MarketDate
        {
            // Left unset by the twelve-argument constructor; only the thirteen-argument one
            // assigns it.
            get { return GetValue<DateTime>(() => MarketDate); }
            set { SetValue<DateTime>(() => MarketDate, value); }
        }

        /// <summary>
        /// “最新”与“收盘指数”的差值
        /// </summary>
        public double LastIndexDiffWithCloseIndex
        {
            // The four difference fields are doubles while the prices they relate to are strings,
            // so any code computing them has to parse those strings first.
            get { return GetValue<double>(() => LastIndexDiffWithCloseIndex); }
            set { SetValue<double>(() => LastIndexDiffWithCloseIndex, value); }
        }

        /// <summary>
        /// “开盘”与“收盘指数”的差值
        /// </summary>
        public double OpenIndexDiffWithCloseIndex
        {
            get { return GetValue<double>(() => OpenIndexDiffWithCloseIndex); }
            set { SetValue<double>(() => OpenIndexDiffWithCloseIndex, value); }
        }

        /// <summary>
        /// “最高指数”与“收盘指数”的差值
        /// </summary>
        public double HighestIndexDiffWithCloseIndex
        {
            get { return GetValue<double>(() => HighestIndexDiffWithCloseIndex); }
            set { SetValue<double>(() => HighestIndexDiffWithCloseIndex, value); }
        }

        /// <summary>
        /// “最低指数”与“收盘指数”的差值
        /// </summary>
        public double LowestIndexDiffWithCloseIndex
        {
            get { return GetValue<double>(() => LowestIndexDiffWithCloseIndex); }
            set { SetValue<double>(() => LowestIndexDiffWithCloseIndex, value); }
        }
        /// <summary>
        /// Sets nothing; properties are filled later through their setters.
        /// </summary>
        public VolatilityIndelModel()
        {

        }

        /// <summary>
        /// Assigns the twelve quote fields in order from the arguments, with no validation or
        /// conversion.
        /// </summary>
        public VolatilityIndelModel(int indexId, string indexName, string indexCode, string range, string lastIndex, string riseAndDown, int totalAmount, string amplitudes, string openIndex, string highestIndex, string lowestIndex, string closeIndex)
        {
            this.IndexId = indexId;
            this.IndexName = indexName;
            this.IndexCode = indexCode;

            this.Range = range;

            this.LastIndex = lastIndex;
            this.RiseAndDown = riseAndDown;
            this.TotalAmount = totalAmount;
            this.Amplitudes = amplitudes;
            this.OpenIndex = openIndex;
            this.HighestIndex = highestIndex;
            this.LowestIndex = lowestIndex;
            this.CloseIndex = closeIndex;


        }
        /// <summary>
        /// Chains to the twelve-argument constructor first, then adds the market date.
        /// </summary>
        public VolatilityIndelModel(int indexId, string indexName, string indexCode, string range, string lastIndex, string riseAndDown, int totalAmount, string amplitudes, string openIndex, string highestIndex, string lowestIndex, string closeIndex, DateTime marketDate)
            : this(indexId, indexName, indexCode, range, lastIndex, riseAndDown, totalAmount, amplitudes, openIndex, highestIndex, lowestIndex, closeIndex)
        {
            this.MarketDate = marketDate;
            
        }
    }
}
