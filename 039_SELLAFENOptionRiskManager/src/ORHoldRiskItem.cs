/*
 * Bindable row for one holding-risk line, holding an expiry month, a subject code, a hedging code,
 * and the sell-side and buy-side market values. Every property is stored through GetValue and
 * SetValue, and the class has no logic of its own.
 */
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionRiskManager
{
    public class ORHoldRiskItem : ViewModelBase
    {
        public string ExpireMonth
        {
            get { return this.GetValue(() => this.ExpireMonth); }
            set { this.SetValue(() => this.ExpireMonth, value); }
        }
        public string SubjectCode
        {
            get { return this.GetValue(() => this.SubjectCode); }
            set { this.SetValue(() => this.SubjectCode, value); }
        }

        public string HedgingCode
        {
            get { return this.GetValue(() => this.HedgingCode); }
            set { this.SetValue(() => this.HedgingCode, value); }
        }


        /// <summary>
        /// 卖方市值
        /// </summary>
        public double SellMarketValue
        {
            // Held as a double, so market values keep their fractional part.
            get { return this.GetValue(() => this.SellMarketValue); }
            set { this.SetValue(() => this.SellMarketValue, value); }
        }

        /// <summary>
        /// 买方市值
        /// </summary>
        public double BuyMarketValue
        {
            get { return this.GetValue(() => this.BuyMarketValue); }
            set { this.SetValue(() => this.BuyMarketValue, value); }
        }





    }
}
