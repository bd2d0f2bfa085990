/*
 * Supplies WPF binding converters and validation rules for the trade screens. HqConverter looks up
 * the latest market snapshot in PublicDataService for a bound code and security type. Depending on
 * the converter parameter, it turns a price into a colour, a change percentage, a depth-bar width
 * or a bid/ask background. TradeConverter and UCHedgeConvert map single-character order codes to
 * radio states, labels, styles and visibility, and map them back. TriggerTypeConvertre maps
 * trigger names to display labels in both directions, and the two rules check a minimum quantity
 * and a price range.
 */
using System;
using System.Collections.Generic;
using HSUCF.WPF.Core.Interface;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using HSUCF.WPF.Controls;
using Prironor.DataModel.Common;
using System.Windows.Data;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Common.Utilities;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using HSUCF.WPF.Controls.Behaviors;
using System.Globalization;
using Prironor.Business.Core.Services;
using HSUCF.WPF.Controls.Helpers;

namespace Prironor.Plugin.Trade.UcExtend
{
    /// <summary>
    /// The mode depends on the number of bound values. Exactly two values are a pass-through of the
    /// first value. Three or more values, together with a parameter, start a market lookup. Any
    /// other shape yields the empty string.
    /// </summary>
    public class HqConverter : IMultiValueConverter 
    {
        /// <summary>
        /// 行情转换器
        /// </summary>
        /// <param name="values">values[0]证券代码，values[1]最新价|数量，values[2]证券类型</param>
        /// <param name="targetType"></param>
        /// <param name="parameter">
        /// 1."color"表示最新价价格颜色改变
        /// 2."colorPercent"表示涨跌幅颜色改变
        /// 3."width"表示委买数量、委卖数量百分比
        /// 4."bgcolor"表示五档行情买卖盘口
        /// 5."percent"表示涨跌幅
        /// </param>
        /// <param name="culture"></param>
        /// <returns></returns>
        private double MaxLength = 65;

        /// <summary>
        /// Colours are ARGB hex strings that ColorConverter parses each time a brush is built.
        /// Black has only six digits, which ColorConverter reads as an opaque RGB value.
        /// </summary>
        string LightPink = "#FFFFB6C1";
        string LightGreen = "#FF90EE90";
        string Red = "#FFFF0000";
        string Green = "#FF008000";
        string Black = "#404040";

        /// <summary>
        /// The result may be a Brush, a double, an int or a string, depending on the parameter and
        /// the branch taken. The bound target property must therefore accept whatever its parameter
        /// produces, including the empty string returned on failure.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string defaultStr = string.Empty;

            // In the two-value case, values[0] is returned as text, except that an integer 0
            // paired with "UserComb" becomes "-". For example, ("0", "UserComb") gives "-", ("0",
            // "Other") gives "0", and ("5", "UserComb") gives "5".
            if (values != null &&
                values.Length == 2)
            {
                string value = System.Convert.ToString(values[0]);
                int result;
                if (int.TryParse(value, out result))
                {
                    if (System.Convert.ToString(values[1]) == "UserComb" &&
                        result == 0)
                    {
                        value = "-";
                    }
                }

                return value;
            }


            // Market mode needs a code, a price and a security type, plus a parameter naming the
            // output. Any values beyond the third are ignored.
            if(values == null ||
               values.Length < 3 ||
               parameter == null)
            {
                return defaultStr;
            }
            if (string.IsNullOrEmpty(System.Convert.ToString(values[0])) ||
                string.IsNullOrEmpty(System.Convert.ToString(values[1])) ||
                string.IsNullOrEmpty(System.Convert.ToString(values[2])))
            {
                return defaultStr;
            }

            string code = values[0].ToString();
            double newPrice = 0;
            if(!double.TryParse(values[1].ToString(), out newPrice))
            {
                return defaultStr;
            }

            string eSecurityType = values[2].ToString();
            // The snapshot is the latest one PublicDataService holds for this code and type. When
            // no snapshot is held, every parameter yields the empty string.
            RspQryHQSnapshot rspHq = PublicDataService.GetInstance().GetLastHQ(code, eSecurityType);
            if (rspHq == null)
            {
                return defaultStr;
            }

            double lastPx = rspHq.LastPx;
            double prevSettlement = rspHq.PrevSettlement;
            List<FiveRangeHQ> buyRanges = rspHq.BidGrd;
            List<FiveRangeHQ> sellRanges = rspHq.OfferGrp;

            string parameterStr = parameter.ToString();

            // color compares the bound price, not the snapshot's LastPx, with the previous
            // settlement. With PrevSettlement 10.00, a price of 10.50 gives Red, 9.80 gives Green
            // and 10.00 gives Black.
            if (parameterStr == "color")
            {
                if (newPrice > prevSettlement)
                {
                    defaultStr = Red;
                }
                else if (newPrice < prevSettlement)
                {
                    defaultStr = Green;
                }
                else
                {
                    defaultStr = Black;
                }

                return new SolidColorBrush((Color)ColorConverter.ConvertFromString(defaultStr));
            }
            else if (parameterStr == "colorPercent")
            {
                // colorPercent uses the snapshot's LastPx, and only the sign of the result
                // matters. With PrevSettlement 0, a positive LastPx gives infinity and Red, while
                // a LastPx of 0 gives NaN, which fails both comparisons and lands on Black.
                double percent = (lastPx - prevSettlement) * 100 / prevSettlement;
                if(percent > 0)
                {
                    defaultStr = Red;
                }
                else if(percent < 0)
                {
                    defaultStr = Green;
                }
                else
                {
                    defaultStr = Black;
                }
                return new SolidColorBrush((Color)ColorConverter.ConvertFromString(defaultStr));
            }
            else if (parameterStr == "width")
            {
                // width gives the bar length for the depth level at the bound price, scaled so the
                // largest amount on that side spans MaxLength (65). For example, buy amounts 200,
                // 500 and 100, with the price on the 200 level, give 200 / 500 * 65 = 26.
                double maxNum = 0D;
                double selectNum = 0D;
                //判断委买价格是否存在于委买的六档行情中，若不存在，则委买数量为0
                bool bExistInBuyFiveLimit = false;
                bool bExistInSellFiveLimit = false;

                foreach (FiveRangeHQ fiveRangeHQ in buyRanges)
                {
                    // Prices match when they differ by less than 0.00001. If several levels match,
                    // the amount of the last matching level is kept.
                    if (Math.Abs(newPrice - fiveRangeHQ.EntrustPx) < 0.00001)
                    {
                        bExistInBuyFiveLimit = true;
                        selectNum = fiveRangeHQ.TotalEntrustAmount;
                    }
                    if (fiveRangeHQ.TotalEntrustAmount > maxNum)
                    {
                        maxNum = fiveRangeHQ.TotalEntrustAmount;
                    }
                }
                // When the price is not on the buy side, or every buy amount is 0, the sell side
                // is searched using its own maximum. A price found on neither side gives the int
                // 0.
                if (bExistInBuyFiveLimit && maxNum > 0)
                {
                    return (selectNum / maxNum) * MaxLength;
                }
                else
                {
                    maxNum = 0D;
                    foreach (FiveRangeHQ fiveRangeHQ in sellRanges)
                    {
                        if (Math.Abs(newPrice - fiveRangeHQ.EntrustPx) < 0.00001)
                        {
                            bExistInSellFiveLimit = true;
                            selectNum = fiveRangeHQ.TotalEntrustAmount;
                        }
                        if (fiveRangeHQ.TotalEntrustAmount > maxNum)
                        {
                            maxNum = fiveRangeHQ.TotalEntrustAmount;
                        }
                    }
                    if (bExistInSellFiveLimit && maxNum > 0)
                    {
                        return (selectNum / maxNum) * MaxLength;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            else if (parameterStr == "bgcolor")
            {
                // bgcolor checks the buy side first, so a price that appears on both sides gets
                // LightPink. A price on neither side falls through to the empty string.
                foreach (FiveRangeHQ fiveRangeHQ in buyRanges)
                {
                    if (Math.Abs(newPrice - fiveRangeHQ.EntrustPx) < 0.00001)
                    {
                        return new SolidColorBrush((Color)ColorConverter.ConvertFromString(LightPink));
                    }
                }

                foreach (FiveRangeHQ fiveRangeHQ in sellRanges)
                {
                    if (Math.Abs(newPrice - fiveRangeHQ.EntrustPx) < 0.00001)
                    {
                        return new SolidColorBrush((Color)ColorConverter.ConvertFromString(LightGreen));
                    }
                }
            }
            else if (parameterStr == "percent")
            {
                // percent returns "-" when the previous settlement is zero. Otherwise it rounds to
                // two places, away from zero, and appends a percent sign. For example,
                // PrevSettlement 3.00 and LastPx 3.10 give 3.333…, which becomes "3.33%".
                if (prevSettlement == 0)
                {
                    return "-";
                }
                return System.Convert.ToString(Math.Round((lastPx - prevSettlement) / prevSettlement * 100, 2, MidpointRounding.AwayFromZero) + "%");
            }

            return defaultStr;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings are supported.
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// 最小量变化规则校验
    /// </summary>
    public class MinnumValidationRule : ValidationRule
    {
        /// <summary>
        /// Quantities below 0.999999 fail, so a value a rounding error short of 1 still counts as
        /// 1: "0.5" fails and "1" passes. Text that does not parse as a number passes. A null value
        /// throws on ToString inside the try, and the catch turns that into a failure.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            try
            {
                double d;
                if (double.TryParse(value.ToString(), out d))
                {
                    if (d < 0.999999)
                    {
                        return new ValidationResult(false, "");
                    }
                }
            }
            catch
            {
                return new ValidationResult(false, "");
            }

            return new ValidationResult(true, null);
        }
    }

    /// <summary>
    /// 委买价格限制跌停限制校验
    /// </summary>
    public class UpDownPriceValidationRule : ValidationRule
    {
        /// <summary>
        /// Both limits are set from outside before validation runs, and they default to 0.
        /// </summary>
        public double UpPrice
        {
            set;
            get;
        }

        public double DownPrice
        {
            set;
            get;
        }

        /// <summary>
        /// Equal limits, including both still at 0, turn the check off. Otherwise the range is
        /// inclusive: with DownPrice 9.00 and UpPrice 11.00, 11.00 passes and 11.01 fails. The
        /// failure message is formatted from the price, the upper limit and the lower limit, in
        /// that order. Text that does not parse as a number passes.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            double d;
            if (double.TryParse(value.ToString(), out d))
            {
                if (DownPrice == UpPrice)
                {
                    return new ValidationResult(true, "");
                }

                if (d < DownPrice || d > UpPrice)
                {
                    return new ValidationResult(false, string.Format(Prironor.Common.Utilities.ResourceUtility.LoadString("strTradePriceOutOfUpDownLimit"), d, UpPrice, DownPrice));
                }
            }

            return new ValidationResult(true, null);
        }
    }

    /// <summary>
    /// 交易下单转换器
    /// </summary>
    public class TradeConverter : IValueConverter
    {
        /// <summary>
        /// parameter参数:
        /// "rd_b"表示isBuy,
        /// "rd_s"表示isSell,
        /// "rd_o"表示isOpen,
        /// "rd_c"表示isClose,
        /// "fpl"表示FixedProfitAndLoss2Des,
        /// "bt_style"表示BtnStyleByOperation
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Each rd_ case casts value to char and tests one code: rd_b, rd_o and rd_tb check
            // '1', rd_s and rd_c check '2', and rd_ct checks '4'. A value that is not a boxed char
            // throws InvalidCastException.
            if (parameter.ToString() == "rd_b")
            {
                if ((char)value == '1')
                {
                    return true;
                }
                return false;
            }
            else if (parameter.ToString() == "rd_s")
            {
                if ((char)value == '2')
                {
                    return true;
                }
                return false;
            }
            else if (parameter.ToString() == "rd_o")
            {
                if ((char)value == '1')
                {
                    return true;
                }
                return false;
            }
            else if (parameter.ToString() == "rd_c")
            {
                if ((char)value == '2')
                {
                    return true;
                }
                return false;
            }
            else if (parameter.ToString() == "rd_ct")
            {
                if ((char)value == '4')
                {
                    return true;
                }
                return false;
            }

            else if (parameter.ToString() == "fpl")
            {
                // fpl maps the codes '0' to '3' to price-type labels taken from resources. Any
                // other code falls out of the chain and returns null, as does an unknown
                // parameter.
                if ((char)value == '0')
                {
                    return ResourceUtility.LoadString("strTradeLimitPrice");
                }
                else if ((char)value == '1')
                {
                    return ResourceUtility.LoadString("strArbOpponetPrice");
                }
                else if ((char)value == '2')
                {
                    return ResourceUtility.LoadString("strArbQueuePrice");
                }
                else if ((char)value == '3')
                {
                    return ResourceUtility.LoadString("strMarketPrice");
                }
            }
            else if (parameter.ToString() == "bs")
            {
                // bs gives the buy label for '1' and the sale label for '2'. Any other code
                // returns null.
                if ((char)value == '1')
                {
                    return ResourceUtility.LoadString("strBuy");
                }
                else if ((char)value == '2')
                {
                    return ResourceUtility.LoadString("strSale");

                }
            }
            else if (parameter.ToString() == "at")
            {
                // Unlike the other cases, at expects a boolean rather than a char.
                if((bool)value)
                {
                    return ResourceUtility.LoadString("strAuto");
                }
                else
                {
                    return ResourceUtility.LoadString("strOpenClose");
                }
            }
            else if (parameter.ToString() == "rd_tb")
            {
                if ((char)value == '1')
                {
                    return true;
                }
                return false;
            }
            else if (parameter.ToString() == "bt_style")
            {
                // Any code other than '1', not only '2', gets the sale button style.
                if ((char)value == '1')
                {
                    return ResourceUtility.LoadResource<Style>("TradeBuyBtn");
                }
                else
                {
                    return ResourceUtility.LoadResource<Style>("TradeSaleBtn");
                }
            }


            return null;
        }

        /// <summary>
        /// A radio button writes its code back only when it is checked. An unchecked button returns
        /// null, and so does a parameter with no write-back case, such as fpl or rd_tb.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter.ToString() == "rd_b")
            {
                if ((bool)value)
                {
                    return '1';
                }
            }
            else if (parameter.ToString() == "rd_s")
            {
                if ((bool)value)
                {
                    return '2';
                }
            }
            else if (parameter.ToString() == "rd_o")
            {
                if ((bool)value)
                {
                    return '1';
                }
            }
            else if (parameter.ToString() == "rd_c")
            {
                if ((bool)value)
                {
                    return '2';
                }
            }
            else if (parameter.ToString() == "rd_ct")
            {
                if ((bool)value)
                {
                    return '4';
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Maps trigger-type names to fixed Chinese display labels and back. The two methods are exact
    /// inverses for the five known names. Anything else, including null, maps to the "None" pair.
    /// </summary>
    public class TriggerTypeConvertre : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a string throws InvalidCastException here. A null value passes
            // the cast and ends at the default label.
            string triggerType = (string)value;
            if (triggerType == "None")
            {
                return "无";
            }
            else if (triggerType == "Condition")
            {
                return "条件单";
            }
            else if (triggerType == "LoopOrder")
            {
                return "循环单";
            }
            else if (triggerType == "LossOrder")
            {
                return "止损盈单";
            }
            else if (triggerType == "Grid")
            {
                return "网格策略";
            }
            return "无";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string triggerType = (string)value;
            if (triggerType == "无")
            {
                return "None";
            }
            else if (triggerType == "条件单")
            {
                return "Condition";
            }
            else if (triggerType == "循环单")
            {
                return "LoopOrder";
            }
            else if (triggerType == "止损盈单")
            {
                return "LossOrder";
            }
            else if (triggerType == "网格策略")
            {
                return "Grid";
            }
            return "None";
        }

        #endregion
    }

    /// <summary>
    /// Drives the hedge-mode radio buttons. The rd_tb, rd_tl and rd_bd parameters test a char code
    /// ('1', '2' and '4'). The matching _v parameters turn a HedgeModelType into a Visibility.
    /// </summary>
    public class UCHedgeConvert : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter.ToString() == "rd_tb")
            {
                if ((char)value == '1')
                {
                    return true;
                }
                return false;
            }
            else if (parameter.ToString() == "rd_tl")
            {
                if ((char)value == '2')
                {
                    return true;
                }
                return false;
            }
            else if (parameter.ToString() == "rd_bd")
            {
                if ((char)value == '4')
                {
                    return true;
                }
                return false;
            }
            else if (parameter.ToString() == "rd_tb_v")
            {
                HedgeModelType Condition = (HedgeModelType)value;
                // Under Arbitrage, both the rd_tb and rd_tl buttons are visible. Under Hedge, only
                // rd_tb is visible, and under IndexArbitrage only rd_bd is.
                if (Condition == HedgeModelType.Hedge || Condition == HedgeModelType.Arbitrage)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
            else if (parameter.ToString() == "rd_tl_v")
            {
                if ((HedgeModelType)value == HedgeModelType.Arbitrage)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
            else if (parameter.ToString() == "rd_bd_v")
            {
                if ((HedgeModelType)value == HedgeModelType.IndexArbitrage)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
            // An unknown parameter returns null.
            return null;
        }

        /// <summary>
        /// An unchecked radio leaves the bound value as it is, so the button unchecked by another in
        /// its group does not overwrite the code that one wrote; an unknown parameter yields '0'.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter.ToString() == "rd_tb")
            {
                if ((bool)value)
                {
                    return '1';
                }
                return Binding.DoNothing;
            }
            else if (parameter.ToString() == "rd_tl")
            {
                if ((bool)value)
                {
                    return '2';
                }
                return Binding.DoNothing;
            }
            else if (parameter.ToString() == "rd_bd")
            {
                if ((bool)value)
                {
                    return '4';
                }
                return Binding.DoNothing;
            }

            return '0';

        }

        #endregion
    }
}
