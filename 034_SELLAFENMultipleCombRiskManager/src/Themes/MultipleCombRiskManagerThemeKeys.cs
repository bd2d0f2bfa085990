/*
 * Supplies the resource keys by which this module's four region templates are found. Each property
 * builds a new ComponentResourceKey from this class's type and an ID string equal to the
 * property's name. A template in the theme dictionary must therefore carry the same type and ID.
 */
using System.Windows;
using SELLAFEN.Themes;

namespace SELLAFEN.MultipleCombRiskManager.Themes
{
    /// <summary>
    /// Resource keys of this module's region templates (ComponentResourceKey by type and ID, as the other modules' ThemeKeys).
    /// </summary>
    public class MultipleCombRiskManagerThemeKeys : ThemeKeys
    {
        /// <summary>
        /// A new key object is made on every read. Lookups still match because ComponentResourceKey
        /// compares keys by type and ID, not by reference.
        /// </summary>
        public static ComponentResourceKey MComGroupHoldInputRegionTemplateKey { get { return new ComponentResourceKey(typeof(MultipleCombRiskManagerThemeKeys), "MComGroupHoldInputRegionTemplateKey"); } }

        public static ComponentResourceKey MCombClassificationSettingTemplateKey { get { return new ComponentResourceKey(typeof(MultipleCombRiskManagerThemeKeys), "MCombClassificationSettingTemplateKey"); } }

        public static ComponentResourceKey MCombPortfolioDetailEditorTemplateKey { get { return new ComponentResourceKey(typeof(MultipleCombRiskManagerThemeKeys), "MCombPortfolioDetailEditorTemplateKey"); } }

        public static ComponentResourceKey MCombPortfolioSettingTemplateKey { get { return new ComponentResourceKey(typeof(MultipleCombRiskManagerThemeKeys), "MCombPortfolioSettingTemplateKey"); } }

    }
}
