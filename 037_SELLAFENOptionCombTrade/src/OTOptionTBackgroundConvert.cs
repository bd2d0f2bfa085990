/*
 * Chooses the background brush of a cell in an option T-quote row from three bound values: an int
 * column index, the row's OTOptionTCode and the current one. The current row is tinted translucent
 * blue in every column; otherwise column 0 gets a grey that lightens with LevelMonth, and other
 * columns are coloured by the OptionProperty of the call or put code.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace SELLAFEN.OptionCombTrade
{
    public class OTOptionTBackgroundConvert : IMultiValueConverter
    {
        #region Convert

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            #region Convert

            if (values.Length != 3 || values[0] == null || values[1] == null || values[2] == null)
                return Brushes.Black;
            try
            {
                // Only a boxed int index passes; anything else, such as a numeric string, gives
                // black.
                if (values[0].GetType() != typeof(int))
                    return Brushes.Black;
                var index = (int)values[0];
                var otOptionT = (OTOptionTCode)values[1];
                var curOptionT = (OTOptionTCode)values[2];
                SolidColorBrush backgroundColor = new SolidColorBrush();
                // Index 1 reads the call code and every other index the put code; column 0
                // computes it but never reads it.
                var optionCode = 1 == index ? otOptionT.COptionCode : otOptionT.POptionCode;
                //根据分组赋值虚实
                if (object.ReferenceEquals(otOptionT, curOptionT))
                {
                    backgroundColor.Opacity = 0.35;
                    backgroundColor.Color = Color.FromRgb(25, 72, 110);
                }
                else if (index == 0)
                {
                    // Grey steps by 20 per LevelMonth from 102: LevelMonth 3 gives 162, and
                    // LevelMonth 8 would give 262, capped to 255, which is white.
                    var value = 102 + 20 * otOptionT.LevelMonth;
                    if (value > 255)
                        value = 255;
                    backgroundColor.Color = Color.FromRgb((byte)value, (byte)value, (byte)value);

                }
                else
                {
                    // OptionProperty 0 is dark green, 1 is mid grey and any other value dark red.
                    if (optionCode.OptionProperty == 0)
                        backgroundColor.Color = Color.FromRgb(19, 31, 18);
                    else if (1 == optionCode.OptionProperty)
                        backgroundColor.Color = Color.FromRgb(102,102,102);
                    else
                        backgroundColor.Color = Color.FromRgb(54, 5, 1);
                }

                return backgroundColor;
            }
            catch (Exception ex)
            {
                // Failed casts of the row values end here as black.
                return Brushes.Black;
            }

            #endregion
        }

        #endregion

        #region ConvertBack

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            #region ConvertBack

            throw new NotSupportedException();
            #endregion
        }

        #endregion
    }
}
