/*
 * Supplies WPF multi-value converters that color option quote rows and strategy rows, and a
 * box-spread strategy that prices two-strike call/put combinations. The converters take a bound
 * item plus a selected item, or two decimals, and return a brush; on wrong input or an exception
 * they fall back to a default brush. The strategy scans pairs of quote entries, each holding a
 * call and a put at one strike, computes an open and a close spread from BuyPrice/SellPrice, and
 * keeps the best pair for each direction. The chosen two-entry list, lower strike first, feeds
 * CreateOpenGroup to build four leg codes and the diff methods to reprice the same pair from
 * quotes or fills. Each diff method returns NaN when it is not given exactly two entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Windows.Media;

namespace SELLAFEN.OptionArbitrage
{
    /// <summary>
    /// Background for a quote row: values[0] is the row and values[1] the selected row, both
    /// expected as OAOptionTCode.
    /// </summary>
    public class OAOptionTBackgroundConvert : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The default is the dark base color at opacity 0, so unmatched rows stay transparent;
            // a new brush is built on every call, so the changes below alter only this call's
            // brush.
            var defaultBrush = new SolidColorBrush();
            defaultBrush.Opacity = 0;
            defaultBrush.Color = Color.FromRgb(27, 29, 33);
            if (values.Length != 2 || values[0] == null || values[1] == null)
            {
                return defaultBrush;
            }
            try
            {
                // as yields null for other types, which falls through to the transparent default
                // instead of throwing.
                var datarow = values[0] as OAOptionTCode;
                var testrow = values[1] as OAOptionTCode;
                if (datarow != null && testrow != null)
                {
                    // Only the call leg's OptionProperty is tested here; the put leg of the row is
                    // not looked at.
                    if (datarow.COptionCode.OptionProperty == 1)
                    {
                        //这里设置ETF期权不可交易的颜色
                        defaultBrush.Opacity = 1;
                        defaultBrush.Color = Color.FromRgb(102, 102, 102);
                    }
                    // Tested after the gray case, so the selected row's translucent blue replaces
                    // the gray when both apply.
                    if (datarow == testrow)
                    {
                        //这里设置当前行的背景色
                        defaultBrush.Opacity = 0.35;
                        defaultBrush.Color = Color.FromRgb(25, 72, 110);
                    }
                }
                return defaultBrush;
            }
            catch (Exception)
            {
                return defaultBrush;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Text color from comparing two boxed decimals, values[0] against values[1]; missing values
    /// give white.
    /// </summary>
    public class OAOptionTForgroundConvert : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Length != 2 || values[0] == null || values[1] == null)
            {
                return Brushes.White;
            }
            try
            {
                // Exact runtime type test: a boxed int or double is not converted and yields
                // black. Worked: 3.10m against 3.00m gives red, 2.95m against 3.00m gives green,
                // equal values give light gray.
                if (typeof(decimal) != values[0].GetType() || typeof(decimal) != values[1].GetType())
                {
                    return Brushes.Black;
                }
                decimal dv = (decimal)values[0];
                decimal sv = (decimal)values[1];
                if (dv > sv)
                {
                    return new SolidColorBrush(Color.FromRgb(255, 38, 66));
                }
                else if (dv < sv)
                {
                    return new SolidColorBrush(Color.FromRgb(30, 201, 119));
                }
                else
                {
                    return new SolidColorBrush(Color.FromRgb(186, 193, 207));
                }
            }
            catch (Exception)
            {
                return Brushes.White;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Background for a strategy row in the group monitor, highlighting the row whose strategy
    /// equals the selected one.
    /// </summary>
    public class OAGroupMonitorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Opacity stays at the brush default of 1, so unlike the quote-row converter the base
            // color is drawn solid.
            var defaultBrush = new SolidColorBrush();
            defaultBrush.Color = Color.FromRgb(27, 29, 33);
            if (values.Length != 2 || values[0] == null || values[1] == null)
            {
                return defaultBrush;
            }
            try
            {
                // Direct casts throw InvalidCastException for other types; the catch below turns
                // that into the default brush.
                OAStrategyTemplate strategy = (OAStrategyTemplate)values[0];
                OAStrategyTemplate selectStrategy = (OAStrategyTemplate)values[1];
                if (strategy == selectStrategy)
                {
                    defaultBrush.Opacity = 0.35;
                    defaultBrush.Color = Color.FromRgb(25, 72, 110);
                }
                return defaultBrush;
            }
            catch (Exception)
            {
                return defaultBrush;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 期权盒子价差策略
    /// </summary>
    public class OABoxSpreadStrategy : OAStrategyBase
    {
        /// <summary>
        /// Spread for closing from current quotes, with optionCodes[0] as the lower-strike entry
        /// and [1] the higher, the order FindBestGroups produces. Returns NaN unless there are
        /// exactly two entries and all four call/put legs are present.
        /// </summary>
        public override double GetCloseDiff(List<OAOptionTCode> optionCodes, EntrustBS entrustBS)
        {
            if (optionCodes == null || optionCodes.Count != 2) return Double.NaN;
            var CPlusOption = optionCodes[0].COptionCode;
            var PPlusOption = optionCodes[0].POptionCode;
            var CMinusOption = optionCodes[1].COptionCode;
            var PMinusOption = optionCodes[1].POptionCode;
            if (CPlusOption == null || PPlusOption == null || CMinusOption == null || PMinusOption == null) return Double.NaN;
            // The Sell expression K0 + C0.Buy − P0.Sell − (K1 + C1.Sell − P1.Buy) is the one
            // FindBestGroups negates into closeDiff, so it lines up with the CloseDiff stored for
            // the Buy group.
            if (entrustBS == EntrustBS.Sell)
            {
                return Round(optionCodes[0].ExercisePrice + (double)CPlusOption.BuyPrice - (double)PPlusOption.SellPrice - (optionCodes[1].ExercisePrice + (double)CMinusOption.SellPrice - (double)PMinusOption.BuyPrice));
            }
            // Every non-Sell direction takes this branch; it is minus the openDiff expression of
            // FindBestGroups.
            return (-1) * Round(optionCodes[0].ExercisePrice + (double)CPlusOption.SellPrice - (double)PPlusOption.BuyPrice - (optionCodes[1].ExercisePrice + (double)CMinusOption.BuyPrice - (double)PMinusOption.SellPrice));
        }

        /// <summary>
        /// Same box expression priced with fills: each leg's BusinessPrice comes from the trade
        /// code whose GroupCode equals that leg's option code. Needs exactly four trade codes and
        /// two entries; a leg with no match gives NaN, and when GroupCodes repeat the first match
        /// is used.
        /// </summary>
        public override double GetBusinessDiff(OAGroupTradeSum groupTradeSum, List<OAOptionTCode> optionTCodes)
        {
            if (groupTradeSum == null || groupTradeSum.OTGroupTradeCodes.Count != 4 || optionTCodes == null || optionTCodes.Count != 2) return Double.NaN;
            var CPlusGroupTradeCode = groupTradeSum.OTGroupTradeCodes.Where(q => q.GroupCode == optionTCodes[0].COptionCode.OptionCode).FirstOrDefault();
            var PPlusGroupTradeCode = groupTradeSum.OTGroupTradeCodes.Where(q => q.GroupCode == optionTCodes[0].POptionCode.OptionCode).FirstOrDefault();
            var CMinusGroupTradeCode = groupTradeSum.OTGroupTradeCodes.Where(q => q.GroupCode == optionTCodes[1].COptionCode.OptionCode).FirstOrDefault();
            var PMinusGroupTradeCode = groupTradeSum.OTGroupTradeCodes.Where(q => q.GroupCode == optionTCodes[1].POptionCode.OptionCode).FirstOrDefault();
            if (CPlusGroupTradeCode == null || PPlusGroupTradeCode == null || CMinusGroupTradeCode == null || PMinusGroupTradeCode == null) return Double.NaN;
            // Positive for an opening buy or a closing sell and negated for an opening sell or a
            // closing buy; any direction other than Open goes to the closing branch. Example: K0
            // 2.5, K1 2.6, fills C0 0.12, P0 0.03, C1 0.05, P1 0.07 give 2.59 − 2.58 = 0.01 before
            // Round.
            if (groupTradeSum.GroupOCDirection == OptionGroupOCDirection.Open)
            {
                if (groupTradeSum.GroupBSDirection == EntrustBS.Buy)
                {
                    return Round(optionTCodes[0].ExercisePrice + CPlusGroupTradeCode.BusinessPrice - PPlusGroupTradeCode.BusinessPrice - (optionTCodes[1].ExercisePrice + CMinusGroupTradeCode.BusinessPrice - PMinusGroupTradeCode.BusinessPrice));
                }
                return (-1) * Round(optionTCodes[0].ExercisePrice + CPlusGroupTradeCode.BusinessPrice - PPlusGroupTradeCode.BusinessPrice - (optionTCodes[1].ExercisePrice + CMinusGroupTradeCode.BusinessPrice - PMinusGroupTradeCode.BusinessPrice));
            }
            else
            {
                if (groupTradeSum.GroupBSDirection == EntrustBS.Sell)
                {
                    return Round(optionTCodes[0].ExercisePrice + CPlusGroupTradeCode.BusinessPrice - PPlusGroupTradeCode.BusinessPrice - (optionTCodes[1].ExercisePrice + CMinusGroupTradeCode.BusinessPrice - PMinusGroupTradeCode.BusinessPrice));
                }
                return (-1) * Round(optionTCodes[0].ExercisePrice + CPlusGroupTradeCode.BusinessPrice - PPlusGroupTradeCode.BusinessPrice - (optionTCodes[1].ExercisePrice + CMinusGroupTradeCode.BusinessPrice - PMinusGroupTradeCode.BusinessPrice));
            }
        }

        /// <summary>
        /// Tests each pair i&lt;j whose entry i has a strictly lower strike, so equal strikes and
        /// pairs where the later entry has the lower strike are skipped. Returns false only for
        /// fewer than two entries; otherwise true even if no pair qualified, leaving the outputs
        /// with Strategy and direction set but no OptionTCodes assigned.
        /// </summary>
        public override bool FindBestGroups(List<OAOptionTCode> optionTCodes, out BestGroup bestGroup, out BestGroup bestRevGroup)
        {
            bestGroup = new BestGroup() { Strategy = this, BSDirection = EntrustBS.Buy };
            bestRevGroup = new BestGroup() { Strategy = this, BSDirection = EntrustBS.Sell };
            if (optionTCodes == null || optionTCodes.Count < 2)
            {
                return false;
            }
            // minOpenDiff tracks the Buy group's lowest open spread; maxOpenDiff also starts at
            // +infinity and, through the < test below, keeps the smallest closeDiff seen.
            double minOpenDiff = double.PositiveInfinity;
            double maxOpenDiff = double.PositiveInfinity;
            double minCloseDiff = 0;
            double maxCloseDiff = 0;
            long maxAmount = 0;
            long maxAmount2 = 0;
            OAOptionTCode selectCNegative = null;
            OAOptionTCode selectCPositive = null;
            OAOptionTCode selectRevCNegative = null;
            OAOptionTCode selectRevCPositive = null;
            for (int i = 0; i < optionTCodes.Count; i++)
            {
                for (int j = i + 1; j < optionTCodes.Count; j++)
                {
                    var CNegative = optionTCodes[i];
                    var CPositive = optionTCodes[j];
                    if (CNegative.ExercisePrice >= CPositive.ExercisePrice) continue;//Call -，Call +，卖权-，买权+，行权价-
                    // A pair is dropped when CheckPrice rejects any one of its four legs.
                    if (!CheckPrice(CNegative.COptionCode) || !CheckPrice(CNegative.POptionCode) || !CheckPrice(CPositive.COptionCode) || !CheckPrice(CPositive.POptionCode)) continue;
                    // Lower call at SellPrice, lower put at BuyPrice, higher call at BuyPrice,
                    // higher put at SellPrice. Example: strikes 2.5/2.6 with C- sell 0.12, P- buy
                    // 0.03, C+ buy 0.05, P+ sell 0.07 gives 2.59 − 2.58 = 0.01.
                    var openDiff = CNegative.ExercisePrice + (double)CNegative.COptionCode.SellPrice - (double)CNegative.POptionCode.BuyPrice - (CPositive.ExercisePrice + (double)CPositive.COptionCode.BuyPrice - (double)CPositive.POptionCode.SellPrice);
                    // Uses the opposite side of each quote and is negated, so it equals minus
                    // GetCloseDiff's Sell expression before rounding.
                    var closeDiff = (-1) * (CNegative.ExercisePrice + (double)CNegative.COptionCode.BuyPrice - (double)CNegative.POptionCode.SellPrice - (CPositive.ExercisePrice + (double)CPositive.COptionCode.SellPrice - (double)CPositive.POptionCode.BuyPrice));
                    // Average of the four legs' TotalAmount; the result goes into a long, so the
                    // division is integer: 10+11+12+13 = 46 gives 11.
                    var minAmount = (CNegative.COptionCode.TotalAmount + CNegative.POptionCode.TotalAmount + CPositive.COptionCode.TotalAmount + CPositive.POptionCode.TotalAmount) / 4;
                    // The stored CloseDiff is the rounded negated closeDiff, the figure
                    // GetCloseDiff with Sell gives for this pair.
                    if (openDiff < minOpenDiff || (openDiff == minOpenDiff && minAmount > maxAmount))//开仓价差越小越好(可能为负值)，若开仓价差相等，则成交量越大越好
                    {
                        minOpenDiff = Round(openDiff);
                        minCloseDiff = Round(-closeDiff);
                        selectCNegative = CNegative;
                        selectCPositive = CPositive;
                        maxAmount = minAmount;
                    }
                    // The Sell group keeps the pair with the smallest closeDiff under the same
                    // amount tie rule and stores −openDiff as its CloseDiff; maxAmount2 is kept
                    // separate so the two tie-breaks do not affect each other.
                    if (closeDiff < maxOpenDiff || (closeDiff == maxOpenDiff && minAmount > maxAmount2))//平仓价差越大越好，若平仓价差相等，则成交量越大越好
                    {
                        maxOpenDiff = Round(closeDiff);
                        maxCloseDiff = Round(-openDiff);
                        selectRevCNegative = CNegative;
                        selectRevCPositive = CPositive;
                        maxAmount2 = minAmount;
                    }
                }
            }
            if (selectCNegative != null && selectCPositive != null)
            {
                // The lower-strike entry goes first, the index order that the diff methods and
                // CreateOpenGroup rely on.
                bestGroup.OptionTCodes = new List<OAOptionTCode>() {
                    selectCNegative,
                    selectCPositive
                };
                bestGroup.OpenDiff = minOpenDiff;
                bestGroup.CloseDiff = minCloseDiff;
                bestGroup.AvgAmount = maxAmount;
            }
            if (selectRevCNegative != null && selectRevCPositive != null)
            {
                bestRevGroup.OptionTCodes = new List<OAOptionTCode>() {
                    selectRevCNegative,
                    selectRevCPositive
                };
                bestRevGroup.OpenDiff = maxOpenDiff;
                bestRevGroup.CloseDiff = maxCloseDiff;
                bestRevGroup.AvgAmount = maxAmount2;
            }
            return true;
        }

        /// <summary>
        /// 根据策略类型及期权标的生成生成分组代码
        /// </summary>
        public override List<OAGroupCode> CreateOpenGroup(List<OAOptionTCode> optionTCodes, EntrustBS entrustBS)
        {
            // Builds four leg codes in the order call and put of entry 0, then call and put of
            // entry 1. For Buy the legs are call 0 Buy, put 0 Sell, call 1 Sell, put 1 Buy; Sell
            // flips each leg. An empty list is returned unless exactly two entries are given.
            List<OAGroupCode> newGroupCodeList = new List<OAGroupCode>();
            if (optionTCodes == null || optionTCodes.Count != 2) return newGroupCodeList;
            var CPlusOption = optionTCodes[0];
            var CMinusOption = optionTCodes[1];
            var CPlusCode = OptionCode2GroupCode(CPlusOption.COptionCode, entrustBS);
            var PPlusCode = OptionCode2GroupCode(CPlusOption.POptionCode, entrustBS == EntrustBS.Buy ? EntrustBS.Sell : EntrustBS.Buy);
            var CMinusCode = OptionCode2GroupCode(CMinusOption.COptionCode, entrustBS == EntrustBS.Buy ? EntrustBS.Sell : EntrustBS.Buy);
            var PMinusCode = OptionCode2GroupCode(CMinusOption.POptionCode, entrustBS);
            newGroupCodeList.Add(CPlusCode);
            newGroupCodeList.Add(PPlusCode);
            newGroupCodeList.Add(CMinusCode);
            newGroupCodeList.Add(PMinusCode);
            return newGroupCodeList;
        }

        /// <summary>
        /// Open spread from current quotes: for Buy it is the openDiff expression of
        /// FindBestGroups; for other directions it is the negated expression FindBestGroups turns
        /// into closeDiff, so it again equals closeDiff. Example: the openDiff quotes above give
        /// 0.01 for Buy.
        /// </summary>
        public override double GetOpenBusinessDiff(List<OAOptionTCode> optionTCodes, EntrustBS entrustBS)
        {
            if (optionTCodes == null || optionTCodes.Count != 2) return Double.NaN;
            var CPlusOption = optionTCodes[0].COptionCode;
            var PPlusOption = optionTCodes[0].POptionCode;
            var CMinusOption = optionTCodes[1].COptionCode;
            var PMinusOption = optionTCodes[1].POptionCode;
            if (entrustBS == EntrustBS.Buy)
            {
                return Round(optionTCodes[0].ExercisePrice + (double)CPlusOption.SellPrice - (double)PPlusOption.BuyPrice - (optionTCodes[1].ExercisePrice + (double)CMinusOption.BuyPrice - (double)PMinusOption.SellPrice));
            }
            return (-1) * Round(optionTCodes[0].ExercisePrice + (double)CPlusOption.BuyPrice - (double)PPlusOption.SellPrice - (optionTCodes[1].ExercisePrice + (double)CMinusOption.SellPrice - (double)PMinusOption.BuyPrice));
        }

        /// <summary>
        /// Same search and selection as the other FindBestGroups, also writing one log line into
        /// str for each pair with a lower first strike.
        /// </summary>
        public override bool FindBestGroups(List<OAOptionTCode> optionTCodes, out BestGroup bestGroup, out BestGroup bestRevGroup, out StringBuilder str)
        {
            // str is created before the early return, so callers get an empty builder when fewer
            // than two entries are given.
            str = new StringBuilder();
            bestGroup = new BestGroup() { Strategy = this, BSDirection = EntrustBS.Buy };
            bestRevGroup = new BestGroup() { Strategy = this, BSDirection = EntrustBS.Sell };
            if (optionTCodes == null || optionTCodes.Count < 2)
            {
                return false;
            }
            double minOpenDiff = double.PositiveInfinity;
            double maxOpenDiff = double.PositiveInfinity;
            double minCloseDiff = 0;
            double maxCloseDiff = 0;
            long maxAmount = 0;
            long maxAmount2 = 0;
            OAOptionTCode selectCNegative = null;
            OAOptionTCode selectCPositive = null;
            OAOptionTCode selectRevCNegative = null;
            OAOptionTCode selectRevCPositive = null;
            for (int i = 0; i < optionTCodes.Count; i++)
            {
                for (int j = i + 1; j < optionTCodes.Count; j++)
                {
                    var CNegative = optionTCodes[i];
                    var CPositive = optionTCodes[j];
                    if (CNegative.ExercisePrice >= CPositive.ExercisePrice) continue;//Call -，Call +，卖权-，买权+，行权价-
                    if (!CheckPrice(CNegative.COptionCode) || !CheckPrice(CNegative.POptionCode) || !CheckPrice(CPositive.COptionCode) || !CheckPrice(CPositive.POptionCode))
                    {
                        // Rejected pairs are still logged, with "-" for both diffs and the amount,
                        // followed by the eight raw quote prices.
                        str.AppendLine(String.Format(
                            "{0}[{1}]执行价格{2},{3},开仓差值:{4},平仓差值:{5},成交量:{6},{7},{8},{9},{10},{11},{12},{13},{14}",
                            DateTime.Now.ToString("HH:mm:ss.fff"),
                            "C-C+",
                            String.Format("{0}/{1}", CNegative.ExercisePrice, CPositive.ExercisePrice),
                            StrategyName,
                            "-",
                            "-",
                            "-",
                            CNegative.COptionCode.BuyPrice,
                            CNegative.COptionCode.SellPrice,
                            CNegative.POptionCode.BuyPrice,
                            CNegative.POptionCode.SellPrice,
                            CPositive.COptionCode.BuyPrice,
                            CPositive.COptionCode.SellPrice,
                            CPositive.POptionCode.BuyPrice,
                            CPositive.POptionCode.SellPrice
                            ));
                        // Skipping here keeps a rejected pair out of both selections, as in the
                        // other overload.
                        continue;
                    }
                    var openDiff = CNegative.ExercisePrice + (double)CNegative.COptionCode.SellPrice - (double)CNegative.POptionCode.BuyPrice - (CPositive.ExercisePrice + (double)CPositive.COptionCode.BuyPrice - (double)CPositive.POptionCode.SellPrice);
                    var closeDiff = (-1) * (CNegative.ExercisePrice + (double)CNegative.COptionCode.BuyPrice - (double)CNegative.POptionCode.SellPrice - (CPositive.ExercisePrice + (double)CPositive.COptionCode.SellPrice - (double)CPositive.POptionCode.BuyPrice));
                    var minAmount = (CNegative.COptionCode.TotalAmount + CNegative.POptionCode.TotalAmount + CPositive.COptionCode.TotalAmount + CPositive.POptionCode.TotalAmount) / 4;
                    // Line layout: time as HH:mm:ss.fff, tag C-C+, strikes as lower/higher,
                    // StrategyName, openDiff, closeDiff, average amount, then buy and sell price
                    // of the lower call, lower put, higher call and higher put; the diffs are
                    // logged unrounded.
                    str.AppendLine(String.Format(
                            "{0}[{1}]执行价格{2},{3},开仓差值:{4},平仓差值:{5},成交量:{6},{7},{8},{9},{10},{11},{12},{13},{14}",
                            DateTime.Now.ToString("HH:mm:ss.fff"),
                            "C-C+",
                            String.Format("{0}/{1}", CNegative.ExercisePrice, CPositive.ExercisePrice),
                            StrategyName,
                            openDiff,
                            closeDiff,
                            minAmount,
                            CNegative.COptionCode.BuyPrice,
                            CNegative.COptionCode.SellPrice,
                            CNegative.POptionCode.BuyPrice,
                            CNegative.POptionCode.SellPrice,
                            CPositive.COptionCode.BuyPrice,
                            CPositive.COptionCode.SellPrice,
                            CPositive.POptionCode.BuyPrice,
                            CPositive.POptionCode.SellPrice
                            ));
                    // The selection below is the same as in the other overload, so a change to one
                    // must be made in both.
                    if (openDiff < minOpenDiff || (openDiff == minOpenDiff && minAmount > maxAmount))//开仓价差越小越好(可能为负值)，若开仓价差相等，则成交量越大越好
                    {
                        minOpenDiff = Round(openDiff);
                        minCloseDiff = Round(-closeDiff);
                        selectCNegative = CNegative;
                        selectCPositive = CPositive;
                        maxAmount = minAmount;
                    }
                    if (closeDiff < maxOpenDiff || (closeDiff == maxOpenDiff && minAmount > maxAmount2))//平仓价差越大越好，若平仓价差相等，则成交量越大越好
                    {
                        maxOpenDiff = Round(closeDiff);
                        maxCloseDiff = Round(-openDiff);
                        selectRevCNegative = CNegative;
                        selectRevCPositive = CPositive;
                        maxAmount2 = minAmount;
                    }
                }
            }
            // Both results are filled only when a pair was chosen for them; with no qualifying
            // pair the outputs keep only Strategy and BSDirection.
            if (selectCNegative != null && selectCPositive != null)
            {
                bestGroup.OptionTCodes = new List<OAOptionTCode>() {
                    selectCNegative,
                    selectCPositive
                };
                bestGroup.OpenDiff = minOpenDiff;
                bestGroup.CloseDiff = minCloseDiff;
                bestGroup.AvgAmount = maxAmount;
            }
            if (selectRevCNegative != null && selectRevCPositive != null)
            {
                bestRevGroup.OptionTCodes = new List<OAOptionTCode>() {
                    selectRevCNegative,
                    selectRevCPositive
                };
                bestRevGroup.OpenDiff = maxOpenDiff;
                bestRevGroup.CloseDiff = maxCloseDiff;
                bestRevGroup.AvgAmount = maxAmount2;
            }
            return true;
        }
    }
}
