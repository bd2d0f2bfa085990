/*
 * Adds a WPF ComponentResourceKey for the region template to the keys inherited from the base
 * theme key class, for XAML lookup.
 */
using System.Windows;

namespace SELLAFEN.OptionVolatilityVertebral.Themes
{
    public class OptionVolatilityVertebralThemeKeys : SELLAFEN.Themes.ThemeKeys
    {
        public static ComponentResourceKey OptionVolatilityVertebralRegionTemplateKey
        {
            get
            {
                // Each read builds a new key, but ComponentResourceKey equality compares type and
                // id, so separate instances still find the same resource.
                return new ComponentResourceKey(
                    typeof(OptionVolatilityVertebralThemeKeys),
                    "OptionVolatilityVertebralRegionTemplateKey");
            }
        }

    }
}
