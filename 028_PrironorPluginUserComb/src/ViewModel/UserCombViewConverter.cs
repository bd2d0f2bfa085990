/*
 * Shows one property of a user combination contract, chosen by the converter parameter: the joined
 * leg contracts, spread formula, minimum price step, or minimum or maximum batch size. An unknown
 * parameter gives a fixed placeholder text.
 */
namespace Prironor.Plugin.UserComb.ViewModel
{
    using Prironor.DataModel.Common;
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;

    public class UserCombViewConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var userComb = value as Prironor.DataModel.UserComb.UserCombContractMarketData;
            var parameterString = parameter as string;
            // The value and the parameter must both be set: a null or other-typed value, or a null
            // parameter, throws before any result is returned.
            var usercombContract = userComb.GetUserCombContract();

            if (parameterString.CompareTo("legs") == 0)
            {
                var list = usercombContract.GetUserCombLegList();
                string sCode ="";
                // The first leg's contract starts the string and later ones are appended after
                // "&", e.g. legs "AB01" and "CD02" give "AB01&CD02"; with no legs the result is
                // empty.
                foreach (var item in list)
                {
                    if (sCode.Count() > 1)
                    {
                        sCode += "&" + item.Contract;
                        continue;
                    }
                    sCode = item.Contract;
                }
                return sCode;
            }
            else if(parameterString.CompareTo("formula") == 0)
            {
                return usercombContract.SpreadFormula;
            }
            else if (parameterString.CompareTo("minstep") == 0)
            {

                decimal step = (decimal)usercombContract.MinPriceStep;
                return step.ToString();
            }
            else if (parameterString.CompareTo("minbatch") == 0)
            {
                // Batch sizes are returned without conversion to text, unlike the price step.
                return usercombContract.MinBatchNum;
            }
            else if (parameterString.CompareTo("maxbatch") == 0)
            {
                return usercombContract.MaxBatchNum;
            }
            return "not implemented";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
