/*
 * Maps a bool to Visibility for one-way bindings, and Inverse flips the mapping. ConvertBack
 * throws. Through its markup extension base, XAML usage yields one shared instance per type.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using SELLAFEN.Common.Themes;

namespace SELLAFEN.Common.Themes
{
    public class SELLAFENBooleanToVisibilityConverter : SELLAFENInstanceMarkupExtension<SELLAFENBooleanToVisibilityConverter>, IValueConverter
    {
        public SELLAFENBooleanToVisibilityConverter()
        {
            this.Inverse = false;
        }

        /// <summary>
        /// 全局反转
        /// </summary>
        public bool Inverse
        {
            get;
            set;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Inverse)
            {
                // With Inverse set, true gives Collapsed and false gives Visible. Collapsed frees
                // the element's layout space. A null or non-bool value throws on the cast.
                return ((bool)value) ? Visibility.Collapsed : Visibility.Visible;
            }
            else
            {
                return ((bool)value) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
