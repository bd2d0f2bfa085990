/*
 * Holds one account's fund figures as a flat set of properties, grouped by the prefixes Sopt, Secu
 * and Futu after a single Account string. Every property stores and fetches its value through the
 * base class's GetValue and SetValue, passing a lambda that names the property itself, so the
 * class declares no fields of its own. Nothing here computes, checks or links values: whatever a
 * caller sets is exactly what a reader later gets back. Most members are double, seven are string
 * and one is char.
 */
using HSUCF.WPF.Core;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Derives from ViewModelBase to get GetValue and SetValue; with no constructor declared,
    /// initial values are whatever GetValue yields before the first set.
    /// </summary>
    public class FundStruct : ViewModelBase
    {
        /// <summary>
        /// Account is the only property without a group prefix and sits outside the Sopt, Secu and
        /// Futu blocks.
        /// </summary>
        public string Account { get => GetValue(() => Account); set => SetValue(() => Account, value); }

        /// <summary>
        /// Each getter and setter must reference the same property in its lambda; a line copied
        /// from a neighbour and left pointing at it would make the two read and write different
        /// stored values.
        /// </summary>
        public double SoptTotalAsset { get => GetValue(() => SoptTotalAsset); set => SetValue(() => SoptTotalAsset, value); }
        public double SoptFundAsset { get => GetValue(() => SoptFundAsset); set => SetValue(() => SoptFundAsset, value); }

        public double SoptEnableBalance { get => GetValue(() => SoptEnableBalance); set => SetValue(() => SoptEnableBalance, value); }

        public double SoptEnableBailBalance { get => GetValue(() => SoptEnableBailBalance); set => SetValue(() => SoptEnableBailBalance, value); }

        public double SoptUsedBailBalance { get => GetValue(() => SoptUsedBailBalance); set => SetValue(() => SoptUsedBailBalance, value); }

        public double SoptCombinationBailBalance { get => GetValue(() => SoptCombinationBailBalance); set => SetValue(() => SoptCombinationBailBalance, value); }
        public double SoptUsedRestrictionBalance { get => GetValue(() => SoptUsedRestrictionBalance); set => SetValue(() => SoptUsedRestrictionBalance, value); }

        public double SoptEnableRestrictionBalance { get => GetValue(() => SoptEnableRestrictionBalance); set => SetValue(() => SoptEnableRestrictionBalance, value); }

        /// <summary>
        /// The restriction quotas come in SH and SZ pairs of used and enable figures, plus the
        /// single SoptRestrictionQuota below; nothing here ties that total to the pairs by any sum.
        /// </summary>
        public double SoptUsedRestrictionQuotaSH { get => GetValue(() => SoptUsedRestrictionQuotaSH); set => SetValue(() => SoptUsedRestrictionQuotaSH, value); }

        /// <summary>
        /// The name is spelled SoptEnableRestrictionrQuotaSH, unlike its SZ counterpart, and any
        /// binding or caller must use it exactly as written.
        /// </summary>
        public double SoptEnableRestrictionrQuotaSH { get => GetValue(() => SoptEnableRestrictionrQuotaSH); set => SetValue(() => SoptEnableRestrictionrQuotaSH, value); }

        public double SoptUsedRestrictionQuotaSZ { get => GetValue(() => SoptUsedRestrictionQuotaSZ); set => SetValue(() => SoptUsedRestrictionQuotaSZ, value); }

        public double SoptEnableRestrictionQuotaSZ { get => GetValue(() => SoptEnableRestrictionQuotaSZ); set => SetValue(() => SoptEnableRestrictionQuotaSZ, value); }
        public double SoptRestrictionQuota { get => GetValue(() => SoptRestrictionQuota); set => SetValue(() => SoptRestrictionQuota, value); }
        public double SoptHoldFloatIncome { get => GetValue(() => SoptHoldFloatIncome); set => SetValue(() => SoptHoldFloatIncome, value); }

        /// <summary>
        /// SoptRiskDegree, SoptRealRiskDegree, SoptHedgeRiskDegree and SoptSplitRiskDegree are
        /// independent stored values; none is derived from the margin or balance properties in this
        /// class.
        /// </summary>
        public double SoptRiskDegree { get => GetValue(() => SoptRiskDegree); set => SetValue(() => SoptRiskDegree, value); }

        public double SoptRealRiskDegree { get => GetValue(() => SoptRealRiskDegree); set => SetValue(() => SoptRealRiskDegree, value); }

        public double SoptDynaMarketValue { get => GetValue(() => SoptDynaMarketValue); set => SetValue(() => SoptDynaMarketValue, value); }

        public double SoptRealUsedBail { get => GetValue(() => SoptRealUsedBail); set => SetValue(() => SoptRealUsedBail, value); }

        /// <summary>
        /// The only char-typed property, so it takes a single character code rather than a string
        /// or number.
        /// </summary>
        public char SoptOptriskType { get => GetValue(() => SoptOptriskType); set => SetValue(() => SoptOptriskType, value); }

        public double SoptShortBalance { get => GetValue(() => SoptShortBalance); set => SetValue(() => SoptShortBalance, value); }

        public double SoptHedgeRiskDegree { get => GetValue(() => SoptHedgeRiskDegree); set => SetValue(() => SoptHedgeRiskDegree, value); }
        public double SoptSplitMargin { get => GetValue(() => SoptSplitMargin); set => SetValue(() => SoptSplitMargin, value); }
        public double SoptSplitRiskDegree { get => GetValue(() => SoptSplitRiskDegree); set => SetValue(() => SoptSplitRiskDegree, value); }

        public double SoptFetchBalance { get => GetValue(() => SoptFetchBalance); set => SetValue(() => SoptFetchBalance, value); }

        /// <summary>
        /// The Secu block opens with three string properties before its double amounts.
        /// </summary>
        public string SecuPtinvestAccount { get => GetValue(() => SecuPtinvestAccount); set => SetValue(() => SecuPtinvestAccount, value); }
        public string SecuTradeUnit { get => GetValue(() => SecuTradeUnit); set => SetValue(() => SecuTradeUnit, value); }
        public string SecuMoneyType { get => GetValue(() => SecuMoneyType); set => SetValue(() => SecuMoneyType, value); }

        public double SecuTotalAsset { get => GetValue(() => SecuTotalAsset); set => SetValue(() => SecuTotalAsset, value); }

        public double SecuMarketValue { get => GetValue(() => SecuMarketValue); set => SetValue(() => SecuMarketValue, value); }
        public double SecuCurrentBalance { get => GetValue(() => SecuCurrentBalance); set => SetValue(() => SecuCurrentBalance, value); }
        public double SecuEnableBalance { get => GetValue(() => SecuEnableBalance); set => SetValue(() => SecuEnableBalance, value); }
        public double SecuFrozenBalance { get => GetValue(() => SecuFrozenBalance); set => SetValue(() => SecuFrozenBalance, value); }
        public double SecuSumIncome { get => GetValue(() => SecuSumIncome); set => SetValue(() => SecuSumIncome, value); }

        public double SecuUnfrozenBalance { get => GetValue(() => SecuUnfrozenBalance); set => SetValue(() => SecuUnfrozenBalance, value); }
        public double SecuFundBalance { get => GetValue(() => SecuFundBalance); set => SetValue(() => SecuFundBalance, value); }

        /// <summary>
        /// SecuPositionStr is a string, unlike the amounts around it, and ends the Secu block.
        /// </summary>
        public string SecuPositionStr { get => GetValue(() => SecuPositionStr); set => SetValue(() => SecuPositionStr, value); }
        /// <summary>
        /// The Futu block has two strings, then only doubles through to the end of the class.
        /// </summary>
        public string FutuTradeUnit { get => GetValue(() => FutuTradeUnit); set => SetValue(() => FutuTradeUnit, value); }
        public string FutuMoneyType { get => GetValue(() => FutuMoneyType); set => SetValue(() => FutuMoneyType, value); }
        public double FutuCurrentBalance { get => GetValue(() => FutuCurrentBalance); set => SetValue(() => FutuCurrentBalance, value); }
        public double FutuEnableBalance { get => GetValue(() => FutuEnableBalance); set => SetValue(() => FutuEnableBalance, value); }
        public double FutuFrozenBalance { get => GetValue(() => FutuFrozenBalance); set => SetValue(() => FutuFrozenBalance, value); }
        public double FutuUnfrozenBalance { get => GetValue(() => FutuUnfrozenBalance); set => SetValue(() => FutuUnfrozenBalance, value); }

        public double FutuEntrustBalance { get => GetValue(() => FutuEntrustBalance); set => SetValue(() => FutuEntrustBalance, value); }
        public double FutuHoldIncome { get => GetValue(() => FutuHoldIncome); set => SetValue(() => FutuHoldIncome, value); }
        public double FutuHoldIncomeFloat { get => GetValue(() => FutuHoldIncomeFloat); set => SetValue(() => FutuHoldIncomeFloat, value); }
        public double FutuBeginEquityBalance { get => GetValue(() => FutuBeginEquityBalance); set => SetValue(() => FutuBeginEquityBalance, value); }
        public double FutuEquityBalance { get => GetValue(() => FutuEquityBalance); set => SetValue(() => FutuEquityBalance, value); }
        public double FutuDropIncome { get => GetValue(() => FutuDropIncome); set => SetValue(() => FutuDropIncome, value); }
        public double FutuDropIncomeFloat { get => GetValue(() => FutuDropIncomeFloat); set => SetValue(() => FutuDropIncomeFloat, value); }
        public double FutuBusinessFare { get => GetValue(() => FutuBusinessFare); set => SetValue(() => FutuBusinessFare, value); }
        public double FutuHoldMargin { get => GetValue(() => FutuHoldMargin); set => SetValue(() => FutuHoldMargin, value); }
        /// <summary>
        /// Two margin and risk-rate pairs follow, one plain and one Exch-prefixed; the class keeps
        /// them apart and computes neither from the other.
        /// </summary>
        public double FutuClientRiskRate { get => GetValue(() => FutuClientRiskRate); set => SetValue(() => FutuClientRiskRate, value); }
        public double FutuExchHoldMargin { get => GetValue(() => FutuExchHoldMargin); set => SetValue(() => FutuExchHoldMargin, value); }
        public double FutuExchRiskRate { get => GetValue(() => FutuExchRiskRate); set => SetValue(() => FutuExchRiskRate, value); }

    }
}
