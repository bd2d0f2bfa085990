/*
 * Two bindable models for option selection. OptionModel describes one month's contract group by
 * its code, names and quote figures, and holds an ObservableCollection of OptionNum items, each of
 * which carries only an id, a name and a short name. All values, including price, change and
 * volatility, are strings read and written through the base class GetValue/SetValue.
 */
using HSUCF.WPF.Core;
using System.Collections.ObjectModel;

namespace StrategicPortfolioTrading
{
    /// <summary>
    /// 月份合约
    /// </summary>
    public class OptionModel : ViewModelBase
    {
        public string OptionId {
            get{ return GetValue(() => OptionId); }
            set{ SetValue(() => OptionId, value); }
        }
        /// <summary>
        /// Assigning a new collection replaces the whole list; Add or Remove on the current
        /// ObservableCollection raises its CollectionChanged without going through this setter.
        /// </summary>
        public ObservableCollection<OptionNum> OptionNums {
            get { return GetValue(() => OptionNums); }
            set { SetValue(() => OptionNums, value); }
        }
        public string OptionName {
            get { return GetValue(() => OptionName); }
            set { SetValue(() => OptionName, value); }
        }
        public string OptionSimpleName {
            get { return GetValue(() => OptionSimpleName); }
            set { SetValue(() => OptionSimpleName, value); }
        }
        public string StockCode {
            get { return GetValue(() => StockCode); }
            set { SetValue(() => StockCode, value); }
        }
        /// <summary>
        /// OptionNewPrice, OptionRiseAndFall, OptionRange and OptionHistoricalVolatility are text,
        /// so sorting or arithmetic needs a parse first, because text order differs from numeric
        /// order: "10" sorts before "9".
        /// </summary>
        public string OptionNewPrice {
            get { return GetValue(() => OptionNewPrice); }
            set { SetValue(() => OptionNewPrice, value); }
        }
        public string OptionRiseAndFall {
            get { return GetValue(() => OptionRiseAndFall); }
            set { SetValue(() => OptionRiseAndFall, value); }
        }
        public string OptionRange {
            get { return GetValue(() => OptionRange); }
            set { SetValue(() => OptionRange, value); }
        }
        public string OptionHistoricalVolatility {
            get { return GetValue(() => OptionHistoricalVolatility); }
            set { SetValue(() => OptionHistoricalVolatility, value); }
        }
    }
    /// <summary>
    /// 期权
    /// </summary>
    public class OptionNum : ViewModelBase
    {
        public string OptionNumId {
            get { return GetValue(() => OptionNumId); }
            set { SetValue(() => OptionNumId, value); }
        }
        public string OptionNumName {
            get { return GetValue(() => OptionNumName); }
            set { SetValue(() => OptionNumName, value); }
        }
        public string OptionNumSimpleName {
            get { return GetValue(() => OptionNumSimpleName); }
            set { SetValue(() => OptionNumSimpleName, value); }
        }
    }
}
