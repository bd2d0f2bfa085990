/*
 * Holds one option combination: its legs in GroupCodeInfos, a summary row of net Greeks, IV, price
 * spread and payoff, chart series, auto-trade thresholds, and delta-hedging state against one
 * chosen underlying. InitGroupItem must run first after construction or deserialization. It
 * creates the caches and summary row, rebinds persisted legs to live quotes and subscribes to the
 * option manager's calculation event. OnAdd, OnDelete and OnClear change the legs under
 * GroupCodeInfosLocker and recompute the summary. Each calculation event refreshes changed legs,
 * reruns the summary, auto-trade checks and hedging, and queues hedge sizing on the hedging
 * region's event queue.
 */
using SELLAFEN.CalculateModule;
using SELLAFEN.Models;
using IUV.Core;
using IUV.Core.Utility;
using IUV.Common.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

using OxyPlot;
using OxyPlot.Series;
using IUV.Adapter.Quote;
using OxyPlot.Axes;
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// Properties marked JsonIgnore are left out by Newtonsoft.Json, so live objects such as
    /// HedgingCode, the calculator, the spreads and the point caches are rebuilt by InitGroupItem
    /// and the calculation handlers rather than restored. Unmarked properties such as
    /// GroupCodeInfos, HedgingCodeName, BandWidth, IsClose and the Lasted* values form the saved
    /// state.
    /// </summary>
    public class OTGroupItem : Region
    {
        /// <summary>
        /// Held around each add, remove and clear of GroupCodeInfos in OnAdd, AddGroupCode,
        /// RemoveGroupCode and OnClear, and around the copy in GetGroupCodesList. A copy taken by
        /// the calculation handler therefore never sees a half-applied change from those paths.
        /// </summary>
        private readonly object GroupCodeInfosLocker = new object();
        /// <summary>
        /// Taken by GetHedgingUnderlyingCode and UpdateHedgingUnderlyingCode, so a hedging pass
        /// never copies UnderlyingCodeInfos while its contents are being replaced from
        /// TmpUnderlyingCodeInfos.
        /// </summary>
        private readonly object UnderlyingCodeInfosLocker = new object();
        private OptionGroupID _groupID;
        private string _groupName;
        /// <summary>
        /// Aggregate row for the whole group. InitGroupItem creates it, and UpdateSummarySnapshot,
        /// UpdateGroupSummaryHedging and UpdateGroupIV then overwrite it field by field instead of
        /// replacing it.
        /// </summary>
        private OTGroupCode _summaryCodeInfo;
        private OTAutoTradeMonitor _autoTradeMonitorGroup;
        private List<OTHedgingUnderlyingCode> _underlyingCodeInfos;
        private double? _continuouspayoff;
        private double? _dObuildContinuouspayoff;
        private double? _dCloseContinuouspayoff;
        private double? _dpricespread;
        private double? _dBuildpricespread;
        private double? _dClosepricespread;
        private double? _BuildCostIV;
        private double? _CloseCostIV;
        private double? _Settledpricespread;
        private double? _SettledIV;
        private double? _SettledPayoffs;
        private IOptionCalc _optionCalculator;
        private List<OTGroupCode> _blankGroupCodeInfos;
        private int _TargetValue;
        /// <summary>
        /// Point-list caches created in InitGroupItem and emptied by OnClear and by
        /// UpdateChartCache.
        /// </summary>
        private List<List<DataPoint>> _groupPSPointCache;
        private List<List<DataPoint>> _groupIVPointCache;
        private List<List<DataPoint>> _groupPNLPointCache;
        /// <summary>
        /// Chart series rebuilt from scratch by UpdateChartCache. GroupIVCache, GroupPSCache,
        /// GroupPNLCache and GroupDTCache each gain one entry per minute bar, so index i refers to
        /// the same bar in all four.
        /// </summary>
        private List<double> _groupIVCache;
        private List<double> _groupPSCache;
        private List<double> _groupPNLCache;
        private List<DateTime> _groupDTCache;

        /// <summary>
        /// Saved subject code of the chosen hedge underlying. ReSelectOptionCode and
        /// UpdateHedgingUnderlyingCode resolve HedgingCode from it and reset it to an empty string
        /// when no entry in UnderlyingCodeInfos has that SubjectCode.
        /// </summary>
        public string HedgingCodeName
        {
            get { return GetValue(() => HedgingCodeName); }
            set { SetValue(() => HedgingCodeName, value); }
        }
        /// <summary>
        /// Live hedge underlying, not serialized. The queued hedging work copies it into a local
        /// before use and stops when it is null.
        /// </summary>
        [JsonIgnore]
        public OTHedgingUnderlyingCode HedgingCode
        {
            get { return GetValue(() => HedgingCode); }
            set { SetValue(() => HedgingCode, value); }
        }
        /// <summary>
        /// The HedUn_* values mirror the hedge underlying's raw hold, frozen and open amounts plus
        /// the other-candidate total. Only UpdateOpenWidth writes them, which shows how OpenWidth
        /// was built.
        /// </summary>
        public int HedUn_BuyHoldAmount
        {
            get { return GetValue(() => HedUn_BuyHoldAmount); }
            set { SetValue(() => HedUn_BuyHoldAmount, value); }
        }
        public int HedUn_BuyFrozenHoldAmount
        {
            get { return GetValue(() => HedUn_BuyFrozenHoldAmount); }
            set { SetValue(() => HedUn_BuyFrozenHoldAmount, value); }
        }
        public int HedUn_SellHoldAmount
        {
            get { return GetValue(() => HedUn_SellHoldAmount); }
            set { SetValue(() => HedUn_SellHoldAmount, value); }
        }
        public int HedUn_SellFrozenHoldAmount
        {
            get { return GetValue(() => HedUn_SellFrozenHoldAmount); }
            set { SetValue(() => HedUn_SellFrozenHoldAmount, value); }
        }
        public int HedUn_BuyOpenAmount
        {
            get { return GetValue(() => HedUn_BuyOpenAmount); }
            set { SetValue(() => HedUn_BuyOpenAmount, value); }
        }
        public int HedUn_SellOpenAmount
        {
            get { return GetValue(() => HedUn_SellOpenAmount); }
            set { SetValue(() => HedUn_SellOpenAmount, value); }
        }
        public int HedUn_OtherAmount
        {
            get { return GetValue(() => HedUn_OtherAmount); }
            set { SetValue(() => HedUn_OtherAmount, value); }
        }
        /// <summary>
        /// The nine Lasted* values latch the first nonzero build, close and last payoff, IV and
        /// price spread. CalculateGroupStrategy writes one only while it still equals 0. Having no
        /// JsonIgnore, they are part of the saved state.
        /// </summary>
        public double LastedBuildPayoff
        {
            get { return GetValue(() => LastedBuildPayoff); }
            set { SetValue(() => LastedBuildPayoff, value); }
        }
        public double LastedClosePayoff
        {
            get { return GetValue(() => LastedClosePayoff); }
            set { SetValue(() => LastedClosePayoff, value); }
        }
        public double LastedLastPayoff
        {
            get { return GetValue(() => LastedLastPayoff); }
            set { SetValue(() => LastedLastPayoff, value); }
        }
        public double LastedBuildIV
        {
            get { return GetValue(() => LastedBuildIV); }
            set { SetValue(() => LastedBuildIV, value); }
        }
        public double LastedCloseIV
        {
            get { return GetValue(() => LastedCloseIV); }
            set { SetValue(() => LastedCloseIV, value); }
        }
        public double LastedLastIV
        {
            get { return GetValue(() => LastedLastIV); }
            set { SetValue(() => LastedLastIV, value); }
        }
        public double LastedBuildPirceSpread
        {
            get { return GetValue(() => LastedBuildPirceSpread); }
            set { SetValue(() => LastedBuildPirceSpread, value); }
        }
        public double LastedClosePirceSpread
        {
            get { return GetValue(() => LastedClosePirceSpread); }
            set { SetValue(() => LastedClosePirceSpread, value); }
        }
        public double LastedLastPriceSpread
        {
            get { return GetValue(() => LastedLastPriceSpread); }
            set { SetValue(() => LastedLastPriceSpread, value); }
        }
        /// <summary>
        /// Minimum absolute hedge size before TriggerHedging sends an order. InitGroupItem raises a
        /// value of 0 or less to 1, and ClearHedgingInfo resets it to 1.
        /// </summary>
        public double BandWidth
        {
            get { return GetValue(() => BandWidth); }
            set { SetValue(() => BandWidth, value); }
        }
        /// <summary>
        /// Hedging on/off switch. OnAdd and a successful OnDelete set it to false. The queued
        /// hedging work reads it again when it runs, so switching off after queuing still prevents
        /// the order.
        /// </summary>
        [JsonIgnore]
        public bool HedgingStatus
        {
            get { return GetValue(() => HedgingStatus); }
            set { SetValue(() => HedgingStatus, value); }
        }
        [JsonIgnore]
        public string HedgingStatusName
        {
            get { return GetValue(() => HedgingStatusName); }
            set { SetValue(() => HedgingStatusName, value); }
        }
        /// <summary>
        /// Saved label, overwritten with a fixed string each time InitGroupItem runs.
        /// </summary>
        public string HedgingMethod
        {
            get { return GetValue(() => HedgingMethod); }
            set { SetValue(() => HedgingMethod, value); }
        }
        /// <summary>
        /// Setting this also rewrites ISPoriorClose from a WPF application resource, so
        /// Application.Current must exist. FindResource throws when the key is missing. The
        /// constructor assigns this property, so creating an instance needs a running WPF
        /// application.
        /// </summary>
        public bool IsClose
        {
            get { return GetValue(() => IsClose); }
            set
            {
                SetValue(() => IsClose, value);

                if (IsClose)
                {
                    ISPoriorClose =System.Windows.Application.Current.FindResource("Strat_Takeprofits").ToString();
                }
                else
                {
                    ISPoriorClose = System.Windows.Application.Current.FindResource("Str_length").ToString();
                }
            }
        }
        /// <summary>
        /// Signed hedge size from the last sizing pass, written by TriggerHedging and
        /// UpdateOpenWidth as delta part plus existing positions. ClearHedgingInfo resets it to 0.
        /// </summary>
        public int OpenWidth
        {
            get { return GetValue(() => OpenWidth); }
            set { SetValue(() => OpenWidth, value); }
        }
        /// <summary>
        /// Display text kept in step with IsClose by the IsClose setter.
        /// </summary>
        public string ISPoriorClose
        {
            get { return GetValue(() => ISPoriorClose); }
            set { SetValue(() => ISPoriorClose, value); }
        }
        public OptionGroupID GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }
        /// <summary>
        /// Legs of the group: option contracts (CodeType Contract) and an underlying leg
        /// (UnderlyingInfo). OnAdd for a subject replaces any existing underlying leg, and OnAdd
        /// for an option replaces any leg with the same code, so those paths never create
        /// duplicates.
        /// </summary>
        public List<OTGroupCode> GroupCodeInfos
        {
            get { return GetValue(() => GroupCodeInfos); }
            set { SetValue(() => GroupCodeInfos, value); }
        }
        public OTGroupCode SummaryCodeInfo
        {
            get { return _summaryCodeInfo; }
            set { _summaryCodeInfo = value; }
        }
        /// <summary>
        /// Auto-trade monitor. InitGroupItem creates it if missing, stamps the group ID and
        /// container on it, and listens to its threshold-update event.
        /// </summary>
        public OTAutoTradeMonitor AutoTradeMonitorGroup
        {
            get { return _autoTradeMonitorGroup; }
            set { _autoTradeMonitorGroup = value; }
        }
        /// <summary>
        /// Candidate hedge underlyings. ReSelectOptionCode rebuilds them to match the selected
        /// option class, and UpdateHedgingUnderlyingCode replaces their contents.
        /// </summary>
        public List<OTHedgingUnderlyingCode> UnderlyingCodeInfos
        {
            get { return _underlyingCodeInfos; }
            set { _underlyingCodeInfos = value; }
        }
        /// <summary>
        /// Staging list. UpdateHedgingUnderlyingCode copies its items into UnderlyingCodeInfos and
        /// then empties it.
        /// </summary>
        public List<OTHedgingUnderlyingCode> TmpUnderlyingCodeInfos
        {
            get { return GetValue(() => TmpUnderlyingCodeInfos); }
            set { SetValue(() => TmpUnderlyingCodeInfos, value); }
        }

        //总权利金盈亏
        [JsonIgnore]
        public double? OTGroupContinuousPayoff
        {
            // Filled by UpdateContinuousPayoffs from last prices. It is null when the group has no
            // legs and NaN when any leg lacks a quote on the needed side.
            get { return _continuouspayoff; }
            set { _continuouspayoff = value; }
        }
        //建仓总权利金盈亏

        [JsonIgnore]
        public double? BuildContinuousPayoffs
        {
            get { return _dObuildContinuouspayoff; }
            set { _dObuildContinuouspayoff = value; }
        }
        //平仓总权利金盈亏

        [JsonIgnore]
        public double? CloseContinuousPayoffs
        {
            get { return _dCloseContinuouspayoff; }
            set { _dCloseContinuouspayoff = value; }
        }
        //价差
        [JsonIgnore]
        public double? GroupPriceSpread
        {
            // GroupPriceSpread, BuildPriceSpread and ClosePriceSpread are set together by
            // UpdatePriceSpreads. They are null for an empty group and NaN when any leg has no
            // usable quote.
            get { return _dpricespread; }
            set { _dpricespread = value; }
        }
        //建仓价差
        [JsonIgnore]
        public double? BuildPriceSpread
        {
            get { return _dBuildpricespread; }
            set { _dBuildpricespread = value; }
        }
        //平仓价差
        [JsonIgnore]
        public double? ClosePriceSpread
        {
            get { return _dClosepricespread; }
            set { _dClosepricespread = value; }
        }
        /// <summary>
        /// BuildCostIV and CloseCostIV are recomputed by UpdateGroupIV on each
        /// CalculateGroupStrategy call, so a saved value lasts only until InitGroupItem refreshes
        /// the summary.
        /// </summary>
        public double? BuildCostIV
        {
            get { return _BuildCostIV; }
            set { _BuildCostIV = value; }
        }
        public double? CloseCostIV
        {
            get { return _CloseCostIV; }
            set { _CloseCostIV = value; }
        }
        [JsonIgnore]
        public double? SettledPriceSpread
        {
            get { return _Settledpricespread; }
            set { _Settledpricespread = value; }
        }
        [JsonIgnore]
        public double? SettledIV
        {
            get { return _SettledIV; }
            set { _SettledIV = value; }
        }
        [JsonIgnore]
        public double? SettledContinuousPayoffs
        {
            get { return _SettledPayoffs; }
            set { _SettledPayoffs = value; }
        }
        /// <summary>
        /// Calculator passed to InitGroupItem. SinglePayoffCalculator uses it for intrinsic values,
        /// so the payoff methods require InitGroupItem to have run.
        /// </summary>
        [JsonIgnore]
        public IOptionCalc ItemCalculator
        {
            get { return _optionCalculator; }
            set { _optionCalculator = value; }
        }
        /// <summary>
        /// Two template rows built by InitDefParam: a blank row that carries the group name, and a
        /// summary-type row.
        /// </summary>
        [JsonIgnore]
        public List<OTGroupCode> BlankGroupCodeInfos
        {
            get { return _blankGroupCodeInfos; }
            set { _blankGroupCodeInfos = value; }
        }
        [JsonIgnore]
        public int TargetValue
        {
            get { return _TargetValue; }
            set { _TargetValue = value; }
        }
        [JsonIgnore]
        public List<List<DataPoint>> GroupPSPointCache
        {
            get { return _groupPSPointCache; }
            set { _groupPSPointCache = value; }
        }
        [JsonIgnore]
        public List<List<DataPoint>> GroupIVPointCache
        {
            get { return _groupIVPointCache; }
            set { _groupIVPointCache = value; }
        }
        [JsonIgnore]
        public List<List<DataPoint>> GroupPNLPointCache
        {
            get { return _groupPNLPointCache; }
            set { _groupPNLPointCache = value; }
        }
        public List<double> GroupIVCache
        {
            get { return _groupIVCache; }
            set { _groupIVCache = value; }
        }
        public List<double> GroupPSCache
        {
            get { return _groupPSCache; }
            set { _groupPSCache = value; }
        }
        public List<double> GroupPNLCache
        {
            get { return _groupPNLCache; }
            set { _groupPNLCache = value; }
        }
        public List<DateTime> GroupDTCache
        {
            get { return _groupDTCache; }
            set { _groupDTCache = value; }
        }
        /// <summary>
        /// Runs before Json.NET fills any properties on reload, so UnderlyingCodeInfos is non-null
        /// even when the saved data has no such list. Assigning IsClose runs its setter, which
        /// reads application resources.
        /// </summary>
        public OTGroupItem()
        {
            TargetValue = 1;
            IsClose = true;
            UnderlyingCodeInfos = new List<OTHedgingUnderlyingCode>();
        }
        /// <summary>
        /// Must follow construction or deserialization, and must precede OnClear, UpdateChartCache
        /// and the payoff methods, which use the caches, summary row and calculator set here.
        /// container must be an OptionGroupTrade, because the last lines cast it and reach its
        /// OptionManager. Handlers are detached before being attached, so calling this again leaves
        /// one subscription each.
        /// </summary>
        public void InitGroupItem(IContainer container, IOptionCalc itemCalculator)
        {
            #region 限定上限和下限
            // Same floor of 1 that ClearHedgingInfo restores.
            if (BandWidth <= 0)
            {
                BandWidth = 1;
            }
            #endregion

            this.ItemCalculator = itemCalculator;
            // InitDefParam reads GroupID and GroupName, so both must already hold their final
            // values.
            InitDefParam();
            // New caches on every call. Earlier chart data is discarded and rebuilt by
            // UpdateChartCache below.
            GroupPSPointCache = new List<List<DataPoint>>();
            GroupIVPointCache = new List<List<DataPoint>>();
            GroupPNLPointCache = new List<List<DataPoint>>();
            GroupIVCache = new List<double>();
            GroupPSCache = new List<double>();
            GroupPNLCache = new List<double>();
            GroupDTCache = new List<System.DateTime>();
            // A deserialized group keeps its saved legs; a new group starts empty.
            if (GroupCodeInfos == null)
            { GroupCodeInfos = new List<OTGroupCode>(); }
            // The summary row is serialized, so this only builds one for a group that never had
            // it. GroupCode and Threshold start as empty strings.
            if (SummaryCodeInfo == null)
            {
                SummaryCodeInfo = new OTGroupCode()
                {
                    GroupID = (int)this.GroupID,
                    GroupName = ResourcesTool.GetResourcesString("Strat_allGreek"),
                    GroupCode = "",
                    CodeType = OptionGroupCodeType.SummaryInfo,
                    Threshold = ""
                };
            }

            HedgingStatusName = ResourcesTool.GetResourcesString("Str_disalbeHedging");
            HedgingMethod = "波动区间";
            if (AutoTradeMonitorGroup == null)
            {
                AutoTradeMonitorGroup = new OTAutoTradeMonitor();
            }
            // Stamped even on a monitor restored from saved data, so it carries this group's
            // current ID and container.
            AutoTradeMonitorGroup.GroupID = this.GroupID;
            AutoTradeMonitorGroup.SetContainer(container);

            // Removing before adding keeps exactly one subscription when InitGroupItem runs more
            // than once on the same monitor.
            AutoTradeMonitorGroup.OnGroupThresholdUpdate -= new OnGroupThresholdUpdateEventHandler(OnGroupThresholdUpdate);
            AutoTradeMonitorGroup.OnGroupThresholdUpdate += new OnGroupThresholdUpdateEventHandler(OnGroupThresholdUpdate);

            this.SetContainer(container);

            // The order matters. Legs are first bound to live option and subject objects, and
            // unknown ones are dropped. The summary, chart series and threshold text are then
            // computed from the surviving legs only.
            ReSelectOptionCode(GroupCodeInfos, container);
            RefreshGroupSummary(GroupCodeInfos);

            UpdateChartCache(GroupCodeInfos);
            UpdateGroupThreshold(GroupCodeInfos, AutoTradeMonitorGroup);

            (container as OptionGroupTrade).OptionManager.OnOptionCalcFinished -= new OnOptionCalcFinishedEventHandler(OTGroupItem_OnOptionCalcFinished);
            (container as OptionGroupTrade).OptionManager.OnOptionCalcFinished += new OnOptionCalcFinishedEventHandler(OTGroupItem_OnOptionCalcFinished);
        }
        /// <summary>
        /// Rebinds saved legs and hedge candidates to live objects from the container. A contract
        /// leg whose upper-cased code is missing from the selected class's OptionCodes is removed,
        /// but only when that dictionary exists. The underlying leg is removed when its subject is
        /// not found. Removals are collected first, because removing from a List inside its own
        /// foreach would throw.
        /// </summary>
        private void ReSelectOptionCode(List<OTGroupCode> _c, IContainer _container)
        {
            #region 加载组合数据信息
            // An empty leg list skips binding, but the hedge candidates below are still rebuilt.
            if (_c.Count != 0)
            {
                OTGroupCode underlyingCode = _c.FirstOrDefault(p => p.CodeType == OptionGroupCodeType.UnderlyingInfo);
                List<OTGroupCode> delCode = new List<OTGroupCode>();
                foreach (OTGroupCode groupCode in _c.Where(p => p.CodeType == OptionGroupCodeType.Contract))
                {
                    #region 期权
                    Dictionary<string, OTOptionCode> dicOptionCodes = (_container as OptionGroupTrade)?.OptionManager?.SelOptionClass?.OptionCodes;
                    if (dicOptionCodes != null)
                    {
                        // Keys are matched upper-cased, so a saved lower-case code still finds its
                        // option.
                        if (dicOptionCodes.ContainsKey(groupCode.GroupCode.ToUpper()))
                        {
                            groupCode.Option = dicOptionCodes[groupCode.GroupCode.ToUpper()];
                            groupCode.MoneyMultiplier = groupCode.Option.Multiplier;
                            // The leg's display and hold values are refreshed from the newly bound
                            // option. The update handler is then swapped in with -= before +=, so
                            // repeated rebinds leave one subscription.
                            groupCode.RefreshOptionInfo();
                            groupCode.UpdateHoldParam();
                            dicOptionCodes[groupCode.GroupCode.ToUpper()].OnOptionCodeUpdate -= groupCode.UpdateOptionInfo;
                            dicOptionCodes[groupCode.GroupCode.ToUpper()].OnOptionCodeUpdate += groupCode.UpdateOptionInfo;
                        }
                        else
                        {
                            delCode.Add(groupCode);
                        }
                    }
                    #endregion
                }

                #region 标的
                if (underlyingCode != null)
                {
                    // The underlying leg is matched by exact GroupCode against the subject
                    // monitor's list, without upper-casing.
                    OTSubjectCode subjectCode = (_container as OptionGroupTrade)?.SubjectMonitorRegion?.SubjectCodeInfos?.FirstOrDefault(p => p.SubjectCode == underlyingCode.GroupCode);
                    if (subjectCode != null)
                    {
                        // As in OnAdd for a subject, the underlying leg carries the subject's ATM
                        // option, so it receives both subject and option updates.
                        OTOptionCode option = subjectCode.GetATMOptionCode();

                        underlyingCode.Option = option;
                        underlyingCode.MoneyMultiplier = subjectCode.MoneyMultiplier;
                        underlyingCode.UpdateUnderlyingInfo(subjectCode);
                        underlyingCode.RefreshOptionInfo();
                        underlyingCode.UpdateHoldParam();

                        subjectCode.OnSubjectCodeUpdate -= underlyingCode.UpdateUnderlyingInfo;
                        option.OnOptionCodeUpdate -= underlyingCode.UpdateOptionInfo;

                        subjectCode.OnSubjectCodeUpdate += underlyingCode.UpdateUnderlyingInfo;
                        option.OnOptionCodeUpdate += underlyingCode.UpdateOptionInfo;
                    }
                    else
                    {
                        delCode.Add(underlyingCode);
                    }
                }
                #endregion
                foreach (OTGroupCode del in delCode)
                {
                    _c.Remove(del);
                }
            }
            #endregion

            #region 加载标的组合
            // Each hedge candidate is re-pointed at the live subject of the selected class, and
            // candidates with no match are dropped. When the class has no underlying list, every
            // candidate is dropped.
            if (UnderlyingCodeInfos != null)
            {
                OTOptionClass optionClass = (_container as OptionGroupTrade)?.OptionManager?.SelOptionClass;
                List<OTSubjectCode> subjectCodes = optionClass?.UnderlyingCodes;
                if (subjectCodes != null)
                {
                    List<OTHedgingUnderlyingCode> del = new List<OTHedgingUnderlyingCode>();

                    foreach (OTHedgingUnderlyingCode code in UnderlyingCodeInfos)
                    {
                        code.UnderlyingCode = subjectCodes.FirstOrDefault(p => p.SubjectCode == code.SubjectCode);
                        code.OptionClass = optionClass;
                        if (code.UnderlyingCode == null)
                        {
                            del.Add(code);
                        }
                    }
                    del.ForEach(c =>
                    {
                        UnderlyingCodeInfos.Remove(c);
                    });
                }
                else
                {
                    UnderlyingCodeInfos.Clear();
                }

                // HedgingCode is resolved from the saved name only after pruning, so a pruned
                // subject cannot be chosen.
                HedgingCode = UnderlyingCodeInfos.FirstOrDefault(c => c.SubjectCode == HedgingCodeName);
                if (HedgingCode == null)
                {
                    HedgingCodeName = "";
                }
            }

            if (UnderlyingCodeInfos == null)
            {
                UnderlyingCodeInfos = new List<OTHedgingUnderlyingCode>();
            }
            // HedgingCodeName is cleared only when no hedge code was resolved above.
            if (HedgingCode == null)
            {
                HedgingCodeName = "";
            }

            // Adds a candidate for every underlying of the selected class that is not yet listed.
            // After a reload, the candidate list therefore covers the whole class.
            OTOptionClass optionClass_tmp = (_container as OptionGroupTrade)?.OptionManager?.SelOptionClass;
            optionClass_tmp?.UnderlyingCodes?.ForEach(p =>
            {
                if (UnderlyingCodeInfos.FindIndex(q => q.SubjectCode == p.SubjectCode) == -1)
                {
                    OTHedgingUnderlyingCode hedgingCode = new OTHedgingUnderlyingCode()
                    {
                        SubjectCode = p.SubjectCode,
                        UnderlyingCode = p,
                        OptionClass = optionClass_tmp
                    };

                    UnderlyingCodeInfos?.Add(hedgingCode);
                }
            });
            #endregion
        }
        /// <summary>
        /// Builds the two template rows from the current GroupID and GroupName. The summary
        /// template has the same fields as the row InitGroupItem creates.
        /// </summary>
        private void InitDefParam()
        {
            BlankGroupCodeInfos = new List<OTGroupCode>();
            BlankGroupCodeInfos.Add(new OTGroupCode() { GroupID = (int)this.GroupID, GroupName = this.GroupName, GroupCode = "", CodeType = OptionGroupCodeType.BlankInfo });
            BlankGroupCodeInfos.Add(new OTGroupCode()
            {
                GroupID = (int)this.GroupID,
                GroupName = ResourcesTool.GetResourcesString("Strat_allGreek"),
                GroupCode = "",
                CodeType = OptionGroupCodeType.SummaryInfo,
                Threshold = ""
            });
        }

        #region 事件中对组进行操作的方法

        /// <summary>
        /// 增加期权
        /// </summary>
        /// <param name="optionCode"></param>
        /// <param name="entrustBS"></param>
        /// <param name="entrustAmount"></param>
        /// <returns></returns>
        public bool OnAdd(OTOptionCode optionCode,
                           EntrustBS entrustBS, int entrustAmount = 1)
        {
            // Re-adding a code that is already a leg first detaches and removes the old leg and
            // clears the option's selection flag for the given direction. The new direction and
            // amount then replace the old ones instead of adding a second leg with the same code.
            OTGroupCode ee = GroupCodeInfos.FirstOrDefault(c => c.GroupCode == optionCode.OptionCode);
            // Changing legs switches hedging off. TriggerHedging then does nothing until
            // HedgingStatus is set true again.
            HedgingStatus = false;
            if (ee != null)
            {
                UnlinkGroupCode(ee);
                //对期权进行选中处理
                if (entrustBS == EntrustBS.Sell)
                {
                    optionCode.SelectSell = false;
                }
                else
                {
                    optionCode.SelectBuy = false;
                }
                lock (GroupCodeInfosLocker)
                {
                    GroupCodeInfos.Remove(ee);
                }
            }

            // Greeks are scaled by the contract multiplier only for stock and index options, and
            // only when TheoreticalIV is not negative. Example: Delta 0.5, multiplier 10000 and
            // TheoreticalIV 0.2 give 5000; with TheoreticalIV -1 the raw 0.5 is kept.
            int mtpy = 1;
            if (optionCode.MarketType == MarketTypes.StockOption || optionCode.MarketType == MarketTypes.StockIndexOption)
            {
                mtpy = optionCode.Multiplier;
            }

            // IV inputs of -1 become NaN. UpdateSummarySnapshot's TheoreticalIV > 0 test then
            // leaves such legs out of the Greek totals, while UpdateGroupSummaryHedging, which
            // tests < 0, still adds them.
            OTGroupCode code = new OTGroupCode()
            {
                GroupCode = optionCode.OptionCode,
                CodeName = optionCode.OptionName,
                CodeType = OptionGroupCodeType.Contract,

                MarketCode = optionCode.MarketCode,
                BuyPrice = (double)optionCode.BuyPrice,
                SellPrice = (double)optionCode.SellPrice,
                LastPrice = (double)optionCode.LastPrice,
                GroupSnap = optionCode.OptionSnap,
                GroupUnderlying = optionCode.Underlying,
                TotalAmount = optionCode.TotalAmount,
                PreSettlementPrice = (double)optionCode.PreSettlementPrice,
                ContractType = optionCode.Type,
                ExpireDate = optionCode.ExpireDate,
                StrikePrice = optionCode.StrikePrice,

                Delta = optionCode.TheoreticalIV < 0 ? optionCode.Delta : optionCode.Delta * mtpy,
                Gamma = optionCode.TheoreticalIV < 0 ? optionCode.Gamma : optionCode.Gamma * mtpy,
                Theta = optionCode.TheoreticalIV < 0 ? optionCode.Theta : optionCode.Theta * mtpy,
                Vega = optionCode.TheoreticalIV < 0 ? optionCode.Vega : optionCode.Vega * mtpy,

                AskIV = optionCode.AskIV == -1 ? double.NaN : optionCode.AskIV,
                BidIV = optionCode.BidIV == -1 ? double.NaN : optionCode.BidIV,
                LastIV = optionCode.LastIV == -1 ? double.NaN : optionCode.LastIV,
                TheoreticalIV = optionCode.TheoreticalIV == -1 ? double.NaN : optionCode.TheoreticalIV,

                Option = optionCode,
                EntrustAmount = entrustAmount,
                BSDirection = entrustBS,
                ArbitrageHold = 0,
                MarketType = optionCode.MarketType,

                MoneyMultiplier = optionCode.Multiplier
            };

            // Hold state is seeded from the option's market holding before AddGroupCode runs the
            // summary.
            code.ShotHoldAmount = (long)optionCode.MarketHoldingAmount;
            code.UpdateHoldParam();

            // From here on, the leg follows option updates until UnlinkGroupCode detaches it.
            optionCode.OnOptionCodeUpdate -= code.UpdateOptionInfo;
            optionCode.OnOptionCodeUpdate += code.UpdateOptionInfo;

            AddGroupCode(code);

            // Returns true whenever the method completes, including when an existing leg was
            // replaced.
            return true;
        }
        //增加标的
        public void OnAdd(OTSubjectCode subjectCode, EntrustBS entrustBS, int amount)
        {
            // Builds the group's single underlying leg from a subject. Gamma, Theta and Vega are
            // zero, and Delta is the signed size in subject units, scaled for ETF options.
            HedgingStatus = false;
            // Later lines read option.MarketType and subscribe to the option, so the subject must
            // have an ATM option.
            OTOptionCode option = subjectCode.GetATMOptionCode();

            // Only an ETF-option subject changes mtpy, to the integer part of
            // IHto50ETFRatio.GetRatio(); every other market type keeps 1. Example: amount 3 with
            // mtpy 1 gives Delta 3.
            double delta = 1;
            int mtpy = 1;
            if (subjectCode.MarketType == MarketTypes.StockOption || subjectCode.MarketType == MarketTypes.StockIndexOption ||
                            option.MarketType == MarketTypes.StockOption || option.MarketType == MarketTypes.StockIndexOption ||
                            subjectCode.MarketType == MarketTypes.ETFOption)
            {
                if (subjectCode.MarketType == MarketTypes.ETFOption)//ETF期权
                {
                    mtpy = (int)IHto50ETFRatio.GetRatio();
                }
            }


            // All four IVs are set from HV60Value divided by 100; for example, 25 gives 0.25.
            OTGroupCode underlyingCode = new OTGroupCode()
            {
                GroupCode = subjectCode.SubjectCode,
                CodeName = subjectCode.SubjectCode,

                BuyPrice = (double)subjectCode.BuyPrice,
                SellPrice = (double)subjectCode.SellPrice,
                LastPrice = (double)subjectCode.LastPrice,
                PreSettlementPrice = (double)subjectCode.PreSettlementPrice,

                ExpireDate = subjectCode.ExpireDate,

                BSDirection = entrustBS,
                EntrustAmount = amount,
                Delta = delta * amount * 1 * mtpy,
                Gamma = 0,
                Theta = 0,
                Vega = 0,
                Option = option,
                GroupSnap = subjectCode.SubjectSnap,
                GroupUnderlying = subjectCode,
                ShotHoldAmount = (long)subjectCode.MarketHoldingAmount,
                AskIV = subjectCode.HV60Value / 100,
                BidIV = subjectCode.HV60Value / 100,
                LastIV = subjectCode.HV60Value / 100,
                TheoreticalIV = subjectCode.HV60Value / 100,
                ArbitrageHold = 0,
                MarketType = subjectCode.MarketType,
                MarketCode = subjectCode.MarketCode,
                MoneyMultiplier = subjectCode.MoneyMultiplier
            };

            underlyingCode.TotalAmount = (long)subjectCode.TotalAmount;
            underlyingCode.ShotHoldAmount = (long)subjectCode.MarketHoldingAmount;
            underlyingCode.UpdateHoldParam();

            // Detach-then-attach on both sources. UnlinkGroupCode later detaches the subject
            // handler through Option.Underlying.
            subjectCode.OnSubjectCodeUpdate -= underlyingCode.UpdateUnderlyingInfo;
            option.OnOptionCodeUpdate -= underlyingCode.UpdateOptionInfo;

            subjectCode.OnSubjectCodeUpdate += underlyingCode.UpdateUnderlyingInfo;
            option.OnOptionCodeUpdate += underlyingCode.UpdateOptionInfo;

            underlyingCode.CodeType = OptionGroupCodeType.UnderlyingInfo;

            // Any existing underlying leg is detached and removed first, so the group keeps one
            // underlying leg after this call.
            OTGroupCode ee = GroupCodeInfos?.FirstOrDefault(p => p.CodeType == OptionGroupCodeType.UnderlyingInfo);
            if (ee != null)
            {
                UnlinkGroupCode(ee);
                lock (GroupCodeInfosLocker)
                {
                    GroupCodeInfos.Remove(ee);
                }
            }

            AddGroupCode(underlyingCode);
        }
        /// <summary>
        /// Shared tail of both OnAdd overloads. It stamps the group identity, appends under the
        /// lock, and then refreshes, in this order: the summary Greeks, IV, spreads and payoffs;
        /// the hold-based hedging totals; and each leg's threshold text.
        /// </summary>
        private void AddGroupCode(OTGroupCode underlyingCode)
        {
            underlyingCode.GroupID = (int)this.GroupID;
            underlyingCode.GroupName = this.GroupName;
            lock (GroupCodeInfosLocker)
            {
                GroupCodeInfos.Add(underlyingCode);
            }

            RefreshGroupSummary(GroupCodeInfos);
            UpdateGroupSummaryHedging(GroupCodeInfos);
            UpdateGroupThreshold(GroupCodeInfos, AutoTradeMonitorGroup);
        }
        /// <summary>
        /// 删除期权
        /// </summary>
        /// <param name="optionCode"></param>
        public void OnDelete(OTOptionCode optionCode)
        {
            // Matches by code only. When no leg has this code, nothing changes, including
            // HedgingStatus.
            OTGroupCode ee = GroupCodeInfos.FirstOrDefault(c => c.GroupCode == optionCode.OptionCode);
            if (ee != null)
            {
                HedgingStatus = false;
                RemoveGroupCode(ee);
                UpdateGroupSummaryHedging(GroupCodeInfos);
            }
        }



        /// <summary>
        /// 删除标的
        /// </summary>
        public void OnDelete()
        {
            // Removes the first underlying leg found. With none present, HedgingStatus is left as
            // it was.
            OTGroupCode ee = GroupCodeInfos.FirstOrDefault(p => p.CodeType == OptionGroupCodeType.UnderlyingInfo);
            if (ee != null)
            {
                HedgingStatus = false;
                RemoveGroupCode(ee);
                UpdateGroupSummaryHedging(GroupCodeInfos);
            }
        }
        /// <summary>
        /// Detaches the leg's update handlers before removing it, so the removed leg stops
        /// receiving quotes, then recomputes the summary from the remaining legs. With no legs
        /// left, UpdateSummarySnapshot returns early, so the summary Greeks keep their previous
        /// values.
        /// </summary>
        private void RemoveGroupCode(OTGroupCode ee)
        {
            UnlinkGroupCode(ee);
            //移除组合代码
            lock (GroupCodeInfosLocker)
            {
                GroupCodeInfos.Remove(ee);
            }
            //刷新组合汇总信息
            UpdateSummarySnapshot(GroupCodeInfos);
            CalculateGroupStrategy(GroupCodeInfos);

            RefreshGroupSummary(GroupCodeInfos);
        }
        /// <summary>
        /// 清除组所有信息
        /// </summary>
        public void OnClear()
        {
            //期权组-取消选中
            ReSelectOptionCode(GroupCodeInfos, false);
            // Contract legs were just unselected in the option list, since ReSelectOptionCode with
            // false clears both flags. Every leg is now detached before the list is emptied.
            GroupCodeInfos.ForEach(c => UnlinkGroupCode(c));

            lock (GroupCodeInfosLocker)
            {
                GroupCodeInfos.Clear();
            }

            // These caches must exist, so OnClear requires a prior InitGroupItem. The summary row
            // is not reset here.
            GroupIVPointCache.Clear();
            GroupPSPointCache.Clear();
            GroupPNLPointCache.Clear();
            GroupIVCache.Clear();
            GroupPSCache.Clear();
            GroupPNLCache.Clear();
            GroupDTCache.Clear();

            AutoTradeMonitorGroup.InitDef();
        }
        /// <summary>
        /// 清除过期组
        /// </summary>
        /// <param name="selOptionExpirations"></param>
        /// <returns></returns>
        public bool ClearExpirationGroup(List<OptionExpiration> selOptionExpirations)
        {

            // Scans until the first leg that no longer fits the selected expirations: a contract
            // whose ExpireDate matches none of them, or an underlying leg whose code matches no
            // expiration's underlying SubjectCode. That first mismatch clears the whole group and
            // returns true. An empty group returns false, and an empty selection clears any group
            // that holds a contract or underlying leg.
            bool bl = false;

            foreach (OTGroupCode groupCode in GroupCodeInfos)
            {
                if (groupCode.CodeType == OptionGroupCodeType.Contract)
                {
                    bl = !selOptionExpirations.Any(q => q.ExpireDate == groupCode.ExpireDate);
                    if (bl)
                    {
                        break;
                    }
                }
                else if (groupCode.CodeType == OptionGroupCodeType.UnderlyingInfo)
                {
                    bl = !selOptionExpirations.Any(q => q.UnderlyingCode.SubjectCode == groupCode.GroupCode);
                    if (bl)
                    {
                        break;
                    }
                }
            }

            if (bl)
            {
                OnClear();
            }

            return bl;
        }
        /// <summary>
        /// 重新选择期权
        /// </summary>
        /// <param name="groupCodes"></param>
        /// <param name="select"></param>
        public void ReSelectOptionCode(List<OTGroupCode> groupCodes, bool select)
        {
            // With select false, both flags are cleared on every contract leg. With true, one of
            // the two flags is set according to the leg's BSDirection. Non-contract legs are
            // skipped, and every contract leg must have its Option bound.
            foreach (OTGroupCode groupCode in groupCodes)
            {
                if (groupCode.CodeType == OptionGroupCodeType.Contract)
                {
                    groupCode.Option.SelectBuy = (select && groupCode.BSDirection == EntrustBS.Sell) ? true : false;
                    groupCode.Option.SelectSell = (select && groupCode.BSDirection == EntrustBS.Buy) ? true : false;
                }
            }
        }
        /// <summary>
        /// Runs the Greek totals and then the spread, payoff and IV pass. Used by InitGroupItem,
        /// AddGroupCode, RemoveGroupCode and the calculation-event handler.
        /// </summary>
        private void RefreshGroupSummary(List<OTGroupCode> groupCodes)
        {
            //刷新汇总信息
            UpdateSummarySnapshot(groupCodes);
            //其他组合策略计算
            CalculateGroupStrategy(groupCodes);
        }
        /// <summary>
        /// Detaches what OnAdd or ReSelectOptionCode attached: the option handler for a contract,
        /// and both the option handler and the underlying subject's handler for the underlying leg.
        /// Blank and summary rows are ignored.
        /// </summary>
        private void UnlinkGroupCode(OTGroupCode _c)
        {
            #region 移除代码信息相关的链接
            if (_c.CodeType == OptionGroupCodeType.Contract)
            {
                _c.Option.OnOptionCodeUpdate -= _c.UpdateOptionInfo;
            }
            else if (_c.CodeType == OptionGroupCodeType.UnderlyingInfo)
            {
                _c.Option.OnOptionCodeUpdate -= _c.UpdateOptionInfo;
                _c.Option.Underlying.OnSubjectCodeUpdate -= _c.UpdateUnderlyingInfo;
            }
            #endregion
        }
        #endregion
        #region 以下是对组合数据的计算

        /// <summary>
        /// 计算组快照
        /// </summary>
        /// <param name="optionGroups"></param>
        private void UpdateSummarySnapshot(List<OTGroupCode> optionGroups)
        {
            // The guard checks the group's own list, not the argument, so an empty group leaves
            // the previous totals in place.
            if (this.SummaryCodeInfo == null || this.GroupCodeInfos == null || this.GroupCodeInfos.Count < 1)
            {
                return;
            }

            int entrustAmount = 0;

            double delta = 0;
            double vega = 0;
            double gamma = 0;
            double theta = 0;
            int holdamount = 0;

            // Entrust and hold amounts are added for every leg. The underlying leg adds only its
            // signed Delta. A contract adds its signed Greeks only when TheoreticalIV > 0, so a
            // NaN or non-positive IV leaves it out. Example: two contracts with positive
            // TheoreticalIV, each with Delta 5000 and BSFlag 1 and -1, plus an underlying leg with
            // Delta 3 and BSFlag 1, give Delta 3.
            foreach (OTGroupCode groupCode in optionGroups)
            {
                entrustAmount += groupCode.EntrustAmount ?? 0;
                holdamount += groupCode.HoldAmount;
                if (groupCode.CodeType == OptionGroupCodeType.UnderlyingInfo)
                {
                    delta += groupCode.BSFlag * (groupCode.Delta ?? 0);
                }
                else
                {
                    if (groupCode.TheoreticalIV > 0)
                    {
                        vega += groupCode.BSFlag * (groupCode.Vega ?? 0);
                        gamma += groupCode.BSFlag * (groupCode.Gamma ?? 0);
                        theta += groupCode.BSFlag * (groupCode.Theta ?? 0);
                        delta += groupCode.BSFlag * (groupCode.Delta ?? 0);
                    }
                }
            }

            SummaryCodeInfo.EntrustAmount = entrustAmount;
            SummaryCodeInfo.Delta = delta;
            SummaryCodeInfo.Vega = vega;
            SummaryCodeInfo.Gamma = gamma;
            SummaryCodeInfo.Theta = theta;
            SummaryCodeInfo.HoldAmount = holdamount;
        }

        /// <summary>
        /// Builds the hold-based totals that hedging uses. ArbitrageHold is summed over all legs.
        /// If any leg has TheoreticalIV below zero, the four hold Greeks become null, which makes
        /// TriggerHedging and UpdateOpenWidth stop. A NaN IV is not below zero, so such legs still
        /// add. SummaryCodeInfo must already exist.
        /// </summary>
        public void UpdateGroupSummaryHedging(List<OTGroupCode> optionGroups)
        {
            int arbitrageHold = 0;
            double holdDelta = 0d;
            double holdTheta = 0d;
            double holdVega = 0d;
            double moneyGamma = 0d;
            bool IsNotCan = false;

            foreach (OTGroupCode groupCode in optionGroups)
            {
                arbitrageHold += groupCode.ArbitrageHold ?? 0;
                if (groupCode.TheoreticalIV < 0)
                {
                    IsNotCan = true;
                }
                else
                {
                    holdDelta += (double)(groupCode.HoldDelta ?? 0);
                    holdTheta += (double)(groupCode.HoldTheta ?? 0);
                    holdVega += (double)(groupCode.HoldVega ?? 0);
                    moneyGamma += (double)(groupCode.MoneyGamma ?? 0);
                }
            }
            SummaryCodeInfo.ArbitrageHold = arbitrageHold;
            if (IsNotCan)
            {
                SummaryCodeInfo.HoldDelta = null;          //持仓希腊字母
                SummaryCodeInfo.HoldTheta = null;
                SummaryCodeInfo.HoldVega = null;
                SummaryCodeInfo.MoneyGamma = null;
            }
            else
            {
                SummaryCodeInfo.HoldDelta = holdDelta;          //持仓希腊字母
                SummaryCodeInfo.HoldTheta = holdTheta;
                SummaryCodeInfo.HoldVega = holdVega;
                SummaryCodeInfo.MoneyGamma = moneyGamma;
            }
        }
        /// <summary>
        /// 计算阈值
        /// </summary>
        /// <param name="groupCodes"></param>
        public void UpdateGroupThreshold(List<OTGroupCode> groupCodes, OTAutoTradeMonitor tradeMonitor)
        {
            // Every leg gets the same open/close text; for example, OpenValue 0.3 and CloseValue
            // 0.1 give 0.3/0.1.
            string thresholdStrs = string.Format("{0}/{1}", tradeMonitor.OpenValue, tradeMonitor.CloseValue);
            foreach (OTGroupCode groupCode in groupCodes)
            {
                groupCode.Threshold = thresholdStrs;
            }
        }

        /// <summary>
        /// 计算 价差
        /// </summary>
        /// <param name="Portofolio"></param>
        /// <param name="bc"></param>
        /// <returns></returns>
        private double? GetPriceSpread(List<OTGroupCode> Portofolio, BuildORCloseGroup bc)
        {
            // Simple_Mode makes getRivalPrice return NaN instead of falling back to last or
            // pre-settlement prices. One missing side quote therefore turns the whole spread into
            // NaN. An empty list yields null.
            PriceModel pm = PriceModel.Simple_Mode;

            double? dPriceSpread;
            double dPremium; //权利金
            double dFuturesNum; //期货数量
            double dAmount; //持仓数量
            double risk;
            bool flag;
            if (Portofolio.Count() == 0)
            {
                return null;
            }
            dPriceSpread = 0;
            dPremium = 0;
            dFuturesNum = 0;
            dAmount = 0;

            risk = 0;
            flag = false;

            // Contract legs form a multiplier-weighted average price. The premium is the sum of
            // price × amount × BSFlag × multiplier, and the net quantity is the sum of amount ×
            // BSFlag × multiplier. Underlying legs add price × amount × BSFlag to risk, scaled by
            // IHto50ETFRatio.GetRatio() when MarketCode is ETFOption.
            foreach (OTGroupCode code in Portofolio)
            {
                // A single zero or NaN price, including one for the underlying leg, ends the
                // method with NaN.
                double dPrice = getRivalPrice(code, bc, pm);
                if (dPrice == 0 || double.IsNaN(dPrice))
                {
                    return double.NaN;
                }
                if (code.CodeType == OptionGroupCodeType.Contract)
                {
                    dPremium += dPrice * code.EntrustAmount.GetValueOrDefault() * code.BSFlag * code.Option.Multiplier;
                    dAmount += code.EntrustAmount.GetValueOrDefault() * code.BSFlag * code.Option.Multiplier;
                    dFuturesNum = dPrice * code.EntrustAmount.GetValueOrDefault() * code.BSFlag;
                }
                else if (code.CodeType == OptionGroupCodeType.UnderlyingInfo)
                {
                    flag = true;
                    if (code.MarketCode == MarketCodes.ETFOption)
                    {
                        risk += code.EntrustAmount.GetValueOrDefault() * dPrice * code.BSFlag * IHto50ETFRatio.GetRatio();
                    }
                    else
                    {
                        risk += code.EntrustAmount.GetValueOrDefault() * dPrice * code.BSFlag;
                    }

                }
            }
            // Example: buying 2 at 0.10 and selling 1 at 0.05, multiplier 10000, BSFlag 1 and -1:
            // premium 1500, net quantity 10000, spread 0.15. When the net quantity is zero, the
            // premium total is used if an underlying leg exists, otherwise dFuturesNum.
            if (dAmount == 0)
            {
                if (flag)
                {
                    dPriceSpread = dPremium;
                }
                else
                {
                    dPriceSpread = dFuturesNum;
                }
            }
            else
            {
                dPriceSpread = dPremium / dAmount;
            }
            // The underlying value is added after the division, so it is not averaged. Example:
            // spread 0.15 plus an underlying leg with amount 1, price 3.0 and BSFlag 1 gives 3.15.
            return dPriceSpread + risk;
        }
        /// <summary>
        /// 计算建仓成本IV
        /// </summary>
        /// <param name="c"></param>
        /// <param name="d">建仓或平仓</param>
        /// <returns></returns>
        private double? GetCostIV(List<OTGroupCode> c, BuildORCloseGroup d)
        {
            // Returns 0, not NaN, when there is no contract leg or when the earliest-expiring
            // contract leg has no ATM option. Returns NaN when that ATM option's Vega is NaN or
            // zero. The reference option is the ATM option of the contract leg with the earliest
            // ExpireDate.
            double? vv = 0.0;
            OTOptionCode parity = c.Where(p => p.CodeType == OptionGroupCodeType.Contract).OrderBy(p => p.Option.ExpireDate).FirstOrDefault()?.Option.OptionQuotation.ATMOptionTCode?.COptionCode;
            if (parity != null)
            {
                if (double.IsNaN(parity.Vega) || parity.Vega == 0)
                {
                    vv = double.NaN;
                }
                else
                {
                    double tmp_vega = 0.0;
                    double tmp_g = 0.0;
                    double tmp_long = 0.0;

                    // tmp_g counts lots, tmp_vega is the signed multiplied quantity, and tmp_long
                    // is the multiplied quantity of legs with positive BSFlag. Underlying legs add
                    // nothing to any of them.
                    lock (c)
                    {
                        foreach (OTGroupCode code in c)
                        {
                            if (code.CodeType == OptionGroupCodeType.Contract)
                            {
                                tmp_g += code.EntrustAmount.GetValueOrDefault();
                                tmp_vega += code.BSFlag * code.EntrustAmount.GetValueOrDefault() * code.Option.Multiplier;
                                if (code.BSFlag > 0)
                                {
                                    tmp_long += code.EntrustAmount.GetValueOrDefault() * code.Option.Multiplier;
                                }
                            }
                        }
                    }
                    // Cost IV = 2 * per-contract cost * total lots / ATM vega / |net multiplied
                    // quantity|, or the long multiplied quantity when the net is zero, the fee
                    // expressed in vol units across both sides. Example: cost
                    // 2, 2 lots, vega 0.5, net 10000 gives 2*2*2/0.5/10000 = 0.0016.
                    vv = 2 * ((d == BuildORCloseGroup.Build) ? ((OptionGroupTrade)Container).commonParam.OptionOpenCost : ((OptionGroupTrade)Container).commonParam.OptionCloseCost) * tmp_g / parity.Vega / (tmp_vega != 0 ? Math.Abs(tmp_vega) : tmp_long);
                }
            }
            return vv;
        }

        /// <summary>
        /// 计算组合的价差、持续盈亏与IV
        /// </summary>
        /// <param name="_c"></param>
        private void CalculateGroupStrategy(List<OTGroupCode> _c)
        {
            // Returns when no summary row exists, which is the case before InitGroupItem.
            // Otherwise it computes spreads, payoffs and IV in that order and then seeds the
            // latched Lasted* values.
            if (SummaryCodeInfo == null)
            {
                return;
            }
            UpdatePriceSpreads(_c);
            UpdateContinuousPayoffs(_c);
            UpdateGroupIV(_c);

            // A Lasted* value is written only while it equals 0, so the first nonzero result
            // sticks. NaN also sticks, because NaN never equals 0. A null source writes 0, which
            // leaves the slot open for a later call.
            if (LastedBuildPayoff == 0)
            {
                LastedBuildPayoff = BuildContinuousPayoffs.GetValueOrDefault();
            }
            if (LastedClosePayoff == 0)
            {
                LastedClosePayoff = CloseContinuousPayoffs.GetValueOrDefault();
            }
            if (LastedLastPayoff == 0)
            {
                LastedLastPayoff = OTGroupContinuousPayoff.GetValueOrDefault();
            }
            if (LastedBuildIV == 0)
            {
                LastedBuildIV = SummaryCodeInfo.BidIV.GetValueOrDefault();
            }
            if (LastedCloseIV == 0)
            {
                LastedCloseIV = SummaryCodeInfo.AskIV.GetValueOrDefault();
            }
            if (LastedLastIV == 0)
            {
                LastedLastIV = SummaryCodeInfo.LastIV.GetValueOrDefault();
            }
            if (LastedBuildPirceSpread == 0)
            {
                LastedBuildPirceSpread = BuildPriceSpread.GetValueOrDefault();
            }
            if (LastedClosePirceSpread == 0)
            {
                LastedClosePirceSpread = ClosePriceSpread.GetValueOrDefault();
            }
            if (LastedLastPriceSpread == 0)
            {
                LastedLastPriceSpread = GroupPriceSpread.GetValueOrDefault();
            }
        }
        /// <summary>
        /// 计算组合成本IV与汇总IV
        /// </summary>
        /// <param name="_c"></param>
        private void UpdateGroupIV(List<OTGroupCode> _c)
        {
            #region IV
            // Fills the cost IVs and the summary's bid, ask and last group IV. The cost IVs use
            // the configured open and close costs through GetCostIV.
            BuildCostIV = GetCostIV(_c, BuildORCloseGroup.Build);
            CloseCostIV = GetCostIV(_c, BuildORCloseGroup.Close);

            // Reset to NaN first, so any path below that does not assign leaves NaN. Two
            // underlying legs with no contract are one such case.
            SummaryCodeInfo.BidIV = double.NaN;
            SummaryCodeInfo.AskIV = double.NaN;
            SummaryCodeInfo.LastIV = double.NaN;

            // The reference vega comes from the ATM option of the earliest-expiring contract leg,
            // the same choice made by GetCostIV and UpdateChartCache.
            OTOptionCode parity = _c.Where(p => p.CodeType == OptionGroupCodeType.Contract).OrderBy(p => p.Option.ExpireDate).FirstOrDefault()?.Option.OptionQuotation.ATMOptionTCode?.COptionCode;
            if (parity != null)
            {
                if (double.IsNaN(parity.Vega) || parity.Vega == 0)
                {
                    SummaryCodeInfo.BidIV = double.NaN;
                    SummaryCodeInfo.AskIV = double.NaN;
                    SummaryCodeInfo.LastIV = double.NaN;
                }
                else
                {
                    // Bid, ask and last use the Build, Close and None rival IVs respectively.
                    SummaryCodeInfo.BidIV = GetGroupIV(_c, parity.Vega, BuildORCloseGroup.Build);
                    SummaryCodeInfo.AskIV = GetGroupIV(_c, parity.Vega, BuildORCloseGroup.Close);
                    SummaryCodeInfo.LastIV = GetGroupIV(_c, parity.Vega, BuildORCloseGroup.None);
                }
            }
            else
            {
                // Without a reference ATM option, for instance when there is no contract leg, the
                // group IV is the single underlying leg's IV signed by BSFlag. For a non-Sell leg,
                // bid and ask are swapped, so AskIV takes BidIV × BSFlag. With more than one
                // underlying leg, everything stays NaN.
                OTGroupCode UnderlyingCodes = _c.Where(p => p.CodeType == OptionGroupCodeType.UnderlyingInfo).FirstOrDefault();
                if (UnderlyingCodes != null)
                {
                    if (_c.Count(p => p.CodeType == OptionGroupCodeType.UnderlyingInfo) == 1)
                    {
                        if (UnderlyingCodes.BSDirection == EntrustBS.Sell)
                        {
                            SummaryCodeInfo.AskIV = UnderlyingCodes.AskIV * UnderlyingCodes.BSFlag;
                            SummaryCodeInfo.BidIV = UnderlyingCodes.BidIV * UnderlyingCodes.BSFlag;
                            SummaryCodeInfo.LastIV = UnderlyingCodes.LastIV * UnderlyingCodes.BSFlag;
                        }
                        else
                        {
                            SummaryCodeInfo.AskIV = UnderlyingCodes.BidIV * UnderlyingCodes.BSFlag;
                            SummaryCodeInfo.BidIV = UnderlyingCodes.AskIV * UnderlyingCodes.BSFlag;
                            SummaryCodeInfo.LastIV = UnderlyingCodes.LastIV * UnderlyingCodes.BSFlag;
                        }
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// 计算组合IV
        /// </summary>
        /// <param name="PortofolioCode">持仓组合</param>
        /// <param name="_vega"></param>
        /// <param name="bc">建仓或平仓</param>
        private double GetGroupIV(List<OTGroupCode> PortofolioCode, double _vega, BuildORCloseGroup bc)
        {
            //当Vega等于0或者空函数直接退出
            double dIV = double.NaN;

            // The accumulators are nullable. A contract leg with a null EntrustAmount makes tmpp
            // and tmpCalc null, which the HasValue test below turns into NaN.
            double? tmpp = 0;
            double? tmpCalc = 0;
            double? tmpPnl = 0;

            double _riskSecAmount = 0;

            // Count of long contract legs, used only when the net multiplied quantity is zero.
            int _countOptionItem = PortofolioCode.Where(p => p.CodeType == OptionGroupCodeType.Contract).Count(p => p.BSFlag > 0);
            bool _opFlag = true;
            if (_vega == 0 || double.IsNaN(_vega))
            {
                return dIV;
            }
            // Underlying legs add LastIV × BSFlag directly, and contract legs add vega-weighted
            // IV. Any contract leg without a usable rival IV or without an option Vega aborts with
            // NaN.
            foreach (OTGroupCode code in PortofolioCode)
            {
                if (code.CodeType == OptionGroupCodeType.UnderlyingInfo)
                {
                    _riskSecAmount += code.LastIV.GetValueOrDefault() * code.BSFlag;
                }
                else if (code.CodeType == OptionGroupCodeType.Contract)
                {
                    double calcIV = getRivalIV(code, bc);
                    if (calcIV == 0 || double.IsNaN(calcIV) || double.IsNaN(code.Option.Vega))
                    {
                        dIV = double.NaN;
                        _opFlag = false;
                        break;
                    }
                    // The numerator sums option Vega × BSFlag × amount × IV × multiplier; the
                    // denominator below is |reference vega × net multiplied quantity|. Example:
                    // one leg with Vega 0.2, BSFlag 1, amount 1, IV 0.25 and multiplier 10000,
                    // reference vega 0.2: 500 / 2000 = 0.25.
                    tmpp += code.Option.Vega * code.BSFlag * code.EntrustAmount * calcIV * code.Option.Multiplier;

                    tmpCalc += code.BSFlag * code.EntrustAmount * code.Option.Multiplier;
                    if (code.BSFlag == 1)
                    {
                        tmpPnl += code.BSFlag * code.EntrustAmount * code.Option.Multiplier;
                    }

                }
            }

            //计算IV的系数
            if (_opFlag)
            {
                if (tmpCalc.HasValue && !double.IsNaN(tmpCalc.Value) && tmpp.HasValue && !double.IsNaN(tmpp.Value))
                {
                    // When the net quantity is zero, for example with equal long and short lots,
                    // the long multiplied quantity becomes the denominator. With no long legs, dIV
                    // stays NaN.
                    if (tmpCalc != 0)
                    {
                        dIV = tmpp.Value / Math.Abs(_vega * tmpCalc.Value);
                    }
                    else if (_countOptionItem > 0)
                    {
                        dIV = tmpp.Value / Math.Abs(_vega * tmpPnl.GetValueOrDefault());
                    }

                    if (!double.IsNaN(dIV))
                    {
                        // Underlying IVs are added only when the option part is a number.
                        dIV += _riskSecAmount;
                    }
                }
                else
                {
                    dIV = double.NaN;
                }
            }
            else
            {
                dIV = double.NaN;
            }
            return dIV;
        }
        /// <summary>
        /// 取对手IV
        /// </summary>
        /// <param name="groupcode"></param>
        /// <param name="bc"></param>
        /// <returns></returns>
        public double getRivalIV(OTGroupCode groupcode, BuildORCloseGroup bc)
        {
            // Picks the IV on the side a trade would hit. A Sell leg builds at AskIV and closes at
            // BidIV, other legs do the reverse, and None uses LastIV. The IV counts only when both
            // it and its matching price (SellPrice with AskIV, BuyPrice with BidIV, LastPrice with
            // LastIV) are nonzero, non-null and not NaN; otherwise the result is NaN. The null
            // test runs before each cast.
            double _res = double.NaN;
            if (groupcode.BSDirection == EntrustBS.Sell)
            {
                switch (bc)
                {
                    case BuildORCloseGroup.Build: _res = groupcode.AskIV == 0.0 || groupcode.AskIV == null || double.IsNaN((double)groupcode.AskIV) || groupcode.SellPrice == 0 || groupcode.SellPrice == null || double.IsNaN((double)groupcode.SellPrice) ? double.NaN : (double)groupcode.AskIV; break;
                    case BuildORCloseGroup.Close: _res = groupcode.BidIV == 0.0 || groupcode.BidIV == null || double.IsNaN((double)groupcode.BidIV) || groupcode.BuyPrice == 0 || groupcode.BuyPrice == null || double.IsNaN((double)groupcode.BuyPrice) ? double.NaN : (double)groupcode.BidIV; break;
                    default: _res = groupcode.LastIV == 0.0 || groupcode.LastIV == null || double.IsNaN((double)groupcode.LastIV) || groupcode.LastPrice == 0 || groupcode.LastPrice == null || double.IsNaN((double)groupcode.LastPrice) ? double.NaN : (double)groupcode.LastIV; break;

                }
            }
            else
            {
                switch (bc)
                {
                    case BuildORCloseGroup.Build: _res = groupcode.BidIV == 0.0 || groupcode.BidIV == null || double.IsNaN((double)groupcode.BidIV) || groupcode.BuyPrice == 0 || groupcode.BuyPrice == null || double.IsNaN((double)groupcode.BuyPrice) ? double.NaN : (double)groupcode.BidIV; break;
                    case BuildORCloseGroup.Close: _res = groupcode.AskIV == 0.0 || groupcode.AskIV == null || double.IsNaN((double)groupcode.AskIV) || groupcode.SellPrice == 0 || groupcode.SellPrice == null || double.IsNaN((double)groupcode.SellPrice) ? double.NaN : (double)groupcode.AskIV; break;
                    default: _res = groupcode.LastIV == 0.0 || groupcode.LastIV == null || double.IsNaN((double)groupcode.LastIV) || groupcode.LastPrice == 0 || groupcode.LastPrice == null || double.IsNaN((double)groupcode.LastPrice) ? double.NaN : (double)groupcode.LastIV; break;

                }
            }
            return _res;
        }
        /// <summary>
        /// 计算价差
        /// </summary>
        /// <param name="Portofolio"></param>
        private void UpdatePriceSpreads(List<OTGroupCode> Portofolio)
        {
            // All three values are recomputed together, so callers can read any of them right
            // after this call.
            BuildPriceSpread = GetPriceSpread(Portofolio, BuildORCloseGroup.Build);
            ClosePriceSpread = GetPriceSpread(Portofolio, BuildORCloseGroup.Close);
            GroupPriceSpread = GetPriceSpread(Portofolio, BuildORCloseGroup.None);
        }
        /// <summary>
        /// 自动交易阈值检查
        /// </summary>
        /// <param name="_c"></param>
        private void CheckAutoTrade(List<OTGroupCode> _c)
        {
            // Checks only a started monitor, and only one mode in priority order: group IV, then
            // expiry payoff (IsExpireRate), then price spread. Each mode needs its own build/close
            // pair to be non-null; NaN values pass that test. Every mode passes the same ten
            // values, with nulls turned into 0.
            if (SummaryCodeInfo != null && AutoTradeMonitorGroup != null && AutoTradeMonitorGroup.IsStart == true)
            {
                if (AutoTradeMonitorGroup.IsGroupIV)
                {
                    if (SummaryCodeInfo.BidIV.HasValue && SummaryCodeInfo.AskIV.HasValue)
                    {
                        AutoTradeMonitorGroup.DoCheck(SummaryCodeInfo.BidIV.GetValueOrDefault(), SummaryCodeInfo.AskIV.GetValueOrDefault(), SummaryCodeInfo.LastIV.GetValueOrDefault(), BuildContinuousPayoffs.GetValueOrDefault(), CloseContinuousPayoffs.GetValueOrDefault(), OTGroupContinuousPayoff.GetValueOrDefault(), BuildPriceSpread.GetValueOrDefault(), ClosePriceSpread.GetValueOrDefault(), GroupPriceSpread.GetValueOrDefault(), _c);
                    }
                }
                else if (AutoTradeMonitorGroup.IsExpireRate)
                {
                    if (BuildContinuousPayoffs.HasValue && CloseContinuousPayoffs.HasValue)
                    {
                        AutoTradeMonitorGroup.DoCheck(SummaryCodeInfo.BidIV.GetValueOrDefault(), SummaryCodeInfo.AskIV.GetValueOrDefault(), SummaryCodeInfo.LastIV.GetValueOrDefault(), BuildContinuousPayoffs.GetValueOrDefault(), CloseContinuousPayoffs.GetValueOrDefault(), OTGroupContinuousPayoff.GetValueOrDefault(), BuildPriceSpread.GetValueOrDefault(), ClosePriceSpread.GetValueOrDefault(), GroupPriceSpread.GetValueOrDefault(), _c);
                    }
                }
                else if (AutoTradeMonitorGroup.IsPriceSpread)
                {
                    if (BuildPriceSpread.HasValue && ClosePriceSpread.HasValue)
                    {
                        AutoTradeMonitorGroup.DoCheck(SummaryCodeInfo.BidIV.GetValueOrDefault(), SummaryCodeInfo.AskIV.GetValueOrDefault(), SummaryCodeInfo.LastIV.GetValueOrDefault(), BuildContinuousPayoffs.GetValueOrDefault(), CloseContinuousPayoffs.GetValueOrDefault(), OTGroupContinuousPayoff.GetValueOrDefault(), BuildPriceSpread.GetValueOrDefault(), ClosePriceSpread.GetValueOrDefault(), GroupPriceSpread.GetValueOrDefault(), _c);
                    }
                }
            }
        }

        /// <summary>
        /// 计算其他标的的对冲数量
        /// </summary>
        private int GetOtherUnderlyingAmount()
        {
            // Converts the net position of every hedge candidate other than HedgingCode into
            // hedge-underlying units. Net is max(buy hold − frozen buy, 0) − max(sell hold −
            // frozen sell, 0) + buy open − sell open, read under that candidate's holdLocker.
            // Candidates that are neither stock nor index type are multiplied by their own
            // MoneyMultiplier. If the hedge underlying is also neither, the result is then
            // integer-divided by its multiplier. Example: net 3, multiplier 10, hedge multiplier
            // 20: 30 / 20 = 1.
            int o_Amount = 0;
            var hedgingUnderlyingCodes = GetHedgingUnderlyingCode();
            if (hedgingUnderlyingCodes != null)
            {
                foreach (OTHedgingUnderlyingCode hCode in hedgingUnderlyingCodes)
                {
                    // Compared by reference, so only the chosen hedge object itself is skipped.
                    // HedgingCode must be non-null here.
                    if (hCode != HedgingCode)
                    {
                        int _1StUnderlyingAmount = 0;
                        lock (hCode.holdLocker)
                        {
                            int tmpBuyAmount = hCode.BuyHoldAmount - hCode.FrozenBuyHoldAmount;
                            if (tmpBuyAmount < 0) { tmpBuyAmount = 0; }
                            int tmpSellAmount = hCode.SellHoldAmount - hCode.FrozenSellHoldAmount;
                            if (tmpSellAmount < 0) { tmpSellAmount = 0; }
                            _1StUnderlyingAmount = tmpBuyAmount - tmpSellAmount + hCode.BuyOpenAmount - hCode.SellOpenAmount;
                        }

                        if (MarketTypes.StockOption != hCode.UnderlyingCode.MarketType && MarketTypes.StockIndexOption != hCode.UnderlyingCode.MarketType)
                        {
                            _1StUnderlyingAmount = _1StUnderlyingAmount * hCode.UnderlyingCode.MoneyMultiplier;
                        }

                        if (MarketTypes.StockOption != HedgingCode.UnderlyingCode.MarketType && MarketTypes.StockIndexOption != HedgingCode.UnderlyingCode.MarketType)
                        {
                            _1StUnderlyingAmount = _1StUnderlyingAmount / HedgingCode.UnderlyingCode.MoneyMultiplier;
                        }

                        o_Amount += _1StUnderlyingAmount;
                    }
                }
            }
            return o_Amount;
        }
        /// <summary>
        /// 触发-对冲-组合
        /// </summary>
        public void TriggerHedging()
        {
            // Does nothing unless hedging is on and the hold Greeks exist. The sizing runs later
            // on the hedging region's event queue, where HedgingStatus, HedgingCode and HoldDelta
            // are read again, so a change made in between takes effect.
            if (SummaryCodeInfo != null && HedgingStatus == true)
            {
                if (SummaryCodeInfo.HoldDelta != null)
                {
                    (Container as OptionGroupTrade).GroupHedgingTradeMonitorRegion.EventQueue.AddEvent((int)OEventType.GroupHedgingTrigger,
                                                                                                        null,
                                                                                                        (item) =>
                    {
                        if (HedgingStatus == false)
                        {
                            return;
                        }

                        var hedgingCode = HedgingCode;

                        if (hedgingCode == null)
                        {
                            return;
                        }
                        double deltaV = 0.0;
                        if (SummaryCodeInfo.HoldDelta != null)
                        {
                            deltaV = (double)SummaryCodeInfo.HoldDelta;
                        }
                        else
                        {
                            return;
                        }

                        int firstAmount = 0;
                        int oldAmount = 0;
                        // Turns delta into an order size according to the underlying type. For a
                        // stock or index option class, stock or index underlyings round toward
                        // zero to whole lots (delta 1250, SharesPerHand 100 gives 12 × 100 =
                        // 1200). ETF underlyings divide by IHto50ETFRatio.GetRatio(). Any other
                        // underlying type gives 0, because the switch has no default.
                        if (hedgingCode.OptionClass.MarketType == MarketTypes.StockOption || hedgingCode.OptionClass.MarketType == MarketTypes.StockIndexOption)
                        {
                            switch (hedgingCode.UnderlyingCode.MarketType)
                            {
                                case MarketTypes.StockOption:
                                case MarketTypes.StockIndexOption:
                                    {
                                        firstAmount = (int)(deltaV / hedgingCode.UnderlyingCode.SharesPerHand) * hedgingCode.UnderlyingCode.SharesPerHand;
                                        break;
                                    }
                                case MarketTypes.ETFOption:
                                    {
                                        firstAmount = (int)(deltaV / IHto50ETFRatio.GetRatio());
                                        break;
                                    }
                            }
                        }
                        else
                        {
                            // Other classes use delta directly as a quantity, truncated toward
                            // zero: 12.7 becomes 12 and −12.7 becomes −12.
                            firstAmount = (int)deltaV;
                        }

                        int buyUnderlyingAmount = 0;
                        int sellUnderlyingAmount = 0;

                        int _buyUnderlyingOpenAmount = 0;
                        int _sellUnderlyingOpenAmount = 0;

                        // Frozen amounts are deducted from holds, floored at 0, and pending open
                        // amounts are added. All of these are read under the hedge code's
                        // holdLocker, so they come from one consistent moment.
                        lock (hedgingCode.holdLocker)
                        {
                            buyUnderlyingAmount = hedgingCode.BuyHoldAmount - hedgingCode.FrozenBuyHoldAmount;
                            if (buyUnderlyingAmount < 0)
                            {
                                buyUnderlyingAmount = 0;
                            }
                            _buyUnderlyingOpenAmount = hedgingCode.BuyOpenAmount;

                            sellUnderlyingAmount = hedgingCode.SellHoldAmount - hedgingCode.FrozenSellHoldAmount;
                            if (sellUnderlyingAmount < 0)
                            {
                                sellUnderlyingAmount = 0;
                            }

                            _sellUnderlyingOpenAmount = hedgingCode.SellOpenAmount;
                        }


                        // Positions of the other candidates count toward the existing hedge,
                        // converted into hedge units by GetOtherUnderlyingAmount.
                        int tmp_oldAmount = GetOtherUnderlyingAmount();

                        oldAmount = buyUnderlyingAmount - sellUnderlyingAmount + _buyUnderlyingOpenAmount - _sellUnderlyingOpenAmount + tmp_oldAmount;

                        // The trigger is the delta part plus the net existing position. Example:
                        // delta −500 in a non-stock class and a net position of +200 give a
                        // trigger of −300, direction Sell, size 300. OpenWidth records the signed
                        // value even when it is zero or below the band.
                        int triggerAmount = firstAmount + oldAmount;
                        OpenWidth = triggerAmount;
                        if (triggerAmount == 0)
                        {
                            return;
                        }

                        EntrustBS tiggerDirection = triggerAmount > 0 ? EntrustBS.Buy : EntrustBS.Sell;
                        triggerAmount = Math.Abs(triggerAmount);

                        // An order is sent only when the size reaches BandWidth, BandWidth is
                        // positive and hedging is still on. If DoGroupHedgingEntrust returns
                        // false, hedging for this group is stopped through the settings region.
                        if (triggerAmount >= this.BandWidth)
                        {
                            if (this.HedgingStatus == true)
                            {
                                if (BandWidth > 0 && (this.Container as OptionGroupTrade).GroupHedgingTradeMonitorRegion.DoGroupHedgingEntrust(this, hedgingCode, tiggerDirection, this.IsClose, triggerAmount, buyUnderlyingAmount, sellUnderlyingAmount) == false)
                                {
                                    (this.Container as OptionGroupTrade).GroupHedgingSettingRegion.StopHedging(this);
                                }
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// 计算持续总盈亏
        /// </summary>
        /// <param name="_c"></param>
        private void UpdateContinuousPayoffs(List<OTGroupCode> _c)
        {
            // An empty list gives null rather than NaN. CheckAutoTrade's HasValue gate treats null
            // as not ready.
            if (_c.Count > 0)
            {
                BuildContinuousPayoffs = GetContinuousPayoffs(_c, BuildORCloseGroup.Build);
                CloseContinuousPayoffs = GetContinuousPayoffs(_c, BuildORCloseGroup.Close);
                OTGroupContinuousPayoff = GetContinuousPayoffs(_c, BuildORCloseGroup.None);
            }
            else
            {
                BuildContinuousPayoffs = null;
                CloseContinuousPayoffs = null;
                OTGroupContinuousPayoff = null;
            }
        }



        #endregion

        #region 快照刷新后会调用的代码
        /// <summary>
        /// 刷新组合代码信息并重新计算汇总
        /// </summary>
        public void UpdateGroupSummaryAmount()
        {
            // Refreshes each leg from its option and then recomputes the summary. Unlike the
            // calculation-event path, no hedging or auto-trade step follows.
            if (GroupCodeInfos == null || GroupCodeInfos.Count == 0)
            {
                return;
            }
            foreach (OTGroupCode groupCode in GroupCodeInfos)
            {
                groupCode.RefreshOptionInfo();
            }
            RefreshGroupSummary(GroupCodeInfos);
        }
        /// <summary>
        /// Applies a fill of diffAmount to the leg with the matching code. For the group-cancel
        /// direction the sign is reversed, so 2 becomes −2. Returns the updated leg, or null with
        /// no change when no leg matches.
        /// </summary>
        public OTGroupCode UpdateArbitrageHold(List<OTGroupCode> optionGroup, OTGroupTradeCode groupTradeCode, int diffAmount)
        {
            OTGroupCode groupCode = optionGroup.FirstOrDefault(q => q.GroupCode == groupTradeCode.GroupCode);
            if (groupCode == null)
            {
                return null;
            }
            int surplusAmount = diffAmount;

            if (OptionGroupOCDirection.CzCancelTheGroup == groupTradeCode.GroupOCDirection)
            {
                surplusAmount = -diffAmount;
            }

            groupCode.UpdateHold(surplusAmount, false);
            return groupCode;
        }

        #endregion

        #region 临时使用的函数

        /// <summary>
        /// 获取当前组中所有的期权合约
        /// </summary>
        /// <returns></returns>
        public List<OTGroupCode> GetGroupCodesList()
        {
            // Returns a new list copied under the lock, so callers can iterate it while OnAdd or
            // OnDelete change the group. The legs themselves are shared with the group, not
            // copied.
            List<OTGroupCode> groupCodes = null;

            lock (GroupCodeInfosLocker)
            {
                groupCodes = GroupCodeInfos.ToList();
            }
            return groupCodes;
        }
        /// <summary>
        /// Copies the list under the same lock that UpdateHedgingUnderlyingCode holds. Returns null
        /// when no list exists.
        /// </summary>
        public List<OTHedgingUnderlyingCode> GetHedgingUnderlyingCode()
        {
            lock (UnderlyingCodeInfosLocker)
            {
                if (UnderlyingCodeInfos != null)
                {
                    return UnderlyingCodeInfos.ToList();
                }
            }
            return null;
        }
        /// <summary>
        /// Keeps candidates that hold any buy or sell amount or that are the named hedge code. A
        /// new collection is built on each call.
        /// </summary>
        public ObservableCollection<OTHedgingUnderlyingCode> GetHaveHoldHedgingUnderlyingCode()
        {
            ObservableCollection<OTHedgingUnderlyingCode> tmpInfos = new ObservableCollection<OTHedgingUnderlyingCode>();
            UnderlyingCodeInfos?.ForEach(p =>
            {
                if (p.BuyHoldAmount > 0 || p.SellHoldAmount > 0 || p.SubjectCode == this.HedgingCodeName)
                {
                    tmpInfos.Add(p);
                }
            });
            return tmpInfos;
        }
        /// <summary>
        /// Under the lock, replaces the candidate list's contents with the staged objects and
        /// empties the staging list. It then resolves HedgingCode again by name and clears the name
        /// when it no longer matches. Nothing changes when TmpUnderlyingCodeInfos is null.
        /// </summary>
        public void UpdateHedgingUnderlyingCode()
        {
            lock (UnderlyingCodeInfosLocker)
            {
                if (UnderlyingCodeInfos == null)
                {
                    UnderlyingCodeInfos = new List<OTHedgingUnderlyingCode>();
                }

                if (TmpUnderlyingCodeInfos != null)
                {
                    UnderlyingCodeInfos.Clear();
                    TmpUnderlyingCodeInfos.ForEach(c =>
                    {
                        UnderlyingCodeInfos.Add(c);
                    });
                    TmpUnderlyingCodeInfos.Clear();

                    HedgingCode = UnderlyingCodeInfos.FirstOrDefault(c => c.SubjectCode == HedgingCodeName);
                    if (HedgingCode == null)
                    {
                        HedgingCodeName = "";
                    }
                }
            }
        }
        /// <summary>
        /// Resets hedge selection and sizing, but leaves HedgingStatus and the HedUn_* mirrors
        /// unchanged.
        /// </summary>
        public void ClearHedgingInfo()
        {
            HedgingCode = null;
            HedgingCodeName = "";
            BandWidth = 1;
            OpenWidth = 0;
        }
        /// <summary>
        /// Rebuilds the per-minute chart series (price spread, group IV, P&amp;L and time) from
        /// 1-minute k-lines for one trading day. It returns without touching the caches before
        /// InitGroupItem or for an empty group. Otherwise all caches are cleared first, so a later
        /// early return leaves them empty. Any exception is logged, and the bars appended so far
        /// are kept.
        /// </summary>
        public void UpdateChartCache(List<OTGroupCode> optionGroup)
        {
            try
            {

                if (GroupPSPointCache == null || GroupPNLPointCache == null || GroupIVPointCache == null)
                {
                    return;
                }

                if (this.SummaryCodeInfo == null || optionGroup == null || optionGroup.Count < 1)
                {
                    return;
                }
                GroupIVPointCache.Clear();
                GroupPSPointCache.Clear();
                GroupPNLPointCache.Clear();

                GroupIVCache.Clear();
                GroupPSCache.Clear();
                GroupPNLCache.Clear();

                GroupDTCache.Clear();

                // tp is null when no option class is selected; end below then stays at the current
                // time.
                TradePeriods tp = ((OptionGroupTrade)Container)?.OptionManager.SelOptionClass?.GetTradePeriods(DateTime.Now);

                #region //计算K线

                // Each leg refreshes its own history caches from tp. The longest returned k-line
                // list is kept for the union step below.
                IList<KLineInfo> iListKLine = null;
                foreach (OTGroupCode groupCode in optionGroup)
                {
                    IList<KLineInfo> currentKLine = groupCode.UpdateHistoryData(tp);
                    if (iListKLine == null)
                    {
                        iListKLine = currentKLine;
                    }
                    else if (currentKLine.Count > iListKLine.Count)
                    {
                        iListKLine = currentKLine;
                    }
                }

                //end time
                DateTime end = DateTime.Now;
                // The query day is the latest trading-period end, or the current time when that is
                // later or no periods exist. Both k-line requests ask for that single day.
                if (tp != null)
                {
                    foreach (TradePeriod tpe in tp)
                    {
                        if (tpe.EndTime > end)
                        {
                            end = tpe.EndTime;
                        }
                    }
                }

                // Same reference ATM option as in UpdateGroupIV. oItem, obtained from
                // GetOptionCalc, receives the per-bar Greeks.
                OTOptionCode atmOption = optionGroup.Where(p => p.CodeType == OptionGroupCodeType.Contract).OrderBy(p => p.Option.ExpireDate).FirstOrDefault()?.Option.OptionQuotation.ATMOptionTCode?.COptionCode;
                IOptionCalc oItem = GetOptionCalc.GetOptionItemCalc();

                IList<KLineInfo> klineOption = null;
                IList<KLineInfo> klineSubject = null;

                if (atmOption != null)
                {
                    try
                    {
                        // Request failures are swallowed, and the null series that result end the
                        // method with the caches left empty.
                        klineOption = IuvContext.QuoteAdapter.GetKLineByRange(atmOption.OptionCode.ToUpper(), atmOption.MarketCode, long.Parse(end.ToString("yyyyMMdd")), long.Parse(end.ToString("yyyyMMdd")), KLinePeriod.Minute_1, RightRecoveryMode.None,null);
                        klineSubject = IuvContext.QuoteAdapter.GetKLineByRange(atmOption.Underlying.SubjectCode.ToUpper(), atmOption.Underlying.MarketCode, long.Parse(end.ToString("yyyyMMdd")), long.Parse(end.ToString("yyyyMMdd")), KLinePeriod.Minute_1, RightRecoveryMode.None,null);
                    }
                    catch (Exception)
                    {

                    }
                    if (klineSubject == null || klineOption == null)
                    {
                        return;
                    }

                    // minMaturity is the shortest MaturityTime among contract legs. Legs that
                    // outlive it are valued with their time remaining beyond it.
                    double minMaturity = optionGroup.Where(p => p.CodeType == OptionGroupCodeType.Contract).OrderBy(p => p.Option.MaturityTime).Select(p => p.Option.MaturityTime).FirstOrDefault();
                    int attentionIndex = 0;
                    // GetKlineUnionSet is called on the first leg with the option/subject series
                    // and then the leg/subject series. The loop below reads klineOption and every
                    // leg cache at the bar position, so these series must line up bar for bar with
                    // klineSubject.
                    if (optionGroup != null)
                        optionGroup.FirstOrDefault().GetKlineUnionSet(klineOption, klineSubject);
                    if (optionGroup != null)
                        optionGroup.FirstOrDefault().GetKlineUnionSet(iListKLine, klineSubject);

                    // One pass per subject bar. Each pass appends exactly one value to each of the
                    // four caches.
                    for (int i = 0; i < klineSubject.Count; i++)
                    {
                        // Bar midpoints, (high + low) / 2, feed the ATM IV; for example, high 0.12
                        // and low 0.10 give 0.11.
                        double hoptionPrice = (double)(klineOption[i].HighPrice + klineOption[i].LowPrice) * 0.5;
                        double hunderPrice = (double)(klineSubject[i].HighPrice + klineSubject[i].LowPrice) * 0.5;

                        double dhIV = double.NaN;
                        if (atmOption != null)
                        {
                            dhIV = atmOption.ItemCalculator.GetIV((double)hoptionPrice, (double)hunderPrice, (double)atmOption.StrikePrice, (double)atmOption.RiskFreeRate, 0, (double)atmOption.MaturityTime, atmOption.Type, atmOption.TickSize / atmOption._accFactor);
                        }
                        //用户选择IV类型计算
                        OptionGroupTrade groupTrade = atmOption.Container as OptionGroupTrade;
                        double tIV = dhIV;

                        // The configured IVType chooses between the solved IV and the underlying's
                        // HV10, HV20, HV45 or HV60 divided by 100. Unknown types use the solved
                        // IV. The dhIV > 0 gate below still tests the solved IV.
                        switch (groupTrade.commonParam.IVType)
                        {
                            case IVType.UseTheoreticalIV://理论iv
                                tIV = dhIV;
                                break;
                            case IVType.UseHV10://HV10
                                tIV = atmOption.Underlying.HV10Value / 100;
                                break;
                            case IVType.UseHV20:

                                tIV = atmOption.Underlying.HV20Value / 100;
                                break;
                            case IVType.UseHV45:

                                tIV = atmOption.Underlying.HV45Value / 100;
                                break;
                            case IVType.UseHV60:

                                tIV = atmOption.Underlying.HV60Value / 100;
                                break;
                            default:
                                tIV = dhIV;//理论IV
                                break;
                        }

                        // Greeks are recomputed at the bar's underlying midpoint with the chosen
                        // IV. The only result used is the reference vega vv in the IV formula.
                        oItem.UpdateGreeks((double)hunderPrice, (double)atmOption.StrikePrice, (double)atmOption.RiskFreeRate, 0, tIV, (double)atmOption.MaturityTime, atmOption.Type);

                        //Vega 是按照波动率1%的变动定义的，因此需要*0.01
                        double vv = oItem.Vega * 0.01;

                        // Per-bar accumulators. ii starts as NaN, so the IV stays unavailable
                        // unless one of the formulas below applies.
                        double pnl = 0;
                        double ii = double.NaN;
                        double ip = 0.00;

                        bool anyUnderlyingPrice = true;
                        bool anyUnderlyingIV = true;
                        bool optionPriceF = true;
                        double tmp = 0;
                        double tmp_p = 0;
                        double singlePrice = 0;
                        double spread = 0;
                        double _riskSecValue = 0;
                        bool hasUnderlying = false;

                        double tmp_pc = 0;
                        double tmp_pnl = 0;
                        double tmp_vega = 0;
                        double _riskSecAmount = 0;

                        // For each leg, three sums are built for this bar: IV (only when the
                        // solved IV is positive), price spread and P&L. A missing cache entry for
                        // any leg makes the matching result unavailable for this bar.
                        foreach (OTGroupCode code in optionGroup)
                        {
                            if (dhIV > 0)
                            {
                                if (code.CodeType == OptionGroupCodeType.UnderlyingInfo)
                                {
                                    _riskSecAmount += code.LastIV.GetValueOrDefault() * (double)100 * code.BSFlag;
                                }
                                if (code.CodeType == OptionGroupCodeType.Contract)
                                {
                                    //符合条件的数据才可以进行计算
                                    if (attentionIndex < code.VegaCache.Count && attentionIndex < code.IVCache.Count && code.TimeAxisCache[attentionIndex] == klineOption[i].DateTime)
                                    {
                                        // Same vega weighting as GetGroupIV, read from the leg's
                                        // per-bar caches. A leg with short caches or a timestamp
                                        // that differs from the bar invalidates the IV. A
                                        // non-positive vv or a negative cached IV only leaves the
                                        // leg out.
                                        if (vv > 0 && code.IVCache[attentionIndex] >= 0)
                                        {
                                            tmp_pc += (code.VegaCache[attentionIndex] * code.BSFlag * (code.EntrustAmount.GetValueOrDefault()) * code.IVCache[attentionIndex] * code.Option.Multiplier);
                                            tmp_pnl += (code.BSFlag * (code.EntrustAmount.GetValueOrDefault()) * code.Option.Multiplier);
                                            if (code.BSFlag > 0)
                                            {
                                                tmp_vega += (code.BSFlag * (code.EntrustAmount.GetValueOrDefault()) * code.Option.Multiplier);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        anyUnderlyingIV = false;
                                    }
                                }
                            }
                            else
                            {
                                anyUnderlyingIV = false;
                            }

                            // The spread sums mirror GetPriceSpread but use cached prices. The
                            // underlying leg is scaled by IHto50ETFRatio.GetRatio() when its
                            // MarketCode is ETFOption.
                            if (attentionIndex < code.OptionPriceCache.Count)
                            {
                                if (code.CodeType == OptionGroupCodeType.Contract)
                                {
                                    tmp += (code.OptionPriceCache[attentionIndex] * code.EntrustAmount.GetValueOrDefault() * code.BSFlag * code.Option.Multiplier);
                                    tmp_p += code.EntrustAmount.GetValueOrDefault() * code.BSFlag * code.Option.Multiplier;

                                    // singlePrice is overwritten by each contract leg, so it holds
                                    // the last one visited.
                                    singlePrice = code.OptionPriceCache[attentionIndex] * code.EntrustAmount.GetValueOrDefault() * code.BSFlag;
                                }
                                else if (code.CodeType == OptionGroupCodeType.UnderlyingInfo)
                                {

                                    hasUnderlying = true;
                                    if (code.MarketCode == MarketCodes.ETFOption)
                                    {
                                        _riskSecValue += (code.EntrustAmount.GetValueOrDefault() * code.OptionPriceCache[attentionIndex] * code.BSFlag * IHto50ETFRatio.GetRatio());
                                    }
                                    else
                                    {
                                        _riskSecValue += (code.EntrustAmount.GetValueOrDefault() * code.OptionPriceCache[attentionIndex] * code.BSFlag);
                                    }
                                }

                            }
                            else
                            {
                                optionPriceF = false;
                            }

                            if (attentionIndex < code.OptionPriceCache.Count && attentionIndex < code.UnderlyingPriceCache.Count)
                            {
                                if (code.CodeType == OptionGroupCodeType.Contract)
                                {
                                    double dVi = 0;
                                    // P&L for each contract leg is its value minus its cached
                                    // price, signed and sized. A leg that expires after
                                    // minMaturity and has a positive cached IV is priced with
                                    // remaining time MaturityTime − minMaturity. Otherwise
                                    // GetInnerValue is used. The underlying price is divided by
                                    // 1000 when the leg's MarketType is ETFOption and its option
                                    // is a stock or index option.
                                    if (code.Option.MaturityTime > minMaturity && code.IVCache[attentionIndex] > 0)
                                    {
                                        dVi = code.Option.ItemCalculator.GetTheroeticalPrice(code.UnderlyingPriceCache[attentionIndex], (double)code.Option.StrikePrice, (double)code.Option.RiskFreeRate, 0, (double)code.IVCache[attentionIndex], (double)code.Option.MaturityTime - minMaturity, code.Option.Type, 0.001);
                                    }
                                    else
                                    {
                                        if (code.MarketType == MarketTypes.ETFOption && (code.Option.MarketType == MarketTypes.StockIndexOption || code.Option.MarketType == MarketTypes.StockOption))
                                        {
                                            dVi = code.Option.ItemCalculator.GetInnerValue(code.UnderlyingPriceCache[attentionIndex] / 1000, (double)code.Option.StrikePrice, code.Option.Type);
                                        }
                                        else
                                        {
                                            dVi = code.Option.ItemCalculator.GetInnerValue(code.UnderlyingPriceCache[attentionIndex], code.Option.StrikePrice, code.Option.Type);
                                        }
                                    }
                                    // Example: value 0.15, cached price 0.10, BSFlag 1 and amount
                                    // 2 give 0.1, which is then multiplied by the multiplier for
                                    // stock or index options.
                                    double Vi = (dVi - code.OptionPriceCache[attentionIndex])
                                     * code.BSFlag * code.EntrustAmount.GetValueOrDefault();

                                    if (code.Option.MarketType == MarketTypes.StockIndexOption || code.Option.MarketType == MarketTypes.StockOption)
                                    {
                                        Vi = Vi * code.Option.Multiplier;
                                    }

                                    pnl += Vi;
                                }
                            }
                            else
                            {
                                anyUnderlyingPrice = false;
                            }

                        }
                        // Incremented once per bar after all legs, so leg caches are read at the
                        // same position as the bar.
                        attentionIndex++;
                        if (anyUnderlyingPrice == false)
                        {
                            pnl = double.NaN;
                        }

                        // Group IV for the bar is tmp_pc × 100 / |vv × net quantity|. When the net
                        // is zero and some leg has positive BSFlag, the long quantity is used
                        // instead. Example: leg Vega 0.2, cached IV 0.25, amount 1, multiplier
                        // 10000, vv 0.2: 500 × 100 / 2000 = 25. A NaN with a nonzero underlying IV
                        // becomes 0 before underlying LastIV × 100 × BSFlag is added.
                        if (anyUnderlyingIV)
                        {
                            if (tmp_pnl != 0)
                            {
                                ii = tmp_pc * 100 / Math.Abs(vv * tmp_pnl);
                            }
                            else if (optionGroup.Count(p => p.BSFlag > 0) > 0)
                            {
                                ii = tmp_pc * 100 / Math.Abs(vv * tmp_vega);
                            }

                            if (double.IsNaN(ii) && _riskSecAmount != 0)
                            {
                                ii = 0;
                            }
                            if (!double.IsNaN(ii))
                            {
                                ii += _riskSecAmount;
                            }
                        }
                        else
                        {
                            ii = double.NaN;
                        }

                        // The bar's spread is tmp / tmp_p. When tmp_p is zero, it is the premium
                        // total if an underlying leg exists, otherwise singlePrice. The underlying
                        // value is then added.
                        if (optionPriceF)
                        {
                            if (tmp_p == 0)
                            {
                                if (hasUnderlying)
                                {
                                    spread = tmp;
                                }
                                else
                                {
                                    spread = singlePrice;
                                }
                            }
                            else
                            {
                                spread = tmp / tmp_p;
                            }
                            ip = spread + _riskSecValue;
                        }
                        else
                        {
                            ip = double.NaN;
                        }
                        // A NaN value repeats the previous bar's value, or 0 at the first bar, so
                        // every cache keeps one entry per bar. Spread and P&L are rounded to 4
                        // decimals, away from zero; for example, 1.23456 becomes 1.2346.
                        if (!double.IsNaN(ip))
                        {
                            GroupPSCache.Add(Math.Round(ip, 4, MidpointRounding.AwayFromZero));
                        }
                        else if (GroupPSCache.Count() > 0)
                        {
                            GroupPSCache.Add(GroupPSCache.LastOrDefault());
                        }
                        else
                        {
                            GroupPSCache.Add(0);
                        }

                        if (!double.IsNaN(ii))
                        {
                            GroupIVCache.Add(ii);
                        }
                        else if (GroupIVCache.Count() > 0)
                        {
                            GroupIVCache.Add(GroupIVCache.LastOrDefault());
                        }
                        else
                        {
                            GroupIVCache.Add(0);
                        }

                        if (!double.IsNaN(pnl))
                        {
                            GroupPNLCache.Add(Math.Round(pnl, 4, MidpointRounding.AwayFromZero));
                        }
                        else if (GroupPNLCache.Count() > 0)
                        {
                            GroupPNLCache.Add(GroupPNLCache.LastOrDefault());
                        }
                        else
                        {
                            GroupPNLCache.Add(0);
                        }
                        // Timestamps come from the option series at the same index, not from the
                        // subject series that drives the loop.
                        GroupDTCache.Add(klineOption[i].DateTime);
                    }
                }
                else if (optionGroup.Count == 1 && optionGroup[0].CodeType == OptionGroupCodeType.UnderlyingInfo/*如果为期货*/)
                {
                    // Reached only for a group made of one underlying leg with no reference
                    // option. The nearest expiration's ATM option series only has to be non-null.
                    // The subject bars alone fill the caches, with P&L 0, spread = close × BSFlag
                    // × amount, and IV = LastIV × 100.
                    try
                    {
                        OTOptionCode atmOption_tmp = ((OptionGroupTrade)Container).OptionManager.SelOptionClass.OptionExpirations.OrderBy(p => p.ExpireDate).FirstOrDefault().ATMOptionTCode?.COptionCode;
                        if (atmOption == null)
                        {
                            if (optionGroup.Count(p => p.CodeType == OptionGroupCodeType.UnderlyingInfo) == 1)//组合中无期权，只有一个标的
                            {
                                klineSubject = IuvContext.QuoteAdapter.GetKLineByRange(optionGroup[0].GroupCode.ToUpper(), optionGroup[0].MarketCode.ToUpper(), long.Parse(end.ToString("yyyyMMdd")), long.Parse(end.ToString("yyyyMMdd")), KLinePeriod.Minute_1, RightRecoveryMode.None,null);
                                klineOption = IuvContext.QuoteAdapter.GetKLineByRange(atmOption_tmp.OptionCode.ToUpper(), atmOption_tmp.MarketCode, long.Parse(end.ToString("yyyyMMdd")), long.Parse(end.ToString("yyyyMMdd")), KLinePeriod.Minute_1, RightRecoveryMode.None,null);
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }

                    if (klineSubject == null || klineOption == null)
                    {
                        return;
                    }

                    // Example: close 3.5, BSFlag −1 and amount 2 give a spread of −7.
                    foreach (KLineInfo kline in klineSubject)
                    {
                        GroupDTCache.Add(kline.DateTime);
                        GroupPNLCache.Add(0);
                        GroupPSCache.Add(((double)kline.ClosePrice) * optionGroup.FirstOrDefault().BSFlag * optionGroup.FirstOrDefault().EntrustAmount.GetValueOrDefault());
                        GroupIVCache.Add(optionGroup[0].LastIV.GetValueOrDefault() * 100);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Failures in quotes, calculators or indexing end up here. The caches keep
                // whatever bars were appended before the failure.
                UcfContext.LogDebug("OptionGroup" + ex.Source + "!!" + ex.Message, null);
            }
        }



        #endregion

        #region change group event

        /// <summary>
        /// Runs on each OptionManager calculation-finished event, over a snapshot of legs copied
        /// under the lock. Legs flagged IsChange are refreshed, legs with a price or hold change
        /// get their hold parameters recomputed, and both flags are reset. A price change reruns
        /// the summary and then the auto-trade checks, which read it. Either kind of change reruns
        /// the hold totals and then TriggerHedging, which needs the new HoldDelta.
        /// </summary>
        private void OTGroupItem_OnOptionCalcFinished()
        {
            var _c = GetGroupCodesList();
            if (_c != null)
            {
                bool isPriceChange = false;
                bool isParamChange = false;
                foreach (OTGroupCode code in _c)
                {
                    if (code.IsChange)
                    {
                        code.RefreshOptionInfo();
                        isPriceChange = true;
                    }
                    // A price change alone also recomputes hold parameters, because IsChange is
                    // part of this test.
                    if (code.IsHoldChange || code.IsChange)
                    {
                        code.UpdateHoldParam();
                        code.IsHoldChange = false;
                        isParamChange = true;
                    }
                    code.IsChange = false;
                }

                if (isPriceChange)
                {
                    RefreshGroupSummary(_c);
                    CheckAutoTrade(_c);
                }

                if (isPriceChange || isParamChange)
                {
                    UpdateGroupSummaryHedging(_c);
                    TriggerHedging();
                }

                // Queued on every event, whether or not anything changed.
                UpdateOpenWidth();
            }
        }
        /// <summary>
        /// 更新开仓宽度
        /// </summary>

        public void UpdateOpenWidth()
        {
            (Container as OptionGroupTrade).GroupHedgingTradeMonitorRegion?.EventQueue.AddEvent((int)OEventType.GroupHedgingTrigger,
                                                                        SummaryCodeInfo.HoldDelta, (item) =>
                {
                    // Queued sizing that sends no order. It uses the same delta-to-size and
                    // position arithmetic as TriggerHedging, but HoldDelta is captured when the
                    // event is queued and hedging need not be on. It publishes the hedge code's
                    // raw hold, frozen and open amounts and the other-candidate total to the
                    // HedUn_* properties, then stores the signed total in OpenWidth. A null
                    // HoldDelta or HedgingCode ends it with no change.
                    var hedgingCode = HedgingCode;
                    if (hedgingCode == null)
                    {
                        return;
                    }
                    if (item.ParamInfo == null)
                    {
                        return;
                    }
                    // The value captured at queue time, which may differ from the current
                    // HoldDelta by the time this runs.
                    double deltaV = (double)item.ParamInfo;

                    int firstAmount = 0;
                    if (hedgingCode.OptionClass.MarketType == MarketTypes.StockOption || hedgingCode.OptionClass.MarketType == MarketTypes.StockIndexOption)
                    {
                        switch (hedgingCode.UnderlyingCode.MarketType)
                        {
                            case MarketTypes.StockOption:
                            case MarketTypes.StockIndexOption:
                                {
                                    firstAmount = (int)(deltaV / hedgingCode.UnderlyingCode.SharesPerHand) * hedgingCode.UnderlyingCode.SharesPerHand;
                                    break;
                                }
                            case MarketTypes.ETFOption:
                                {
                                    firstAmount = (int)(deltaV / IHto50ETFRatio.GetRatio());
                                    break;
                                }
                        }
                    }
                    else
                    {
                        firstAmount = (int)deltaV;
                    }

                    int buyUnderlyingAmount = 0;
                    int sellUnderlyingAmount = 0;

                    int _buyUnderlyingOpenAmount = 0;
                    int _sellUnderlyingOpenAmount = 0;

                    lock (hedgingCode.holdLocker)
                    {
                        buyUnderlyingAmount = hedgingCode.BuyHoldAmount - hedgingCode.FrozenBuyHoldAmount;
                        if (buyUnderlyingAmount < 0)
                        {
                            buyUnderlyingAmount = 0;
                        }
                        _buyUnderlyingOpenAmount = hedgingCode.BuyOpenAmount;

                        sellUnderlyingAmount = hedgingCode.SellHoldAmount - hedgingCode.FrozenSellHoldAmount;
                        if (sellUnderlyingAmount < 0)
                        {
                            sellUnderlyingAmount = 0;
                        }

                        _sellUnderlyingOpenAmount = hedgingCode.SellOpenAmount;

                        // The mirrors hold the unadjusted amounts, before frozen amounts are
                        // deducted.
                        HedUn_BuyHoldAmount = hedgingCode.BuyHoldAmount;
                        HedUn_BuyFrozenHoldAmount = hedgingCode.FrozenBuyHoldAmount;
                        HedUn_SellHoldAmount = hedgingCode.SellHoldAmount;
                        HedUn_SellFrozenHoldAmount = hedgingCode.FrozenSellHoldAmount;
                        HedUn_BuyOpenAmount = _buyUnderlyingOpenAmount;
                        HedUn_SellOpenAmount = _sellUnderlyingOpenAmount;
                    }


                    int tmp_oldAmount = GetOtherUnderlyingAmount();
                    HedUn_OtherAmount = tmp_oldAmount;

                    int oldAmount = buyUnderlyingAmount - sellUnderlyingAmount + _buyUnderlyingOpenAmount - _sellUnderlyingOpenAmount + tmp_oldAmount;

                    int triggerAmount = firstAmount + oldAmount;
                    OpenWidth = triggerAmount;
                });


        }

        #endregion

        #region update threshold event

        /// <summary>
        /// Rebuilds the threshold text for the whole group whenever the monitor raises its update
        /// event. InitGroupItem subscribes this handler.
        /// </summary>
        public void OnGroupThresholdUpdate(object sender)
        {
            //计算阈值
            UpdateGroupThreshold(GroupCodeInfos, AutoTradeMonitorGroup);
        }

        #endregion

        #region SUMMARK CODE

        /// <summary>
        /// 返回持续盈亏
        /// </summary>
        /// <param name="Portofolio"></param>
        /// <param name="bc"></param>
        /// <returns></returns>
        public double? GetContinuousPayoffs(List<OTGroupCode> Portofolio, BuildORCloseGroup bc)
        {
            // Computes the group's payoff at the underlying's last price. Any leg without a strict
            // quote for the chosen side returns NaN at once, although the payoff itself uses the
            // lenient getRivalPrice. When contract legs share one expiry, each is valued by
            // SinglePayoffCalculator, and underlying legs add nothing. Mixed expiries switch to
            // calendar valuation. With two legs, the later one is valued against the earlier. With
            // more legs, every later leg is valued against the first nearest-expiry leg.
            // Nearest-expiry legs add their own payoff.
            PriceModel pm = PriceModel.Simple_Mode;

            double? totalpayoff = 0.0; //The payoff
            HashSet<double> hexpdate = new HashSet<double>(); //is payoff calendar
            bool payoffcal = false;

            List<OTGroupCode> longLOptCode = new List<OTGroupCode>();
            List<OTGroupCode> longFOptCode = new List<OTGroupCode>();
            for (int i = 0; i < Portofolio.Count(); i++)
            {
                double price = getRivalPrice(Portofolio[i], bc, pm);
                if (price == 0 || double.IsNaN(price))
                {
                    return double.NaN;
                }

                if (Portofolio[i].CodeType == OptionGroupCodeType.Contract)
                {
                    longLOptCode.Add(Portofolio[i]);
                }
                else if (Portofolio[i].CodeType == OptionGroupCodeType.UnderlyingInfo)
                {
                    longFOptCode.Add(Portofolio[i]);
                }
            }

            if (longLOptCode.Count() > 0)
            {
                foreach (OTGroupCode Leg in longLOptCode)
                {
                    // Stops at the first contract leg whose expiry differs from the first leg's.
                    // hexpdate then holds only that first date until the multi-leg branch fills it
                    // again.
                    if (hexpdate.Count() == 0)
                    {
                        hexpdate.Add(Leg.ExpireDate.GetValueOrDefault());
                    }
                    else
                    {
                        if (!hexpdate.Contains(Leg.ExpireDate.GetValueOrDefault()))
                        {
                            payoffcal = true;
                            break;
                        }
                    }
                }
            }


            // Each contract leg is valued at its own underlying's last price.
            if (!payoffcal) //non calendar
            {
                foreach (OTGroupCode Leg in longLOptCode)
                {
                    totalpayoff += SinglePayoffCalculator(Leg, (double)Leg.Option.Underlying.LastPrice, bc);
                }

                foreach (OTGroupCode Coll in longFOptCode)
                {
                    totalpayoff += 0;
                }
            }
            else //calendar vs diagonal
            {
                if (longLOptCode.Count() == 2) //if it is a calendar with only 2 legs
                {
                    // The leg with the larger ExpireDate goes first in the calendar call, and the
                    // other is valued by its own payoff. Equal dates cannot reach this point,
                    // because payoffcal requires a difference.
                    if (longLOptCode[0].ExpireDate > longLOptCode[1].ExpireDate)
                    {
                        totalpayoff += SingleCalendarPayoffCalculator(longLOptCode[0], longLOptCode[1], longLOptCode[0].Option.Underlying.LastPrice, bc);
                        totalpayoff += SinglePayoffCalculator(longLOptCode[1], (double)longLOptCode[1].Option.Underlying.LastPrice, bc);
                    }
                    else
                    {
                        totalpayoff += SingleCalendarPayoffCalculator(longLOptCode[1], longLOptCode[0], longLOptCode[1].Option.Underlying.LastPrice, bc);
                        totalpayoff += SinglePayoffCalculator(longLOptCode[0], (double)longLOptCode[0].Option.Underlying.LastPrice, bc);
                    }
                }
                else if (longLOptCode.Count() > 0) //we have more than 2 legs including calendars, and diagonal
                {
                    lock (longLOptCode)
                    {
                        foreach (OTGroupCode iop in longLOptCode)
                        {
                            hexpdate.Add(iop.ExpireDate.GetValueOrDefault());
                        }
                    }

                    // The nearest ExpireDate splits the legs into DVLO (nearest) and VLO (later).
                    double minexpirdate = hexpdate.Min();
                    List<OTGroupCode> VLO = new List<OTGroupCode>();
                    List<OTGroupCode> DVLO = new List<OTGroupCode>();
                    lock (longLOptCode)
                    {
                        foreach (OTGroupCode iop in longLOptCode)
                        {
                            if (iop.ExpireDate == minexpirdate)
                            {
                                DVLO.Add(iop);
                            }
                            else if (iop.ExpireDate > minexpirdate)
                            {
                                VLO.Add(iop);
                            }
                        }
                    }
                    // Each later leg is paired with the first nearest-expiry leg only, at that
                    // later leg's own underlying last price.
                    totalpayoff += SingleCalendarPayoffCalculator(VLO, DVLO, bc);

                    foreach (OTGroupCode iop in DVLO)
                    {
                        totalpayoff += SinglePayoffCalculator(iop, (double)iop.Option.Underlying.LastPrice, bc);
                    }
                }

            }
            return totalpayoff;
        }

        /// <summary>
        /// Lenient price on the side a trade would hit. A Sell leg builds at SellPrice and closes
        /// at BuyPrice, other legs do the reverse, and None uses LastPrice. A zero or null side
        /// price falls back to LastPrice and then to PreSettlementPrice. Example: a buy leg
        /// building with BuyPrice 0 and LastPrice 0.12 gets 0.12; with LastPrice also 0 it gets
        /// PreSettlementPrice. The result is 0 when all three are 0.
        /// </summary>
        public double getRivalPrice(OTGroupCode groupcode, BuildORCloseGroup bc)
        {
            double _res = 0.0;
            if (groupcode.BSDirection == EntrustBS.Sell)
            {
                switch (bc)
                {
                    case BuildORCloseGroup.Build: _res = (groupcode.SellPrice == 0 || groupcode.SellPrice == null) ? ((groupcode.LastPrice == 0 || groupcode.LastPrice == null) ? groupcode.PreSettlementPrice : Convert.ToDouble(groupcode.LastPrice)) : Convert.ToDouble(groupcode.SellPrice); break;
                    case BuildORCloseGroup.Close: _res = (groupcode.BuyPrice == 0 || groupcode.BuyPrice == null) ? ((groupcode.LastPrice == 0 || groupcode.LastPrice == null) ? groupcode.PreSettlementPrice : Convert.ToDouble(groupcode.LastPrice)) : Convert.ToDouble(groupcode.BuyPrice); break;
                    default: _res = (groupcode.LastPrice == 0 || groupcode.LastPrice == null) ? groupcode.PreSettlementPrice : Convert.ToDouble(groupcode.LastPrice); break;

                }
            }
            else
            {
                switch (bc)
                {
                    case BuildORCloseGroup.Build: _res = (groupcode.BuyPrice == 0 || groupcode.BuyPrice == null) ? ((groupcode.LastPrice == 0 || groupcode.LastPrice == null) ? groupcode.PreSettlementPrice : Convert.ToDouble(groupcode.LastPrice)) : Convert.ToDouble(groupcode.BuyPrice); break;
                    case BuildORCloseGroup.Close: _res = (groupcode.SellPrice == 0 || groupcode.SellPrice == null) ? ((groupcode.LastPrice == 0 || groupcode.LastPrice == null) ? groupcode.PreSettlementPrice : Convert.ToDouble(groupcode.LastPrice)) : Convert.ToDouble(groupcode.SellPrice); break;
                    default: _res = (groupcode.LastPrice == 0 || groupcode.LastPrice == null) ? groupcode.PreSettlementPrice : Convert.ToDouble(groupcode.LastPrice); break;

                }
            }
            return _res;
        }
        /// <summary>
        /// Normal_Mode behaves like the two-argument overload. Any other mode, including the
        /// Simple_Mode used by GetPriceSpread and GetContinuousPayoffs, returns the side price
        /// itself, or NaN when it is zero, null or NaN, with no fallback.
        /// </summary>
        public double getRivalPrice(OTGroupCode groupcode, BuildORCloseGroup bc, PriceModel mode)
        {
            double _res = double.NaN;
            if (mode == PriceModel.Normal_Mode)        //用户选择采用的模式为委买委卖价格
            {
                _res = 0.0;
                if (groupcode.BSDirection == EntrustBS.Sell)
                {
                    switch (bc)
                    {
                        case BuildORCloseGroup.Build: _res = (groupcode.SellPrice == 0 || groupcode.SellPrice == null) ? ((groupcode.LastPrice == 0 || groupcode.LastPrice == null) ? groupcode.PreSettlementPrice : Convert.ToDouble(groupcode.LastPrice)) : Convert.ToDouble(groupcode.SellPrice); break;
                        case BuildORCloseGroup.Close: _res = (groupcode.BuyPrice == 0 || groupcode.BuyPrice == null) ? ((groupcode.LastPrice == 0 || groupcode.LastPrice == null) ? groupcode.PreSettlementPrice : Convert.ToDouble(groupcode.LastPrice)) : Convert.ToDouble(groupcode.BuyPrice); break;
                        default: _res = (groupcode.LastPrice == 0 || groupcode.LastPrice == null) ? groupcode.PreSettlementPrice : Convert.ToDouble(groupcode.LastPrice); break;

                    }
                }
                else
                {
                    switch (bc)
                    {
                        case BuildORCloseGroup.Build: _res = (groupcode.BuyPrice == 0 || groupcode.BuyPrice == null) ? ((groupcode.LastPrice == 0 || groupcode.LastPrice == null) ? groupcode.PreSettlementPrice : Convert.ToDouble(groupcode.LastPrice)) : Convert.ToDouble(groupcode.BuyPrice); break;
                        case BuildORCloseGroup.Close: _res = (groupcode.SellPrice == 0 || groupcode.SellPrice == null) ? ((groupcode.LastPrice == 0 || groupcode.LastPrice == null) ? groupcode.PreSettlementPrice : Convert.ToDouble(groupcode.LastPrice)) : Convert.ToDouble(groupcode.SellPrice); break;
                        default: _res = (groupcode.LastPrice == 0 || groupcode.LastPrice == null) ? groupcode.PreSettlementPrice : Convert.ToDouble(groupcode.LastPrice); break;

                    }
                }
                return _res;
            }
            if (groupcode.BSDirection == EntrustBS.Sell)
            {
                switch (bc)
                {
                    case BuildORCloseGroup.Build: _res = (groupcode.SellPrice == 0.0 || groupcode.SellPrice == null || double.IsNaN(Convert.ToDouble(groupcode.SellPrice))) ? double.NaN : Convert.ToDouble(groupcode.SellPrice); break;
                    case BuildORCloseGroup.Close: _res = (groupcode.BuyPrice == 0.0 || groupcode.BuyPrice == null || double.IsNaN(Convert.ToDouble(groupcode.BuyPrice))) ? double.NaN : Convert.ToDouble(groupcode.BuyPrice); break;
                    default: _res = (groupcode.LastPrice == 0.0 || groupcode.LastPrice == null || double.IsNaN(Convert.ToDouble(groupcode.LastPrice))) ? double.NaN : Convert.ToDouble(groupcode.LastPrice); break;

                }
            }
            else
            {
                switch (bc)
                {
                    case BuildORCloseGroup.Build: _res = (groupcode.BuyPrice == 0.0 || groupcode.BuyPrice == null || double.IsNaN(Convert.ToDouble(groupcode.BuyPrice))) ? double.NaN : Convert.ToDouble(groupcode.BuyPrice); break;
                    case BuildORCloseGroup.Close: _res = (groupcode.SellPrice == 0.0 || groupcode.SellPrice == null || double.IsNaN(Convert.ToDouble(groupcode.SellPrice))) ? double.NaN : Convert.ToDouble(groupcode.SellPrice); break;
                    default: _res = (groupcode.LastPrice == 0.0 || groupcode.LastPrice == null || double.IsNaN(Convert.ToDouble(groupcode.LastPrice))) ? double.NaN : Convert.ToDouble(groupcode.LastPrice); break;
                }
            }
            return _res;
        }
        /// <summary>
        /// Payoff of one contract leg at FinalPrice; non-contract legs give 0. GetInnerValue at
        /// FinalPrice is set against the lenient rival price: Sell legs take value − price, other
        /// legs price − value. The result is multiplied by the amount, and by the multiplier for
        /// stock or index options. Example: value 0.2, price 0.15, a buy leg, amount 2, multiplier
        /// 10000: −0.05 × 2 × 10000 = −1000.
        /// </summary>
        public double SinglePayoffCalculator(OTGroupCode SingleOption, double FinalPrice, BuildORCloseGroup bc)
        {
            double res = 0.0;
            if (SingleOption.CodeType != OptionGroupCodeType.Contract)
            {
                return res;
            }

            double scenario = 0.0;
            scenario = ItemCalculator.GetInnerValue(FinalPrice, (double)SingleOption.Option.StrikePrice, SingleOption.Option.Type);
            if (SingleOption.BSDirection == EntrustBS.Sell)
            {
                getRivalPrice(SingleOption, bc);
                res = (scenario) - getRivalPrice(SingleOption, bc);
            }
            else
            {
                res = getRivalPrice(SingleOption, bc) - (scenario);
            }
            res *= SingleOption.EntrustAmount.GetValueOrDefault();

            if (SingleOption.Option.MarketType == MarketTypes.StockIndexOption || SingleOption.Option.MarketType == MarketTypes.StockOption)
            {
                res = res * SingleOption.Option.Multiplier;
            }
            return res;
        }
        /// <summary>
        /// Values the later-expiring leg at FinalPrice with the long leg's MaturityTime minus the
        /// short leg's as remaining time, using the long leg's LastIV (0 when null). For example,
        /// maturities 0.25 and 0.08 leave 0.17. The theoretical price is set against the lenient
        /// rival price with the same sign rule as SinglePayoffCalculator. It is then multiplied by
        /// the amount, and by the multiplier for stock or index options.
        /// </summary>
        public double SingleCalendarPayoffCalculator(OTGroupCode LongOption, OTGroupCode ShortOption, decimal FinalPrice, BuildORCloseGroup bc)
        {
            double _res = 0.0;


            double tteuro = (double)LongOption.Option.MaturityTime - (double)ShortOption.Option.MaturityTime;

            double iv = 0.0;
            double _rival = 0;

            iv = LongOption.LastIV.GetValueOrDefault();
            _res = (double)LongOption.Option.ItemCalculator.GetTheroeticalPrice((double)FinalPrice, (double)LongOption.Option.StrikePrice,
                                                   (double)LongOption.Option.RiskFreeRate,
                                                   0, iv, tteuro, LongOption.Option.Type, LongOption.Option.TickSize / LongOption.Option._accFactor);


            _rival = getRivalPrice(LongOption, bc);

            if (LongOption.BSDirection == EntrustBS.Sell)
            {
                _res -= _rival;
            }
            else
            {
                _res = _rival - _res;
            }
            _res *= LongOption.EntrustAmount.GetValueOrDefault();

            if (LongOption.Option.MarketType == MarketTypes.StockIndexOption || LongOption.Option.MarketType == MarketTypes.StockOption)
            {
                _res = _res * LongOption.Option.Multiplier;
            }

            return _res;
        }
        /// <summary>
        /// Each leg in LongOptions is paired with the first short leg at the given price. Returns 0
        /// when either list is empty.
        /// </summary>
        public double SingleCalendarPayoffCalculator(List<OTGroupCode> LongOptions, List<OTGroupCode> ShortOptions, decimal FinalPrice, BuildORCloseGroup bc)
        {
            double res = 0.0;
            if (LongOptions.Count() > 0 && ShortOptions.Count() > 0)
            {
                foreach (OTGroupCode longO in LongOptions)
                {
                    res += SingleCalendarPayoffCalculator(longO, ShortOptions.FirstOrDefault(), FinalPrice, bc);
                }
            }
            return res;
        }
        /// <summary>
        /// Same pairing, but each long leg is valued at its own underlying's last price.
        /// </summary>
        public double SingleCalendarPayoffCalculator(List<OTGroupCode> LongOptions, List<OTGroupCode> ShortOptions, BuildORCloseGroup bc)
        {
            double res = 0.0;
            if (LongOptions.Count() > 0 && ShortOptions.Count() > 0)
            {
                foreach (OTGroupCode longO in LongOptions)
                {
                    res += SingleCalendarPayoffCalculator(longO, ShortOptions.FirstOrDefault(), longO.Option.Underlying.LastPrice, bc);
                }
            }
            return res;
        }
        /// <summary>
        /// Sums SinglePayoffCalculator over every leg at one price, using last-price rivals.
        /// Non-contract legs add 0.
        /// </summary>
        public double PortofolioPayoffCalculator(ObservableCollection<OTGroupCode> Options, double FinalPrice)
        {
            double res = 0.0;
            for (int i = 0; i < Options.Count(); i++)
            {
                res += SinglePayoffCalculator(Options[i], FinalPrice, BuildORCloseGroup.None);
            }
            return res;
        }

        /// <summary>
        /// Builds a payoff curve for a two-leg calendar, keyed by underlying price. Each y value is
        /// the short leg's payoff plus the long leg's calendar value at that price. The HashSet
        /// drops repeated x values, so the dictionary's Add never meets a duplicate key.
        /// </summary>
        public SortedDictionary<double, double> CalendarPayoffPortofolioCalculator(OTGroupCode ShortOption, OTGroupCode LongOption)
        {
            SortedDictionary<double, double> _ret = new SortedDictionary<double, double>();
            HashSet<double> taxiStrike = new HashSet<double>();

            // The x-axis starts with every strike in both legs' chains plus both legs' own
            // strikes.
            foreach (double ee in ShortOption.Option.OptionQuotation.StrikePrices)
            {
                taxiStrike.Add(ee);
            }
            taxiStrike.Add(ShortOption.StrikePrice.GetValueOrDefault());
            foreach (double ee in LongOption.Option.OptionQuotation.StrikePrices)
            {
                taxiStrike.Add(ee);
            }
            taxiStrike.Add(LongOption.StrikePrice.GetValueOrDefault());

            // The step is one hundredth of the range, and the minimum does not move as points are
            // added. Example: values from 2.5 to 3.5 give a step of 0.01 and points 2.50, 2.51 …
            // 3.49. A zero range adds only the minimum again.
            double stepv = (taxiStrike.Max() - taxiStrike.Min()) / 100;
            for (int i = 0; i < 100; i++)
            {
                taxiStrike.Add((double)taxiStrike.Min() + (double)i * stepv);
            }

            foreach (double d in taxiStrike)
            {
                _ret.Add((double)d, (double)SinglePayoffCalculator(ShortOption, (double)d, BuildORCloseGroup.None) + (double)SingleCalendarPayoffCalculator(LongOption, ShortOption, (decimal)d, BuildORCloseGroup.None));
            }
            return _ret;
        }
        /// <summary>
        /// Same curve for lists. The x-axis uses only the first short leg's and the first long
        /// leg's strike chains plus the 100-point grid. Each y sums every short leg's payoff and
        /// the paired calendar values. The result is empty when either list is empty.
        /// </summary>
        public SortedDictionary<double, double> CalendarPayoffPortofolioCalculator(List<OTGroupCode> ShortOptions, List<OTGroupCode> LongOptions)
        {
            SortedDictionary<double, double> _ret = new SortedDictionary<double, double>();

            if (ShortOptions.Count() > 0 && LongOptions.Count() > 0)
            {
                HashSet<double> taxiStrike = new HashSet<double>();

                foreach (double ee in ShortOptions.FirstOrDefault().Option.OptionQuotation.StrikePrices)
                {
                    taxiStrike.Add(ee);
                }

                foreach (double ee in LongOptions.FirstOrDefault().Option.OptionQuotation.StrikePrices)
                {
                    taxiStrike.Add(ee);
                }

                double stepv = (taxiStrike.Max() - taxiStrike.Min()) / 100;
                for (int i = 0; i < 100; i++)
                {
                    taxiStrike.Add((double)taxiStrike.Min() + (double)i * stepv);
                }

                foreach (double d in taxiStrike)
                {
                    double shortLegV = 0.0;
                    foreach (OTGroupCode code in ShortOptions)
                    {
                        shortLegV += SinglePayoffCalculator(code, d, BuildORCloseGroup.None);
                    }
                    shortLegV += SingleCalendarPayoffCalculator(LongOptions, ShortOptions, (decimal)d, BuildORCloseGroup.None);
                    _ret.Add((double)d, (double)shortLegV);
                }
            }
            return _ret;
        }

        /// <summary>
        /// 计算标的点列
        /// </summary>
        /// <param name="UnderlyingPortofolio"></param>
        /// <param name="bc"></param>
        /// <returns></returns>
        public SortedDictionary<double, double> UnderlyingDicCalc(ObservableCollection<OTGroupCode> UnderlyingPortofolio, BuildORCloseGroup bc)
        {
            // Payoff curve of underlying legs over the strikes in each leg's Option quotation. An
            // empty input, or any leg that is not an underlying leg, returns the single point 0 →
            // 0. Otherwise each strike maps to UnderlyingCalcMomentProfit at that price.
            SortedDictionary<double, double> _res = new SortedDictionary<double, double>();
            HashSet<double> taxiStrike = new HashSet<double>();
            if (UnderlyingPortofolio.Count() == 0)
            {
                _res.Add(0, 0);
            }
            else
            {
                foreach (OTGroupCode code in UnderlyingPortofolio)
                {
                    if (code.CodeType != OptionGroupCodeType.UnderlyingInfo)
                    {
                        return new SortedDictionary<double, double>() { { 0, 0 } };
                    }
                    foreach (double ee in code.Option.OptionQuotation.StrikePrices)
                    {
                        taxiStrike.Add(ee);
                    }
                }

                foreach (double d in taxiStrike)
                {
                    _res.Add(d, UnderlyingCalcMomentProfit(UnderlyingPortofolio, d, bc));
                }
            }
            return _res;
        }
        /// <summary>
        /// Sums (price − rival) × amount for Sell legs and (rival − price) × amount for other legs.
        /// Example: a Sell leg at price 3.2 with rival 3.0 and amount 2 gives 0.4. For an ETF-type
        /// leg on a stock or index option, the price is first multiplied by 1000 and the result is
        /// multiplied by 300. A null EntrustAmount throws, because .Value is read.
        /// </summary>
        public double UnderlyingCalcMomentProfit(ObservableCollection<OTGroupCode> UnderlyingPortofolio, double price, BuildORCloseGroup bc)
        {

            double _ret = 0.0;
            if (UnderlyingPortofolio.Count() == 0)
            {
                return _ret;
            }
            foreach (OTGroupCode item in UnderlyingPortofolio)
            {
                double tmppriceV = price;
                if (item.MarketType == MarketTypes.ETFOption)
                {
                    if (item.Option.MarketType == MarketTypes.StockIndexOption || item.Option.MarketType == MarketTypes.StockOption)
                    {
                        tmppriceV = price * 1000;
                    }
                }
                _ret += item.BSDirection == EntrustBS.Sell ? (tmppriceV - getRivalPrice(item, bc)) * item.EntrustAmount.Value : (-tmppriceV + getRivalPrice(item, bc)) * item.EntrustAmount.Value;

                if (item.MarketType == MarketTypes.ETFOption)
                {
                    if (item.Option.MarketType == MarketTypes.StockIndexOption || item.Option.MarketType == MarketTypes.StockOption)
                    {
                        _ret *= 300;
                    }
                }
            }
            return _ret;
        }


        #endregion
    }
}
