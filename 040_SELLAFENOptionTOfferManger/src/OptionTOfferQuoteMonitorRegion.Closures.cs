/*
 * Supplies the small predicate and selector helpers for the quote monitor region. Each nested
 * matcher carries the value to compare in a public field, and its instance method has the shape of
 * a predicate, as in the List.Exists call inside ProductOptionCollector. The field must be
 * assigned before the method runs, since each matcher reads it directly. Quote identity is product
 * code plus market code, and expiration months are four characters cut from the numeric
 * ExpireDate.
 */
using System.Collections.Generic;
using System.Linq;

using IUV.Common.Models;
using IUV.Core;
using HSUCF.Log;

using DevExpress.Xpf.Grid;

using SELLAFEN.CalculateModule;
using SELLAFEN.Themes;
using System.Windows;
using SELLAFEN.OptionBase;
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionTOfferManger
{
    public partial class OptionTOfferQuoteMonitorRegion : ViewModelBase
    {
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Converts the close price of a KLineInfo with an explicit cast to double. The
            /// numbered copies below repeat the same conversions field for field, so a change here
            /// has to be made in each copy.
            /// </summary>
            internal double GetClosePrice(KLineInfo x)
            {
                return (double)x.ClosePrice;
            }

            internal double GetHighPrice(KLineInfo x)
            {
                return (double)x.HighPrice;
            }

            internal double GetLowPrice(KLineInfo x)
            {
                return (double)x.LowPrice;
            }

            internal double GetOpenPrice(KLineInfo x)
            {
                return (double)x.OpenPrice;
            }

            internal double GetClosePrice2(KLineInfo x)
            {
                return (double)x.ClosePrice;
            }

            internal double GetHighPrice2(KLineInfo x)
            {
                return (double)x.HighPrice;
            }

            internal double GetLowPrice2(KLineInfo x)
            {
                return (double)x.LowPrice;
            }

            internal double GetOpenPrice2(KLineInfo x)
            {
                return (double)x.OpenPrice;
            }

            internal double GetClosePrice3(KLineInfo x)
            {
                return (double)x.ClosePrice;
            }

            internal double GetHighPrice3(KLineInfo x)
            {
                return (double)x.HighPrice;
            }

            internal double GetLowPrice3(KLineInfo x)
            {
                return (double)x.LowPrice;
            }

            /// <summary>
            /// Returns the raw integer ExpireDate of a subject code, which can serve as an ordering
            /// key.
            /// </summary>
            internal int GetExpireDate(HSQCOTSubjectCode x)
            {
                return x.ExpireDate;
            }

            internal double GetExercisePrice2(OTOptionTCode x)
            {
                return x.ExercisePrice;
            }

            /// <summary>
            /// Reads through COptionCode, so a row whose call leg is null throws
            /// NullReferenceException; GetPutIvCode does the same through POptionCode.
            /// </summary>
            internal string GetCallIvCode(OTOptionTCode c)
            {
                return c.COptionCode.IVOptionCode;
            }

            internal string GetPutIvCode(OTOptionTCode c)
            {
                return c.POptionCode.IVOptionCode;
            }
        }

        /// <summary>
        /// Matches columns whose ColumnCode equals that of item. ColumnCodeLookup,
        /// ColumnSubjectContext, ColumnSubjectFinder and DetailColumnMatcher apply the same test.
        /// </summary>
        private sealed class ColumnCodeMatcher
        {
            public ColumnSubject item;

            internal bool MatchesColumnCode(ColumnSubject a)
            {
                return a.ColumnCode == item.ColumnCode;
            }
        }

        private sealed class ColumnCodeLookup
        {
            public ColumnSubject item;

            internal bool MatchesColumnCode(ColumnSubject a)
            {
                return a.ColumnCode == item.ColumnCode;
            }
        }

        private sealed class QuoteCodeMatcher
        {
            public QuoteCode item;

            internal bool MatchesQuoteCode(QuoteSnapshot a)
            {
                // Both product code and market code must match, so equal product codes on
                // different markets are treated as different instruments.
                return ((QuoteCode)a).ProdCode == item.ProdCode && ((QuoteCode)a).MarketCode == item.MarketCode;
            }
        }

        private sealed class ExpirationMonthMatcher
        {
            public OptionExpiration item;
            /// <summary>
            /// The region is reached as Owner.Region, so Owner and its Region must both be set
            /// before matching.
            /// </summary>
            public ProductOptionCollector Owner;

            internal bool MatchesExpirationMonth(QuoteSnapshot a)
            {
                // Snapshots outside the market of the region's current option class never match,
                // whatever their date.
                if (((QuoteCode)a).MarketCode == Owner.Region.CurOptionClass.IUVMarketCode)
                {
                    // Example: ExpireDate 20240315 becomes "20240315", and Substring(2, 4) yields
                    // "2403", which must equal item.Month. A date with fewer than six digits makes
                    // Substring throw ArgumentOutOfRangeException.
                    return a.ExpireDate.ToString().Substring(2, 4) == item.Month;
                }
                return false;
            }
        }

        private sealed class ProductCodeMatcher
        {
            public QuoteSnapshot tmpProdModel;

            internal bool MatchesProductCode(QuoteCode a)
            {
                return a.ProdCode == ((QuoteCode)tmpProdModel).ProdCode && a.MarketCode == ((QuoteCode)tmpProdModel).MarketCode;
            }
        }

        private sealed class ProductOptionCollector
        {
            public List<QuoteSnapshot> tmpProductOptionList;
            public OptionTOfferQuoteMonitorRegion Region;

            /// <summary>
            /// Returns true when no snapshot in tmpProductOptionList shares b's product and market
            /// code, so an empty list yields true for every code. A new QuoteCodeKeyMatcher is
            /// built on each call, so one test's code is never reused by the next.
            /// </summary>
            internal bool IsNotInProductOptions(QuoteCode b)
            {
                QuoteCodeKeyMatcher matcher = new QuoteCodeKeyMatcher();
                matcher.Code = b;
                return !tmpProductOptionList.Exists(matcher.MatchesQuoteKey);
            }
        }

        private sealed class QuoteCodeKeyMatcher
        {
            public QuoteCode Code;

            internal bool MatchesQuoteKey(QuoteSnapshot a)
            {
                return ((QuoteCode)a).ProdCode == Code.ProdCode && ((QuoteCode)a).MarketCode == Code.MarketCode;
            }
        }

        private sealed class QuoteItemContext
        {
            public QuoteSnapshot item;

            /// <summary>
            /// Compares the option class Name with the snapshot's Underlying, whereas
            /// MatchesMarketCode compares market codes instead.
            /// </summary>
            internal bool MatchesUnderlying(OTOptionClass a)
            {
                return a.Name == item.Underlying;
            }

            internal bool MatchesMarketCode(OTOptionClass a)
            {
                return a.IUVMarketCode == ((QuoteCode)item).MarketCode;
            }
        }

        private sealed class ExpirationMonthFilter
        {
            public string month;

            internal bool MatchesMonth(OptionExpiration e)
            {
                return e.Month == month;
            }
        }

        private sealed class ColumnSubjectContext
        {
            public ColumnSubject item;

            internal bool MatchesColumnCode(ColumnSubject a)
            {
                return a.ColumnCode == item.ColumnCode;
            }
        }

        private sealed class ColumnSubjectFinder
        {
            public ColumnSubject item;

            internal bool MatchesColumnCode(ColumnSubject a)
            {
                return a.ColumnCode == item.ColumnCode;
            }
        }

        private sealed class ColumnNameMatcher
        {
            public string item;

            /// <summary>
            /// Tests ColumnName rather than ColumnCode, so columns that share a name cannot be told
            /// apart by this matcher.
            /// </summary>
            internal bool MatchesColumnName(ColumnSubject a)
            {
                return a.ColumnName == item;
            }
        }

        private sealed class OptionClassMatcher
        {
            public QuoteSnapshot item;

            internal bool MatchesUnderlyingName(OptionClassInfo o)
            {
                return o.Name == item.Underlying;
            }

            internal bool MatchesMarketCodeInfo(OptionClassInfo o)
            {
                return o.IUVMarketCode == ((QuoteCode)item).MarketCode;
            }

            internal bool MatchesExpireMonth(OptionExpiration c)
            {
                // Uses the same four-character month slice as ExpirationMonthMatcher, but without
                // any market-code check.
                return c.Month == item.ExpireDate.ToString().Substring(2, 4);
            }
        }

        private sealed class ExercisePriceDateMatcher
        {
            public int date;
            /// <summary>
            /// Holder supplies the snapshot whose ExercisePrice is compared, so it must be set
            /// together with date.
            /// </summary>
            public OptionClassMatcher Holder;

            internal bool MatchesExercisePriceAndDate(OTOptionTCode o)
            {
                // The snapshot price is cast to double and compared with ==, so it matches only
                // when the conversion gives exactly the same double. The Alt method repeats this
                // test unchanged.
                return o.ExercisePrice == (double)Holder.item.ExercisePrice && o.ExerciseDate == date;
            }

            internal bool MatchesExercisePriceAndDateAlt(OTOptionTCode o)
            {
                return o.ExercisePrice == (double)Holder.item.ExercisePrice && o.ExerciseDate == date;
            }
        }

        private sealed class BaseDataUpdateContext
        {
            public QuoteSnapshot snapshot;

            internal bool MatchesCallProdCode(OTOptionTCode o)
            {
                // Finds the T-quote row whose call-leg option code equals the snapshot's product
                // code; MatchesPutProdCode checks the put leg instead.
                return o.COptionCode.OptionCode == ((QuoteCode)snapshot).ProdCode;
            }

            internal bool MatchesPutProdCode(OTOptionTCode o)
            {
                return o.POptionCode.OptionCode == ((QuoteCode)snapshot).ProdCode;
            }
        }

        private sealed class SubjectCodeMatcher
        {
            public QuoteSnapshot snapshot;

            internal bool MatchesSubjectCode(HSQCOTSubjectCode o)
            {
                return o.SubjectCode == ((QuoteCode)snapshot).ProdCode;
            }
        }

        private sealed class IvOptionCodeMatcher
        {
            public QuoteSnapshot snapshot;

            internal bool MatchesCallIvCode(OTOptionTCode o)
            {
                // Compares the IV code of each leg, not its trading option code, with the
                // snapshot's product code.
                return o.COptionCode.IVOptionCode == ((QuoteCode)snapshot).ProdCode;
            }

            internal bool MatchesPutIvCode(OTOptionTCode o)
            {
                return o.POptionCode.IVOptionCode == ((QuoteCode)snapshot).ProdCode;
            }
        }

        private sealed class AtmIvContext
        {
            public string prodcode;
            public OptionTOfferQuoteMonitorRegion Region;

            internal bool MatchesUnderlyingAndExpiration(QuoteSnapshot p)
            {
                if (p.Underlying == prodcode)
                {
                    // Reads the first of the region's OptionExpirations on every call. If that
                    // list is empty, the comparison is against null, which a Substring result
                    // never equals, so nothing matches.
                    var firstExpiration = System.Linq.Enumerable.FirstOrDefault<OptionExpiration>(Region.OptionExpirations);
                    return p.ExpireDate.ToString().Substring(2, 4) == (firstExpiration != null ? firstExpiration.Month : null);
                }
                return false;
            }

            /// <summary>
            /// A looser test on Underlying alone, with no expiration restriction.
            /// </summary>
            internal bool MatchesUnderlying(QuoteSnapshot p)
            {
                return p.Underlying == prodcode;
            }
        }

        private sealed class DetailColumnMatcher
        {
            public ColumnSubject detail;

            internal bool MatchesDetailColumnCode(ColumnSubject a)
            {
                return a.ColumnCode == detail.ColumnCode;
            }
        }
    }
}
