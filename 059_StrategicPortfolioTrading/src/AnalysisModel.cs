/*
 * Holds the inputs for one analysis: an expiry date, lower and upper date values, a volatility and
 * the expiry date as text. Each property is stored through the base class's GetValue and SetValue,
 * keyed by a lambda that names the property.
 */
using System;
using HSUCF.WPF.Core;

namespace StrategicPortfolioTrading
{
    public class AnalysisModel : ViewModelBase
    {
        public DateTime ExpireDate
        {
            get { return GetValue(() => ExpireDate); }
            set { SetValue(() => ExpireDate, value); }
        }

        public DateTime MinDate
        {
            get { return GetValue(() => MinDate); }
            set { SetValue(() => MinDate, value); }
        }

        public DateTime MaxDate
        {
            get { return GetValue(() => MaxDate); }
            set { SetValue(() => MaxDate, value); }
        }

        public double AnalysisVolatility
        {
            get { return GetValue(() => AnalysisVolatility); }
            set { SetValue(() => AnalysisVolatility, value); }
        }

        /// <summary>
        /// Nothing here derives this from ExpireDate, so the two must be set separately.
        /// </summary>
        public string StringExpireDate
        {
            get { return GetValue(() => StringExpireDate); }
            set { SetValue(() => StringExpireDate, value); }
        }
    }
}
