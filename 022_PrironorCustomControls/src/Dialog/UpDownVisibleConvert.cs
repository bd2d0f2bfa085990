/*
 * Multi-value converter that decides whether an up or a down move button is shown. values[0] is
 * the item's index and values[1] the item count, and the converter parameter picks the direction.
 * Any missing or non-int value hides the button.
 */
using System;
using System.Linq;
using Prironor.Common.Public;

namespace Prironor.CustomControls.Dialog
{
    public class UpDownVisibleConvert:System.Windows.Data.IMultiValueConverter
    {
       
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null || values.Count() < 2)
            {
                return System.Windows.Visibility.Hidden;
            }
            if (!(values[0] is int) || !(values[1] is int))
            {
                return System.Windows.Visibility.Hidden;
            }
            var cnt = (int) values[1];
            // With one item or none there is nowhere to move, so both buttons are hidden.
            if (cnt<=1)
            {
                return System.Windows.Visibility.Hidden;
            }
            var i = (int) values[0];
           
                if (parameter.ToString() == "up")
                {
                    // With a count of 3, index 0 hides up, while indexes 1 and 2 show it.
                    return i <= 0 ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;    
                }
                if (parameter.ToString() == "down")
                {
                    // With a count of 3, index 2 hides down, while indexes 0 and 1 show it.
                    return (i >= cnt - 1) ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
                }
            
            // Any parameter other than up or down hides the button.
            return System.Windows.Visibility.Hidden;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
