/*
 * Exposes a WPF ComponentResourceKey built from this type and a fixed id. Each get creates a new
 * key, but keys with the same type and id still match.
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
                return new ComponentResourceKey(typeof(OptionVolatilityVertebralThemeKeys), @"51b15b5c-2f80-49a5-99b9-4d3e9b96f13b");
            }
        }
    }
}
