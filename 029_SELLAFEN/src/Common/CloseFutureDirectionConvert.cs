/*
 * Builds the two choices offered for closing a position. Given a direction string, it returns the
 * two FutureDirections names opposite to it in a new collection for a bound list.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Collections.ObjectModel;

namespace SELLAFEN.Common
{
    [ValueConversion(typeof(string), typeof(ObservableCollection<string>))]
    public class CloseFutureDirectionConvert : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((string)value == null)
            {
                return null;
            }
            string strValue = (string)value;
            ObservableCollection<string> data = new ObservableCollection<string>();
            // This is a substring test, so any text containing the Buy member's name yields
            // SellClose and SellBuild. Every other string, including an empty one, yields BuyClose
            // and BuyBuild.
            if (strValue.Contains(SecurityBsDirectionEnum.Buy.ToString()))
            {
                data.Add(FutureDirections.SellClose.ToString());
                data.Add(FutureDirections.SellBuild.ToString());
            }
            else
            {
                data.Add(FutureDirections.BuyClose.ToString());
                data.Add(FutureDirections.BuyBuild.ToString());
            }
 
            // A new collection is made on each call, so no two bindings share one list.
            return data;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
