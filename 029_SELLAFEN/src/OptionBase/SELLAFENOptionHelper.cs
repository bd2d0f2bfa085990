using System;
using System.Collections.Generic;
using System.Linq;
using IUV.Common.Models;
using IUV.Core;

namespace SELLAFEN.OptionBase
{
    /// <summary>
    /// The option classes ("breads") the screens offer and their option chains, read from the IUV
    /// quote adapter (IuvContext.QuoteAdapter). Lists are loaded on first use and kept.
    /// </summary>
    public class SELLAFENOptionHelper
    {
        private static readonly SELLAFENOptionHelper instance = new SELLAFENOptionHelper();

        private readonly object sync = new object();
        private List<OptionClassInfo> optionInfos;
        private List<QuoteSnapshot> underlyings;
        private List<QuoteSnapshot> productOptions;

        public static SELLAFENOptionHelper Instance
        {
            get { return instance; }
        }

        /// <summary>The option classes (IUVMarketHelper.GetInitOptionClass), read once.</summary>
        public List<OptionClassInfo> GetOptionInfos()
        {
            lock (sync)
            {
                if (optionInfos == null)
                {
                    optionInfos = IUVMarketHelper.GetInitOptionClass() ?? new List<OptionClassInfo>();
                }

                return optionInfos;
            }
        }

        /// <summary>The option class whose Name is bread, ignoring case; null when there is none.</summary>
        public OptionClassInfo GetOptionInfo(string bread)
        {
            if (string.IsNullOrEmpty(bread))
            {
                return null;
            }

            return GetOptionInfos().FirstOrDefault(o => o.Name != null && string.Equals(o.Name, bread, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The underlyings of all option markets (the option classes' IUV market codes).</summary>
        public List<QuoteSnapshot> GetAllSublectCodes()
        {
            lock (sync)
            {
                if (underlyings == null || underlyings.Count == 0)
                {
                    underlyings = IuvContext.QuoteAdapter.GetUnderlyingList(GetOptionMarketCodes()).ToList();
                }

                return underlyings;
            }
        }

        /// <summary>Every option contract (calls and puts, all expiries) of the option markets; reloaded on each call.</summary>
        public IList<QuoteSnapshot> InitProductOptionList()
        {
            var filter = new OptionFilterParam()
            {
                CallPut = "A",
                ExpireDate = null,
                MarketCodes = GetOptionMarketCodes(),
                RFVValues = new List<RFVValue>() { RFVValue.NotT, RFVValue.RealTime, RFVValue.Closed },
                UnderlyingQuoteModels = GetAllSublectCodes().Select(u => new QuoteCode(u.ProdCode, u.MarketCode)).ToList(),
            };
            var list = IuvContext.QuoteAdapter.GetProductList(filter).ToList();
            lock (sync)
            {
                productOptions = list;
            }

            return list;
        }

        /// <summary>Snapshots of the underlyings keyed by upper-case product code.</summary>
        public Dictionary<string, QuoteSnapshot> GetSubjectQuoteDict()
        {
            var result = new Dictionary<string, QuoteSnapshot>();
            var subjects = GetAllSublectCodes();
            var snapshots = IuvContext.QuoteAdapter.GetSnapshot(subjects.Select(u => new QuoteCode(u.ProdCode, u.MarketCode)).ToList());
            foreach (var subject in subjects)
            {
                var snapshot = snapshots.FirstOrDefault(s => s != null && s.ProdCode == subject.ProdCode && s.MarketCode == subject.MarketCode) ?? subject;
                result[subject.ProdCode.ToUpper()] = snapshot;
            }

            return result;
        }

        /// <summary>
        /// The option chain of one class: the contracts of its IUV market whose underlying contains
        /// the class name (ignoring case), ordered by expiry, strike, then code. Empty for null.
        /// </summary>
        public List<QuoteSnapshot> GetOptionListOfBread(OptionClassInfo info)
        {
            if (info == null || string.IsNullOrEmpty(info.Name))
            {
                return new List<QuoteSnapshot>();
            }

            List<QuoteSnapshot> all;
            lock (sync)
            {
                all = productOptions;
            }

            if (all == null || all.Count == 0)
            {
                all = InitProductOptionList().ToList();
            }

            string name = info.Name.ToUpper();
            return all.Where(o => o.MarketCode == info.IUVMarketCode && o.Underlying != null && o.Underlying.ToUpper().Contains(name))
                .OrderBy(o => o.ExpireDate).ThenBy(o => o.ExercisePrice).ThenBy(o => o.ProdCode).ToList();
        }

        /// <summary>The underlying of an option: its entry among the underlyings (same code, ignoring case), else null.</summary>
        public QuoteSnapshot FindUnderlying(string underlyingCode)
        {
            if (string.IsNullOrEmpty(underlyingCode))
            {
                return null;
            }

            return GetAllSublectCodes().FirstOrDefault(u => string.Equals(u.ProdCode, underlyingCode, StringComparison.OrdinalIgnoreCase));
        }

        private List<string> GetOptionMarketCodes()
        {
            return GetOptionInfos().Select(o => o.IUVMarketCode).Where(m => !string.IsNullOrEmpty(m)).Distinct().ToList();
        }
    }
}
