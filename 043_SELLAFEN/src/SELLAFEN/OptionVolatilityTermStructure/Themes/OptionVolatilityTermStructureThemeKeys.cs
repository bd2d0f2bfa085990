/*
 * Supplies a WPF ComponentResourceKey for a region template, keyed by this type and a string-table
 * id.
 */
namespace SELLAFEN.OptionVolatilityTermStructure.Themes
{
    using SELLAFEN.Themes;
    using System.Runtime.CompilerServices;
    using System.Windows;

    public class OptionVolatilityTermStructureThemeKeys : ThemeKeys
    {
        public static ComponentResourceKey OptionVolatilityTermStructureRegionTemplateKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Each get builds a new key; ComponentResourceKey compares type and id, so lookups
                // still match.
                return new ComponentResourceKey(typeof(OptionVolatilityTermStructureThemeKeys), StringResources.StringTable.Get(0x214));
            }
        }
    }
}
