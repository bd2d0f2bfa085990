/*
 * Colours a price-like binding value: null or "--" gives white, otherwise the text is parsed by
 * ObvaVelUtils.StringToDouble and above zero gives RedColor, below zero GreenColor, and zero
 * white.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using CommonDataInterfaceCenter;
namespace OptionsCommonLibs {
	/// <summary>
	/// 价格正负转换为前景色
	/// </summary>
	public class PriceForegroundConverter : IValueConverter
	{
		/// <summary>
		/// Both colours are read from application resources when the converter is created.
		/// </summary>
		Color redColor = (Color)Application.Current.FindResource("RedColor");

		Color greenColor = (Color)Application.Current.FindResource("GreenColor");
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			Color rgb = Colors.White;
			// "--" marks a missing price and takes the white brush without parsing.
			if(value == null || "--".Equals(value.ToString()))
				return new SolidColorBrush(rgb);

			// For example, "-0.05" parses below zero and takes the green branch.
			double val = ObvaVelUtils.StringToDouble(value.ToString());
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
