/*
 * Supplies the WPF resource keys that name the templates for the option risk manager's screen
 * regions: fund, holding and order monitors, volatility charts, stress tests, hedging and exercise
 * settings. Each static property builds a ComponentResourceKey from this class's type and a string
 * id that spells the property name exactly. XAML and code that ask for the same type-and-id pair
 * therefore resolve to one resource. The class keeps no state, and its properties may be read in
 * any order.
 */
using System.Windows;
using SELLAFEN.Themes;

namespace SELLAFEN.OptionRiskManager.Themes
{
    /// <summary>
    /// Every key passes this class as its target type. WPF then looks for each keyed resource in
    /// the theme dictionaries of the assembly that holds this class. Moving the class to another
    /// assembly moves the place where the templates must be defined.
    /// </summary>
    public class OptionRiskManagerThemeKeys : ThemeKeys
    {
        #region 风险管理器、风险信息
        /// <summary>公共参数区</summary>
        public static ComponentResourceKey ORCommonParamRegionTemplateKey
        {
            // The getter makes a new key object on every read. Lookups still work because
            // ComponentResourceKey compares its type and resource id for equality, not the object
            // reference. For example, two reads of this property give different instances that
            // still count as equal.
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "ORCommonParamRegionTemplateKey"); }
        }
        /// <summary>资金监控区</summary>
        public static ComponentResourceKey ORFundMonitorRegionTemplateKey
        {
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "ORFundMonitorRegionTemplateKey"); }
        }
        /// <summary>持仓风险监控区</summary>
        public static ComponentResourceKey ORHoldRiskMonitorRegionTemplateKey
        {
            // Only the string id takes part in matching, together with the type. Renaming the
            // property alone keeps old XAML that uses the literal id working. Editing the string
            // breaks every template declared under the old id.
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "ORHoldRiskMonitorRegionTemplateKey"); }
        }
        /// <summary>委托监控区</summary>
        public static ComponentResourceKey OTEntrustMonitorRegionTemplateKey
        {
            // The id keeps its OT prefix exactly as written. A resource declared with an
            // OR-prefixed id would not be found through this key.
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "OTEntrustMonitorRegionTemplateKey"); }
        }
        /// <summary>股票挂单监控区</summary>
        public static ComponentResourceKey OTStockEntrustMonitorRegionTemplateKey
        {
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "OTStockEntrustMonitorRegionTemplateKey"); }
        }
        /// <summary>期权挂单监控区</summary>
        public static ComponentResourceKey OTOptionEntrustMonitorRegionTemplateKey
        {
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "OTOptionEntrustMonitorRegionTemplateKey"); }
        }
        /// <summary>波动率微笑图区</summary>
        public static ComponentResourceKey ORVolatilitySmileRegionTemplateKey
        {
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "ORVolatilitySmileRegionTemplateKey"); }
        }
        /// <summary>波动率锥图区</summary>
        public static ComponentResourceKey ORVolatilityConeRegionTemplateKey
        {
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "ORVolatilityConeRegionTemplateKey"); }
        }
        /// <summary>波动率期限结构图区</summary>
        public static ComponentResourceKey ORVolatilityTermStructureRegionTemplateKey
        {
            // Adding a region follows the same pattern: a new property, the same type argument,
            // and a unique id. Two properties that share an id would resolve to the same resource.
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "ORVolatilityTermStructureRegionTemplateKey"); }
        }
        /// <summary>标的历史波动率区</summary>
        public static ComponentResourceKey ORSubjectHistoryVolatilityRegionTemplateKey
        {
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "ORSubjectHistoryVolatilityRegionTemplateKey"); }
        }
        /// <summary>持仓Vega分布区</summary>
        public static ComponentResourceKey ORPositionVegaBarsRegionTemplateKey
        {
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "ORPositionVegaBarsRegionTemplateKey"); }
        }
        /// <summary>持仓波动率分布区</summary>
        public static ComponentResourceKey ORPositionVolatilityRegionTemplateKey
        {
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "ORPositionVolatilityRegionTemplateKey"); }
        }
        /// <summary>压力测试区</summary>
        public static ComponentResourceKey ORPressureTestRegionTemplateKey
        {
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "ORPressureTestRegionTemplateKey"); }
        }
        /// <summary>压力测试参数设置区</summary>
        public static ComponentResourceKey ORPressureTestParaSettingRegionTemplateKey
        {
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "ORPressureTestParaSettingRegionTemplateKey"); }
        }
        /// <summary>组合对冲策略设置区</summary>
        public static ComponentResourceKey ORHoldHedgingSetRegionTemplateKey
        {
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "ORHoldHedgingSetRegionTemplateKey"); }
        }
        /// <summary>持仓风险调整区</summary>
        public static ComponentResourceKey ORHoldRiskAdjustRegionTemplateKey
        {
            // The key holds no template itself. If no resource is defined for this id, the usual
            // WPF lookup outcome applies, so a missing entry only shows up when the region is
            // resolved.
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "ORHoldRiskAdjustRegionTemplateKey"); }
        }
        /// <summary>期权 Class 监控区</summary>
        public static ComponentResourceKey OROptionClassMonitorRegionTemplateKey
        {
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "OROptionClassMonitorRegionTemplateKey"); }
        }
        /// <summary>期权对冲监控区</summary>
        public static ComponentResourceKey ORHedgingUnderlyingMonitorRegionTemplateKey
        {
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "ORHedgingUnderlyingMonitorRegionTemplateKey"); }
        }
        /// <summary>持仓信息平台数据录入监控区</summary>
        public static ComponentResourceKey ORHoldInputRegionTemplateKey
        {
            // Ids are case-sensitive strings. The capital letters in the resource definition must
            // match this literal exactly.
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "ORHoldInputRegionTemplateKey"); }
        }

        /// <summary>持仓监控</summary>
        public static ComponentResourceKey ORHoldMonitorRegionTemplateKey
        {
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "ORHoldMonitorRegionTemplateKey"); }
        }

        /// <summary>股票持仓监控</summary>
        public static ComponentResourceKey ORStockHoldMonitorRegionTemplateKey
        {
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "ORStockHoldMonitorRegionTemplateKey"); }
        }
        /// <summary>期权持仓监控</summary>
        public static ComponentResourceKey OROptionHoldMonitorRegionTemplateKey
        {
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "OROptionHoldMonitorRegionTemplateKey"); }
        }
        /// <summary>期权行权监控查看</summary>
        public static ComponentResourceKey OROptionExtendibleMonitorRegionTemplateKey
        {
            // This key and the parameter-setting key below differ only in their suffix, so each
            // needs its own resource entry.
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "OROptionExtendibleMonitorRegionTemplateKey"); }
        }

        /// <summary>期权行权价格参数设置</summary>
        public static ComponentResourceKey OROptionExtendibleParamSettingTemplateKey
        {
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "OROptionExtendibleParamSettingTemplateKey"); }
        }

        /// <summary>期权跨度组合台风险参数设置</summary>
        public static ComponentResourceKey OROptionBreadSettingTemplateKey
        {
            // This is the last key in the region group. Any key added after it needs a matching
            // resource entry in the same theme dictionary to take effect.
            get { return new ComponentResourceKey(typeof(OptionRiskManagerThemeKeys), "OROptionBreadSettingTemplateKey"); }
        }
        #endregion
    }
}
