/*
 * Converts between single-character trade codes, enum values and display text for WPF bindings,
 * with each converter's behaviour chosen by the ConverterParameter string. StrConvert maps the Kp
 * and Bs codes to localized strings through ResourceUtility and back again. ConditionMerge builds
 * summary text for a ConditionInfo's trigger or for its stop-loss and stop-profit values.
 * StyConvert turns a StopLossType into a Visibility, label text or a lower bound.
 * CoditionInfoContainer is a separate store that groups ConditionInfo objects by condition type
 * and then by ConditionID.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Two-way converter in which Convert and ConvertBack use the same code-to-resource-key table.
    /// ConvertBack tests the keys in order, so the first key whose loaded text equals the input
    /// wins.
    /// </summary>
    public class StrConvert : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string retString = "未知";
            if (value == null || parameter == null)
            {
                return retString;
            }

            char value1;
            // TryParse succeeds only for a one-character string, and on failure value1 becomes
            // '\0', which matches no branch. For example, "12" or an empty string yields the 未知
            // default.
            char.TryParse(value.ToString(), out value1);
            // "Kp" knows codes '1', '2' and '4', and "Bs" knows '1' and '2'. Any other parameter
            // or code leaves retString as 未知.
            if (parameter.ToString() == "Kp")
            {
                if (value1 == '1')
                {
                    retString = ResourceUtility.LoadString("strTradeKPOpen");
                }
                else if (value1 == '2')
                {
                    retString = ResourceUtility.LoadString("strTradeKPClose");
                }
                else if (value1 == '4')
                {
                    retString = ResourceUtility.LoadString("strTradeKPCloseToday");
                }
            }
            else if (parameter.ToString() == "Bs")
            {
                if (value1 == '1')
                {
                    retString = ResourceUtility.LoadString("strArbBuy");
                }
                else if (value1 == '2')
                {
                    retString = ResourceUtility.LoadString("strArbSell");
                }
            }

            return retString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The result is a char, and it is '0' when nothing matches, including for null input.
            char retString = '0';
            if (value == null || parameter == null)
            {
                return retString;
            }

            string textValue = value.ToString();
            // For a ComboBoxItem, its Content text is compared instead of the item's own ToString.
            if (value is ComboBoxItem)
            {
                textValue = ((ComboBoxItem)value).Content.ToString();
            }

            if (parameter.ToString() == "Kp")
            {
                if (textValue == ResourceUtility.LoadString("strTradeKPOpen"))
                {
                    retString = '1';
                }
                else if (textValue == ResourceUtility.LoadString("strTradeKPClose"))
                {
                    retString = '2';
                }
                else if (textValue == ResourceUtility.LoadString("strTradeKPCloseToday"))
                {
                    retString = '4';
                }
            }
            else if (parameter.ToString() == "Bs")
            {
                if (textValue == ResourceUtility.LoadString("strArbBuy"))
                {
                    retString = '1';
                }
                else if (textValue == ResourceUtility.LoadString("strArbSell"))
                {
                    retString = '2';
                }
            }

            return retString;

        }
        #endregion
    }

    /// <summary>
    /// One-way converter for ConditionInfo summaries. Parameter "0" describes the trigger, "1" the
    /// stop-loss value and "2" the stop-profit value. It returns null for a non-ConditionInfo
    /// value, a null or unlisted parameter, or a stop-loss type the chosen branch does not handle.
    /// </summary>
    public class ConditionMerge : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ConditionInfo condInfo = value as ConditionInfo;
            string retStr = null;
            if (condInfo == null || parameter == null)
            {
                return retStr;
            }

            // Equals here is object equality, so it matches only the string "0", not for example
            // the int 0.
            if (parameter.Equals("0"))
            {
                switch (condInfo.CDType)
                {
                    case CoditionType.price:
                        // The label, the comparison expression and the price are concatenated with
                        // no separator.
                        retStr = ResourceUtility.LoadString("strTradeCondPrice") + condInfo.LastExpress + condInfo.LastPriceEx;
                        break;

                    case CoditionType.time:
                        retStr = ResourceUtility.LoadString("strTradeCondTime") + condInfo.TriggerTime.ToString("HH:mm:ss");
                        break;

                    case CoditionType.fromOpenTriggerOrder:
                        retStr = ResourceUtility.LoadString("strTradeOpenTriggerOrder");
                        break;

                    case CoditionType.manual:
                        retStr = ResourceUtility.LoadString("strTradeManualTriggerOrder");
                        break;
                }

                // A non-manual condition with IsAdditional appends the additional expression and
                // price after two spaces. A CDType missing from the switch leaves retStr null, and
                // appending to null yields just the appended text.
                if (condInfo.IsAdditional && (condInfo.CDType != CoditionType.manual))
                {
                    retStr += "  " + condInfo.AddPriceExpress + condInfo.AddPriceEx;
                }
            }
            else if (parameter.Equals("1"))
            {
                // SellStayBuyDecrease and NewStayPriceDecrease use the spread label, while
                // PriceLostProfitIncrease and FullEyeShotOrderPrice use the price label. All four
                // show LLossPrice.
                switch (condInfo.SLType)
                {
                    case StopLossType.SellStayBuyDecrease:
                    case StopLossType.NewStayPriceDecrease:
                        retStr = string.Format("{0}:{1}", ResourceUtility.LoadString("strStopLossSpread"), condInfo.LLossPrice);
                        break;

                    case StopLossType.PriceLostProfitIncrease:
                        retStr = string.Format("{0}:{1}", ResourceUtility.LoadString("strStopLossPrice"), condInfo.LLossPrice);
                        break;

                    case StopLossType.FullEyeShotOrderPrice:
                        retStr = string.Format("{0}:{1}", ResourceUtility.LoadString("strStopLossPrice"), condInfo.LLossPrice);
                        break;
                    default:
                        retStr = null;
                        break;
                }
            }
            else if (parameter.Equals("2"))
            {
                // SellStayBuyDecrease and BuyStayBuyIncrease use the spread label, while
                // PriceLostProfitIncrease and NewStayPriceIncrease use the price label. All four
                // show LProfitPrice.
                switch (condInfo.SLType)
                {
                    case StopLossType.SellStayBuyDecrease:
                    case StopLossType.BuyStayBuyIncrease:
                        retStr = string.Format("{0}:{1}", ResourceUtility.LoadString("strStopProfitSpread"), condInfo.LProfitPrice);
                        break;
                    case StopLossType.PriceLostProfitIncrease:
                        retStr = string.Format("{0}:{1}", ResourceUtility.LoadString("strStopProfitPrice"), condInfo.LProfitPrice);
                        break;
                    case StopLossType.NewStayPriceIncrease:
                        retStr = string.Format("{0}:{1}", ResourceUtility.LoadString("strStopProfitPrice"), condInfo.LProfitPrice);
                        break;
                    default:
                        retStr = null;
                        break;
                }
            }
            return retStr;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }

    /// <summary>
    /// One-way converter driven by a StopLossType. "lv"/"pv" give the Visibility of the loss and
    /// profit parts, "lc"/"pc" give their label text, and "min" gives a lower bound. A
    /// non-StopLossType value, a null parameter or an unknown key returns Binding.DoNothing, so the
    /// target keeps its current value.
    /// </summary>
    public class StyConvert : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is StopLossType))
            {
                return System.Windows.Data.Binding.DoNothing;
            }

            StopLossType val = (StopLossType)value;
            if (parameter == null)
            {
                return System.Windows.Data.Binding.DoNothing;
            }

            switch (parameter.ToString())
            {
                case "lv":
                    if (val == StopLossType.BuyStayBuyIncrease
                     || val == StopLossType.FullEyeShotOrderProfit
                     || val == StopLossType.NewStayPriceIncrease)
                    {
                        return System.Windows.Visibility.Collapsed;
                    }

                    return System.Windows.Visibility.Visible;
                case "lc":
                    if (val == StopLossType.PriceLostProfitIncrease
                     || val == StopLossType.FullEyeShotOrderPrice)
                    {
                        return ResourceUtility.LoadString("strStopLossPrice");
                    }

                    return ResourceUtility.LoadString("strStopLossSpread");

                case "pv":
                    if (val == StopLossType.FullEyeShotOrderProfit
                     || val == StopLossType.NewStayPriceDecrease
                     || val == StopLossType.FullEyeShotOrderPrice)
                    {
                        return System.Windows.Visibility.Collapsed;
                    }

                    return System.Windows.Visibility.Visible;
                case "pc":
                    if (val == StopLossType.PriceLostProfitIncrease
                     || val == StopLossType.NewStayPriceIncrease)
                    {
                        return ResourceUtility.LoadString("strStopProfitPrice");
                    }

                    return ResourceUtility.LoadString("strStopProfitSpread");

                case "stv":
                    if (!(value is char))
                    {
                        return System.Windows.Data.Binding.DoNothing;
                    }

                    if ((char)value == '1')
                    {
                        return System.Windows.Visibility.Visible;
                    }

                    return System.Windows.Visibility.Collapsed;
                // PriceLostProfitIncrease, NewStayPriceIncrease and FullEyeShotOrderPrice give
                // double.MinValue, and other types give the int 0, so the boxed result type
                // depends on the case.
                case "min":
                    if (value is StopLossType)
                    {
                        StopLossType sltyp = (StopLossType)value;
                        if (sltyp == StopLossType.PriceLostProfitIncrease
                         || sltyp == StopLossType.NewStayPriceIncrease
                         || sltyp == StopLossType.FullEyeShotOrderPrice)
                        {
                            return double.MinValue;
                        }

                        return 0;

                    }

                    return System.Windows.Data.Binding.DoNothing;

            }

            return System.Windows.Data.Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
    /// <summary>
    /// Two-level store keyed by CDType.ToString() and then by ConditionID. Adding a condition with
    /// an existing type and ID replaces the earlier entry.
    /// </summary>
    class CoditionInfoContainer
    {
        public CoditionInfoContainer()
        {
            AllConditionDic = new System.Collections.Concurrent.ConcurrentDictionary<string, System.Collections.Concurrent.ConcurrentDictionary<string, ConditionInfo>>();
        }
        public void AddConditionInfo(ConditionInfo info)
        {
            if (info == null)
            {
                return;
            }
            string key = info.CDType.ToString();

            // The inner dictionary is created on the first use of a type, so GetConditionInfo
            // returns null for a type that was never added.
            if (!AllConditionDic.ContainsKey(key))
            {
                AllConditionDic[key] = new System.Collections.Concurrent.ConcurrentDictionary<string, ConditionInfo>();
            }
            AllConditionDic[key][info.ConditionID] = info;

        }
        /// <summary>
        /// Removal uses the info's current CDType and ConditionID. If CDType differs from the value
        /// used when adding, the entry stays in its old group. An inner dictionary is kept even
        /// after its last entry is removed.
        /// </summary>
        public void DelConditionInfo(ConditionInfo info)
        {
            string key = info.CDType.ToString();
            ConditionInfo tmpInfo;
            if (AllConditionDic.ContainsKey(key))
            {
                AllConditionDic[key].TryRemove(info.ConditionID, out tmpInfo);
            }
        }
        /// <summary>
        /// Returns the stored inner dictionary itself, so callers see later additions and removals.
        /// </summary>
        public System.Collections.Concurrent.ConcurrentDictionary<string, ConditionInfo> GetConditionInfo(CoditionType type)
        {
            if (AllConditionDic.ContainsKey(type.ToString()))
            {
                return AllConditionDic[type.ToString()];
            }
            return null;
        }
        /// <summary>
        /// Returns the outer dictionary itself, which ClearAllData empties in place.
        /// </summary>
        public System.Collections.Concurrent.ConcurrentDictionary<string, System.Collections.Concurrent.ConcurrentDictionary<string, ConditionInfo>> GetAllConditions()
        {
            return AllConditionDic;
        }
        /// <summary>
        /// Scans every group for the first condition whose ConditionOrderRef equals the argument.
        /// Among several matches, the one returned follows dictionary enumeration order, and null
        /// means there is no match.
        /// </summary>
        public ConditionInfo GetConditionInfoByref(string OrderRefAndSession)
        {
            foreach (var infodic in AllConditionDic)
            {
                foreach (var info in infodic.Value)
                {
                    if (info.Value.ConditionOrderRef == OrderRefAndSession)
                    {
                        return info.Value;
                    }
                }
            }
            return null;
        }
        public void ClearAllData()
        {
            AllConditionDic.Clear();
        }
        System.Collections.Concurrent.ConcurrentDictionary<string, System.Collections.Concurrent.ConcurrentDictionary<string, ConditionInfo>> AllConditionDic;


    }
}
