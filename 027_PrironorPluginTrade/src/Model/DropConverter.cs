/*
 * Builds the label text for closing all or part of a holding, dividing by the count given as the
 * converter parameter (1, 2 or 3). When no holding is bound, the label shows the fraction itself
 * and is worded for securities or futures according to the logged-in account's business type. When
 * an RspQryHold is bound, the label shows the computed quantity instead, worded by whether the
 * instrument's last quote has product type '6'. ConvertBack is not supported.
 */
using Prironor.Business.Core.Services;
using Prironor.Log;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using System;
using System.Windows;
using System.Windows.Data;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Trade.Model
{
    public class DropConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int count = 1;
            // A non-numeric parameter falls back to 1, the whole-position wording.
            if (!int.TryParse(parameter.ToString(), out count))
            {
                count = 1;
            }
            // With no holding, a count other than 1, 2 or 3 matches no branch and falls through to
            // return the null value.
            if (value == null)
            {
                if (count == 3)
                {
                    // The securities wording is used if either the manager account or the user
                    // account reports BusiType.Secu; otherwise the futures wording is used.
                    if (ClientService.GetInstance().CurUserMgrBase?.BusiType == BusiType.Secu
                    || ClientService.GetInstance().CurUserBase?.BusiType == BusiType.Secu)
                    {
                        // The fraction text fills the resource string's placeholder, for example
                        // "1/3".
                        return string.Format(ResourceUtility.LoadString("strCloseSecu"), "1/3");
                    }
                    else
                        return string.Format(ResourceUtility.LoadString("strCloseFutu"), "1/3");
                }
                else if (count == 2)
                {
                    if (ClientService.GetInstance().CurUserMgrBase?.BusiType == BusiType.Secu
                    || ClientService.GetInstance().CurUserBase?.BusiType == BusiType.Secu)
                    {
                        return string.Format(ResourceUtility.LoadString("strCloseSecu"), "1/2");
                    }
                    else
                        return string.Format(ResourceUtility.LoadString("strCloseFutu"), "1/2");
                }
                else if (count == 1)
                {
                    if (ClientService.GetInstance().CurUserMgrBase?.BusiType == BusiType.Secu
                    || ClientService.GetInstance().CurUserBase?.BusiType == BusiType.Secu)
                    {
                        return ResourceUtility.LoadString("strSaleAll");
                    }
                    else
                        return ResourceUtility.LoadString("strCloseAll");
                }
            }
            else
            {
                var hold = value as RspQryHold;
                // The last quote is looked up only when there is a holding. Its product type
                // decides both the wording and the lot rule below.
                var hq = hold == null ? null : PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                if (hold != null)
                {
                    var sum = hold.EnableAmount;
                    // For example, an EnableAmount of 150 with count 2 gives 75.
                    var num = sum / count;
                    // A positive holding never shows zero here; if the division comes out as 0,
                    // the quantity becomes 1.
                    if (sum > 0 && num == 0)
                    {
                        num = 1;
                    }
                    // For product type '6' the quantity is raised to at least 100 and then capped
                    // at the available amount. So 150/2 = 75 becomes 100, while 50/2 = 25 becomes
                    // 100 and is then cut back to 50.
                    if (hq != null && hq.ProductType == '6')
                    {
                        if (num < 100)
                        {
                            num = 100;
                        }
                        if (num > hold.EnableAmount)
                        {
                            num = hold.EnableAmount;
                        }
                    }
                    // Zero is left only when nothing is available. The label then falls back to
                    // the fraction wording, chosen here by product type rather than by account
                    // type.
                    if (num == 0)
                    {
                        if (count == 3)
                        {
                            if (hq != null && hq.ProductType == '6')
                            {
                                return string.Format(ResourceUtility.LoadString("strCloseSecu"), "1/3");
                            }
                            else
                                return string.Format(ResourceUtility.LoadString("strCloseFutu"), "1/3");
                        }
                        else if (count == 2)
                        {
                            if (hq != null && hq.ProductType == '6')
                            {
                                return string.Format(ResourceUtility.LoadString("strCloseSecu"), "1/2");
                            }
                            else
                                return string.Format(ResourceUtility.LoadString("strCloseFutu"), "1/2");
                        }
                        else if (count == 1)
                        {
                            if (hq != null && hq.ProductType == '6')
                            {
                                return ResourceUtility.LoadString("strSaleAll");
                            }
                            else
                                return ResourceUtility.LoadString("strCloseAll");
                        }
                    }
                    // In every other case the computed quantity fills the placeholder, for example
                    // 100.
                    if (hq != null && hq.ProductType == '6')
                    {
                        return string.Format(ResourceUtility.LoadString("strCloseSecu"), num);
                    }
                    return string.Format(ResourceUtility.LoadString("strCloseFutu"), num);
                }
            }
            // Reached for a non-null value that is not an RspQryHold, which is passed through
            // unchanged.
            return value;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
