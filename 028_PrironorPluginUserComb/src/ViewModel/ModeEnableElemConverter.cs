/*
 * Switches a data grid cell between editable and blocked according to the order mode. With three
 * bindings (display value, mode, cell), mode 1 blocks the cell whose parameter is "zd" and mode 2
 * blocks the one whose parameter is "bd". A blocked cell is grayed and shows the ineffective text;
 * other cells in those modes are made focusable again with a clear background. The cell is changed
 * as a side effect of producing the text.
 */
namespace Prironor.Plugin.UserComb.ViewModel
{
    using Prironor.Common.Utilities;
    using System;
    using System.Globalization;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// 下单模式绑定监听器
    /// </summary>
    public class ModeEnableElemConverter : IMultiValueConverter
    {
        /// <summary>
        /// 监听下单命令模式的变化，控制相应的显示控件有效或无效
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.Length == 3)
            {
                // The mode binding is a boxed int; anything else, such as an unset value, counts as 0.
                int mode = value[1] is int ? (int)value[1] : 0;
                // The converter parameter must be set whenever three values are bound, since it is
                // read without a null check.
                string para = parameter.ToString();
                

                if (mode == 1)//下单模式为止损模式
                {
                    if (para == "zd")//无压力指定 无效
                    {
                        DataGridCell cell = value[2] as DataGridCell;
                        if (cell != null)
                        {
                            cell.Focusable = false;
                            // Turning off Focusable keeps keyboard focus away from the blocked
                            // cell, and the gray background marks it as blocked.
                            cell.Background = System.Windows.Media.Brushes.Gray;
                        }
                        return ResourceUtility.LoadString("strIneffective");
                    }
                    else//两个绑定参数都有效
                    {
                        // Resetting here undoes gray state left by the other mode: a "zd" cell
                        // blocked in mode 1 is restored when the mode changes to 2, since "zd" is
                        // not "bd".
                        DataGridCell cell = value[2] as DataGridCell;
                        if (cell != null)
                        {
                            cell.Focusable = true;
                            cell.Background = System.Windows.Media.Brushes.Transparent;
                        }
                        // The first binding must be non-null here, because its ToString is called
                        // directly.
                        return value[0].ToString();
                    }
                }
                else if (mode == 2)//下单模式为止盈模式
                {
                    if (para == "bd")//保持当前 无效
                    {
                        DataGridCell cell = value[2] as DataGridCell;
                        if (cell != null)
                        {
                            cell.Focusable = false;
                            cell.Background = System.Windows.Media.Brushes.Gray;
                        }
                        return ResourceUtility.LoadString("strIneffective");
                    }
                    else//两个绑定参数都有效
                    {
                        DataGridCell cell = value[2] as DataGridCell;
                        if (cell != null)
                        {
                            cell.Focusable = true;
                            cell.Background = System.Windows.Media.Brushes.Transparent;
                        }
                        return value[0].ToString();
                    }
                }
            }

            // Modes other than 1 and 2, or a wrong binding count, return the display value and
            // leave the cell untouched.
            return value.Length > 0 && value[0] != null ? value[0].ToString() : string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
