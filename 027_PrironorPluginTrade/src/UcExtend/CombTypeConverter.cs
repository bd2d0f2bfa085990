/*
 * Maps a CombinationType to a Visibility, with the converter parameter naming which control asks.
 * "radio" is hidden for MarketMakerComb and "textblock" is shown only for it, so exactly one of
 * the pair is visible, and Hidden keeps each control's layout space. "kp", "strategy" and "hedge"
 * collapse for LockedPair, while "combi" is shown only for it. Any other parameter gets Visible.
 */
using System;
using System.Windows;
using System.Windows.Data;

using Prironor.DataModel.Common;

namespace Prironor.Plugin.Trade.UcExtend
{
    public class CombTypeConverter : IValueConverter
    {
        /// <summary>
        /// Preconditions: value must unbox to CombinationType and parameter must be a non-null
        /// string, or the cast or CompareTo throws before any branch.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            CombinationType curType = (CombinationType)value;
            string type = parameter as string;
            if (type.CompareTo("radio") == 0)
            {
                if (curType == CombinationType.MarketMakerComb)
                {
                    return Visibility.Hidden;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
            else if (type.CompareTo("textblock") == 0)
            {
                if (curType == CombinationType.MarketMakerComb)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Hidden;
                }
            }
            else if (type.CompareTo("kp") == 0)
            {
                // Collapsed, unlike the Hidden used for the radio pair, gives up the control's
                // space so the neighbouring fields close up.
                if (curType == CombinationType.LockedPair)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
            else if (type.CompareTo("strategy") == 0)
            {
                if (curType == CombinationType.LockedPair)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
            else if (type.CompareTo("hedge") == 0)
            {
                if (curType == CombinationType.LockedPair)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
            else if (type.CompareTo("combi") == 0)
            {
                if (curType == CombinationType.LockedPair)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
            return Visibility.Visible;
        }

        /// <summary>
        /// One-way only: a TwoWay binding with this converter throws when the target changes.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
