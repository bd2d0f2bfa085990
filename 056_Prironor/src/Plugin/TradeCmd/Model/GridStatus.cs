/*
 * Holds the state of one grid level for display: its level number, trigger and limit prices, and
 * volumes and average prices split between all orders and limit orders. Every setter raises a
 * change notification. Some setters skip the notification when the value is unchanged, and the two
 * prices compare using a small tolerance.
 */
using System;
using HSUCF.WPF.Core;

namespace Prironor.Plugin.TradeCmd.Model
{
    /// <summary>
    /// 该类用于生成网格状态
    /// </summary>
    public class GridStatus : ObservableObject
    {
        private int _index;
        /// <summary>
        /// 档位
        /// </summary>
        public int Index
        {
            get { return _index; }
            // The setter stores one more than the value given, so assigning 0 reads back as 1; the
            // change check compares against that shifted value.
            set { if (_index != value + 1) { _index = value + 1; RaisePropertyChanged(() => Index); } }
        }

        private double _price;
        /// <summary>
        /// 埋点针对的价格
        /// </summary>
        public double Price
        {
            get { return _price; }
            // Differences of 0.000001 or less are ignored, so setting 10.0000005 over 10 leaves
            // the price at 10 and raises nothing.
            set { if (Math.Abs(_price - value) > 0.000001) { _price = value; RaisePropertyChanged(() => Price); } }
        }

        private double _limitedPrice;
        /// <summary>
        /// 埋点实际可成交的价格(限价)
        /// </summary>
        public double LimitedPrice
        {
            get { return _limitedPrice; }
            // Uses the same 0.000001 tolerance as Price.
            set { if (Math.Abs(_limitedPrice - value) > 0.000001) { _limitedPrice = value; RaisePropertyChanged(() => LimitedPrice); } }
        }

        private int _volume;
        /// <summary>
        /// 当前委托量
        /// </summary>
        public int Volume
        {
            get { return _volume; }
            // Stores and notifies on every set, even when the value is unchanged.
            set { _volume = value; RaisePropertyChanged(() => Volume); }
        }

        private int _positionVol;
        /// <summary>
        /// 当前挂单量
        /// </summary>
        public int PositionVol
        {
            get { return _positionVol; }
            // Notifies only when the value actually changes.
            set { if (_positionVol != value) { _positionVol = value; RaisePropertyChanged(() => PositionVol); } }
        }

        private int _orderVol;
        /// <summary>
        /// 当前下单量
        /// </summary>
        public int OrderVol
        {
            get { return _orderVol; }
            set { if (_orderVol != value) { _orderVol = value; RaisePropertyChanged(() => OrderVol); } }
        }

        private int _limitedOrderVol;
        /// <summary>
        /// 当前限价单下单量
        /// </summary>
        public int LimitedOrderVol
        {
            get { return _limitedOrderVol; }
            set { if (_limitedOrderVol != value) { _limitedOrderVol = value; RaisePropertyChanged(() => LimitedOrderVol); } }
        }

        private int _totalTradedVol;
        /// <summary>
        /// 总成交量
        /// </summary>
        public int TotalTradedVol
        {
            get { return _totalTradedVol; }
            // Stores and notifies on every set, even when the value is unchanged.
            set { _totalTradedVol = value; RaisePropertyChanged(() => TotalTradedVol); }
        }

        private int _totalLimitedTradedVol;
        /// <summary>
        /// 总限价单成交量(限价)
        /// </summary>
        public int TotalLimitedTradedVol
        {
            get { return _totalLimitedTradedVol; }
            set { _totalLimitedTradedVol = value; RaisePropertyChanged(() => TotalLimitedTradedVol); }
        }

        private double _averagePrice;
        /// <summary>
        /// 均价
        /// </summary>
        public double AveragePrice
        {
            get { return _averagePrice; }
            // Stores and notifies on every set, with no tolerance check.
            set { _averagePrice = value; RaisePropertyChanged(() => AveragePrice); }
        }

        private double _limitedAveragePrice;
        /// <summary>
        /// 限价单均价(限价)
        /// </summary>
        public double LimitedAveragePrice
        {
            get { return _limitedAveragePrice; }
            set { _limitedAveragePrice = value; RaisePropertyChanged(() => LimitedAveragePrice); }
        }
    }
}
