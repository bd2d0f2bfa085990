using System;
using System.Windows.Data;
using System.Windows;

using Prironor.Common.Converters;

namespace Prironor.Plugin.Trade.UcExtend
{
    /// <summary>
    /// The parameter picks which radio button or panel the bound hedge value drives: rd_tb, rd_tl
    /// and rd_bd give a checked state, the _v variants give a Visibility.
    /// </summary>
    class UCHedgeConverter2 : IValueConverter
    {

        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value may be boxed as the char code or as the HedgeModelType; each is
            // read as the other through the enum's char values.
            var inHedgeValue = value is char ? (char)value : (char)(DataModel.Common.HedgeModelType)value;
            var innerVal = (DataModel.Common.HedgeModelType)inHedgeValue;
            if (parameter.ToString() == "rd_tb")
            {
                if (inHedgeValue == '1')
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (parameter.ToString() == "rd_tl")
            {
                if (inHedgeValue == '2')
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            else if (parameter.ToString() == "rd_bd")
            {
                if (inHedgeValue == '4')
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            else if (parameter.ToString() == "rd_tb_v")
            {
                if (innerVal == DataModel.Common.HedgeModelType.BuyHedge ||
                    innerVal == DataModel.Common.HedgeModelType.SellHedge)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }

            else if (parameter.ToString() == "rd_tl_v")
            {
                if (innerVal == DataModel.Common.HedgeModelType.SellHedge)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }

            else if (parameter.ToString() == "rd_bd_v")
            {
                if (innerVal == DataModel.Common.HedgeModelType.Combination)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }

            // Unknown parameters yield null.
            return null;
        }

        /// <summary>
        /// Only a checked button writes its code back; an unchecked one, or an unknown parameter,
        /// leaves the bound value as it is, so the button unchecked by another in its group does
        /// not overwrite the code that one wrote.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool sel = (bool)value;
            if (sel)
            {
                if (parameter.ToString() == "rd_tb")
                {
                    return '1';
                }
                else if (parameter.ToString() == "rd_tl")
                {
                    return '2';
                }
                else if (parameter.ToString() == "rd_bd")
                {
                    return '4';
                }

            }
            return Binding.DoNothing;
        }

        #endregion
    }
}
