/*
 * Provides the resource keys of this module's eight region templates. Each static property returns
 * a new ComponentResourceKey built from this class's type and an ID equal to the property's name.
 * WPF matches such keys by type and ID, so a fresh object on each read still finds its template.
 * The ID text must equal the key used in the module's theme dictionary.
 */
using System.Windows;
using SELLAFEN.Themes;

namespace SELLAFEN.OptionCombTrade.Themes
{
    /// <summary>
    /// Resource keys of this module's region templates (ComponentResourceKey by type and ID, as the other modules' ThemeKeys).
    /// </summary>
    public class OptionCombTradeThemeKeys : ThemeKeys
    {
        /// <summary>
        /// Using this class as the key's type ties the lookup to this assembly, whose ThemeInfo
        /// attribute points WPF at the generic theme dictionary in the same assembly.
        /// </summary>
        public static ComponentResourceKey OTCommonParamRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionCombTradeThemeKeys), "OTCommonParamRegionTemplateKey"); } }

        public static ComponentResourceKey OTConfirmRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionCombTradeThemeKeys), "OTConfirmRegionTemplateKey"); } }

        public static ComponentResourceKey OTCoveredCallTradeRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionCombTradeThemeKeys), "OTCoveredCallTradeRegionTemplateKey"); } }

        public static ComponentResourceKey OTGroupAddSubjectRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionCombTradeThemeKeys), "OTGroupAddSubjectRegionTemplateKey"); } }

        public static ComponentResourceKey OTGroupHoldInputRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionCombTradeThemeKeys), "OTGroupHoldInputRegionTemplateKey"); } }

        public static ComponentResourceKey OTGroupSumInfosSummaryRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionCombTradeThemeKeys), "OTGroupSumInfosSummaryRegionTemplateKey"); } }

        public static ComponentResourceKey OTOptionQuoteMonitorRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionCombTradeThemeKeys), "OTOptionQuoteMonitorRegionTemplateKey"); } }

        public static ComponentResourceKey OTUnderlyingFastEntrustRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionCombTradeThemeKeys), "OTUnderlyingFastEntrustRegionTemplateKey"); } }

    }
}
