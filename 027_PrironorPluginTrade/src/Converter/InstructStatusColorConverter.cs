/*
 * Turns an instruction status character into the brush that colours it: '1' orange, '3' the
 * BlueColor resource, '4' red, '5' green, and gray for '2', '6' and every other character.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

using Prironor.DataModel.Rsponse;
using Prironor.Common.Utilities;
using System.Windows;

namespace Prironor.Plugin.Trade.Converter
{
    class InstructStatusColorConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed char; the unboxing cast throws for any other type, null
            // included.
            switch ((char)value)
            {
                case '1':
                    // Every call creates a new brush rather than reusing a shared one.
                    return new SolidColorBrush(Colors.Orange);
                case '2':
                    return new SolidColorBrush(Colors.Gray);
                case '3':
                    return new SolidColorBrush(ResourceUtility.LoadResource<Color>("BlueColor"));
                case '4':
                    return new SolidColorBrush(Colors.Red);
                case '5':
                    return new SolidColorBrush(Colors.Green);
                case '6':
                    return new SolidColorBrush(Colors.Gray);
                default:
                    return new SolidColorBrush(Colors.Gray);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IValueConverter Members
    }
}
