/*
 * Picks a background brush for a correlation coefficient using tenth-wide bands, from above 0.9
 * down to -1, each band with its own fixed colour. Only values[0] is read, and any further values
 * from the multi-binding are ignored. The binding can only be one-way, since ConvertBack throws.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;

namespace SELLAFEN.HistoryImpliedVolatilityCorrelation
{
    /// <summary>
    /// 相关系数区间对应颜色
    /// </summary>
    public class CorrelationValueBackgroundConvert : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // This brush is used only in the catch block, to produce the fallback colour.
            SolidColorBrush item = new SolidColorBrush();
            try
            {
                // This is an unboxing cast, so values[0] must be a boxed double. An int, a null or
                // an unset value throws and lands in the catch, as does an empty array.
                double value = (double)values[0];
                // Every band uses strict greater-than, so a boundary value belongs to the band
                // below it: 0.9 gives Plum, 0.5 gives DodgerBlue, and exactly 0 gives BlueViolet.
                // Anything above 1 still falls into this first band.
                if (value > 0.9)
                {//1-0.9
                    return Brushes.DarkRed;
                }
                else if (value > 0.8)
                {//0.9-0.8
                    return Brushes.Plum;
                }
                else if (value > 0.7)
                {//0.8-0.7
                    return Brushes.Navy;
                }
                else if (value > 0.6)
                {//0.7-0.6
                    return Brushes.DarkGreen;
                }
                else if (value > 0.5)
                {//0.6-0.5
                    return Brushes.Teal;
                }
                else if (value > 0.4)
                {//0.5-0.4
                    return Brushes.DodgerBlue;
                }
                else if (value > 0.3)
                {//0.4-0.3
                    return Brushes.DarkSlateGray;
                }
                else if (value > 0.2)
                {//0.3-0.2
                    return Brushes.RoyalBlue;
                }
                else if (value > 0.1)
                {//0.2-0.1
                    return Brushes.DimGray;
                }
                else if (value > 0)
                {//0.1-0
                    return Brushes.Maroon;
                }
                else if (value > -0.1)
                {//0 - -0.1
                    return Brushes.BlueViolet;
                }
                else if (value > -0.2)
                {//-0.1 - -0.2
                    return Brushes.SaddleBrown;
                }
                else if (value > -0.3)
                {//-0.2 - -0.3
                    return Brushes.MediumBlue;
                }
                else if (value > -0.4)
                {//-0.3 - -0.4
                    return Brushes.Brown;
                }
                else if (value > -0.5)
                {//-0.4 - -0.5
                    return Brushes.MediumOrchid;
                }
                else if (value > -0.6)
                {//-0.5 - -0.6
                    return Brushes.Orchid;
                }
                else if (value > -0.7)
                {//-0.6 - -0.7
                    return Brushes.Violet;
                }
                else if (value > -0.8)
                {//-0.7 - -0.8
                    return Brushes.Salmon;
                }
                else if (value > -0.9)
                {//-0.8 - -0.9
                    return Brushes.Gold;
                }
                else if (value >= -1)
                {//-0.9 - -1
                    return Brushes.Blue;
                }
                else
                {
                    // This branch is reached for values below -1 and for NaN.
                    return Brushes.SlateGray;
                }
            }
            catch (Exception)
            {
                // The assignment sets the brush's colour to dark grey, and its result, the Color
                // value, is what gets returned.
                return item.Color = System.Windows.Media.Color.FromRgb(47, 47, 47);
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
