/*
 * Holds the dates and volatility that an analysis view binds to, with the expiry date kept both as
 * a DateTime and as a string. No property has a field of its own. Each one passes a lambda naming
 * itself to the inherited GetValue and SetValue, so the values live in ViewModelBase.
 */
using HSUCF.WPF.Core;
using System;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// 分析模板
    /// </summary>
    public class AnalysisModel : ViewModelBase
    {
        /// <summary>
        /// 到期日
        /// </summary>
        public DateTime ExpireDate
        {
            get { return this.GetValue(() => ExpireDate); }
            set { this.SetValue(() => ExpireDate, value); }
        }

        /// <summary>
        /// 最小日期
        /// </summary>
        public DateTime MinDate
        {
            get { return this.GetValue(() => MinDate); }
            set { this.SetValue(() => MinDate, value); }
        }

        /// <summary>
        /// 最大日期
        /// </summary>
        public DateTime MaxDate
        {
            get { return this.GetValue(() => MaxDate); }
            set { this.SetValue(() => MaxDate, value); }
        }

        /// <summary>
        /// 分析波动率
        /// </summary>
        public double AnalysisVolatility
        {
            get { return this.GetValue(() => AnalysisVolatility); }
            set { this.SetValue(() => AnalysisVolatility, value); }
        }

        /// <summary>
        /// 到期日(字符串)
        /// </summary>
        public string StringExpireDate
        {
            // This is set separately from ExpireDate. This class never derives one from the other,
            // so callers must keep the two in step.
            get { return this.GetValue(() => StringExpireDate); }
            set { this.SetValue(() => StringExpireDate, value); }
        }
    }
}
