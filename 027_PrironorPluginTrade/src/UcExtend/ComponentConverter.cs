/*
 * Converters for the user-combination order entry grid. CombLegEntrustBSConvert and
 * EntrustKPConverter turn a leg's direction character or contract code into display text.
 * EntrustKPItemsConverter picks one of three option lists held by OrderInsertUserCombViewModel,
 * based on the contract's latest quote. CombLegAccountsConvert is used for its side effect: it
 * swaps a leg's account box between OverseaAccounts and InterAccounts, depending on whether the
 * code is on an overseas exchange, and resets the leg's account.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.Business.Core;
using Prironor.DataModel.UserComb;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.Trade.UcExtend
{
    /// <summary>
    /// The bound value must unbox to char, or the cast throws.
    /// </summary>
    public class CombLegEntrustBSConvert : IValueConverter
    {
        public object Convert(object values, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return EntrustConverter.GetStrBS((char)values);
        }

        public object ConvertBack(object value, Type targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Expects three bindings in this order: the leg's contract code, the view model, and the
    /// account HsComboBox itself, whose DataContext supplies the leg.
    /// </summary>
    public class CombLegAccountsConvert : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Any other count, or a third value that is not an HsComboBox, returns a brush with
            // zero alpha and leaves the box alone.
            if (values.Length == 3)
            {
                string code = values[0]?.ToString() ?? string.Empty;
                OrderInsertUserCombViewModel dataContext = values[1] as OrderInsertUserCombViewModel;
                HsComboBox cmb = values[2] as HsComboBox;
                if (null != cmb)
                {
                    CombEntrustLeg leg = cmb.DataContext as CombEntrustLeg;
                    // leg or the view model may be null here; the list is then left as it is
                    // until both are available.
                    var acccount = leg?.Account;
                    // Example: an overseas code whose box shows InterAccounts gets
                    // OverseaAccounts. Because the reference comparison skips the work when the
                    // right list is already set, the leg's account is reset only when the list
                    // really changes.
                    if (ExchangeConvert.IsOverseasExchange(code))
                    {
                        if (null != dataContext && null != leg && cmb.ItemsSource != dataContext.OverseaAccounts)
                        {
                            cmb.ItemsSource = dataContext.OverseaAccounts;

                            // The new account is chosen after ItemsSource is swapped, and
                            // ComboAccountCfgSetting then receives the leg already holding it.
                            leg.Account = dataContext.GetUserBaseChanged(leg);

                            dataContext.ComboAccountCfgSetting(leg);
                        }
                    }
                    else
                    {
                        if (null != dataContext && null != leg && cmb.ItemsSource != dataContext.InterAccounts)
                        {
                            cmb.ItemsSource = dataContext.InterAccounts;

                            leg.Account = dataContext.GetUserBaseChanged(leg);

                            dataContext.ComboAccountCfgSetting(leg);
                        }
                    }
                    // Returning the box's own background keeps the bound property's colour
                    // unchanged.
                    return cmb.Background;
                }
            }
            return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(0, 0, 0, 1));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Picks which option list a leg's combo box offers. It uses NoneKP when HQIsKpEnable rejects
    /// the quote and KpFlagNoCloseTodayNameList when IsSupportCloseToday is false for the exchange;
    /// otherwise it uses KpFlagNameList.
    /// </summary>
    public class EntrustKPItemsConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // UnsetValue appears while a source binding is unresolved, and returning null then
            // leaves the target without items.
            if (values == null ||
                values.Contains(DependencyProperty.UnsetValue))
            {
                return null;
            }
            if (values.Length == 2)
            {
                if (null != values[0])
                {
                    string code = values[0].ToString();
                    var lastHq =
                        PublicDataService.GetInstance().GetLastHQ(code);

                    // values[1] is required to be an OrderInsertUserCombViewModel, because every
                    // branch below reads from it.
                    var vm = values[1] as OrderInsertUserCombViewModel;

                    // With no quote for the code, both checks are skipped and the full
                    // KpFlagNameList is used.
                    if (null != lastHq && !BusinessUtility.HQIsKpEnable(lastHq))
                    {
                        return vm.NoneKP;
                    }
                    else if (null != lastHq && !ExchangeConvert.IsSupportCloseToday(lastHq.ExchangeType))
                    {
                        return vm.KpFlagNoCloseTodayNameList;
                    }
                    else
                    {

                        return vm.KpFlagNameList;
                    }
                }
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Builds the display strings for the same three cases as EntrustKPItemsConverter, directly
    /// from EntrustConverter.GetKp, and returns a new list on each call.
    /// </summary>
    public class EntrustKPConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (values == null ||
                values.Contains(DependencyProperty.UnsetValue))
            {
                return null;
            }
            if (values.Length == 2)
            {
                if (null != values[0])
                {
                    string code = values[0].ToString();
                    var lastHq =
                        PublicDataService.GetInstance().GetLastHQ(code);

                    IList<string> strKp = new List<string>();
                    if (null != lastHq && !BusinessUtility.HQIsKpEnable(lastHq))
                    {

                        // A single entry built from the null character stands for the whole list
                        // when HQIsKpEnable rejects the quote.
                        strKp.Add(EntrustConverter.GetKp('\0').ToString());
                    }
                    else if (null != lastHq && !ExchangeConvert.IsSupportCloseToday(lastHq.ExchangeType))
                    {
                        // Six entries: the same as the full list below except that AutoAll is left
                        // out.
                        strKp.Add(EntrustConverter.GetKp(EKp.Open).ToString());
                        strKp.Add(EntrustConverter.GetKp(EKp.CloseToday).ToString());
                        strKp.Add(EntrustConverter.GetKp(EKp.ForceToday_Today).ToString());
                        strKp.Add(EntrustConverter.GetKp(EKp.ForceToday_His).ToString());
                        strKp.Add(EntrustConverter.GetKp(EKp.AutoCCloseToday).ToString());
                        strKp.Add(EntrustConverter.GetKp(EKp.AutoFToday).ToString());
                    }
                    else
                    {
                        strKp.Add(EntrustConverter.GetKp(EKp.Open).ToString());
                        strKp.Add(EntrustConverter.GetKp(EKp.CloseToday).ToString());
                        strKp.Add(EntrustConverter.GetKp(EKp.ForceToday_Today).ToString());
                        strKp.Add(EntrustConverter.GetKp(EKp.ForceToday_His).ToString());
                        strKp.Add(EntrustConverter.GetKp(EKp.AutoAll).ToString());
                        strKp.Add(EntrustConverter.GetKp(EKp.AutoCCloseToday).ToString());
                        strKp.Add(EntrustConverter.GetKp(EKp.AutoFToday).ToString());
                    }
                    return strKp;
                }
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
