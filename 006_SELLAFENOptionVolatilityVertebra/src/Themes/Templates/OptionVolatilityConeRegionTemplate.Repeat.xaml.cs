/*
 * Code-behind for a WPF ResourceDictionary; its parameterless constructor adds no resources or
 * other logic.
 */
using System.Windows;

namespace SELLAFEN.OptionVolatilityVertebral.Themes.Templates
{
    public partial class OptionVolatilityConeRegionTemplate : ResourceDictionary
    {
        public OptionVolatilityConeRegionTemplate()
        {
        }
    }
}
