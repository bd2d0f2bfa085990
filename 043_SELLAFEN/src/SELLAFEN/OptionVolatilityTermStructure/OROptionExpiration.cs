/*
 * Row model for one expiration month, holding dates, hold totals and double-valued figures, and
 * ordered by its Month string. Storage is split. Month, UnderlyingMonth, the three Expire integers
 * and the two hold totals live in private fields, while every other property goes through the base
 * class's GetValue and SetValue, keyed by a lambda naming the property. Only that second path runs
 * base-class code on assignment, so whatever the base does there does not happen for the
 * field-backed properties. No property is computed from another; each holds what a caller last
 * set.
 */
namespace SELLAFEN.OptionVolatilityTermStructure
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Implementing IComparable of this type lets List.Sort or OrderBy without a comparer order
    /// expirations by Month.
    /// </summary>
    public class OROptionExpiration : Region, IComparable<OROptionExpiration>
    {
        private string underlyingMonth;
        /// <summary>
        /// Sort key used by CompareTo; if it is null when compared against a non-null other,
        /// this.Month.CompareTo throws NullReferenceException.
        /// </summary>
        private string month;
        /// <summary>
        /// ExpireMonth, ExpireDate and ExpireDay are separate integers; none is derived from or
        /// checked against the others.
        /// </summary>
        private int expireMonth;
        private int expireDate;
        private int expireDay;
        /// <summary>
        /// Buy and sell totals are held apart; this class never nets them or feeds them into
        /// HedgingAmount.
        /// </summary>
        private int totalBuyHoldAmount;
        private int totalSellHoldAmount;

        /// <summary>
        /// Uses culture-sensitive string comparison of Month, which is not numeric: "10" sorts
        /// before "9", so only zero-padded, equal-length strings keep numeric order. A null other
        /// returns 1, which places nulls first in an ascending sort.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(OROptionExpiration other)
        {
            return ((other != null) ? this.Month.CompareTo(other.Month) : 1);
        }

        /// <summary>
        /// Integer kept in base storage; nothing here recomputes it from ExpireDate or any other
        /// member, so it stays whatever was last set.
        /// </summary>
        public int CalendarDaysRemaining
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<int>(() => this.CalendarDaysRemaining);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<int>(() => this.CalendarDaysRemaining, value);
            }
        }

        /// <summary>
        /// Double in base storage, independent of LongMarket and ShortMarket.
        /// </summary>
        public double CloseDiff
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<double>(() => this.CloseDiff);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<double>(() => this.CloseDiff, value);
            }
        }

        /// <summary>
        /// Plain field accessors: assignment stores the int and does nothing else, unlike the
        /// base-stored properties.
        /// </summary>
        public int ExpireDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.expireDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.expireDate = value;
            }
        }

        public int ExpireDay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.expireDay;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.expireDay = value;
            }
        }

        public int ExpireMonth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.expireMonth;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.expireMonth = value;
            }
        }

        /// <summary>
        /// HoldDelta and HoldMoneyDelta are separate stored doubles, and neither is scaled from the
        /// other here; the same holds for HoldGamma and HoldMoneyGamma.
        /// </summary>
        public double HoldDelta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<double>(() => this.HoldDelta);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<double>(() => this.HoldDelta, value);
            }
        }

        public double HoldGamma
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<double>(() => this.HoldGamma);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<double>(() => this.HoldGamma, value);
            }
        }

        /// <summary>
        /// Integer held in base storage beside the double-valued hold figures; assigning a double
        /// needs an explicit cast, which truncates toward zero, so 12.7 becomes 12.
        /// </summary>
        public int HedgingAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<int>(() => this.HedgingAmount);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<int>(() => this.HedgingAmount, value);
            }
        }

        public double HoldMoneyDelta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<double>(() => this.HoldMoneyDelta);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<double>(() => this.HoldMoneyDelta, value);
            }
        }

        public double HoldMoneyGamma
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<double>(() => this.HoldMoneyGamma);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<double>(() => this.HoldMoneyGamma, value);
            }
        }

        public double HoldTheta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<double>(() => this.HoldTheta);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<double>(() => this.HoldTheta, value);
            }
        }

        public double HoldVega
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<double>(() => this.HoldVega);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<double>(() => this.HoldVega, value);
            }
        }

        /// <summary>
        /// Stored through the base, whereas ExpireDate is a plain field; the two are never compared
        /// or synced in this class.
        /// </summary>
        public int LastedExpireDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<int>(() => this.LastedExpireDate);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<int>(() => this.LastedExpireDate, value);
            }
        }

        public double LongMarket
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<double>(() => this.LongMarket);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<double>(() => this.LongMarket, value);
            }
        }

        /// <summary>
        /// Changing Month after a list has been sorted does not reorder that list; re-sort to
        /// restore CompareTo order.
        /// </summary>
        public string Month
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.month;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.month = value;
            }
        }

        /// <summary>
        /// A separate base-stored string that CompareTo ignores, so only Month decides ordering.
        /// </summary>
        public string MonthInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<string>(() => this.MonthInfo);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<string>(() => this.MonthInfo, value);
            }
        }

        public double ShortMarket
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<double>(() => this.ShortMarket);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<double>(() => this.ShortMarket, value);
            }
        }

        /// <summary>
        /// Underlying sits in base storage while UnderlyingMonth is a plain field; neither is built
        /// from the other.
        /// </summary>
        public string Underlying
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<string>(() => this.Underlying);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<string>(() => this.Underlying, value);
            }
        }

        public string UnderlyingMonth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.underlyingMonth;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.underlyingMonth = value;
            }
        }

        /// <summary>
        /// Plain int field; adding to it with += in an unchecked context wraps silently past
        /// int.MaxValue into negative values.
        /// </summary>
        public int TotalBuyHoldAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.totalBuyHoldAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.totalBuyHoldAmount = value;
            }
        }

        public int TotalSellHoldAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.totalSellHoldAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.totalSellHoldAmount = value;
            }
        }
    }
}
