/*
 * Supplies the resource keys that XAML templates for this module are registered and looked up
 * under. Each property builds a new ComponentResourceKey on every read, using this type and a
 * string equal to the property's name. WPF compares these keys by type and resource id, so
 * separate instances still find the same resource.
 */
using SELLAFEN.Themes;
using System.Windows;

namespace SELLAFEN.HistoryImpliedVolatilityCorrelation.Themes
{
    public class HistoryImpliedVolatilityCorrelationThemeKeys : ThemeKeys
    {
        /// <summary>
        /// If a property is renamed, its id string and the matching XAML key must change with it,
        /// or the lookup finds nothing.
        /// </summary>
        public static ComponentResourceKey HistImplVolStatisticalTemplateKey { get { return new ComponentResourceKey(typeof(HistoryImpliedVolatilityCorrelationThemeKeys), "HistImplVolStatisticalTemplateKey"); } }

        public static ComponentResourceKey HistImplVolSettingDetailTemplateKey { get { return new ComponentResourceKey(typeof(HistoryImpliedVolatilityCorrelationThemeKeys), "HistImplVolSettingDetailTemplateKey"); } }

        public static ComponentResourceKey HistImplVolSettingTemplateKey { get { return new ComponentResourceKey(typeof(HistoryImpliedVolatilityCorrelationThemeKeys), "HistImplVolSettingTemplateKey"); } }

        public static ComponentResourceKey HistImplVolIndexTemplateKey { get { return new ComponentResourceKey(typeof(HistoryImpliedVolatilityCorrelationThemeKeys), "HistImplVolIndexTemplateKey"); } }

        public static ComponentResourceKey HistImplVolRegionKey { get { return new ComponentResourceKey(typeof(HistoryImpliedVolatilityCorrelationThemeKeys), "HistImplVolRegionKey"); } }

        public static ComponentResourceKey HistImplVolCoefficientRegionTemplateKey { get { return new ComponentResourceKey(typeof(HistoryImpliedVolatilityCorrelationThemeKeys), "HistImplVolCoefficientRegionTemplateKey"); } }

        /// <summary>
        /// Changing the type argument here would also break the match with resources declared
        /// against this class.
        /// </summary>
        public static ComponentResourceKey HistImplVolPortfolioDetailEditorTemplateKey { get { return new ComponentResourceKey(typeof(HistoryImpliedVolatilityCorrelationThemeKeys), "HistImplVolPortfolioDetailEditorTemplateKey"); } }
    }
}
