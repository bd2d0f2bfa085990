/*
 * Shows a bound value only when it is nonzero: null, "--" or a value parsed as zero collapses the
 * element.
 */
using System;
using System.Windows;
using System.Windows.Data;
using CommonDataInterfaceCenter;
namespace OptionsCommonLibs {
	/// <summary>
	/// 数值转换为可见性属性转换器
	/// </summary>
	public class VisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Missing values collapse before parsing.
			if(value == null || "--".Equals(value.ToString()))
				return Visibility.Collapsed;

			// Both signs give Visible, so -0.3 and 0.3 both show.
			double val = ObvaVelUtils.StringToDouble(value.ToString());
			if (val > 0)
			{
				return Visibility.Visible;
			}
			else if(val < 0)
			{
				return Visibility.Visible;
			}

			return Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
