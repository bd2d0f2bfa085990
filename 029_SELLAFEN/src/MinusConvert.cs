/*
 * WPF multi-value converter that returns how far one price falls short of another, or 0 when it
 * doesn't fall short. Anything that fails to parse gives 0.
 */
namespace SELLAFEN
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    public class MinusConvert : IMultiValueConverter
    {
        /// <summary>
        /// 目前只考虑 values[0] values[1]都是正值,即卖方向
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (values.Length == 2)
                {
                    // With two values both are made positive, and the result is values[1] minus
                    // values[0] when values[0] is smaller by at least 1e-8. For example, 10 and 12
                    // give 2, while 12 and 10 give 0.
                    var value1 = Math.Abs(Double.Parse(values[0].ToString()));  //真正触发价格
                    var value0 = Math.Abs(Double.Parse(values[1].ToString()));  //设置触发价格
                    return (value1 - value0 >= 0.00000001) ? 0 : (value0 - value1);
                }
                else if (values.Length == 3)
                {
                    var value2 = Double.Parse(values[0].ToString());  //设置触发价格
                    var pendingOrderStopOrderVade = Double.Parse(values[1].ToString());  //自主判定价格
                    var stopOrderTriggerPrice = Double.Parse(values[2].ToString());  //触发价格
                    // A positive trigger price is compared with values[0], so 8 against a trigger
                    // of 10 gives 2.
                    if (stopOrderTriggerPrice > 0)
                    {
                        return (value2 - stopOrderTriggerPrice >= 0.00000001) ? 0 : (stopOrderTriggerPrice - value2);
                    }
                    else
                    {
                        // With no positive trigger price, the shortfall of the trigger price below
                        // values[1] is returned instead.
                        return (stopOrderTriggerPrice - pendingOrderStopOrderVade >= 0.00000001) ? 0 : (pendingOrderStopOrderVade - stopOrderTriggerPrice);
                    }
                }
                else
                {
                    // A count other than two or three gives -1, not 0.
                    return -1;
                }
            }
            catch
            {
                // Null entries or text that doesn't parse end here.
                return 0;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Binding back to the sources is unsupported.
            throw new NotSupportedException();
        }
    }
}
