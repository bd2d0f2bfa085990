using System;
using System.Windows;
using System.Windows.Data;
namespace OptionsCommonLibs {
	public class DropDownVisibilityConvert : IValueConverter {

		/// <summary>
		/// A true value makes the element visible and false collapses it. The value is cast without
		/// a check, so null or any non-bool value throws.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if(!(bool)value)
				return Visibility.Collapsed;
			else
				return Visibility.Visible;
		}

		/// <summary>
		/// As in PositionTypeConverter, a checked state yields the parameter text; here an unchecked
		/// state, a null value or a null parameter yields null.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if(value == null || parameter == null)
				return null;
			if((bool)value)
				return parameter.ToString();
			else
				return null;
		}
	}
}
