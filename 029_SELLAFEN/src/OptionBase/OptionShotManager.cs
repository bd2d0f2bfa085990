using System;
using System.Collections.Generic;
using System.Linq;
using IUV.Common.Models;
using IUV.Core;

namespace SELLAFEN.OptionBase
{
    /// <summary>
    /// Snapshots of a class's options and their implied-volatility snapshots. The IV snapshots are
    /// computed here from the option and underlying prices with the Black-Scholes model
    /// (BSPricingModel, BisectionIVEstimator) and carry the IV quote code of the option
    /// (IVManager.TopicString_IV + code under IVManager.MarketCode_IV).
    /// </summary>
    public class OptionShotManager
    {
        private static readonly OptionShotManager instance = new OptionShotManager();

        /// <summary>How long a consumer's last request keeps it registered with an option cache.</summary>
        public static readonly TimeSpan UnableSpan = TimeSpan.FromMinutes(1);

        private readonly IOptionPricing pricing = new BSPricingModel();
        private readonly IIVEstimator estimator = new BisectionIVEstimator();

        public OptionShotManager()
        {
            InterestRate = 0.05;
        }

        public static OptionShotManager Instance
        {
            get { return instance; }
        }

        /// <summary>Risk-free rate used for the implied volatilities (continuous, per year).</summary>
        public double InterestRate { get; set; }

        /// <summary>The day the times to expiry are counted from; null means today.</summary>
        public DateTime? ValuationDate { get; set; }

        /// <summary>
        /// Current snapshots of the class's options, fetched for target; expireDate (yyyyMMdd)
        /// keeps one expiry, a value of 0 or below keeps all.
        /// </summary>
        public List<QuoteSnapshot> GetSnapShot(string bread, object target = null, int expireDate = -1)
        {
            var chain = GetChain(bread, expireDate);
            if (chain.Count == 0)
            {
                return new List<QuoteSnapshot>();
            }

            var fresh = IuvContext.QuoteAdapter.GetSnapshot(chain.Select(o => new QuoteCode(o.ProdCode, o.MarketCode)).ToList(), target);
            return chain.Select(o => fresh.FirstOrDefault(s => s != null && s.ProdCode == o.ProdCode && s.MarketCode == o.MarketCode) ?? o).ToList();
        }

        /// <summary>
        /// Implied-volatility snapshots of the class's options (see GetSnapShot for the arguments):
        /// TheoIV from the last price (the previous close when there is none), the IVs of the bid and
        /// offer levels, the theoretical price and time value, the Greeks at TheoIV, and ATMIV.
        /// </summary>
        public List<QuoteSnapshot> GetIVSnapShot(string bread, object target = null, int expireDate = -1)
        {
            var result = new List<QuoteSnapshot>();
            var options = GetSnapShot(bread, target, expireDate);
            var underlyingPrices = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);
            foreach (var option in options)
            {
                double s;
                if (option.Underlying == null)
                {
                    continue;
                }

                if (!underlyingPrices.TryGetValue(option.Underlying, out s))
                {
                    s = GetUnderlyingPrice(option.Underlying);
                    underlyingPrices[option.Underlying] = s;
                }

                result.Add(CalcIVSnapshot(option, s));
            }

            // Every snapshot of an expiry carries its at-the-money IV: the mean TheoIV of the
            // options at the strike nearest the underlying's price.
            foreach (var month in result.GroupBy(iv => iv.Underlying + "/" + iv.ExpireDate))
            {
                double s = underlyingPrices[month.First().Underlying];
                var atm = month.Where(iv => iv.TheoIV > 0).GroupBy(iv => iv.ExercisePrice).OrderBy(g => Math.Abs((double)g.Key - s)).FirstOrDefault();
                foreach (var iv in month)
                {
                    iv.ATMIV = atm == null ? 0 : atm.Average(o => o.TheoIV);
                }
            }

            return result;
        }

        /// <summary>One entry per expiry of the class, nearest first, with the underlying's snapshot.</summary>
        public List<OptionBreadMonthInfo> GetMonthsInfos(string bread)
        {
            var result = new List<OptionBreadMonthInfo>();
            foreach (var month in GetChain(bread, -1).GroupBy(o => o.ExpireDate).OrderBy(g => g.Key))
            {
                var first = month.First();
                result.Add(new OptionBreadMonthInfo()
                {
                    Bread = bread,
                    ExpireDate = month.Key,
                    ExpireMonth = month.Key.ToString().Substring(0, Math.Min(6, month.Key.ToString().Length)),
                    Underlying = SELLAFENOptionHelper.Instance.FindUnderlying(first.Underlying) ?? new QuoteSnapshot() { ProdCode = first.Underlying },
                });
            }

            return result;
        }

        /// <summary>Quote code of the class's skew series: "SW" + class name under the IV market.</summary>
        public static QuoteCode GetSWCode(string bread)
        {
            return new QuoteCode("SW" + bread.ToUpper(), IVManager.MarketCode_IV);
        }

        /// <summary>Quote code of the class's at-the-money IV series: "AM" + class name under the IV market.</summary>
        public static QuoteCode GetAMCode(string bread)
        {
            return new QuoteCode("AM" + bread.ToUpper(), IVManager.MarketCode_IV);
        }

        private List<QuoteSnapshot> GetChain(string bread, int expireDate)
        {
            var helper = SELLAFENOptionHelper.Instance;
            var chain = helper.GetOptionListOfBread(helper.GetOptionInfo(bread));
            return expireDate > 0 ? chain.Where(o => o.ExpireDate == expireDate).ToList() : chain;
        }

        private double GetUnderlyingPrice(string underlyingCode)
        {
            var underlying = SELLAFENOptionHelper.Instance.FindUnderlying(underlyingCode);
            if (underlying == null)
            {
                return 0;
            }

            var snapshot = IuvContext.QuoteAdapter.GetSnapshot(underlying.ProdCode, underlying.MarketCode) ?? underlying;
            return (double)(snapshot.LastPrice > 0 ? snapshot.LastPrice : snapshot.PreClose);
        }

        private QuoteSnapshot CalcIVSnapshot(QuoteSnapshot option, double s)
        {
            var iv = new QuoteSnapshot()
            {
                ProdCode = IVManager.TopicString_IV + option.ProdCode,
                MarketCode = IVManager.MarketCode_IV,
                Name = option.Name,
                Underlying = option.Underlying,
                CallPut = option.CallPut,
                ExercisePrice = option.ExercisePrice,
                ExpireDate = option.ExpireDate,
                IVBidInfos = new List<IVBidOfferInfo>(),
                IVOfferInfos = new List<IVBidOfferInfo>(),
            };

            double k = (double)option.ExercisePrice;
            double t = (DateTimeHelper.IntToDate(option.ExpireDate) - (ValuationDate ?? DateTime.Today).Date).TotalDays / 365.0;
            if (s <= 0 || k <= 0 || t <= 0)
            {
                return iv;
            }

            OptionType type = IsCall(option.CallPut) ? OptionType.CALL : OptionType.PUT;
            double r = InterestRate;
            double price = (double)(option.LastPrice > 0 ? option.LastPrice : option.PreClose);
            double sigma = ImpliedVol(price, s, k, r, t, type);

            iv.TheoIV = sigma;
            if (option.BidInfos != null)
            {
                iv.IVBidInfos = option.BidInfos.Select(b => new IVBidOfferInfo() { IV = ImpliedVol((double)b.Price, s, k, r, t, type) }).ToList();
            }

            if (option.OfferInfos != null)
            {
                iv.IVOfferInfos = option.OfferInfos.Select(b => new IVBidOfferInfo() { IV = ImpliedVol((double)b.Price, s, k, r, t, type) }).ToList();
            }

            if (sigma <= 0)
            {
                return iv;
            }

            double sqrtT = Math.Sqrt(t);
            double d1 = (Math.Log(s / k) + (r + sigma * sigma / 2.0) * t) / (sigma * sqrtT);
            double d2 = d1 - sigma * sqrtT;
            double discount = Math.Exp(-r * t);
            double theo = pricing.CalcOptionPrice(s, k, r, 0, sigma, t, type, 1E-4);
            double intrinsic = type == OptionType.CALL ? Math.Max(0, s - k) : Math.Max(0, k - s);

            iv.TheoPrice = theo;
            iv.TimeValue = price - intrinsic;
            iv.Delta = type == OptionType.CALL ? CalcHelper.CDF(d1) : CalcHelper.CDF(d1) - 1;
            iv.Gamma = CalcHelper.PDF(d1) / (s * sigma * sqrtT);
            // Vega and Rho per volatility/rate point (0.01), Theta per calendar day.
            iv.Vega = s * CalcHelper.PDF(d1) * sqrtT / 100.0;
            iv.Theta = (type == OptionType.CALL
                ? -s * CalcHelper.PDF(d1) * sigma / (2 * sqrtT) - r * k * discount * CalcHelper.CDF(d2)
                : -s * CalcHelper.PDF(d1) * sigma / (2 * sqrtT) + r * k * discount * CalcHelper.CDF(-d2)) / 365.0;
            iv.Rho = (type == OptionType.CALL ? k * t * discount * CalcHelper.CDF(d2) : -k * t * discount * CalcHelper.CDF(-d2)) / 100.0;
            return iv;
        }

        /// <summary>Implied volatility of a price; 0 when none reproduces it.</summary>
        private double ImpliedVol(double price, double s, double k, double r, double t, OptionType type)
        {
            if (price <= 0)
            {
                return 0;
            }

            double sigma = estimator.CalcIV(pricing, price, s, k, r, 0, t, type, 1E-4);
            return double.IsNaN(sigma) || sigma >= 10.0 ? 0 : sigma;
        }

        /// <summary>Call codes: "C", "Call", "认购", "购"; everything else is a put.</summary>
        private static bool IsCall(string callPut)
        {
            if (string.IsNullOrEmpty(callPut))
            {
                return false;
            }

            return callPut[0] == QuoteConst.CallPutC || callPut[0] == 'c' || callPut.Contains("购");
        }
    }
}
