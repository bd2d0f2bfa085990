/*
 * Runs one option-arbitrage template: a set of option T-codes (call/put pairs chosen by strike)
 * and two strategies, put-call parity and box spread. RunStrategy is the trading pass: it closes
 * what it can, asks each checked strategy for its best forward and reverse group, publishes the
 * diffs, and opens through a group trade manager when thresholds, target amount and exposure
 * allow. Managers live in TradeManagerDict, keyed by strike(s), strategy name and direction;
 * deleted managers that still carry open exposure move to DelTradeManagerList. Two one-second
 * System.Timers.Timer objects run on pool threads: one only refreshes the displayed diffs, the
 * other queues withdraws. Both collections are guarded by their own lock objects, and order work
 * goes through an OEventQueue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Timers;
using System.Windows.Threading;

using SELLAFEN;
using IUV.Core;
using HSUCF.Log;
using Newtonsoft.Json;
using System.Diagnostics;
using IUV.Common.Http;
using IUV.Common.Http.VO.Entrust;
using IUV.Common.Models;
using Newtonsoft.Json.Linq;
using static IUV.Common.DataDefine.TradeDataDefine;

namespace SELLAFEN.OptionArbitrage
{
    /// <summary>
    /// A Region whose public properties without JsonIgnore are saved with Newtonsoft.Json,
    /// including thresholds, strikes, both strategies and both manager collections, so a template
    /// can be restored and then rebound by InitStrategyTemplate.
    /// </summary>
    public class OAStrategyTemplate : Region
    {
        #region 
        /// <summary>
        /// Collect timer: started only by StartStrategy and stopped by EndTemplate; its handler
        /// stops and restarts it so that runs do not overlap.
        /// </summary>
        private System.Timers.Timer m_TimerCollectData = null;
        /// <summary>
        /// Calc timer: started in the constructor and never stopped by this instance, so CalcData
        /// refreshes the displayed diffs once a second from creation onward.
        /// </summary>
        private System.Timers.Timer m_TimerCalcData = null;
        /// <summary>
        /// Lock objects for TradeManagerDict and DelTradeManagerList; the timer threads, the event
        /// queue callbacks and the caller of RunStrategy all touch these collections.
        /// </summary>
        private object TradeManagerDictLock;
        private object DelTradeManagerListLock;
        #endregion

        #region fields
        /// <summary>
        /// Time of the last diff calculation as "yyyy-MM-dd HH:mm:ss"; written by both RunStrategy
        /// and CalcData.
        /// </summary>
        [JsonIgnore]
        public string LastCalcTime { get { return GetValue(() => LastCalcTime); } set { SetValue(() => LastCalcTime, value); } }
        /// <summary>
        /// Status text explaining why the last RunStrategy pass did or did not trade.
        /// </summary>
        [JsonIgnore]
        public string IsTraded { get { return GetValue(() => IsTraded); } set { SetValue(() => IsTraded, value); } }

        public string GroupID { get { return GetValue(() => GroupID); } set { SetValue(() => GroupID, value); } }

        public string TemplateName { get { return GetValue(() => TemplateName); } set { SetValue(() => TemplateName, value); } }
        public string ClassName { get { return GetValue(() => ClassName); } set { SetValue(() => ClassName, value); } }

        public string MarketType { get { return GetValue(() => MarketType); } set { SetValue(() => MarketType, value); } }

        private List<OAOptionTCode> _tCodes;
        [JsonIgnore]
        public List<OAOptionTCode> OptionTCodes { get { return _tCodes; } set { _tCodes = value; } }

        /// <summary>
        /// Enabling the template first checks the thresholds; when they are invalid a warning is
        /// shown and the flag is put back to false.
        /// </summary>
        [JsonIgnore]
        public bool IsChecked
        {
            get { return GetValue(() => IsChecked); }
            set
            {
                SetValue(() => IsChecked, value);
                if (IsChecked)
                {
                    if(!CheckThreshold())
                    {
                        (Container as OptionArbitrage)?.MessageBox.Show("周期或自动停止时间设置不对！", "错误提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                        // Recursive set with false; the check above only runs for true, so the
                        // recursion stops after one step.
                        IsChecked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Set from CheckISAbNormalStatus during each calculation; when true, StopStrategy also
        /// calls StopAutoTrade on every manager.
        /// </summary>
        public bool isAbnormalStatus { get { return GetValue(() => isAbnormalStatus); } set { SetValue(() => isAbnormalStatus, value); } }

        private List<double> _strikePrices;
        /// <summary>
        /// Strikes picked for this template; InitStrategyTemplate keeps only the expiration's
        /// T-codes whose ExercisePrice is in this list.
        /// </summary>
        public List<double> StrikePrices { get { return _strikePrices; } set { _strikePrices = value; } }

        /// <summary>
        /// Both default to 1 in the constructor; RunStrategy refuses to run if either is negative,
        /// and stops opening once OpenEntrustAmount reaches TargetAmount.
        /// </summary>
        public int UnitAmount { get { return GetValue(() => UnitAmount); } set { SetValue(() => UnitAmount, value); } }
        public int TargetAmount { get { return GetValue(() => TargetAmount); } set { SetValue(() => TargetAmount, value); } }

        public int OpenEntrustAmount { get { return GetValue(() => OpenEntrustAmount); } set { SetValue(() => OpenEntrustAmount, value); } }

        private OAPutCallParityStrategy _putCallParityStrategy;
        public OAPutCallParityStrategy PutCallParityStrategy { get { return _putCallParityStrategy; } set { _putCallParityStrategy = value; } }
        private string _putCallParityStrategyName;
        [JsonIgnore]
        public string PutCallParityStrategyName { get { return _putCallParityStrategyName; } set { _putCallParityStrategyName = value; } }

        private OABoxSpreadStrategy _boxSpreadStrategy;
        public OABoxSpreadStrategy BoxSpreadStrategy { get { return _boxSpreadStrategy; } set { _boxSpreadStrategy = value; } }
        private string _boxSpreadStrategyName;
        [JsonIgnore]
        public string BoxSpreadStrategyName { get { return _boxSpreadStrategyName; } set { _boxSpreadStrategyName = value; } }

        private OAStrategyBase _bestStrategy;
        [JsonIgnore]
        public OAStrategyBase BestStrategy { get { return _bestStrategy; } set { _bestStrategy = value; } }

        private List<OAStrategyBase> _strategies;
        [JsonIgnore]
        public List<OAStrategyBase> Strategies { get { return _strategies; } set { _strategies = value; } }
        [JsonIgnore]
        public string StrategyName { get { return GetValue(() => StrategyName); } set { SetValue(() => StrategyName, value); } }
        [JsonIgnore]
        public string RevStrategyName { get { return GetValue(() => RevStrategyName); } set { SetValue(() => RevStrategyName, value); } }
        #region 持仓量
        /// <summary>
        /// Each setter also rebuilds the combined "buy/sell" display string; for example buy 3 and
        /// sell 1 give HoldAmount "3/1".
        /// </summary>
        public double BuyHoldAmount { get { return GetValue(() => BuyHoldAmount); } set { SetValue(() => BuyHoldAmount, value); HoldAmount = $"{BuyHoldAmount}/{SellHoldAmount}"; } }
        public double SellHoldAmount { get { return GetValue(() => SellHoldAmount); } set { SetValue(() => SellHoldAmount, value); HoldAmount = $"{BuyHoldAmount}/{SellHoldAmount}"; } }
        public string HoldAmount { get { return GetValue(() => HoldAmount); } set { SetValue(() => HoldAmount, value); } }

        #endregion

        #region 挂单量
        /// <summary>
        /// Pending (hanging) order amounts, combined into HangAmount the same way as the hold
        /// amounts.
        /// </summary>
        public double BuyHangAmount { get { return GetValue(() => BuyHangAmount); } set { SetValue(() => BuyHangAmount, value); HangAmount = $"{BuyHangAmount}/{SellHangAmount}"; } }
        public double SellHangAmount { get { return GetValue(() => SellHangAmount); } set { SetValue(() => SellHangAmount, value); HangAmount = $"{BuyHangAmount}/{SellHangAmount}"; } }

        public string HangAmount { get { return GetValue(() => HangAmount); } set { SetValue(() => HangAmount, value); } }

        #endregion

        private OAStatus _status;
        /// <summary>
        /// Template run state: Running allows opening and closing, Error blocks RunStrategy until
        /// AutoReEntrust, Stopped only allows calculation.
        /// </summary>
        public OAStatus Status { get { return _status; } set { _status = value; } }

        /// <summary>
        /// Keys are "{strike}_{parity name}_{Buy|Sell}" or "{lowStrike}_{highStrike}_{box
        /// name}_{Buy|Sell}"; always read it through GetTradeManagerDictValues when another thread
        /// may change it.
        /// </summary>
        private Dictionary<string, OAGroupTradeManager> _mgrDict;       //2019-1-09:可以用来保存所有的Manager，含已经完成，已经DoWithdraw的！
        public Dictionary<string, OAGroupTradeManager> TradeManagerDict { get { return _mgrDict; } set { _mgrDict = value; } }
        private List<OAGroupTradeManager> _delMgrList;      //2019-1-09:这儿的list，有一部分是 mgrDict里面seesion的引用
        //措施制定：启动之后状态管理：<1>如果超时了，则放入这儿，<2>find 的时候，遍历manager，找到不存在的，则过滤。
        public List<OAGroupTradeManager> DelTradeManagerList { get { return _delMgrList; } set { _delMgrList = value; } }

        private List<TradeSection> _tradeSections;
        /// <summary>
        /// Time windows used by IsTradeTime, as hour*100+minute integers.
        /// </summary>
        [JsonIgnore]
        public List<TradeSection> TradeSections { get { return _tradeSections; } set { _tradeSections = value; } }

        [JsonIgnore]
        public OEventQueue EventQueue { get; set; }
        [JsonIgnore]
        public string OpenDiff { get { return GetValue(() => OpenDiff); } set { SetValue(() => OpenDiff, value); } }
        [JsonIgnore]
        public string CloseDiff { get { return GetValue(() => CloseDiff); } set { SetValue(() => CloseDiff, value); } }
        [JsonIgnore]
        public string RevOpenDiff { get { return GetValue(() => RevOpenDiff); } set { SetValue(() => RevOpenDiff, value); } }
        [JsonIgnore]
        public string RevCloseDiff { get { return GetValue(() => RevCloseDiff); } set { SetValue(() => RevCloseDiff, value); } }
        /// <summary>
        /// Opening needs a diff at or below the open threshold; CheckThreshold requires each open
        /// threshold to be strictly below its close threshold.
        /// </summary>
        public double OpenThreshold { get { return GetValue(() => OpenThreshold); } set { SetValue(() => OpenThreshold, value); } }
        public double CloseThreshold { get { return GetValue(() => CloseThreshold); } set { SetValue(() => CloseThreshold, value); } }
        public double RevOpenThreshold { get { return GetValue(() => RevOpenThreshold); } set { SetValue(() => RevOpenThreshold, value); } }
        public double RevCloseThreshold { get { return GetValue(() => RevCloseThreshold); } set { SetValue(() => RevCloseThreshold, value); } }

        /// <summary>
        /// Copied onto the detached template given to deleted managers, so their re-entrust timing
        /// still follows this setting.
        /// </summary>
        public int MinEntrustTime { get { return GetValue(() => MinEntrustTime); } set { SetValue(() => MinEntrustTime, value); } }
        public int MinReEntrustTime { get { return GetValue(() => MinReEntrustTime); } set { SetValue(() => MinReEntrustTime, value); } }

        /// <summary>
        /// ExposureAmount is lowered by DeleteGroupTradeManager by the unfilled open amount it
        /// drops; RunStrategy will not open while ExposureAmount &gt;= MaxExposureAmount.
        /// </summary>
        public int MaxExposureAmount { get { return GetValue(() => MaxExposureAmount); } set { SetValue(() => MaxExposureAmount, value); } }
        public int ExposureAmount { get { return GetValue(() => ExposureAmount); } set { SetValue(() => ExposureAmount, value); } }

        private string _lastRunDate;
        /// <summary>
        /// Date of the last run as "yyyy-MM-dd"; RunStrategy rewrites it when the day changes.
        /// </summary>
        public string LastRunDate { get { return _lastRunDate; } set { _lastRunDate = value; } }
        public bool IsAutoStop { get { return GetValue(() => IsAutoStop); } set { SetValue(() => IsAutoStop, value); } }
        public int StopMinutes { get { return GetValue(() => StopMinutes); } set { SetValue(() => StopMinutes, value); } }
        private int _maxGroupTradeID;
        public int MaxGroupTradeID { get { return _maxGroupTradeID; } set { _maxGroupTradeID = value; } }
        #endregion

        #region constructor
        /// <summary>
        /// Builds an idle template: empty collections, both strategies registered, amounts zero,
        /// unit and target 1, and every display field "-".
        /// </summary>
        public OAStrategyTemplate()
        {
            TradeManagerDictLock = new object();
            DelTradeManagerListLock = new object();

            // The strategy names double as key parts and as the tags RunStrategy uses to tell
            // which strategy produced a group, so they must stay unique.
            PutCallParityStrategyName = "平价套利";
            BoxSpreadStrategyName = "垂直价差";

            OptionTCodes = new List<OAOptionTCode>();
            PutCallParityStrategy = new OAPutCallParityStrategy() { StrategyName = PutCallParityStrategyName };
            BoxSpreadStrategy = new OABoxSpreadStrategy() { StrategyName = BoxSpreadStrategyName };
            Strategies = new List<OAStrategyBase>();            //这儿仅跟随着template，和订阅的合约无关，因为这儿的策略还是 通用。
            Strategies.Add(PutCallParityStrategy);
            Strategies.Add(BoxSpreadStrategy);

            TradeManagerDict = new Dictionary<string, OAGroupTradeManager>();
            DelTradeManagerList = new List<OAGroupTradeManager>();

            // Elapsed for System.Timers.Timer fires on a thread-pool thread, so both handlers run
            // off the UI thread.
            m_TimerCollectData = new System.Timers.Timer();
            m_TimerCalcData = new System.Timers.Timer();
            this.m_TimerCollectData.Elapsed += TimeUpEvent_CollectData;
            this.m_TimerCalcData.Elapsed += CalcData;
            m_TimerCollectData.Interval = 1000;         //1s运行一次，其实不稳定，如果执行时间很长，则在上一个动作成功之前，会开启下一个. 所以要用stop，而不是Enable需要自行设置
            m_TimerCalcData.Interval = 1000;         //1s运行一次，其实不稳定，如果执行时间很长，则在上一个动作成功之前，会开启下一个. 所以要用stop，而不是Enable需要自行设置
            // Only the calc timer starts here; collecting and withdrawing waits for StartStrategy.
            m_TimerCollectData.Stop();
            m_TimerCalcData.Start();
            //停止策略的时候 重置。
            BuyHoldAmount = 0;
            SellHoldAmount = 0;

            BuyHangAmount = 0;
            SellHangAmount = 0;

            UnitAmount = 1;
            TargetAmount = 1;
            OpenEntrustAmount = 0;

            EventQueue = new OEventQueue();
            EventQueue.RegisterEventOnce(6);
            // Assigning false skips the threshold check in the IsChecked setter.
            IsChecked = false;
            LastRunDate = DateTime.Now.ToString("yyyy-MM-dd");
            IsAutoStop = false;

            OpenDiff = "-";
            CloseDiff = "-";
            StrategyName = "-";
            RevOpenDiff = "-";
            RevCloseDiff = "-";
            RevStrategyName = "-";
        }
        #endregion

        #region methods
        /// <summary>
        /// Rebinds the template to an expiration after creation or loading: picks the selected
        /// T-codes, then reattaches each stored manager whose key still matches by giving it this
        /// template, its strategy, the container and fresh group codes. Managers left without a
        /// container afterwards are dropped, and the hold and hang totals are recomputed.
        /// </summary>
        public void InitStrategyTemplate(OAOptionExpiration expiration)        //根据 Template或者xml配置来初始化 合约。
        {
            // The two strategy objects may have been replaced by deserialization, so the list is
            // rebuilt from the current properties.
            Strategies.Clear();
            Strategies.Add(PutCallParityStrategy);
            Strategies.Add(BoxSpreadStrategy);


            OptionTCodes = expiration.OptionTCodes.Where(e => StrikePrices.Contains(e.ExercisePrice)).ToList();      //没有在界面上选择的行权价的品种不加入。
            // Sorted ascending by strike, so in the box loops below tCode1 always has the lower
            // strike and keys read "low_high_...".
            OptionTCodes = OptionTCodes.OrderBy(c => c.ExercisePrice).ToList();

            List<EntrustBS> entrustBSes = new List<EntrustBS>() { EntrustBS.Buy, EntrustBS.Sell };

            // 平价 相关的， group信息
            for (int i = 0; i < OptionTCodes.Count; i++)
            {
                OAOptionTCode optionTCode = OptionTCodes[i];
                // Parity key part, for example strike 2.5 gives "2.5_<parity name>", then "_Buy"
                // or "_Sell" is appended.
                string str = string.Format("{0}_{1}", optionTCode.ExercisePrice.ToString(), PutCallParityStrategy.StrategyName);
                foreach (EntrustBS bs in entrustBSes)
                {
                    string key = string.Format("{0}_{1}", str, bs.ToString());
                    if (TradeManagerDict.ContainsKey(key))
                    {
                        OAGroupTradeManager manager = TradeManagerDict[key];
                        manager.Template = this;
                        manager.CurrentStrategy = PutCallParityStrategy;
                        manager.SetContainer(Container);
                        manager.OptionTCodes = new List<OAOptionTCode>() { optionTCode };
                        // Each stored group code is replaced by a code built from the current
                        // option objects, keeping its BSDirection (null becomes the enum default):
                        // subject codes map to the underlying, the code equal to the call's option
                        // code maps to the call, and anything else maps to the put.
                        if (manager.GroupCodes != null)       //根据Call/put来重组 GroupCode. 注意这儿 update的时候也且须要更新！
                        {
                            List<OAGroupCode> groupCodes = new List<OAGroupCode>();
                            foreach (OAGroupCode groupCode in manager.GroupCodes)
                            {
                                OAGroupCode code = null;
                                if (groupCode.CodeType == OptionGroupCodeType.SubCode)
                                    code = PutCallParityStrategy.SubjectCode2GroupCode(optionTCode.COptionCode.Underlying, groupCode.BSDirection.GetValueOrDefault());
                                else if (groupCode.GroupCode == optionTCode.COptionCode.OptionCode)
                                    code = PutCallParityStrategy.OptionCode2GroupCode(optionTCode.COptionCode, groupCode.BSDirection.GetValueOrDefault());
                                else
                                    code = PutCallParityStrategy.OptionCode2GroupCode(optionTCode.POptionCode, groupCode.BSDirection.GetValueOrDefault());
                                groupCodes.Add(code);
                            }
                            manager.GroupCodes = groupCodes;
                        }
                    }
                }
            }
            //垂直价差相关的，创建regoin
            for (int i = 0; i < OptionTCodes.Count; i++)
            {
                // Every pair i<j of selected strikes can form a box spread, so n strikes give
                // n*(n-1)/2 pairs, each with a Buy and a Sell key.
                for (int j = i + 1; j < OptionTCodes.Count; j++)
                {
                    OAOptionTCode tCode1 = OptionTCodes[i];
                    OAOptionTCode tCode2 = OptionTCodes[j];
                    string str = string.Format("{0}_{1}_{2}", tCode1.ExercisePrice, tCode2.ExercisePrice,
                        BoxSpreadStrategy.StrategyName);
                    foreach (EntrustBS bs in entrustBSes)
                    {
                        string key = string.Format("{0}_{1}", str, bs.ToString());
                        if (TradeManagerDict.ContainsKey(key))
                        {
                            OAGroupTradeManager manager = TradeManagerDict[key];
                            manager.Template = this;
                            manager.CurrentStrategy = BoxSpreadStrategy;
                            manager.SetContainer(Container);
                            manager.OptionTCodes = new List<OAOptionTCode>() { tCode1, tCode2 };
                            if (manager.GroupCodes != null)       //根据Call/put来重组 GroupCode. 注意这儿 update的时候也且须要更新！
                            {
                                List<OAGroupCode> groupCodes = new List<OAGroupCode>();
                                // Stored calls and puts are sorted by strike, so the first entry
                                // of each gives the direction for the lower strike leg and the
                                // second for the higher, matching tCode1 and tCode2.
                                List<OAGroupCode> LowerStrata = manager.GroupCodes.Where(a => a.ContractType == OptionType.Call).OrderBy(a => a.StrikePrice).ToList();
                                OAGroupCode c1 = LowerStrata?.ElementAt(0);
                                OAGroupCode c2 = LowerStrata?.ElementAt(1);
                                List<OAGroupCode> UpperStrata = manager.GroupCodes.Where(a => a.ContractType == OptionType.Put).OrderBy(a => a.StrikePrice).ToList();
                                OAGroupCode p1 = UpperStrata?.ElementAt(0);
                                OAGroupCode p2 = UpperStrata?.ElementAt(1);
                                OAGroupCode code = null;

                                // The new list is always ordered low call, high call, low put,
                                // high put.
                                code = BoxSpreadStrategy.OptionCode2GroupCode(tCode1.COptionCode, c1.BSDirection.GetValueOrDefault());
                                groupCodes.Add(code);
                                code = BoxSpreadStrategy.OptionCode2GroupCode(tCode2.COptionCode, c2.BSDirection.GetValueOrDefault());
                                groupCodes.Add(code);
                                code = BoxSpreadStrategy.OptionCode2GroupCode(tCode1.POptionCode, p1.BSDirection.GetValueOrDefault());
                                groupCodes.Add(code);
                                code = BoxSpreadStrategy.OptionCode2GroupCode(tCode2.POptionCode, p2.BSDirection.GetValueOrDefault());
                                groupCodes.Add(code);
                                manager.GroupCodes = groupCodes;
                            }
                        }
                    }
                }
            }

            #region 忽略del的对象！
            // Same rebinding for deleted managers, but over all T-codes of the expiration rather
            // than only the selected strikes, because these managers may still hold exposure on
            // strikes that are no longer selected.
            for (int i = 0; i < expiration.OptionTCodes.Count; i++)
            {
                OAOptionTCode optionTCode = expiration.OptionTCodes[i];
                string str = string.Format("{0}_{1}", optionTCode.ExercisePrice.ToString(), PutCallParityStrategy.StrategyName);
                foreach (EntrustBS bs in entrustBSes)
                {
                    string key = string.Format("{0}_{1}", str, bs.ToString());
                    foreach (OAGroupTradeManager manager in DelTradeManagerList.Where(e => e.ManagerKey == key))
                    {
                        manager.Template = this;
                        manager.CurrentStrategy = PutCallParityStrategy;
                        manager.SetContainer(Container);
                        manager.OptionTCodes = new List<OAOptionTCode>() { optionTCode };
                        if (manager.GroupCodes != null)       //根据Call/put来重组 GroupCode. 注意这儿 update的时候也且须要更新！
                        {
                            List<OAGroupCode> groupCodes = new List<OAGroupCode>();
                            foreach (OAGroupCode groupCode in manager.GroupCodes)
                            {
                                OAGroupCode code = null;
                                if (groupCode.CodeType == OptionGroupCodeType.SubCode)
                                    code = PutCallParityStrategy.SubjectCode2GroupCode(optionTCode.COptionCode.Underlying, groupCode.BSDirection.GetValueOrDefault());
                                else if (groupCode.GroupCode == optionTCode.COptionCode.OptionCode)
                                    code = PutCallParityStrategy.OptionCode2GroupCode(optionTCode.COptionCode, groupCode.BSDirection.GetValueOrDefault());
                                else
                                    code = PutCallParityStrategy.OptionCode2GroupCode(optionTCode.POptionCode, groupCode.BSDirection.GetValueOrDefault());
                                groupCodes.Add(code);
                            }
                            manager.GroupCodes = groupCodes;
                        }
                    }
                }
            }
            //垂直价差相关的，创建regoin
            for (int i = 0; i < expiration.OptionTCodes.Count; i++)
            {
                // Box-spread pairs for deleted managers, using the expiration's own order of
                // T-codes.
                for (int j = i + 1; j < expiration.OptionTCodes.Count; j++)
                {
                    OAOptionTCode tCode1 = expiration.OptionTCodes[i];
                    OAOptionTCode tCode2 = expiration.OptionTCodes[j];
                    string str = string.Format("{0}_{1}_{2}", tCode1.ExercisePrice, tCode2.ExercisePrice,
                        BoxSpreadStrategy.StrategyName);
                    foreach (EntrustBS bs in entrustBSes)
                    {
                        string key = string.Format("{0}_{1}", str, bs.ToString());
                        foreach (OAGroupTradeManager manager in DelTradeManagerList.Where(e => e.ManagerKey == key))
                        {
                            manager.Template = this;
                            manager.CurrentStrategy = BoxSpreadStrategy;
                            manager.SetContainer(Container);
                            manager.OptionTCodes = new List<OAOptionTCode>() { tCode1, tCode2 };
                            if (manager.GroupCodes != null)       //根据Call/put来重组 GroupCode. 注意这儿 update的时候也且须要更新！
                            {
                                List<OAGroupCode> groupCodes = new List<OAGroupCode>();
                                List<OAGroupCode> LowerStrata = manager.GroupCodes.Where(a => a.ContractType == OptionType.Call).OrderBy(a => a.StrikePrice).ToList();
                                OAGroupCode c1 = LowerStrata?.ElementAt(0);
                                OAGroupCode c2 = LowerStrata?.ElementAt(1);
                                List<OAGroupCode> UpperStrata = manager.GroupCodes.Where(a => a.ContractType == OptionType.Put).OrderBy(a => a.StrikePrice).ToList();
                                OAGroupCode p1 = UpperStrata?.ElementAt(0);
                                OAGroupCode p2 = UpperStrata?.ElementAt(1);
                                OAGroupCode code = null;

                                code = BoxSpreadStrategy.OptionCode2GroupCode(tCode1.COptionCode, c1.BSDirection.GetValueOrDefault());
                                groupCodes.Add(code);
                                code = BoxSpreadStrategy.OptionCode2GroupCode(tCode2.COptionCode, c2.BSDirection.GetValueOrDefault());
                                groupCodes.Add(code);
                                code = BoxSpreadStrategy.OptionCode2GroupCode(tCode1.POptionCode, p1.BSDirection.GetValueOrDefault());
                                groupCodes.Add(code);
                                code = BoxSpreadStrategy.OptionCode2GroupCode(tCode2.POptionCode, p2.BSDirection.GetValueOrDefault());
                                groupCodes.Add(code);
                                manager.GroupCodes = groupCodes;
                            }
                        }
                    }
                }
            }
            #endregion
            //释放掉不必要的 资源
            foreach (var item in TradeManagerDict.Where(e => e.Value.Container == null).ToList())
                TradeManagerDict.Remove(item.Key);
            // Managers reached above were given this template's container, so entries still
            // without a container are the ones no current key matched.
            foreach (var item in DelTradeManagerList.Where(e => e.Container == null).ToList())
                DelTradeManagerList.Remove(item);
            // Totals are taken from the rebound T-codes, so they can only be computed after the
            // filtering above.
            UpdateHoldAmount();     //2019-1-11 为了保证执行时才计算，挪到此处
            UpdateHangAmount();     //2019-1-11 为了保证执行时才计算，挪到此处
        }

        /// <summary>
        /// Called when the selected strikes on the T quote change: the code list and StrikePrices
        /// are replaced, and any manager using a T-code outside the new list is deleted. For
        /// example, dropping strike 3.0 deletes its parity managers and every box manager with 3.0
        /// as a leg.
        /// </summary>
        public void UpdateTemplate(List<OAOptionTCode> tCodes)      //当选取的到T型报价上的行权价发生改变的时候。
        {
            OptionTCodes = tCodes.OrderBy(c => c.ExercisePrice).ToList();
            StrikePrices = OptionTCodes.Select(c => c.ExercisePrice).ToList();

            // Snapshot of the managers, because DeleteGroupTradeManager removes entries from the
            // dictionary during this loop.
            foreach (OAGroupTradeManager manager in GetTradeManagerDictValues())
            {
                List<OAOptionTCode> diffCodes = manager.OptionTCodes.Except(OptionTCodes).ToList();
                if (diffCodes.Count > 0)        //如果 Managers在 OptionTCodes上没有找到其双发合约，则需要 删除！
                    DeleteGroupTradeManager(manager);
            }
            UpdateHoldAmount();     //2019-1-11 为了保证执行时才计算，挪到此处
            UpdateHangAmount();     //2019-1-11 为了保证执行时才计算，挪到此处
        }

        /// <summary>
        /// Detaches a manager from this template: unhooks its trade-sum event, removes its key, and
        /// gives it a stopped stand-alone template. Its unfilled open amount is taken off
        /// ExposureAmount, and it is kept in DelTradeManagerList only if that amount is positive.
        /// </summary>
        public void DeleteGroupTradeManager(OAGroupTradeManager mgr)
        {
            if (mgr == null)
                return;
            // Needs Container to be an OptionArbitrage, the same region the handler was attached
            // to when the manager was created.
            mgr.OnAddGroupTradeSum -= (Container as OptionArbitrage).OAStrategyMonitorRegion.UpdateTradeSumGroup;
            RemoveTradeManager(mgr.ManagerKey);
            // A new template starts its own calc timer in the constructor, so that timer is
            // stopped at once; the manager keeps a non-null Template carrying MinReEntrustTime and
            // Stopped status.
            OAStrategyTemplate template = new OAStrategyTemplate();
            template.m_TimerCalcData.Stop();
            template.MinReEntrustTime = MinReEntrustTime;
            template.Status = OAStatus.Stopped;
            mgr.Template = template;
            // Exposure is the unfilled part of open groups not yet Completed; for example open
            // groups of 5 with 3 filled and of 2 with 0 filled give 2+2=4.
            var exNum = mgr.GroupSumInfos.Where(a => a.ArbStatus != OptionGroupArbStatus.Completed && a.GroupOCDirection == OptionGroupOCDirection.Open)
                .Sum(a => a.GroupAmount - a.GroupBusinessAmount);
            ExposureAmount -= exNum;
            lock (DelTradeManagerListLock)
            {
                if (exNum > 0)
                {
                    mgr.Status = OAStatus.Stopped;
                    DelTradeManagerList.Add(mgr);
                }
            }
        }

        /// <summary>
        /// Runs from the event queue after StartStrategy: managers in Error are re-entrusted, then
        /// every manager that is not Completed is set to Running, for the active dictionary and for
        /// a locked snapshot of the deleted list.
        /// </summary>
        public void AutoReEntrust()
        {
            foreach (OAGroupTradeManager mgr in GetTradeManagerDictValues())
            {
                if (mgr.Status == OAStatus.Error)
                    mgr.DoReEntrust();
                if (mgr.Status != OAStatus.Completed)
                    mgr.Status = OAStatus.Running;
            }
            List<OAGroupTradeManager> delMgrs = new List<OAGroupTradeManager>();
            lock (DelTradeManagerListLock)
            {
                delMgrs = DelTradeManagerList.ToList();
            }
            foreach (OAGroupTradeManager mgr in delMgrs)
            {
                if (mgr.Status == OAStatus.Error)
                    mgr.DoReEntrust();
                if (mgr.Status != OAStatus.Completed)
                    mgr.Status = OAStatus.Running;
            }
        }
        /// <summary>
        /// One trading pass. Order matters: refresh the date, skip outside trade time or in Error,
        /// validate parameters, close open groups, look for the best groups and publish them, then
        /// open only when status, target amount, exposure and thresholds all allow it.
        /// </summary>
        public void RunStrategy()   //主线程运行，优化
        {
            if (LastRunDate != DateTime.Now.ToString("yyyy-MM-dd"))
                LastRunDate = DateTime.Now.ToString("yyyy-MM-dd");
            if (!IsTradeTime(DateTime.Now))
            {
                ClearResult();
                return;
            }
            if (Status == OAStatus.Error)       //表示此模版出错停止，等待相应的 ReEntrust方法来恢复。
            {
                ClearResult();
                return;
            }
            Stopwatch SampleStopwatch = new Stopwatch();
            SampleStopwatch.Start();

            // Invalid setup puts the template into Error, so later passes return early until
            // AutoReEntrust changes the status.
            if (Strategies == null || OptionTCodes == null || TradeManagerDict == null ||
                Strategies.Count < 1 || OptionTCodes.Count < 1 || TargetAmount < 0 || UnitAmount < 0)        //如果启动的时候参数错误直接 出错。
            {
                ShowLog(string.Format("OAStrategyTemplate:{0},启动的时候参数错误，运行出错！", TemplateName), HSLogLevel.ERROR);
                Status = OAStatus.Error;
                ClearResult();
                return;
            }

            // Each Running pass first lets every active manager close what it can before any new
            // opening is considered.
            if (Status == OAStatus.Running)         // 每次进来，先进行所有OPEN Manager的剩余量平仓
            {
                foreach (OAGroupTradeManager mgr in GetTradeManagerDictValues())
                {
                    mgr.DoClose();
                }
            }
            BestGroup promptlyArbGroup = null;      //仅用于计算最佳套利时候使用
            BestGroup revertArbGroup = null;        //仅用于计算最佳套利时候使用
            // Start at +infinity so that the first candidate found always wins the smaller-than
            // test.
            double promptlyArbGroupDiff = double.PositiveInfinity;
            double revertArbGroupDiff = double.PositiveInfinity;

            foreach (OAStrategyBase strategy in Strategies)
            {
                // Checked inside the loop, once per strategy; StopStrategy sets Status to Stopped,
                // so this pass still publishes the diffs but returns at the Running check below.
                isAbnormalStatus = CheckISAbNormalStatus(OptionTCodes);
                if (isAbnormalStatus)
                {
                    StopStrategy();
                }
                if (!strategy.IsChecked)  //如果策略处于未选择状态，则跳过该策略。
                    continue;
                #region 从当前的 套利行情中找到最优的套利策略。(以最近的为准！另外的不反向！)
                BestGroup tmp1 = null;
                BestGroup tmp2 = null;
                // Each checked strategy returns its best forward group in tmp1 and its best
                // reverse group in tmp2; across strategies, the one with the smallest OpenDiff is
                // kept for each direction.
                if (strategy.FindBestGroups(OptionTCodes, out tmp1, out tmp2))
                {
                    if (tmp1 != null && tmp1.OptionTCodes != null && tmp1.OptionTCodes.Count > 0)
                    {
                        if (tmp1.OpenDiff < promptlyArbGroupDiff)       //找最小diff正向套利。注意，不一定是整数
                        {
                            promptlyArbGroupDiff = tmp1.OpenDiff;
                            promptlyArbGroup = tmp1;
                        }
                    }
                    if (tmp2 != null && tmp2.OptionTCodes != null && tmp2.OptionTCodes.Count > 0)
                    {
                        if (tmp2.OpenDiff < revertArbGroupDiff)       //找最小diff正向套利。注意，不一定是整数
                        {
                            revertArbGroupDiff = tmp2.OpenDiff;
                            revertArbGroup = tmp2;
                        }
                    }
                }
                #endregion
            }
            LastCalcTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            if (promptlyArbGroup != null)
            {
                OpenDiff = promptlyArbGroup.OpenDiff.ToString();
                CloseDiff = promptlyArbGroup.CloseDiff.ToString();
                StrategyName = promptlyArbGroup.Strategy.StrategyName;
            }
            else
            {
                OpenDiff = "-";
                CloseDiff = "-";
                StrategyName = "-";
            }
            if (revertArbGroup != null)
            {
                RevOpenDiff = revertArbGroup.OpenDiff.ToString();
                RevCloseDiff = revertArbGroup.CloseDiff.ToString();
                RevStrategyName = revertArbGroup.Strategy.StrategyName;

            }
            else
            {
                RevOpenDiff = "-";
                RevCloseDiff = "-";
                RevStrategyName = "-";
            }
            // The trading gates come after the display update, so the diffs stay current even
            // while trading is paused.
            if (Status != OAStatus.Running)
            {
                IsTraded = "非StatusRunning，交易暂停！";
                return;
            }
            // OpenEntrustAmount is compared with TargetAmount: with target 1, one open entrust
            // already blocks further opening.
            if (OpenEntrustAmount >= TargetAmount)
            {
                IsTraded = "当前开仓委托量超过了套利目标单量，交易暂停！";
                return;
            }
            if (ExposureAmount >= MaxExposureAmount)
            {
                IsTraded = "当前策略的敞口仓量超过了阈值，交易暂停！";
                return;
            }
            if (!CheckThreshold())
            {
                IsTraded = "当前 套利机会发现 检查阈值的时候发现 要求的阈值正反向开仓平仓点设置不正确！";
                return;
            }
            // When both directions pass their open threshold, the one with the larger margin
            // (threshold minus diff) is chosen, and on a tie the one with the larger AvgAmount.
            // For example OpenThreshold 0.5 with forward diff 0.2 gives margin 0.3, and
            // RevOpenThreshold 0.4 with reverse diff 0.3 gives 0.1, so forward is chosen.
            // Otherwise whichever single direction passes is used.
            BestGroup finalArbGroup = null;
            if (promptlyArbGroup != null && revertArbGroup != null &&
                promptlyArbGroup.OpenDiff <= OpenThreshold && revertArbGroup.OpenDiff <= RevOpenThreshold)        //2019-1-11 除非正反，都符合条件的时候才能开仓！否则任何单腿都不能开仓！
            {
                if ((OpenThreshold - promptlyArbGroup.OpenDiff) == (RevOpenThreshold - revertArbGroup.OpenDiff))     // 正反差值一样大，那么就都一起开仓。
                {
                    if (promptlyArbGroup.AvgAmount >= revertArbGroup.AvgAmount)
                        finalArbGroup = promptlyArbGroup;
                    else
                        finalArbGroup = revertArbGroup;
                    //正反向，平均挂单量；谁大就做谁！
                }
                else if ((OpenThreshold - promptlyArbGroup.OpenDiff) > (RevOpenThreshold - revertArbGroup.OpenDiff))       //正向套利空间更加大，正向套利
                    finalArbGroup = promptlyArbGroup;
                else
                    finalArbGroup = revertArbGroup;
            }
            else if (promptlyArbGroup != null && promptlyArbGroup.OpenDiff <= OpenThreshold)        //正向套利空间更加大，正向套利
            {
                finalArbGroup = promptlyArbGroup;
            }
            else if (revertArbGroup != null && revertArbGroup.OpenDiff <= RevOpenThreshold)
            {
                finalArbGroup = revertArbGroup;
            }
            if (finalArbGroup == null)
            {
                IsTraded = "目前未发现最大价格差正反任何一个方向的套利机会,不能开仓！";
                return;
            }
            // manager stays null when a reverse-direction manager exists and is not Completed,
            // which leads to the refusal message at the end.
            string key = "", reverseKey = "";
            OAGroupTradeManager manager = null;
            if (finalArbGroup.Strategy.StrategyName == PutCallParityStrategyName)     //根据 参数建立 合约
            {
                // Builds the same key shape as InitStrategyTemplate,
                // "{strike}_{name}_{direction}", and reverseKey swaps Buy and Sell.
                string str = string.Format("{0}_{1}", finalArbGroup.OptionTCodes[0].ExercisePriceString, finalArbGroup.Strategy.StrategyName);
                key = string.Format("{0}_{1}", str, finalArbGroup.BSDirection.ToString());
                reverseKey = string.Format("{0}_{1}", str, finalArbGroup.BSDirection == EntrustBS.Buy ? EntrustBS.Sell.ToString() : EntrustBS.Buy.ToString());
                if (!TradeManagerDict.ContainsKey(reverseKey) || (TradeManagerDict.ContainsKey(reverseKey) && TradeManagerDict[reverseKey].Status == OAStatus.Completed))
                {       // 当反向套利 还没有创建regoin，或 反向套利 虽然创建了，但是已经完成状态 时！允许 继续 创建 正向套利 regoin
                    if (!TradeManagerDict.ContainsKey(key))
                    {
                        // A new manager is only created here; it enters TradeManagerDict through
                        // AddTradeManager after its first DoOpen succeeds.
                        manager = new OAGroupTradeManager()
                        {
                            ManagerKey = key,
                            ManagerName = string.Format("{0}_{1}", TemplateName, str),
                            CurrentStrategy = PutCallParityStrategy,
                            OptionTCodes = finalArbGroup.OptionTCodes,
                            Status = OAStatus.Running,
                            BSDirection = finalArbGroup.BSDirection,
                            Template = this,
                            CallHoldStr = "正向持买、逆向持卖",
                            PutHoldStr = "正向持买、逆向持卖"
                        };
                        manager.SetContainer(Container);
                        // The monitor region's trade-sum updater is hooked here and unhooked in
                        // DeleteGroupTradeManager.
                        manager.OnAddGroupTradeSum += (Container as OptionArbitrage).OAStrategyMonitorRegion.UpdateTradeSumGroup;
                    }
                    else
                    {
                        manager = TradeManagerDict[key];
                        // An existing manager for this key is reused and set back to Running.
                        manager.Status = OAStatus.Running;
                    }
                }
            }
            else if (finalArbGroup.Strategy.StrategyName == BoxSpreadStrategyName)
            {
                // Box key uses both legs, lower strike first as returned by the strategy's group,
                // for example "2.5_3_<box name>_Buy".
                string str = string.Format("{0}_{1}_{2}", finalArbGroup.OptionTCodes[0].ExercisePriceString, finalArbGroup.OptionTCodes[1].ExercisePrice, finalArbGroup.Strategy.StrategyName);
                key = string.Format("{0}_{1}", str, finalArbGroup.BSDirection.ToString());
                reverseKey = string.Format("{0}_{1}", str, finalArbGroup.BSDirection == EntrustBS.Buy ? EntrustBS.Sell.ToString() : EntrustBS.Buy.ToString());
                if (!TradeManagerDict.ContainsKey(reverseKey) || (TradeManagerDict.ContainsKey(reverseKey) && TradeManagerDict[reverseKey].Status == OAStatus.Completed))
                {       // 当反向套利 还没有创建regoin，或 反向套利 虽然创建了，但是已经完成状态 时！允许 继续 创建 正向套利 regoin
                    if (!TradeManagerDict.ContainsKey(key))
                    {
                        manager = new OAGroupTradeManager()
                        {
                            ManagerKey = key,
                            ManagerName = string.Format("{0}_{1}", TemplateName, str),
                            CurrentStrategy = BoxSpreadStrategy,
                            OptionTCodes = finalArbGroup.OptionTCodes,
                            Status = OAStatus.Running,
                            BSDirection = finalArbGroup.BSDirection,
                            Template = this,
                            CallHoldStr = "正向持买、逆向持卖",
                            PutHoldStr = "正向持买、逆向持卖"
                        };
                        manager.SetContainer(Container);
                        manager.OnAddGroupTradeSum += (Container as OptionArbitrage).OAStrategyMonitorRegion.UpdateTradeSumGroup;
                    }
                    else
                    {
                        manager = TradeManagerDict[key];
                        manager.Status = OAStatus.Running;
                    }
                }
            }
            //发送买卖！ 单腿的时候开仓、平仓
            if (manager != null)
            {
                IsTraded = "开始对套利机会进行判断！";
                // DoOpen gets the chosen group's diff; AddTradeManager ignores a key that already
                // exists, so a reused manager is not added twice.
                if (manager.DoOpen(finalArbGroup.OpenDiff))
                {
                    AddTradeManager(key, manager);
                    (Container as OptionArbitrage).OAStrategyMonitorRegion.OnExpirationChanged();
                }
            }
            else
            {
                IsTraded = "当前套利机会发现 已经有正反向 regoin 找到且反向regoin 没有完成，所以不能发起 正向套利。";
            }
        }

        /// <summary>
        /// Timer-thread copy of the calculation half of RunStrategy: every second it refreshes the
        /// best forward and reverse diffs and LastCalcTime, but places no orders and does not check
        /// trade time or Status.
        /// </summary>
        public void CalcData(object source, ElapsedEventArgs e)
        {
            BestGroup promptlyArbGroup = null;      //仅用于计算最佳套利时候使用
            BestGroup revertArbGroup = null;        //仅用于计算最佳套利时候使用
            double promptlyArbGroupDiff = double.PositiveInfinity;
            double revertArbGroupDiff = double.PositiveInfinity;

            foreach (OAStrategyBase strategy in Strategies)
            {
                isAbnormalStatus = CheckISAbNormalStatus(OptionTCodes);
                if (isAbnormalStatus)
                {
                    StopStrategy();
                }
                if (!strategy.IsChecked)  //如果策略处于未选择状态，则跳过该策略。
                    continue;
                #region 从当前的 套利行情中找到最优的套利策略。(以最近的为准！另外的不反向！)
                BestGroup tmp1 = null;
                BestGroup tmp2 = null;
                // Besides returning the best groups, this call refreshes the strategy's
                // opportunity data for OptionTCodes, so the display stays current even while the
                // template is stopped.
                if (strategy.FindBestGroups(OptionTCodes, out tmp1, out tmp2))          //负责刷新机会的矩阵数据等OptionTCodes
                {
                    if (tmp1 != null && tmp1.OptionTCodes != null && tmp1.OptionTCodes.Count > 0)
                    {
                        if (tmp1.OpenDiff < promptlyArbGroupDiff)       //找最小diff正向套利。注意，不一定是整数
                        {
                            promptlyArbGroupDiff = tmp1.OpenDiff;
                            promptlyArbGroup = tmp1;
                        }
                    }
                    if (tmp2 != null && tmp2.OptionTCodes != null && tmp2.OptionTCodes.Count > 0)
                    {
                        if (tmp2.OpenDiff < revertArbGroupDiff)       //找最小diff正向套利。注意，不一定是整数
                        {
                            revertArbGroupDiff = tmp2.OpenDiff;
                            revertArbGroup = tmp2;
                        }
                    }
                }
                #endregion
            }
            LastCalcTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            if (promptlyArbGroup != null)
            {
                OpenDiff = promptlyArbGroup.OpenDiff.ToString();
                CloseDiff = promptlyArbGroup.CloseDiff.ToString();
                StrategyName = promptlyArbGroup.Strategy.StrategyName;
            }
            else
            {
                OpenDiff = "-";
                CloseDiff = "-";
                StrategyName = "-";
            }
            if (revertArbGroup != null)
            {
                RevOpenDiff = revertArbGroup.OpenDiff.ToString();
                RevCloseDiff = revertArbGroup.CloseDiff.ToString();
                RevStrategyName = revertArbGroup.Strategy.StrategyName;

            }
            else
            {
                RevOpenDiff = "-";
                RevCloseDiff = "-";
                RevStrategyName = "-";
            }
        }

        /// <summary>
        /// Starts trading only when no T-code is abnormal: sets Running, queues AutoReEntrust on
        /// the event queue, and starts the collect timer that keeps withdrawing orders.
        /// </summary>
        public void StartStrategy()
        {
            isAbnormalStatus = CheckISAbNormalStatus(OptionTCodes);
            if (!isAbnormalStatus)
            {
                Status = OAStatus.Running;
                EventQueue.AddEvent(0, null, EQ_OnEventCallBack_ReEntrust);
                m_TimerCollectData.Start();
            }
            else
            {
                MessageBox.Show("当前Template中，包含权利方已经到期的合约，绝对不允许进行交易策略！请刷新合约，并重新创建模版！");
            }
        }

        /// <summary>
        /// Returns true at the first T-code whose call, put or underlying is abnormal; an empty
        /// list gives false.
        /// </summary>
        public bool CheckISAbNormalStatus(List<OAOptionTCode> tcodes)
        {
            bool abst = false;
            foreach (OAOptionTCode t in tcodes)
            {
                if (t.COptionCode.IsAbnormalStatus || t.POptionCode.IsAbnormalStatus || t.COptionCode.Underlying.IsAbnormalStatus)
                {
                    abst = true;
                    return abst;
                }
            }
            return abst;
        }

        /// <summary>
        /// Moves Running to Stopped for the template and its active managers and unchecks the
        /// template; managers already Completed or in Error keep their status. Auto trading is also
        /// stopped when the last check found an abnormal code.
        /// </summary>
        public void StopStrategy()
        {
            if (Status == OAStatus.Running)
                Status = OAStatus.Stopped;
            IsChecked = false;
            foreach (OAGroupTradeManager mgr in GetTradeManagerDictValues())
            {
                if (mgr.Status == OAStatus.Running)
                    mgr.Status = OAStatus.Stopped;
                if (isAbnormalStatus == true)
                {
                    mgr.StopAutoTrade();
                }
            }
        }

        /// <summary>
        /// Stops the collect timer and cancels each active manager's subscription; deleted managers
        /// are left as they are.
        /// </summary>
        public void EndTemplate()
        {
            m_TimerCollectData.Stop();
            foreach (OAGroupTradeManager mgr in GetTradeManagerDictValues())
                mgr.CancelSubscribe();
        }

        public void ClearTradeSums()
        {
            //不能影响 其他线程！
            EventQueue.AddEvent(0, null, EQ_OnEventCallBack_ClearSum);
        }

        /// <summary>
        /// Valid only when each open threshold is strictly below its close threshold, for example
        /// open 0.5 with close 0.8; 0.8 with 0.8 fails.
        /// </summary>
        public bool CheckThreshold()        //2019-1-11 修改单次开仓、正向反向的时候，考虑到反向价差最后结果是 有益的，所以反向开局小于平局
        {
            if(OpenThreshold>=CloseThreshold||RevOpenThreshold>=RevCloseThreshold)
            {
                return false;
            }
            return true;
        }
        #region utlity
        /// <summary>
        /// Resets the published result strings to "-" when a pass does not calculate.
        /// </summary>
        private void ClearResult()
        {
            CloseDiff = "-";
            StrategyName = "-";
            RevOpenDiff = "-";
            RevCloseDiff = "-";
            RevStrategyName = "-";
        }

        /// <summary>
        /// Stops its own timer first so that a slow run does not overlap the next tick, and
        /// restarts it at the end. During trade time it queues a withdraw for every active manager,
        /// and for each deleted manager either queues a withdraw while any group is not Completed
        /// or removes it from the list.
        /// </summary>
        void TimeUpEvent_CollectData(object e, ElapsedEventArgs o)
        {
            m_TimerCollectData.Stop();
            if (IsTradeTime(DateTime.Now))
            {
                foreach (OAGroupTradeManager mgr in GetTradeManagerDictValues())
                {
                    // The foreach variable is a fresh variable in each iteration, so each queued
                    // lambda withdraws its own manager.
                    EventQueue.AddEvent(0, null, (OEventItem x) => { mgr.DoWithDraw(); });
                }
                List<OAGroupTradeManager> delTrades = new List<OAGroupTradeManager>();
                lock (DelTradeManagerListLock)
                {
                    // Work is done on a copy because this loop removes finished managers from the
                    // shared list.
                    delTrades = DelTradeManagerList.ToList();
                }
                foreach (OAGroupTradeManager tradeMgr in delTrades)        //这儿的id 会被manager改变。。。。，必须这样做。
                {
                    if (tradeMgr.GroupSumInfos.Any(s => s.ArbStatus != OptionGroupArbStatus.Completed))
                        EventQueue.AddEvent(0, null, (OEventItem x) => { tradeMgr.DoWithDraw(); });
                    else
                    {
                        lock (DelTradeManagerListLock)
                        {
                            DelTradeManagerList.Remove(tradeMgr);
                        }
                    }
                }
            }
            m_TimerCollectData.Start();
        }
        #region thread safe
        /// <summary>
        /// Returns a copy taken under the lock, so callers can iterate, or delete managers, while
        /// other threads change the dictionary.
        /// </summary>
        public List<OAGroupTradeManager> GetTradeManagerDictValues()
        {
            List<OAGroupTradeManager> managers = new List<OAGroupTradeManager>();
            lock (TradeManagerDictLock)
            {
                managers = TradeManagerDict.Values.ToList();
            }
            return managers;
        }
        /// <summary>
        /// Adding an existing key is a no-op, which keeps the first manager stored for that key.
        /// </summary>
        public void AddTradeManager(string key, OAGroupTradeManager mgr)
        {
            lock (TradeManagerDictLock)
            {
                if (!TradeManagerDict.ContainsKey(key))
                    TradeManagerDict.Add(key, mgr);
            }
        }
        public void RemoveTradeManager(string key)
        {
            lock (TradeManagerDictLock)
            {
                if (TradeManagerDict.ContainsKey(key))
                    TradeManagerDict.Remove(key);
            }
        }
        /// <summary>
        /// Minutes are packed as hour*100+minute, and both bounds are inclusive; for example 14:35
        /// gives 1435, which falls in a section from 1300 to 1500. No sections means never trade
        /// time.
        /// </summary>
        public bool IsTradeTime(DateTime time)        //2019-1-19日增加非交易时段判断！
        {
            if (TradeSections == null || TradeSections.Count < 0)
                return false;
            int timeInt = time.Hour * 100 + time.Minute;        //2019-1-19让拥有精确到分钟的int数的比较，免去各种操作。
            return TradeSections.Where(q=>q.OpenTime<=timeInt&&q.CloseTime>=timeInt).Any();     
        }
        /// <summary>
        /// Recomputes the totals from scratch by summing call and put hold amounts over the
        /// selected T-codes; each += goes through the setter and rebuilds HoldAmount.
        /// </summary>
        public void UpdateHoldAmount()
        {
            if (OptionTCodes == null)
                return;
            BuyHoldAmount = 0;
            SellHoldAmount = 0;
            foreach (OAOptionTCode tcode in OptionTCodes)
            {
                OAOptionCode callParam = tcode.COptionCode;
                OAOptionCode putParam = tcode.POptionCode;
                BuyHoldAmount += (callParam.BuyHoldAmount + putParam.BuyHoldAmount);
                SellHoldAmount += (callParam.SellHoldAmount + putParam.SellHoldAmount);
            }
        }
        /// <summary>
        /// Same summing for pending amounts, which rebuilds HangAmount.
        /// </summary>
        public void UpdateHangAmount()
        {
            if (OptionTCodes == null)
                return;
            BuyHangAmount = 0;
            SellHangAmount = 0;
            foreach (OAOptionTCode tcode in OptionTCodes)
            {
                OAOptionCode callParam = tcode.COptionCode;
                OAOptionCode putParam = tcode.POptionCode;
                BuyHangAmount += (callParam.BuyHangAmount + putParam.BuyHangAmount);
                SellHangAmount += (callParam.SellHangAmount + putParam.SellHangAmount);
            }
        }
        #endregion
        //处理所需要启动的 函数的 各个事件
        public void OEventQueue_OnEventCallBackEventHandler(OEventItem eventItem)
        {
            int EventNo = eventItem.EventNo;
            switch (EventNo)
            {
                case 1:
                    OAGroupTradeManager tradeMgr = eventItem.ParamInfo as OAGroupTradeManager;
                    if (tradeMgr != null)
                        tradeMgr.DoClose();
                    break;
                case 2:
                    OAGroupTradeManager tradeMgr1 = (eventItem.ParamInfo as TradeItem)?.TradeManager;
                    BestGroup bestGroup = (eventItem.ParamInfo as TradeItem)?.TradeInfo as BestGroup;
                    if (tradeMgr1 != null && bestGroup != null)
                        tradeMgr1.DoOpen(bestGroup.OpenDiff);
                    break;
                case 3:
                    OAGroupTradeManager tradeMgr2 = (eventItem.ParamInfo as TradeItem)?.TradeManager;
                    FutureEntrustQueryResponse f = (eventItem.ParamInfo as TradeItem)?.TradeInfo as FutureEntrustQueryResponse;
                    if (tradeMgr2 != null && f != null)
                        tradeMgr2.HandlerFutuReturn(f);
                    break;
                case 4:
                    OAGroupTradeManager tradeMgr3 = (eventItem.ParamInfo as TradeItem)?.TradeManager;
                    StockEntrustQueryResponse s = (eventItem.ParamInfo as TradeItem)?.TradeInfo as StockEntrustQueryResponse;
                    if (tradeMgr3 != null && s != null)
                        tradeMgr3.HandlerStockReturn(s);
                    break;
                case 5:
                    OAGroupTradeManager tradeMgr4 = (eventItem.ParamInfo as TradeItem)?.TradeManager;
                    OptionEntrustItem o = (eventItem.ParamInfo as TradeItem)?.TradeInfo as OptionEntrustItem;
                    if (tradeMgr4 != null && o != null)
                        tradeMgr4.HandlerStockOptioneturn(o);
                    break;
                case 6:
                    OAGroupTradeManager tradeMgr5 = eventItem.ParamInfo as OAGroupTradeManager;
                    if (tradeMgr5 != null)
                    {
                        tradeMgr5.DoWithDraw();
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Runs on the event queue and clears the trade sums of each active manager.
        /// </summary>
        private void EQ_OnEventCallBack_ClearSum(OEventItem e1)
        {
            foreach (OAGroupTradeManager mgr in GetTradeManagerDictValues())
            {
                mgr.ClearTradeSums();
            }
        }
        /// <summary>
        /// Queue callback queued by StartStrategy so that re-entrusting goes through the event
        /// queue.
        /// </summary>
        private void EQ_OnEventCallBack_ReEntrust(OEventItem e1)
        {
            AutoReEntrust();
        }
        #endregion
        #region show log
        /// <summary>
        /// Logging depends on Container being a QCControl; otherwise the message is dropped.
        /// </summary>
        protected void ShowLog(string info, HSLogLevel loglevel)
        {
            (Container as QCControl)?.LogRegion.AddLog(info, loglevel);
        }
        #endregion

        /// <summary>
        /// The two strategy objects get the same container as the template, and the abnormal flag
        /// is reset until the next check.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            PutCallParityStrategy.SetContainer(container);
            BoxSpreadStrategy.SetContainer(container);
            isAbnormalStatus = false;
        }
        #endregion
    }
}
