/*
 * Multi-binding converter that looks up the latest cached quote for a contract code and returns
 * its price tick as the spin box increment. As a side effect it sets the passed HsNumericUpDown's
 * range to the quote's down and up limit prices. The first value is the code and the second is the
 * control itself. ConvertBack throws, so the binding only works one way.
 */
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Prironor.Plugin.HQ.Converter
{
    /// <summary>
    /// 转换当前动态合约的行情数据
    /// </summary>
    public class PriceUpDownConvert : IMultiValueConverter
    {
        #region IMultiValueConverter 成员

        /**************************************************************
         * 当前价最小变化单位
         * up 合约涨幅上限值
         * down 合约跌幅下限值
         * 
         *************************************************************/

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            decimal priceStep = 0m;

            // A binding that does not supply exactly two values gets a step of 1.
            if (values == null || values.Length != 2)
            {
                priceStep = 1m;
                return priceStep;
            }

            // A null code, or a code with no cached quote, returns 0 and leaves the control's
            // range unchanged.
            if(values[0] != null)
            {
                string code = values[0].ToString();
                var lastHq = PublicDataService.GetInstance().GetLastHQ(code, "");
                if (lastHq != null)
                {
                    // A tick at or near zero falls back to 1. For example, PriceStep 0 gives 1,
                    // while 0.2 gives 0.2.
                    priceStep = Math.Abs(lastHq.PriceStep) <= 0.00000000000001 ? 1 : (decimal)lastHq.PriceStep;
                    HsNumericUpDown priceUpDown = values[1] as HsNumericUpDown;
                    if (priceUpDown != null)
                    {
                        // If either limit is about zero, the range is opened to the full decimal
                        // span.
                        if (Math.Abs(lastHq.DownPx) <= 0.000001 || Math.Abs(lastHq.UpPx) <= 0.000001)
                        {
                            priceUpDown.Minimum = decimal.MinValue;
                            priceUpDown.Maximum = decimal.MaxValue;
                        }
                        else
                        {
                            priceUpDown.Minimum = (decimal)lastHq.DownPx;
                            priceUpDown.Maximum = (decimal)lastHq.UpPx;
                        }
                    }
                }
            }

            return priceStep;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
