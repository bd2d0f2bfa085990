/*
 * Supplies WPF resource keys that theme XAML uses to register and find the region templates for
 * the build monitor view and its settings view.
 */
using SELLAFEN.Themes;
using System.Windows;

namespace SELLAFEN.OptionCompositeBuildMonitor.Themes
{
    public class OptionCompositeBuildMonitorThemeKeys : ThemeKeys
    {
        /// <summary>
        /// Each access builds a new key, but lookups still match because ComponentResourceKey
        /// equality compares the owning type and the id string.
        /// </summary>
        public static ComponentResourceKey OptionCompositeBuildMonitorRegionTemplateKey => new ComponentResourceKey(typeof(OptionCompositeBuildMonitorThemeKeys), "OptionCompositeBuildMonitorRegionTemplateKey");
        public static ComponentResourceKey OptionCompositeBuildSettingRegionTemplateKey => new ComponentResourceKey(typeof(OptionCompositeBuildMonitorThemeKeys), "OptionCompositeBuildSettingRegionTemplateKey");
    }
}
