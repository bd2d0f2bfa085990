/*
 * Code-behind for a user control that edits a BatchOrder. The constructor builds the XAML-defined
 * tree and binds it to the order. Two lost-focus handlers, named for the maximum and minimum
 * counts, snap a numeric spinner's value to the nearest multiple of its Interval.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using System.Runtime.CompilerServices;

namespace Prironor.AlgoOrder.Official.Batch
{
    /// <summary>
    /// BatchConfig.xaml 的交互逻辑
    /// </summary>
    public partial class BatchConfig : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BatchConfig(BatchOrder batchOrder)
        {
            InitializeComponent();
            // Every binding in the control's XAML resolves against this BatchOrder instance.
            DataContext = batchOrder;
        }

        /// <summary>
        /// 每次失去焦点格式化为step的倍数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MaxNumudCount_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var upDown = sender as HsNumericUpDown;
            // This skips an empty spinner, and a zero Interval, which would otherwise make the
            // division throw.
            if (upDown?.Value == null || (upDown.Interval==decimal.Zero))
            {
                return;
            }
            var step = (double) upDown.Interval;
            var value = upDown.Value/upDown.Interval;
            // For example, with Interval 100 and Value 250, the quotient 2.5 rounds to even,
            // giving 2 and a result of 200. A Value of 350 gives 400.
            var re = Math.Round((double) value, 0)*step;
            upDown.Value = (decimal) re;
        }

        /// <summary>
        /// 每次失去焦点格式化为step的倍数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MinNumudCount_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var upDown = sender as HsNumericUpDown;
            if (upDown?.Value == null || (upDown.Interval == decimal.Zero))
            {
                return;
            }
            // This does the same rounding as the maximum handler, through double, with to-even
            // rounding of the quotient.
            var step = (double) upDown.Interval;
            var value = upDown.Value/upDown.Interval;
            var re = Math.Round((double) value, 0)*step;
            upDown.Value = (decimal) re;
        }
    }
}
