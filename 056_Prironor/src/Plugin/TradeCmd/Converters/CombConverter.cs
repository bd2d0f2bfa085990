/*
 * Holds one-way WPF binding converters for the trade command views. They turn combination legs
 * into "/"-joined hedge text, account strings into account names, and run status into a brush.
 * They also decide whether modify actions are shown, and format a price to a given number of
 * decimals. Every ConvertBack throws NotSupportedException, so these converters cannot write
 * values back to the source. The multi-value converters catch bad input and return a fallback,
 * while the run-status converter lets a bad cast throw.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using IUV.Common.Datastructure;
using IUV.Common.Keys;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Common.Converters;
using Prironor.Common.Utilities;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.Plugin.TradeCmd.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Prironor.Business.Core.Services;
namespace Prironor.Plugin.TradeCmd.Converters
{
    public class CmdHedgeDispConvert : IValueConverter
    {
		 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		 
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = string.Empty;
            var combCmd = value as CombCmd;
            // Any value that is not a CombCmd, or a command without LegInfo, displays as an empty
            // string.
            if (combCmd == null || combCmd.LegInfo == null)
            {
                return string.Empty;
            }
            const string split = "/";
            // The flag puts the separator only between legs. Legs with flags A, B and C give
            // "A/B/C", one leg gives just "A", and zero legs give "".
            bool isFirst = true;
            foreach (var leg in combCmd.LegInfo)
            {
                if (!isFirst)
                {
                    result += split;
                }
                isFirst = false;
                // Each leg's HedgeFlag is passed whole to the dictionary lookup.
                result += DataDictionary.GetInstance().GetDisp(DataDictionary.DictNoHedgeType, leg.HedgeFlag);
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
	

    /// <summary>
    /// 资金账户名称转换器
    /// </summary>
    public class FundAccountNameConvert : IValueConverter
    {
		 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		 
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var fundAccount = value as string;
            // Null and any value that is not a string display as empty. Only string input reaches
            // the account-name conversion.
            if (fundAccount == null)
            {
                return string.Empty;
            }
            return Helper.ConvertAccountName(fundAccount);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }

    /// <summary>
    /// 状态指令的颜色
    /// </summary>
    public class RunStatusColorConvert : IValueConverter
    {
		 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		 
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This is an unboxing cast with no catch, so null or a value of another type throws to
            // the binding.
            var status = (CmdRunStatus)value;
            switch (status)
            {
                // Each call makes a new brush from a named color resource. Working, Pause and
                // Suspend have their own colors, and every other status uses the default.
                case CmdRunStatus.Working:
                    return new System.Windows.Media.SolidColorBrush(
                        ResourceUtility.LoadResource<System.Windows.Media.Color>("Color.♯304fc4"));

                case CmdRunStatus.Pause:
                    return new System.Windows.Media.SolidColorBrush(
                        ResourceUtility.LoadResource<System.Windows.Media.Color>("Color.♯ec6b00"));

                case CmdRunStatus.Suspend:
                    return new System.Windows.Media.SolidColorBrush(
                        ResourceUtility.LoadResource<System.Windows.Media.Color>("Color.DarkBlue"));

                default:
                    return new System.Windows.Media.SolidColorBrush(
                        ResourceUtility.LoadResource<System.Windows.Media.Color>("Color.Black85"));
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }

    /// <summary>
    /// 状态指令可用的操作
    /// </summary>
    public class DispModifyConvert : IMultiValueConverter
    {
		 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		 
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // values[0] must be a boxed bool (the modify right) and values[1] a boxed
                // CmdRunStatus. A missing element or wrong type throws and is caught, giving
                // Collapsed.
                var isCanModifyRights = (bool)(values[0]);
                var joinState = (CmdRunStatus)(values[1]);
                if (isCanModifyRights)
                {
                    // The control is visible only when the right is granted and the status is
                    // Pause or Working. For example, Suspend with the right still collapses.
                    if (joinState == CmdRunStatus.Pause ||
                        joinState == CmdRunStatus.Working)
                    {
                        return Visibility.Visible;
                    }
                }
            }
            catch
            {
                return Visibility.Collapsed;
            }
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }

    /// <summary>
    /// 按小数位数格式化价格
    /// </summary>
    public class PriceFormatByDigitsConvert : IMultiValueConverter
    {
		 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		 
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // The values must be exactly a boxed double and a boxed int. A boxed int price
                // fails the cast and falls into the catch.
                var value = (double)(values[0]);
                var digits = (int)(values[1]);

                // The format string is built from the digits, so a value of 3.14159 with 2 digits
                // uses "{0:F2}" and gives "3.14".
                return string.Format("{0:F" + digits.ToString() + "}", value);
            }
            catch
            {
                // On failure the result is the integer 0, not a formatted string.
                return 0;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
