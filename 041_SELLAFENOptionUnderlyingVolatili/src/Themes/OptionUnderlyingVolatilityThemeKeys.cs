/*
 * Exposes the resource key for the region template; each get builds a new ComponentResourceKey,
 * but such keys compare by type and id, so lookups still match.
 */
using SELLAFEN.Themes;
using System.Windows;
using System.Windows.Controls;

namespace SELLAFEN.OptionUnderlyingVolatility.Themes
{
    public class OptionUnderlyingVolatilityThemeKeys : ThemeKeys
    {
        public static ComponentResourceKey OptionUnderlyingVolatilityRegionTemplateKey
        {
            get
            {
                return new ComponentResourceKey(typeof(OptionUnderlyingVolatilityThemeKeys), "OptionUnderlyingVolatilityRegion");
            }
        }
    }
}
