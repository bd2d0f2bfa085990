/*
 * Colors the header figures. Null and the listed placeholder strings get white. Any other text is
 * parsed as a number, with a trailing percent sign dropped first, and the result picks one color
 * above zero, another below zero and white at exactly zero.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;
using CommonDataInterfaceCenter;

namespace StrategicPortfolioTrading
{
    /// <summary>
    /// 头部5个数据用的颜色转换器
    /// 大于0取颜色 #F7472B
    /// 小于0取颜色 #32B582
    /// </summary>
    public class HeadDataColorConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Color color = Colors.White;
            // The placeholders are compared against the value's ToString, so they skip parsing
            // entirely and keep the initial white.
            if (value == null || "--".Equals(value.ToString()) || "-".Equals(value.ToString()) || "无限".Equals(value.ToString()))
            {
                return new SolidColorBrush(color);
            }
            double dNum;
            if (value.ToString().Contains("%"))
            {
                // Cuts off the last character, so "-1.25%" is parsed as "-1.25" and takes the
                // below-zero color.
                dNum = ObvaVelUtils.StringToDouble(value.ToString().Substring(0, value.ToString().Length - 1));
            }
            else
            {
                dNum = ObvaVelUtils.StringToDouble(value.ToString());
            }
            // Exactly zero leaves the initial white, as does any text that StringToDouble turns
            // into 0.
            if (dNum > 0.00)
            {
                color = (Color)ColorConverter.ConvertFromString("#F7472B");
            }
            else if (dNum < 0.00)
            {
                color = (Color)ColorConverter.ConvertFromString("#32B582");
            }
            return new SolidColorBrush(color);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
