/*
 * Code-behind for a XAML ResourceDictionary whose constructor adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace SELLAFEN.OptionVolatilityVertebral.Themes.Templates
{
    public partial class OptionVolatilityConeRegionTemplate : ResourceDictionary
    {
        public OptionVolatilityConeRegionTemplate()
        {
        }
    }

}
