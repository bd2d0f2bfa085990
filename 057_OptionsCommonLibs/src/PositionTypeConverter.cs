using System;
using System.Windows.Data;
namespace OptionsCommonLibs {
	/// <summary>
	/// Matches a radio option to a value. The option is checked when the value's text equals the
	/// parameter's text.
	/// </summary>
	public class PositionTypeConverter : IValueConverter {

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if(value == null || parameter == null)
				return false;

			// The comparison is an ordinal string comparison of the ToString forms. For example,
			// an int 1 matches the parameter "1".
			string tg = value.ToString();
			string pr = parameter.ToString();
			return tg.Equals(pr);
		}

		/// <summary>
		/// Unchecking returns Binding.DoNothing rather than a value, so only the checked option writes its
		/// parameter text back to the source.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if(value == null || parameter == null)
				return null;
			if((bool)value)
				return parameter.ToString();
			else
				return Binding.DoNothing;
		}
	}
}
