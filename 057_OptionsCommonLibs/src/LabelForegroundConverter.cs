/*
 * Turns a signed double into a foreground brush for bindings: above zero gives the application's
 * RedColor resource, below zero gives GreenColor, and exactly zero stays white.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
namespace OptionsCommonLibs {
	/// <summary>
	/// 涨幅
	/// </summary>
	public class LabelForegroundConverter : IValueConverter
	{
		/// <summary>
		/// Looked up when the converter is constructed, so the application resources must hold a
		/// Color keyed RedColor by then.
		/// </summary>
		Color redColor = (Color)Application.Current.FindResource("RedColor");

		Color greenColor = (Color)Application.Current.FindResource("GreenColor");
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			Color rgb = Colors.White;
			// Unboxes straight to double, so the bound value must be a boxed double.
			double val = (double)value;
			if (val > 0)
			{
				rgb = redColor;
			}
			else if(val < 0)
			{
				rgb = greenColor;
			}

			return new SolidColorBrush(rgb);
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
