/*
 * Declares a WPF IValueConverter for data bindings in the options library namespace.
 */
using System;
using System.Windows.Data;

namespace OptionsCommonLibs {
	//数据统一转换器
	public class DataFormatConvert : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
	}
}
