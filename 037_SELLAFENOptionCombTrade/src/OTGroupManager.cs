/*
 * Keeps the option-combination groups shown on screen, tracks which one is selected, and builds
 * the rows and payoff curves the views read from them. InitGroup must run first: it creates two
 * default groups when none were loaded, wires each group to the container and the option
 * calculator, and selects the first group. SelectedGroupItem is excluded from JSON, so after
 * loading, InitGroup sets it again. GetAllGroupCodeInfos flattens every group into one list,
 * sorting each group's legs with OTGroupCodeCompare driven by SortedKey and IsSortedByOrder.
 * GetPayoffs turns a list of legs into a price-to-profit curve and leaves the arithmetic to the
 * selected group's calculators, so a group must be selected before it is called.
 */
using SELLAFEN.CalculateModule;
using HSUCF.WPF.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace SELLAFEN.OptionCombTrade
{
    public class OTGroupManager
    {
        /// <summary>
        /// 期权计算类
        /// </summary>
        IOptionCalc myOptionCalc;
        public OTGroupManager()
        {
            // The calculator is fetched once here and the same reference is handed to every group
            // in InitGroup.
            myOptionCalc = GetOptionCalc.GetOptionItemCalc();
        }

        /// <summary>
        /// 界面组合信息列表
        /// </summary>
        public List<OTGroupItem> GroupsList { get; set; }

        /// <summary>
        /// 当前选中的组合（不序列化）
        /// </summary>
        [JsonIgnore]
        public OTGroupItem SelectedGroupItem { get; set; }

        /// <summary>
        /// 排序界面选项
        /// </summary>
        public string SortedKey { get; set; }
        /// <summary>
        /// Passed to the comparer as isIncresse; true puts larger values of the SortedKey property
        /// first.
        /// </summary>
        public bool IsSortedByOrder { get; set; }

        /// <summary>
        /// 初始化组合
        /// </summary>
        /// <param name="container"></param>
        public void InitGroup(IContainer container)
        {
            /// 加载空表信息
            if (GroupsList == null)
            {
                // Only reached when nothing was loaded. Both default groups hedge by the current
                // month, and COMB_ZERO comes first, so it becomes the selected group below.
                GroupsList = new List<OTGroupItem>()
                {
                    new OTGroupItem{GroupID = OptionGroupID.COMB_ZERO, GroupName = CommonConst.GROUP_NAME_MY,HedgingMethod = CommonConst.HEDGING_BY_CURRENT_MONTH},
                    new OTGroupItem{GroupID = OptionGroupID.COMB_ONE,GroupName = CommonConst.GROUP_NAME_OTHERS,HedgingMethod = CommonConst.HEDGING_BY_CURRENT_MONTH}
                };
            }

            #region Optimized

            // Every group, whether default or deserialized, gets the container and calculator
            // before any selection is made.
            GroupsList.ForEach(p => p.InitGroupItem(container, myOptionCalc));

            #endregion

            SelectedGroupItem = GroupsList.FirstOrDefault();

            // Marks the starting group with true; SelectedGroupChanged later passes false to the
            // old group and true to the new one.
            SelectedGroupItem.ReSelectOptionCode(SelectedGroupItem.GroupCodeInfos, true);
        }

        /// <summary>
        /// 获得所有的组合指标
        /// </summary>
        public ObservableCollection<OTGroupCode> GetAllGroupCodeInfos()
        {
            var allGroupInfos = new ObservableCollection<OTGroupCode>();

            #region  Optimized

            var groupCount = GroupsList.Count;
            List<OTGroupCode> tempInfos;
            OTGroupItem item;

            for (var i = 0; i < groupCount; i++)
            {
                tempInfos = new List<OTGroupCode>();
                item = GroupsList[i];

                // An empty group contributes its placeholder rows instead and gets no summary row.
                if (item.GroupCodeInfos.Count == 0)
                {
                    item.BlankGroupCodeInfos.ForEach(p => tempInfos.Add(p));
                }
                else
                {
                    /// 排序  & 插入统计数据
                    item.GroupCodeInfos.Sort(new OTGroupCodeCompare
                    {
                        Key = SortedKey,
                        isIncresse = IsSortedByOrder
                    });

                    // The sort above reorders the group's own list in place, so the new order
                    // remains after this call.
                    item.GroupCodeInfos.ForEach(p => tempInfos.Add(p));
                    // Each non-empty group ends with its summary row, so a group of three legs
                    // yields four rows.
                    tempInfos.Add(item.SummaryCodeInfo);
                }

                tempInfos.ForEach(p => allGroupInfos.Add(p));
            }

            #endregion

            return allGroupInfos;
        }

        /// <summary>
        /// 获得重置的属性信息
        /// </summary>
        /// <returns></returns>
        public OTGroupCode GetResetSelectGroupCode()
        {
            if (null == SelectedGroupItem)
            {
                // Falls back to the first group when none is selected.
                SelectedGroupItem = GroupsList.FirstOrDefault();
            }

            // An empty group yields its first placeholder row, so a group that has legs never
            // yields a blank row.
            if (SelectedGroupItem.GroupCodeInfos.Count == 0)
            {
                return SelectedGroupItem.BlankGroupCodeInfos.FirstOrDefault();
            }

            return SelectedGroupItem.GroupCodeInfos.FirstOrDefault();
        }

        /// <summary>
        /// 重新选择当前操作组合的显示
        /// 切换选项卡触发
        /// </summary>
        /// <param name="nGroupID"></param>
        public bool SelectedGroupChanged(int nGroupID)
        {
            var changedFlag = false;
            // Matches by the numeric value of GroupID; an id with no matching group leaves the
            // selection unchanged and returns false.
            var lastSelectitem = GroupsList.FirstOrDefault(p => nGroupID == (int)p.GroupID);

            if (null == lastSelectitem)
            {
                return false;
            }

            /// 选中项不同，进行更新显示
            if (lastSelectitem != SelectedGroupItem)
            {
                /// 重新更改选中组合
                SelectedGroupItem.ReSelectOptionCode(SelectedGroupItem.GroupCodeInfos, false);
                lastSelectitem.ReSelectOptionCode(lastSelectitem.GroupCodeInfos, true);
                SelectedGroupItem = lastSelectitem;
                // The old group was cleared with false before the new group got true; the result
                // is true only when the selection actually moved.
                changedFlag = true;
            }

            return changedFlag;
        }

        /// <summary>
        /// 组合惭怍成情况分析图的总盈亏
        /// </summary>
        /// <param name="Portofolio"></param>
        /// <returns></returns>
        public SortedDictionary<double, double> GetPayoffs(List<OTGroupCode> Portofolio)
        {
            var PayoffsProUnderlying = new SortedDictionary<double, double>();// 总的权利方盈亏
            var priceToPayoff = new SortedDictionary<double, double>();
            var DicExpire = new HashSet<double>();
            var Strikes = new HashSet<double>();
            var OptionList = new ObservableCollection<OTGroupCode>();
            var UnderlyingList = new ObservableCollection<OTGroupCode>();
            bool mixedExpiries = false;

            // A null or empty portfolio yields a one-point curve at price 0 with profit 0.
            if (Portofolio == null || Portofolio.Count() == 0)
            {
                priceToPayoff.Add(0, 0);
                return priceToPayoff;
            }
            // Legs that are neither OPTION nor UNDERLYING are left out of the curve.
            for (int i = 0; i < Portofolio.Count(); i++)
            {
                if (Portofolio[i].CodeType == OptionGroupCodeType.OPTION)
                {
                    OptionList.Add(Portofolio[i]);
                }
                else if (Portofolio[i].CodeType == OptionGroupCodeType.UNDERLYING)
                {
                    UnderlyingList.Add(Portofolio[i]);
                }
            }



            if (OptionList.Count != 0)
            {

                if (OptionList.Count() > 0)
                {

                    #region Calendar&Virtual
                    // Takes the first leg's expiry and sets mixedExpiries at the first leg whose expiry
                    // differs. A missing expiry is read as 0.
                    foreach (var item in OptionList)
                    {
                        if (DicExpire.Count() == 0)
                        {
                            DicExpire.Add((double)item.ExpireDate.GetValueOrDefault());
                        }
                        else if (!DicExpire.Contains((double)item.ExpireDate.GetValueOrDefault()))
                        {
                            mixedExpiries = true;
                            break;
                        }
                    }
                    if (!mixedExpiries) //同月份
                    {
                        // Same expiry: the curve is sampled at every strike listed in each leg's
                        // quotation plus the leg's own strike, or 0 if it has none. The HashSet
                        // drops repeats, so quoted strikes 3.0, 3.1 and 3.2 with own strikes 3.1
                        // and 3.3 give four points.
                        foreach (var item in OptionList)
                        {
                            foreach (var price in item.Option.OptionQuotation.StrikePrices)
                            {
                                Strikes.Add(price);
                            }
                            Strikes.Add(item.StrikePrice.GetValueOrDefault());
                        }
                        foreach (var strikePrice in Strikes)
                        {
                            if (priceToPayoff.Keys.Contains(strikePrice))
                            {
                                // Each point holds the payoff of the whole option list at that
                                // price, as computed by the selected group.
                                priceToPayoff[strikePrice] = SelectedGroupItem.PortofolioPayoffCalculator(OptionList, strikePrice);
                            }
                            else
                            {
                                priceToPayoff.Add(strikePrice, SelectedGroupItem.PortofolioPayoffCalculator(OptionList, strikePrice));
                            }
                        }
                    }
                    else //跨期
                    {
                        // With exactly two legs the earlier expiry is passed first: legs expiring
                        // 30 and 20 are swapped to (20, 30). If either expiry is missing, the
                        // order is kept as given.
                        if (OptionList.Count() == 2)
                        {
                            if (OptionList[0].ExpireDate > OptionList[1].ExpireDate && OptionList[0].ExpireDate != null && OptionList[1].ExpireDate != null)
                            {
                                priceToPayoff = SelectedGroupItem.CalendarPayoffPortofolioCalculator(OptionList[1], OptionList[0]);
                            }
                            else
                            {
                                priceToPayoff = SelectedGroupItem.CalendarPayoffPortofolioCalculator(OptionList[0], OptionList[1]);
                            }
                        }
                        else
                        {
                            // With three or more legs, the nearest expiry splits the legs into a
                            // front list and a back list. A leg with no expiry counts as 0 for the
                            // minimum but equals no value, so it goes into neither list.
                            if (OptionList.Count() > 0)
                            {
                                lock (OptionList)
                                {
                                    foreach (var item in OptionList)
                                    {
                                        DicExpire.Add((double)item.ExpireDate.GetValueOrDefault());
                                    }
                                }
                                var minExpriy = DicExpire.Min();
                                var Front_OptionList = new List<OTGroupCode>();
                                var Back_OptionList = new List<OTGroupCode>();
                                lock (OptionList)
                                {
                                    foreach (var item in OptionList)
                                    {
                                        if (item.ExpireDate == minExpriy)
                                        {
                                            Front_OptionList.Add(item);
                                        }
                                        else if (item.ExpireDate > minExpriy)
                                        {
                                            Back_OptionList.Add(item);
                                        }
                                    }
                                }
                                priceToPayoff = SelectedGroupItem.CalendarPayoffPortofolioCalculator(Front_OptionList, Back_OptionList);
                            }
                        }
                    }

                    #endregion
                    #region Underlying
                    // The underlying's profit is added only at prices already on the option curve,
                    // so the options alone decide where the curve is sampled.
                    if (UnderlyingList.Count() != 0)
                    {
                        var PayoffsProFuture = new SortedDictionary<double, double>();

                        foreach (var strikePrice in priceToPayoff.Keys)
                        {
                            PayoffsProFuture.Add(strikePrice, SelectedGroupItem.UnderlyingCalcMomentProfit(UnderlyingList, strikePrice, BuildORCloseGroup.BUILDGROUP));
                        }

                        foreach (var str in PayoffsProFuture.Keys)
                        {
                            priceToPayoff[str] = priceToPayoff[str] + PayoffsProFuture[str];
                        }
                    }
                    #endregion


                    PayoffsProUnderlying = priceToPayoff;
                }
            }
            else
            {
                // With no option legs, the selected group's underlying calculator supplies both
                // the prices and the profits.
                PayoffsProUnderlying = SelectedGroupItem.UnderlyingDicCalc(UnderlyingList, BuildORCloseGroup.BUILDGROUP);
            }

            return PayoffsProUnderlying;


        }
    }

    /// <summary>
    /// OTGroupCode  Compare
    /// </summary>
    public class OTGroupCodeCompare : IComparer<OTGroupCode>
    {
        /// <summary>
        /// Name of the OTGroupCode property to sort by; empty means no sorting.
        /// </summary>
        public string Key;

        public bool isIncresse;

        public OTGroupCodeCompare()
        {
            Key = "";
            isIncresse = true;
        }

        public int Compare(OTGroupCode x, OTGroupCode y)
        {
            try
            {
                if (String.IsNullOrEmpty(Key))
                {
                    return 0;
                }

                var g = GetProperties();

                var xV = Convert.ToDouble(g.GetValue(x, null));
                var yV = Convert.ToDouble(g.GetValue(y, null));

                if (xV == yV)
                {
                    return 0;
                }
                else if (xV < yV)
                {
                    return isIncresse ? 1 : -1;
                }
                else
                {
                    return isIncresse ? -1 : 1;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Looks up a public instance property by exact, case-sensitive name, and does so again on
        /// every comparison.
        /// </summary>
        PropertyInfo GetProperties()
        {
            return typeof(OTGroupCode).GetProperty(Key);
        }
    }
}
