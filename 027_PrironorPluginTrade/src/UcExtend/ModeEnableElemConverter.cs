/*
 * Decides what a grid cell shows from the last operated row index and a mode parameter, and locks
 * or unlocks the cell as a side effect. Index 1 with mode "zd", or index 2 with mode "bd", makes
 * the DataGridCell in values[2] unfocusable and gray and returns "无效". Index 1 or 2 with any other
 * mode restores the cell to focusable and transparent and shows values[0]. Any other index leaves
 * the cell untouched.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls;

namespace Prironor.Plugin.Trade.UcExtend
{
    public class ModeEnableElemConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Needs exactly three values: the displayed value, the row index and the cell. Any
            // other count goes straight to the fallback text.
            if (value.Length == 3)
            {
                // A non-int index, including null, counts as 0 and so reaches the fallback without
                // touching the cell.
                int lastRowIndex = value[1] is int ? (int)value[1] : 0;//上次操作行
                // The parameter must be non-null whenever three values arrive.
                string mode = parameter.ToString();
                if (lastRowIndex == 1)//卖对冲控制件屏蔽
                {
                    if (mode == "zd")
                    {
                        DataGridCell temp = value[2] as DataGridCell;
                        {
                            if (temp != null)
                            {
                                temp.Focusable = false;
                                temp.Background = Brushes.Gray;
                            }
                        }
                        return "无效";
                    }
                    else
                    {
                        DataGridCell temp = value[2] as DataGridCell;
                        {
                            if (temp != null)
                            {
                                temp.Focusable = true;
                                temp.Background = Brushes.Transparent;
                            }
                        }
                        // values[0] must be non-null on this path, unlike the final fallback,
                        // which turns null into an empty string.
                        return value[0].ToString();
                    }
                }
                if (lastRowIndex == 2)//备兑
                {
                    if (mode == "bd")//卖对冲控制件屏蔽
                    {
                        DataGridCell temp = value[2] as DataGridCell;//获取主交易元素
                        if (temp != null)
                        {
                            temp.Focusable = false;
                            temp.Background = Brushes.Gray;
                        }
                        return "无效";
                    }
                    else//还原默认选项
                    {
                        DataGridCell temp = value[2] as DataGridCell;
                        if (temp != null)
                        {
                            temp.Focusable = true;
                            temp.Background = Brushes.Transparent;
                        }
                        return value[0].ToString();
                    }
                }
            }
            return value.Length > 0 && value[0] != null ? value[0].ToString() : string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
