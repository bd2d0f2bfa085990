/*
 * Supplies WPF value converters that turn grid condition and stop-loss data into display values:
 * visibility, localized labels, flags and a numeric minimum. The converter parameter chooses which
 * output a shared converter produces, so one class can serve several bindings. ConditionMerge
 * formats a ConditionInfo into text, StyConvert maps a StopLossType, and EnumConverter maps enum
 * members to Description text and back. Labels come from ResourceUtility.LoadString keys.
 * EnumConverter is the only converter here whose ConvertBack does not throw.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using Prironor.DataModel.Common;
using Prironor.Common.Utilities;
using System.Windows;

namespace Prironor.AlgoOrder.Official.Grid
{
    /// <summary>
    /// Maps true to Visible and false to Collapsed; a null or non-bool value makes the unboxing
    /// cast throw.
    /// </summary>
    public class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }


    /// <summary>
    /// Returns Binding.DoNothing for every input, so a binding that uses it keeps the target's
    /// current value.
    /// </summary>
    public class StySLConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Builds one display string from a ConditionInfo, with the parameter choosing trigger text,
    /// stop-loss text or target text; a null info, a null parameter or an unmatched parameter
    /// yields null.
    /// </summary>
    public class ConditionMerge : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ConditionInfo info = value as ConditionInfo;

            string str = null;
            if (info == null || parameter == null)
            {
                return str;
            }

            // Equals compares the parameter with a string literal, so a non-string parameter
            // matches no branch and the result stays null.
            if (parameter.Equals("ComboSimCondi"))
            {
                switch (info.CDType)
                {
                    // A price trigger reads as the label followed by the comparison expression and
                    // the price, joined with no separator.
                    case CoditionType.GridOnOffPri: str = ResourceUtility.LoadString("MtLang.ComboConfig.Onoff.Price") + info.LastExpress + info.LastPriceEx; break;
                    case CoditionType.GridOnOffTime:
                        str = ResourceUtility.LoadString("MtLang.ComboConfig.Onoff.Time") + info.TriggerTime.ToString("T");
                        break;
                    case CoditionType.GridOnOffBUYSELL: str = ResourceUtility.LoadString("MtLang.ComboConfig.Onoff.BUYSELL"); break;
                    case CoditionType.GridOnOffAlwaysOn: str = ResourceUtility.LoadString("MtLang.ComboConfig.Onoff.Always"); break;
                    // Any other condition type leaves str null, but the additional line below can
                    // still be appended to it.
                    default: break;
                }

                // Always-on conditions never get the second line. If the switch left str null,
                // concatenation treats null as empty, so the result then starts with the line
                // break.
                if (info.IsAdditional && info.CDType != CoditionType.GridOnOffAlwaysOn)
                {
                    str += "\r\n" + info.AddPriceExpress + info.AddPriceEx;
                }

            }
            else if (parameter.Equals("ComboStateSl"))
            {
                switch (info.SLType)
                {
                    // Both types use the break-even stop label with LLossPrice; string.Format
                    // fills the TempStop pattern with the label as argument 0 and the price as
                    // argument 1.
                    case StopLossType.NearLineTemp:
                    case StopLossType.AvageTemp:
                        str = string.Format(ResourceUtility.LoadString("MtLang.ComboConfig.SL.TempStop"),
                            ResourceUtility.LoadString("MtLang.ComboConfig.SL.BRStopPrice"), info.LLossPrice);
                        break;
                    // NearAvageLoss and TempManualChange produce identical text, using the
                    // variable stop label.
                    case StopLossType.NearAvageLoss:
                        str = string.Format(ResourceUtility.LoadString("MtLang.ComboConfig.SL.TempStop"),
                            ResourceUtility.LoadString("MtLang.ComboConfig.SL.VarStopPrice"), info.LLossPrice);
                        break;
                    case StopLossType.TempManualChange:
                        str = string.Format(ResourceUtility.LoadString("MtLang.ComboConfig.SL.TempStop"),
                            ResourceUtility.LoadString("MtLang.ComboConfig.SL.VarStopPrice"), info.LLossPrice);
                        break;
                    // Types not listed, such as Normal, give null, so no stop text is shown.
                    default: str = null; break;
                }
            }
            else if (parameter.Equals("ComboStateStp"))
            {
                // The target branch reports LProfitPrice instead of LLossPrice, and its set of
                // types differs from the stop branch: NearLineTemp appears in both, while
                // NearAvage and AvageMoveLoss appear only here.
                switch (info.SLType)
                {
                    case StopLossType.NearLineTemp:
                    case StopLossType.NearAvage:
                        str = string.Format(ResourceUtility.LoadString("MtLang.ComboConfig.SL.TempStop"),
                            ResourceUtility.LoadString("MtLang.ComboConfig.SL.BRTargetPrice"), info.LProfitPrice);
                        break;
                    case StopLossType.NearAvageLoss:
                        str = string.Format(ResourceUtility.LoadString("MtLang.ComboConfig.SL.TempStop"),
                            ResourceUtility.LoadString("MtLang.ComboConfig.SL.AvageLoss"), info.LProfitPrice);
                        break;
                    case StopLossType.AvageMoveLoss:
                        str = string.Format(ResourceUtility.LoadString("MtLang.ComboConfig.SL.TempStop"),
                            ResourceUtility.LoadString("MtLang.ComboConfig.SL.AvageLoss"), info.LProfitPrice);
                        break;
                    default: str = null; break;
                }
            }
            return str;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class EnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null passes straight through; otherwise the reflection lookup would throw on
            // pt.GetType().
            if (value == null)
            {
                return null;
            }

            return GetDescriByEnumValue(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // The reverse lookup matches on the Description text or the enum member name.
            return GetEnumValueByDescri(value.ToString(), targetType);
        }

        /// <summary>
        /// Looks up the public field whose name equals the value's ToString text; an undefined
        /// numeric value has no such field and gives null, as does a member without a Description.
        /// With a Description present, English returns the member name and other languages return
        /// the Description text.
        /// </summary>
        public static string GetDescriByEnumValue(object pt)
        {
            var field = pt.GetType().GetField(pt.ToString());

            if (field == null)
            {
                return null;
            }

            var objs = field.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

            if (objs != null && objs.Length > 0)
            {
                // Because English shows member names, the reverse lookup must also accept names,
                // which GetEnumValueByDescri does.
                if (Prironor.Common.Config.ConfigManager.GetInstance().SystemConfig.Language == MtLanguage.EN)
                {
                    return pt.ToString();
                }
                else
                {
                    var te = objs[0] as System.ComponentModel.DescriptionAttribute;
                    return te.Description;
                }
            }

            return null;
        }

        /// <summary>
        /// GetFields on an enum type returns the public instance value__ field along with one
        /// static field per member, so fewer than two fields means the enum has no members, and the
        /// boxed int 0 is returned.
        /// </summary>
        public static object GetEnumValueByDescri(string descrip, Type t)
        {
            var items = t.GetFields();
            if(items.Length < 2)
            {
                return 0;
            }

            foreach (var item in items)
            {
                // Fields without a Description, including value__, are skipped even when the name
                // matches, so a match by member name only works on described members.
                var te = System.Attribute.GetCustomAttribute(item, typeof(System.ComponentModel.DescriptionAttribute));
                if (te != null)
                {
                    var valArr = te as System.ComponentModel.DescriptionAttribute;
                    if (valArr.Description == descrip || item.Name == descrip)
                    {
                        // For a static enum field GetValue ignores its object argument, so passing
                        // t still returns the member's value.
                        return item.GetValue(t);
                    }
                }
            }

            // Text that matches nothing falls back to items[1], the member after value__ in
            // reflection's usual order, instead of null or an exception.
            return items[1].GetValue(t);
        }
    }

    /// <summary>
    /// Maps a StopLossType to a visibility, a label, a boolean or a minimum, chosen by the
    /// parameter; a value that is not a StopLossType, a null parameter or an unknown parameter
    /// gives Binding.DoNothing.
    /// </summary>
    public class StyConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is StopLossType))
            {
                return Binding.DoNothing;
            }

            StopLossType type = (StopLossType)value;

            if (parameter == null)
            {
                return Binding.DoNothing;
            }

            if (parameter.ToString().Equals("ComboSimCondi"))
            {
                // Simple-condition controls are hidden for NearAvage, Normal and AvageMoveLoss and
                // shown for every other type.
                if (type == StopLossType.NearAvage || type == StopLossType.Normal || type == StopLossType.AvageMoveLoss)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
            else if (parameter.ToString().Equals("ComboStateSl"))
            {
                // The stop label checks the variable types first, then ContinueStop, and otherwise
                // falls back to the break-even stop label.
                if (type == StopLossType.NearAvageLoss || type == StopLossType.TempManualChange)
                {
                    return ResourceUtility.LoadString("MtLang.ComboConfig.SL.VarStopPrice");
                }
                else if (type == StopLossType.ContinueStop)
                {
                    return ResourceUtility.LoadString("MtLang.ComboConfig.SL.ContinueStop");
                }
                else
                {
                    return ResourceUtility.LoadString("MtLang.ComboConfig.SL.BRStopPrice");
                }
            }
            else if (parameter.ToString().Equals("ComboStateSlVis"))
            {
                // Stop controls are hidden for Normal, AvageTemp and TempManualChange.
                switch (type)
                {
                    case StopLossType.Normal:
                    case StopLossType.AvageTemp:
                    case StopLossType.TempManualChange: return Visibility.Collapsed;
                    default: return Visibility.Visible;
                }
            }
            else if (parameter.ToString().Equals("ComboContinueHide"))
            {
                // ComboContinueHide and ComboContinueShow return exact opposites, so two panels
                // bound with one each swap places when the type is ContinueStop.
                if (type == StopLossType.ContinueStop)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
            else if (parameter.ToString().Equals("ComboContinueShow"))
            {
                if (type == StopLossType.ContinueStop)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
            else if (parameter.ToString().Equals("ComboStateStpText"))
            {
                // The target label follows the same pattern: average-loss types first, then the
                // two-part ContinueStop text, and otherwise the break-even target label.
                if (type == StopLossType.NearAvageLoss || type == StopLossType.AvageMoveLoss)
                {
                    return ResourceUtility.LoadString("MtLang.ComboConfig.SL.AvageLoss");
                }
                else if (type == StopLossType.ContinueStop)
                {
                    return ResourceUtility.LoadString("MtLang.ComboConfig.SL.ManualContinueValid") + ResourceUtility.LoadString("MtLang.ComboConfig.SL.ManualContinueValid_End");
                }
                else
                {
                    return ResourceUtility.LoadString("MtLang.ComboConfig.SL.BRTargetPrice");
                }
            }
            else if (parameter.ToString().Equals("ComboStateStp"))
            {
                // ComboStateStp and ComboStateSlb give the same result: false only for Normal and
                // true for every other type.
                switch (type)
                {
                    case StopLossType.Normal: return false;
                    default: return true;
                }
            }
            else if (parameter.ToString().Equals("ComboStateSlb"))
            {
                switch (type)
                {
                    case StopLossType.Normal: return false;
                    default: return true;
                }
            }
            else if (parameter.ToString().Equals("StpGrDr"))
            {
                if (!(value is char))
                {
                    return Binding.DoNothing;
                }
                if ((char)value == '1')
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
            else if (parameter.ToString().Equals("ComboStateStpMin.Minimum"))
            {
                if (!(value is StopLossType))
                {
                    return Binding.DoNothing;
                }
                {
                    StopLossType stype = (StopLossType)value;
                    // NearAvageLoss, AvageMoveLoss and TempManualChange return double.MinValue, so
                    // the bound control accepts negative values; all other types get a minimum of
                    // zero.
                    switch (stype)
                    {
                        case StopLossType.NearAvageLoss:
                        case StopLossType.AvageMoveLoss:
                        case StopLossType.TempManualChange: return double.MinValue;
                        default: return 0;
                    }
                }
            }

            // Any parameter text that matches no branch falls through to here.
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

}
