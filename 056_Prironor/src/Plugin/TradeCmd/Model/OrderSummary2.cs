/*
 * Observable base for fill summaries, holding contract code, side, filled amount and average
 * price; AccountSummary extends it with a fund account. Bs and BuySell share one field. Each
 * setter raises PropertyChanged only when the new value differs from the stored one.
 */
using HSUCF.WPF.Core;
using System;

namespace Prironor.Plugin.TradeCmd.Model
{
    class OrderSummary2:ObservableObject
    {
        private String _contractCode;

        public String ContractCode
        {
            get
            {
                return _contractCode;
            }
            set
            {
                if (value != _contractCode)
                {
                    _contractCode = value;
                    RaisePropertyChanged("ContractCode");
                }
            }
        }
        /// <summary>
        /// The single storage for the side, so reading Bs or BuySell always gives the same char.
        /// </summary>
        private Char _bs;

        /// <summary>The side under the name the summaries use; the same value as BuySell.</summary>
        public Char Bs { get { return BuySell; } set { BuySell = value; } }

        /// <summary>
        /// Because Bs forwards here, a change made through either name raises only "BuySell", never
        /// "Bs".
        /// </summary>
        public Char BuySell
        {
            get
            {
                return _bs;
            }
            set
            {
                if (value != _bs)
                {
                    _bs = value;
                    RaisePropertyChanged("BuySell");
                }
            }
        }
        private double _businessAmount;

        public double BusinessAmount
        {
            get
            {
                return _businessAmount;
            }
            set
            {
                if (value != _businessAmount)
                {
                    _businessAmount = value;
                    RaisePropertyChanged("BusinessAmount");
                }
            }
        }
        /// <summary>
        /// The average price is a decimal, so the setter's equality check is exact. With the double
        /// amount above, a repeated NaN always counts as a change.
        /// </summary>
        private decimal _businessAvePrice;

        public decimal BusinessAvePrice
        {
            get
            {
                return _businessAvePrice;
            }
            set
            {
                if (value != _businessAvePrice)
                {
                    _businessAvePrice = value;
                    RaisePropertyChanged("BusinessAvePrice");
                }
            }
        }
    }
}
