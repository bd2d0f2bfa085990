/*
 * A multi-binding converter for combination-leg grid cells. It reads the text from value[0], an
 * int unwind mode from value[1], and the cell from value[2], while ConverterParameter names the
 * column. In mode 1 the LEGID column is blanked and its cell greyed and made unfocusable. In mode
 * 2 the same is done for the LEGNUM column. Other columns in those modes show their text and get a
 * transparent, focusable cell back.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Prironor.AlgoOrder.Official.Common
{
    public class ModeEnableElemConverter : IMultiValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value count other than three falls through to an empty string.
            if (value.Length == 3)
            {
                // A non-int mode becomes 0, which matches no case and ends with "".
                var algoCombUnwindMode = value[1] is int ? (int)value[1] : 0;
                var parame = parameter.ToString();
                switch (algoCombUnwindMode)
                {
                    // Cells are restored on every call, so a cell greyed under one mode recovers
                    // when the mode changes.
                    case 1:
                        if (parame == "LEGID")
                        {
                            var dataGridCell = value[2] as DataGridCell;
                            if (dataGridCell != null)
                            {
                                dataGridCell.Focusable = false;
                                dataGridCell.Background = Brushes.Gray;
                            }
                            return "";
                        }
                        var dataGridCell2 = value[2] as DataGridCell;
                        if (dataGridCell2 != null)
                        {
                            dataGridCell2.Focusable = true;
                            dataGridCell2.Background = Brushes.Transparent;
                        }
                        return value[0].ToString();
                    // This mirrors mode 1 with the LEGNUM column. A LEGID cell greyed under mode 1
                    // is made focusable again here.
                    case 2:
                        if (parame == "LEGNUM")
                        {
                            var dataGridCell = value[2] as DataGridCell;
                            if (dataGridCell != null)
                            {
                                dataGridCell.Focusable = false;
                                dataGridCell.Background = Brushes.Gray;
                            }
                            return "";
                        }
                        var dataGridCell3 = value[2] as DataGridCell;
                        if (dataGridCell3 != null)
                        {
                            dataGridCell3.Focusable = true;
                            dataGridCell3.Background = Brushes.Transparent;
                        }
                        return value[0].ToString();
                }

            }
            return "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object[] ConvertBack(object value, Type[] targetType, object parameter,
            CultureInfo culture)
        {
            // Nothing is written back to the sources.
            return null;
        }
    }
}
