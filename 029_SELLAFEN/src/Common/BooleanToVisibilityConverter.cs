/*
 * Converts a bool to Visibility: true gives Visible and false gives Collapsed, and Inverse swaps
 * the two results. It is also a markup extension whose ProvideValue returns the instance itself,
 * so XAML can create it inline with Inverse set, without a resource entry.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace SELLAFEN.Common
{
    /// <summary>
    /// BooleanToVisibilityConverter
    /// </summary>
    public class BooleanToVisibilityConverter : InstanceMarkupExtension<BooleanToVisibilityConverter>, IValueConverter
    {
        /// <summary>
        /// 是否转换相反值
        /// </summary>
        public bool Inverse { get; set; }

        public BooleanToVisibilityConverter()
        {
            // Default is the plain mapping, true to Visible.
            this.Inverse = false;
        }

        #region IValueConverter 成员

        /// <summary>
        /// Convert
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!this.Inverse)
            {
                // Unboxing to Boolean throws NullReferenceException on null and
                // InvalidCastException on a non-bool value.
                if ((Boolean)value)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
            else
            {
                // Inverse mapping: true hides the element, false shows it.
                if ((Boolean)value)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// ConvertBack
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; a binding that writes back will throw.
            throw new NotSupportedException();
        }
        #endregion

        /// <summary>
        /// ProvideValue
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The converter instance itself becomes the value in XAML.
            return this;
        }
    }
}
