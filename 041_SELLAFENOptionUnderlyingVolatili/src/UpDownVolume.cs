/*
 * Holds two running totals for a time period, up volume and down volume, as plain settable
 * doubles; nothing here adds to or resets them, so accumulation happens wherever they are
 * assigned.
 */
namespace SELLAFEN.OptionUnderlyingVolatility
{
    /// <summary>
    /// 记录时间段累计成交量
    /// </summary>
    public class UpDownVolume
    {
        /// <summary>
        ///  时间段内累积上涨的交易量
        /// </summary>
        private double _upVolume;
        public double UpVolume 
        {
            get { return _upVolume; }
            set { _upVolume = value; }
        }

        /// <summary>
        /// 时间段内累积下跌的交易量
        /// </summary>
        private double _downVolume;

        public double DownVolume
        {
            get { return _downVolume; }
            set { _downVolume = value; }
        }

    }
}
