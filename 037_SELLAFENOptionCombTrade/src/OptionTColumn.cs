/*
 * Describes one column by display name, key and visibility, with new columns visible. Key sits in
 * a plain field, while Name and IsVisible go through GetValue/SetValue.
 */
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionCombTrade
{
    public class OptionTColumn : ViewModelBase
    {
        public OptionTColumn()
        {
            this.IsVisible = true;
        }
        public string Name { get => GetValue(() => Name); set => SetValue(() => Name, value); }
        private string key;
        public string Key { get => key; set => key = value; }
        public bool IsVisible { get => GetValue(() => IsVisible); set => SetValue(() => IsVisible, value); }
    }
}
