using System;
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>Names shared by the risk manager's tables.</summary>
    public static class CoreConstant
    {
        /// <summary>The first column of the correlation table (CorrelationHelper): it holds the row names, so its header stays blank.</summary>
        public const string SpotName = "合约名称";
    }
}

namespace SELLAFEN.MultipleCombRiskManager
{
    /// <summary>Option market codes as the market list (IUVMarketHelper.GetIuvMarketType) gives them.</summary>
    public static class MarketType
    {
        public const string Stock = "UZ";
        public const string CffEx = "ZJ";
        public const string Czce = "CF";
        public const string Dce = "EF";
    }

    /// <summary>Market of a portfolio leg: the stock option market is the one the stock option codes come from.</summary>
    public static class OptionGroupMarketType
    {
        public const string Option = MarketType.Stock;
    }

    /// <summary>Market type of the stock underlyings in the product list (MultipleCombRiskManager.cs).</summary>
    public static class HSConstants
    {
        public const string STOCK = "sh.option.ashare";
    }

    /// <summary>Markets whose codes the hold selection names by description.</summary>
    public enum MarketCode
    {
        [Description("HK")]
        港股,
    }

    public static class MarketCodeExtensions
    {
        public static string GetDescription(this Enum value)
        {
            return SELLAFEN.Common.EnumHelper.GetDescription(value);
        }
    }

    /// <summary>File names of the module's saved data.</summary>
    public static class MultipleCombRiskManagerData
    {
        public const string MCombPortfolioFileName = "MCombPortfolio.json";
    }
}

namespace SELLAFEN.MultipleCombRiskManager
{
    using System.Collections.Generic;
    using System.Linq;

    public static class CorrelationExtensions
    {
        /// <summary>Pearson correlation of two series over their common length (0 when either does not vary).</summary>
        public static double CalcCorrelation(this List<decimal> x, List<decimal> y)
        {
            int n = Math.Min(x.Count, y.Count);
            if (n == 0)
                return 0;
            double meanX = x.Take(n).Average(v => (double)v), meanY = y.Take(n).Average(v => (double)v);
            double sxy = 0, sxx = 0, syy = 0;
            for (int i = 0; i < n; i++)
            {
                double dx = (double)x[i] - meanX, dy = (double)y[i] - meanY;
                sxy += dx * dy;
                sxx += dx * dx;
                syy += dy * dy;
            }
            return sxx == 0 || syy == 0 ? 0 : sxy / Math.Sqrt(sxx * syy);
        }
    }

    /// <summary>
    /// The first commit's message table (Language[number]) is hidden and not in the tree; it is left unreadable and
    /// not decoded: a lookup yields only the entry's number.
    /// </summary>
    public class LanguageTable
    {
        public string this[int id] => "#" + id;
    }
}
