/*
 * Builds a ReqEntrustField from a WPF multi-binding, where the converter parameter picks which
 * EntrustBs and EntrustKp character codes to set. Only conversion toward the request is supported,
 * and ConvertBack always throws.
 */
using System;
using System.Linq;
using System.Windows.Data;
using Prironor.DataModel.Request;


namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Pro->ReqEntrust
    /// </summary>
    public class ReqEntrustParam : IMultiValueConverter
    {
        #region IMultiValueConverter Members
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var res = new ReqEntrustField();
            // The parameter must be non-null. An unmatched string falls through the switch and
            // returns a field with neither code set. Only threeClose reads the bound values.
            switch (parameter.ToString())
            {

                case "traditionBuy":
                    res.EntrustBs = '1';
                    res.EntrustKp = '1';
                    break;
                case "traditionSale":
                    res.EntrustBs = '2';
                    res.EntrustKp = '2';
                    break;

                case "threeBuy":
                    res.EntrustBs = '1';
                    res.EntrustKp = '1';
                    break;
                case "threeSale":
                    res.EntrustBs = '2';
                    res.EntrustKp = '1';
                    break;
                case "threeClose":
                    res.EntrustBs = '2';
                    res.EntrustKp = '2';
                    // threeClose starts from '2'/'2', then lets the first bound value's text
                    // override only EntrustBs: text containing 买 gives '1', text containing 卖
                    // gives '2', and anything else keeps '2'.
                    if (values.Count() >= 1)
                    {
                        var vlString = values[0].ToString();
                        if (vlString.Contains("买"))
                        {
                            res.EntrustBs = '1';
                        }
                        else if (vlString.Contains("卖"))
                        {
                            res.EntrustBs = '2';
                        }
                    }
                    break;


            }
            return res;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    #endregion
    }
}
