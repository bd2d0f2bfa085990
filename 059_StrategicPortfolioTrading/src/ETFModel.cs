/*
 * Holds the state of one ETF: its stock code, initial and closing prices, initial volatility, a
 * collection of OneKeyStrategyModel entries, a chart flag and number, and two date values. Like
 * the other models, every property is stored through the base class's GetValue and SetValue, keyed
 * by a lambda that names the property.
 */
using HSUCF.WPF.Core;
using System.Collections.ObjectModel;

namespace StrategicPortfolioTrading
{
    public class ETFModel : ViewModelBase
    {
        public string StockCode
        {
            get { return GetValue(() => StockCode); }
            set { SetValue(() => StockCode, value); }
        }

        public double STInit
        {
            get { return GetValue(() => STInit); }
            set { SetValue(() => STInit, value); }
        }

        public double STClosePrice
        {
            get { return GetValue(() => STClosePrice); }
            set { SetValue(() => STClosePrice, value); }
        }

        public double VolInit
        {
            get { return GetValue(() => VolInit); }
            set { SetValue(() => VolInit, value); }
        }

        /// <summary>
        /// Only replacing the whole collection goes through SetValue. Adding or removing items
        /// changes the existing ObservableCollection in place.
        /// </summary>
        public ObservableCollection<OneKeyStrategyModel> ObCollection
        {
            get { return GetValue(() => ObCollection); }
            set { SetValue(() => ObCollection, value); }
        }

        public bool EtfToChart
        {
            get { return GetValue(() => EtfToChart); }
            set { SetValue(() => EtfToChart, value); }
        }

        public int EtfToChartNum
        {
            get { return GetValue(() => EtfToChartNum); }
            set { SetValue(() => EtfToChartNum, value); }
        }

        /// <summary>
        /// This date is an int while CloseETFDate is a string, and nothing here converts between
        /// them.
        /// </summary>
        public int MinETFDate
        {
            get { return GetValue(() => MinETFDate); }
            set { SetValue(() => MinETFDate, value); }
        }

        public string CloseETFDate
        {
            get { return GetValue(() => CloseETFDate); }
            set { SetValue(() => CloseETFDate, value); }
        }
    }
}
