/*
 * Runs the group (multi-leg) orders of one arbitrage manager across futures, stock and
 * stock-option accounts. DoOpen and DoClose size a batch from the template's limits and throttle
 * it by time, then DoGroupEntrust sends one order per leg and records the batch as a trade sum at
 * the head of GroupSumInfos. Execution reports enter through UpdateResponse and wait on the
 * template's event queue. The handlers then match each report to its leg record and update fill
 * averages, hold counters and trade-sum status, re-placing unfilled remainders when asked to. A
 * failed placement calls StopAutoTrade, which sets Status to Error so later DoOpen and DoClose
 * calls return false. SetContainer must run before any order, because it sets the parent used for
 * contract lookup and replays known entrusts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Diagnostics;
using System.Windows;

using IUV.Common.Models;

using Newtonsoft.Json;

using SELLAFEN.Common;
using SELLAFEN.DataCenter;

using HSUCF.Log;
using HSUCF.Helper;
using HSUCF.Generic;
using HSUCF.WPF.Common;
using SELLAFEN.CalculateModule;
using IUV.Adapter.Quote.Enums;
using IUV.Adapter.Quote;
using IUV.Adapter.Quote.Models;
using HSUCF.Core.Common;

namespace SELLAFEN.OptionArbitrage
{
    /// <summary>
    /// Inherits Region, whose GetValue/SetValue back the observable properties below and whose
    /// Container is cast to OptionArbitrage for accounts and logging; implementing IUpdateResponse
    /// is how entrust query results reach UpdateResponse.
    /// </summary>
    public class OAGroupTradeManager : Region, IUpdateResponse
    {
        private readonly object m_lockObject = new object();
        /// <summary>
        /// Parent arbitrage region, assigned in SetContainer; it stays null until then, and
        /// DoFuturesEntrust, the withdraw error paths and the Load methods all dereference it.
        /// </summary>
        private OptionArbitrage m_Parent = null;

        /// <summary>
        /// Raised by the three return handlers with the leg and the newly filled quantity, only
        /// after bookkeeping and only when that quantity is positive.
        /// </summary>
        public event Action<OAGroupTradeCode, Int32> OnGroupHoldUpdate;
        /// <summary>
        /// Raised once for each group order whose legs were all placed, after its trade sum has
        /// been inserted into GroupSumInfos.
        /// </summary>
        public event OnAddGroupTradeSumEventHandler OnAddGroupTradeSum;

        /// <summary>
        /// Newest-first list of group orders: DoGroupEntrust inserts at index 0, and the withdraw,
        /// re-entrust, stop and return-handling code all walk it in that order.
        /// </summary>
        public ObservableCollection<OAGroupTradeSum> GroupSumInfos
        {
            get { return GetValue(() => GroupSumInfos); }
            set { SetValue(() => GroupSumInfos, value); }
        }
        /// <summary>
        /// Leg list built on the first DoOpen from CurrentStrategy.CreateOpenGroup and then reused
        /// for every later open and close; DoClose returns false while it is null, so closing
        /// requires at least one open attempt first.
        /// </summary>
        public List<OAGroupCode> GroupCodes { get; set; }

        /// <summary>
        /// Side of the opening group; DoClose passes the opposite side, and each leg helper flips
        /// its own configured side when the direction is Close.
        /// </summary>
        public EntrustBS BSDirection
        {
            get { return GetValue(() => BSDirection); }
            set { SetValue(() => BSDirection, value); }
        }
        /// <summary>
        /// Group units sent to close that have not filled yet: DoClose adds to it and UpdateHold
        /// subtracts on close fills, so GroupHoldAmount minus this value is what can still be
        /// closed.
        /// </summary>
        public Int32 CloseEntrustAmount
        {
            get { return GetValue(() => CloseEntrustAmount); }
            set { SetValue(() => CloseEntrustAmount, value); }
        }
        /// <summary>
        /// JsonIgnore keeps Newtonsoft from serializing the strategy, option codes, last entrust
        /// tick and template; GroupCodes, GroupSumInfos and the hold counters are still written.
        /// </summary>
        [JsonIgnore]
        public OAStrategyBase CurrentStrategy
        {
            get { return GetValue(() => CurrentStrategy); }
            set { SetValue(() => CurrentStrategy, value); }
        }
        [JsonIgnore]
        public List<OAOptionTCode> OptionTCodes
        {
            get { return GetValue(() => OptionTCodes); }
            set { SetValue(() => OptionTCodes, value); }
        }
        [JsonIgnore]
        public Int32 LastEntrustTime
        {
            get { return GetValue(() => LastEntrustTime); }
            set { SetValue(() => LastEntrustTime, value); }
        }
        public String ManagerName
        {
            get { return GetValue(() => ManagerName); }
            set { SetValue(() => ManagerName, value); }
        }
        public String ManagerKey { get; set; }
        /// <summary>
        /// Only Running lets DoOpen and DoClose send; StopAutoTrade sets Error, and UpdateHold sets
        /// Completed once a close fill brings GroupHoldAmount to zero.
        /// </summary>
        public OAStatus Status
        {
            get { return GetValue(() => Status); }
            set { SetValue(() => Status, value); }
        }
        /// <summary>
        /// Supplies the sizing limits, open and exposure counters, thresholds, MaxGroupTradeID and
        /// the EventQueue; most methods dereference it unchecked, while the Enqueue methods use a
        /// null-conditional call.
        /// </summary>
        [JsonIgnore]
        public OAStrategyTemplate Template { get; set; }
        /// <summary>
        /// Box-spread hold counters, changed only in UpdateHold: the Ks pair tracks legs matching
        /// OptionTCodes[0] and the Kb pair legs matching OptionTCodes[1], each signed by the leg's
        /// BSFlag.
        /// </summary>
        public Int32 KsCallHoldAmount { get; set; }
        public Int32 KsPutHoldAmount { get; set; }
        public Int32 KbCallHoldAmount { get; set; }
        public Int32 KbPutHoldAmount { get; set; }
        /// <summary>
        /// Net call and put holds for the put-call parity branch of UpdateHold, signed by BSFlag so
        /// sells reduce them.
        /// </summary>
        public Int32 CallHoldAmount { get; set; }
        public Int32 PutHoldAmount { get; set; }
        /// <summary>
        /// Count of complete groups held; UpdateHold raises it on open fills and lowers it on close
        /// fills only when the filled leg's quantity lines up with the least-filled leg.
        /// </summary>
        public Int32 GroupHoldAmount
        {
            get { return GetValue(() => GroupHoldAmount); }
            set { SetValue(() => GroupHoldAmount, value); }
        }
        /// <summary>
        /// Display text: the parity branch writes the plain call count, the box branch writes both
        /// Ks and Kb call counts.
        /// </summary>
        public String CallHoldStr
        {
            get { return GetValue(() => CallHoldStr); }
            set { SetValue(() => CallHoldStr, value); }
        }
        public String PutHoldStr
        {
            get { return GetValue(() => PutHoldStr); }
            set { SetValue(() => PutHoldStr, value); }
        }
        /// <summary>
        /// Signed total of underlying shares filled under the parity strategy; each stock fill adds
        /// BSFlag times the fill quantity.
        /// </summary>
        public Int32 UnderlyingHoldAmount
        {
            get { return GetValue(() => UnderlyingHoldAmount); }
            set { SetValue(() => UnderlyingHoldAmount, value); }
        }
        /// <summary>
        /// The collection is created here so the handlers and DoWithDraw can iterate before any
        /// order exists; GroupCodes stays null until the first DoOpen.
        /// </summary>
        public OAGroupTradeManager()
        {
            this.GroupSumInfos = new ObservableCollection<OAGroupTradeSum>();
            this.CloseEntrustAmount = 0;
            this.GroupHoldAmount = 0;
            this.UnderlyingHoldAmount = 0;
        }

        #region Public Methods

        /// <summary>
        /// threshold is passed through to DoGroupEntrust and saved as the trade sum's
        /// BeforeThreshold. Returns false when not running, when inside the throttle window or when
        /// the send fails; returns true even when the computed quantity is zero or less and nothing
        /// is sent.
        /// </summary>
        public Boolean DoOpen(Double threshold)
        {
            if (this.CurrentStrategy == null || this.Status != OAStatus.Running)
            {
                return false;
            }
            // MinEntrustTime is in seconds, so it is scaled to milliseconds: with MinEntrustTime
            // 2, a last send at tick 10000 and now 11500, 1500 < 2000 and the call returns false;
            // Int32 subtraction wraps in C#'s default unchecked context, so the elapsed value
            // stays correct across a TickCount wrap.
            if (Environment.TickCount - this.LastEntrustTime < this.Template.MinEntrustTime * 1000)
            {
                return false;
            }
            // Built once only; later changes to OptionTCodes or BSDirection do not rebuild the leg
            // list.
            if (this.GroupCodes == null)
            {
                this.GroupCodes = this.CurrentStrategy.CreateOpenGroup(this.OptionTCodes, this.BSDirection);
            }

            // Quantity is the smallest of unit size, target, target left to open and exposure
            // room: with Unit 10, Target 50, OpenEntrust 45, MaxExposure 20 and Exposure 12 this
            // gives min(10,50)=10, then min(10,5)=5, then min(5,8)=5 groups.
            Int32 toEntrustAmount = Math.Min(this.Template.UnitAmount, this.Template.TargetAmount);
            toEntrustAmount = Math.Min(toEntrustAmount, this.Template.TargetAmount - this.Template.OpenEntrustAmount);
            toEntrustAmount = Math.Min(toEntrustAmount, this.Template.MaxExposureAmount - this.Template.ExposureAmount);

            if (toEntrustAmount > 0)
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();

                // Any leg that cannot be placed makes DoGroupEntrust return false; auto trading is
                // stopped and neither counter nor tick is advanced.
                if (!this.DoGroupEntrust(this.GroupCodes, OptionGroupTradeType.PacketARBEntrust, OptionGroupOCDirection.Open, this.BSDirection, toEntrustAmount, threshold))
                {
                    this.WriteLog(String.Format("{0} 开仓报单出错,自动停止主动交易", this.ManagerName), HSLogLevel.ERROR);
                    this.StopAutoTrade();
                    return false;
                }

                // Counters move only after every leg was sent; ExposureAmount counts units sent
                // but not yet filled and is reduced again by UpdateHold on open fills.
                this.Template.OpenEntrustAmount += toEntrustAmount;
                this.Template.ExposureAmount += toEntrustAmount;
                this.LastEntrustTime = Environment.TickCount;
                this.WriteLog(String.Format("{0} {1} {2} 发委托成功.", this.ManagerName, EnumHelper.GetDescription(this.BSDirection), toEntrustAmount), HSLogLevel.DEBUG);
            }
            return true;
        }
        /// <summary>
        /// Closes the held group in unit-sized steps once the strategy's reverse-direction diff
        /// reaches the configured close threshold. Requires a leg list, Running status and the same
        /// throttle window as DoOpen.
        /// </summary>
        public Boolean DoClose()
        {
            if (this.CurrentStrategy == null || this.Status != OAStatus.Running || this.GroupCodes == null)
            {
                return false;
            }
            if (Environment.TickCount - this.LastEntrustTime < this.Template.MinEntrustTime * 1000)
            {
                return false;
            }

            // Closable quantity is held groups minus pending closes, capped by UnitAmount: hold 8,
            // pending close 5 and unit 10 give min(10, 3) = 3.
            Int32 toEntrustAmount = Math.Min(this.Template.UnitAmount, this.GroupHoldAmount - this.CloseEntrustAmount);
            if (toEntrustAmount > 0)
            {
                // The diff is asked for in the side opposite to the opening side; a NaN result
                // returns false without sending anything.
                Double threshold = this.CurrentStrategy.GetCloseDiff(this.OptionTCodes, this.BSDirection == EntrustBS.Buy ? EntrustBS.Sell : EntrustBS.Buy);
                if (Double.IsNaN(threshold))
                {
                    return false;
                }
                Boolean isEntrust = false;
                // Groups opened on Buy compare against CloseThreshold, groups opened on Sell
                // against RevCloseThreshold; in both cases the diff must be at least the
                // threshold.
                if (this.BSDirection == EntrustBS.Buy)
                {
                    if (threshold >= this.Template.CloseThreshold)
                    {
                        isEntrust = true;
                    }
                }
                else
                {
                    if (threshold >= this.Template.RevCloseThreshold)
                    {
                        isEntrust = true;
                    }
                }
                if (isEntrust)
                {
                    Stopwatch sw = new Stopwatch();
                    sw.Start();

                    // Reuses the opening legs with direction Close and the reversed group side;
                    // each leg helper then flips its own side and uses a Close offset.
                    if (!this.DoGroupEntrust(this.GroupCodes, OptionGroupTradeType.PacketARBEntrust, OptionGroupOCDirection.Close, this.BSDirection == EntrustBS.Buy ? EntrustBS.Sell : EntrustBS.Buy, toEntrustAmount, threshold))
                    {
                        this.WriteLog(String.Format("{0} 平仓报单出错,自动停止主动交易", this.ManagerName), HSLogLevel.ERROR);
                        this.StopAutoTrade();
                        return false;
                    }

                    // Raised here and lowered by UpdateHold as close fills arrive, which keeps the
                    // next DoClose from resending the same quantity.
                    this.CloseEntrustAmount += toEntrustAmount;
                    this.LastEntrustTime = Environment.TickCount;
                    this.WriteLog(String.Format("{0} {1} {2} 发委托成功.", this.ManagerName, this.BSDirection == EntrustBS.Buy ? EnumHelper.GetDescription(EntrustBS.Sell) : EnumHelper.GetDescription(EntrustBS.Buy), toEntrustAmount), HSLogLevel.DEBUG);
                }
            }
            // Also true when the diff is below the threshold or nothing is left to close; false is
            // returned only for the guard, throttle, NaN and send-failure cases.
            return true;
        }

        /// <summary>
        /// Cancels open orders in every trade sum that is not Complete, asking for the remainders
        /// to be re-placed automatically and applying the per-leg MinReEntrustTime wait.
        /// </summary>
        public void DoWithDraw()
        {
            foreach (OAGroupTradeSum groupSum in this.GroupSumInfos)
            {
                if (groupSum.ArbStatus != OptionGroupArbStatus.Complete)
                {
                    this.DoWithDraw(groupSum, true, true);
                }
            }
        }
        /// <summary>
        /// Failed trade sums are reset to WaitTrade before retrying; if a retry cannot be placed,
        /// the per-sum DoReEntrust sets the status back to Failed and stops auto trading.
        /// </summary>
        public void DoReEntrust()
        {
            foreach (OAGroupTradeSum groupSum in this.GroupSumInfos)
            {
                if (groupSum.ArbStatus == OptionGroupArbStatus.Failed)
                {
                    groupSum.ArbStatus = OptionGroupArbStatus.WaitTrade;
                    this.DoReEntrust(groupSum);
                }
            }
        }
        /// <summary>
        /// Places one order per leg, dispatched by market type: the four futures markets go to
        /// DoFuturesEntrust, while the two stock markets go to DoStockEntrust for the underlying
        /// and to DoOptionEntrust otherwise. An empty list, an unsupported market type or any leg
        /// returning null makes it return false.
        /// </summary>
        public Boolean DoGroupEntrust(List<OAGroupCode> GroupCodes, OptionGroupTradeType tradeType, OptionGroupOCDirection ocDirection, EntrustBS bsDirection, Int32 groupAmount, Double threshold = 0.0f)
        {
            if (GroupCodes.Count() == 0)
            {
                WriteLog("没有可以报单的合约组成员.", HSLogLevel.ERROR);
                return false;
            }
            // The ID is taken by pre-incrementing the template counter, so every call that reaches
            // this point uses up an ID even if a later leg fails.
            Int32 tradeID = ++this.Template.MaxGroupTradeID;         // 合约组交易id

            OAGroupTradeCode masterCode = null;
            List<OAGroupTradeCode> ocTCodes = new List<OAGroupTradeCode>(); // 挂的OC腿
            foreach (OAGroupCode code in GroupCodes)
            {
                // Reset each pass so a leg with an unsupported market type ends in the null check
                // instead of reusing the previous leg's result.
                masterCode = null;
                switch (code.MarketType)
                {
                    case EntrustKind.MarketType.MCCFEX:
                    case EntrustKind.MarketType.MCDCE:
                    case EntrustKind.MarketType.MCSHFE:
                    case EntrustKind.MarketType.MCZCE:
                        masterCode = this.DoFuturesEntrust(tradeID, code, tradeType, ocDirection, groupAmount, threshold);
                        break;
                    case EntrustKind.MarketType.MSHE:
                    case EntrustKind.MarketType.MSZE:
                        if (code.CodeType == OptionGroupCodeType.UnderlyingStock)
                        {
                            masterCode = this.DoStockEntrust(tradeID, code, tradeType, ocDirection, groupAmount, threshold);
                        }
                        else
                        {
                            masterCode = this.DoOptionEntrust(tradeID, code, tradeType, ocDirection, groupAmount, threshold);
                        }
                        break;
                    default:
                        break;
                }
                // Stops at the first leg that returned null, including a leg whose computed
                // quantity was zero.
                if (masterCode == null)
                {
                    return false;
                }
                ocTCodes.Add(masterCode);
            }

            if (ocTCodes.Count() > 0)
            {
                OAGroupTradeSum tradeSum = new OAGroupTradeSum();
                tradeSum.GroupTradeID = tradeID;

                // masterCode holds the last leg placed, so the group ID and name come from that
                // leg.
                tradeSum.GroupID = masterCode.GroupID;
                tradeSum.TradeSumName = String.Format("{0}-{1}", this.ManagerName, tradeID);
                tradeSum.GroupName = masterCode.GroupName;
                tradeSum.TradeType = tradeType;
                tradeSum.GroupOCDirection = ocDirection;
                tradeSum.GroupBSDirection = bsDirection;
                tradeSum.ArbStatus = OptionGroupArbStatus.WaitTrade;
                tradeSum.OTGroupTradeCodes = ocTCodes;
                // EntrustNum is the leg count; the handlers compare it with BusinessNum, the
                // number of fully filled legs, to mark the whole sum Complete.
                tradeSum.EntrustNum = GroupCodes.Count();
                tradeSum.GroupAmount = groupAmount;
                tradeSum.LastWithDrawTime = Environment.TickCount;
                tradeSum.EntrustTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                // Only PacketARBEntrust sums are flagged for automatic re-entrust; DoOpen and
                // DoClose both use that type.
                tradeSum.AutoReEntrust = tradeType == OptionGroupTradeType.PacketARBEntrust;
                tradeSum.BeforeThreshold = threshold;
                // These counts are groupAmount times the number of call or put option legs, not
                // contract quantities: 5 groups with one call leg gives CallEntrustNum 5 whatever
                // that leg's per-group quantity is.
                tradeSum.CallEntrustNum = groupAmount * GroupCodes.Where(q => q.CodeType == OptionGroupCodeType.Option && q.ContractType == OptionType.Call).Count();
                tradeSum.PutEntrustNum = groupAmount * GroupCodes.Where(q => q.CodeType == OptionGroupCodeType.Option && q.ContractType == OptionType.Put).Count();

                OAGroupTradeCode stockGroup = ocTCodes.Where(q => q.CodeType == OptionGroupCodeType.UnderlyingStock).FirstOrDefault();
                if (stockGroup != null)
                {
                    // The stock leg's EntrustAmount is already per-group quantity times
                    // groupAmount, so this is the total share count sent.
                    tradeSum.UnderlyingEntrustNum = stockGroup.EntrustAmount * 1;
                }

                // Index 0 keeps the newest group first, so return handlers reach recent orders
                // first.
                this.GroupSumInfos.Insert(0, tradeSum);

                if (this.OnAddGroupTradeSum != null)
                {
                    this.OnAddGroupTradeSum(tradeSum);
                }
            }
            return true;
        }
        /// <summary>
        /// Cancels every cancellable entrust record of a trade sum, skipping Failed legs. With
        /// checkTime, a leg placed, re-placed or cancelled less than MinReEntrustTime seconds ago
        /// ends the whole call, leaving later legs untouched: with MinReEntrustTime 3 and a leg
        /// timestamped 2000 ms ago, it returns at once.
        /// </summary>
        public void DoWithDraw(OAGroupTradeSum groupTradeSum, Boolean autoReEntrust, Boolean checkTime)
        {
            List<OAGroupTradeCode> ocTCodes = groupTradeSum.OTGroupTradeCodes;
            if (ocTCodes != null)
            {
                foreach (OAGroupTradeCode code in ocTCodes)
                {
                    if (code.ArbStatus != OptionGroupArbStatus.Failed)
                    {
                        foreach (OAGroupEntrustInfo entrust in code.OTGroupEntrustInfos)
                        {
                            if (entrust.CanWithDraw())
                            {
                                if (checkTime)
                                {
                                    Int32 currentTick = Environment.TickCount;
                                    Int32 reEntrustMillSecond = this.Template.MinReEntrustTime * 1000;
                                    if (currentTick - code.LastWithDrawTime < reEntrustMillSecond)
                                    {
                                        return;
                                    }
                                }
                                // Dispatched by account type; a successful cancel stamps the sum's
                                // WithDrawTime and restarts the leg's wait timer.
                                switch (entrust.AccountType)
                                {
                                    case OptionGroupAccountType.Future:
                                        if (this.DoFutuWithDraw(entrust))
                                        {
                                            groupTradeSum.WithDrawTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                                            code.LastWithDrawTime = Environment.TickCount;
                                        }
                                        break;
                                    case OptionGroupAccountType.Stock:
                                        if (this.DoStockWithDraw(entrust))
                                        {
                                            groupTradeSum.WithDrawTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                                            code.LastWithDrawTime = Environment.TickCount;
                                        }
                                        break;
                                    case OptionGroupAccountType.Option:
                                        if (this.DoOptionWithDraw(entrust))
                                        {
                                            groupTradeSum.WithDrawTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                                            code.LastWithDrawTime = Environment.TickCount;
                                        }
                                        break;
                                }
                                // Set whether or not the cancel request succeeded; when the cancel
                                // report arrives, the return handler reads this flag to decide
                                // whether to re-place the remainder.
                                entrust.AutoReEntrust = autoReEntrust;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// For each leg, re-places the first record flagged NeedReEntrust that still has quantity
        /// left, so at most one new order per leg per call. Returns how many were placed; the first
        /// failure marks the sum Failed, stops auto trading and returns the count reached so far.
        /// </summary>
        public Int32 DoReEntrust(OAGroupTradeSum groupTradeSum)
        {
            Int32 reCount = 0;
            List<OAGroupTradeCode> ocTCodes = groupTradeSum.OTGroupTradeCodes;
            if (ocTCodes != null)
            {
                foreach (OAGroupTradeCode code in ocTCodes)
                {
                    OAGroupEntrustInfo entrust = code.OTGroupEntrustInfos.Where(p => p.NeedReEntrust == true && p.GetReEntrustAmount() > 0).FirstOrDefault();
                    if (entrust != null)
                    {
                        OAGroupEntrustInfo newEntrust = null;
                        if (this.DoReEntrust(code.CodeType, entrust, out newEntrust))
                        {
                            groupTradeSum.ReEntrustTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                            code.OTGroupEntrustInfos.Add(newEntrust);
                            code.LastWithDrawTime = Environment.TickCount;
                            reCount++;
                        }
                        else
                        {
                            groupTradeSum.ArbStatus = OptionGroupArbStatus.Failed;
                            this.StopAutoTrade();
                            return reCount;
                        }
                    }
                }
            }
            return reCount;
        }
        /// <summary>
        /// Routes a re-entrust by account type; codeType only affects futures pricing. An account
        /// type outside the three cases leaves newEntrust null and returns false.
        /// </summary>
        public Boolean DoReEntrust(OptionGroupCodeType codeType, OAGroupEntrustInfo entrust, out OAGroupEntrustInfo newEntrust)
        {
            newEntrust = null;
            switch (entrust.AccountType)
            {
                case OptionGroupAccountType.Future:
                    newEntrust = this.DoReFutuEntrust(codeType, entrust);
                    break;
                case OptionGroupAccountType.Option:
                    newEntrust = this.DoReOptionEntrust(entrust);
                    break;
                case OptionGroupAccountType.Stock:
                    newEntrust = this.DoReStockEntrust(entrust);
                    break;
            }
            if (newEntrust != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// After clearing, reports for the dropped orders find no matching record and are ignored
        /// by the handlers.
        /// </summary>
        public void ClearTradeSums()
        {
            this.GroupSumInfos.Clear();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Leg quantity is the per-group amount (null counts as 0) times groupAmount, so 2 per
        /// group and 5 groups send 10. A zero quantity only logs and returns null, while a missing
        /// quote, snapshot or trade contract, or a send error, also stops auto trading. The quote
        /// code is looked up upper-cased and mapped to the trade contract through the parent.
        /// </summary>
        private OAGroupTradeCode DoFuturesEntrust(Int32 tradeID, OAGroupCode code, OptionGroupTradeType tradeType, OptionGroupOCDirection ocDirection, Int32 groupAmount, Double threshold)
        {
            OAGroupTradeCode tCode = null;
            String futCode = code.GroupCode;
            Int32 futuAmount = (code.EntrustAmount == null ? 0 : code.EntrustAmount.Value) * groupAmount;
            if (futuAmount == 0)
            {
                WriteLog(String.Concat("合约", futCode, " 报单数量为0,不报单."), HSLogLevel.DEBUG);
                return tCode;
            }
            QuoteSnapshot futuQuote = QuoteHelper.GetQuoteCode(futCode.ToUpper());
            if (futuQuote == null)
            {
                WriteLog(String.Concat("合约", futCode, " 获取行情编码为空,停止自动报单."), HSLogLevel.ERROR);
                this.StopAutoTrade();
                return tCode;
            }
            ContractCodeQueryResponse contract = this.m_Parent.GetTradeCodeByQuoteCode(futCode);
            if (contract != null)
            {
                QuoteSnapshot futuSnapshot = QuoteHelper.GetSnapshot(contract.ContractCode.ToUpper(), futuQuote.MarketCode);
                if (futuSnapshot == null)
                {
                    WriteLog(String.Concat("合约", contract.ContractCode, " 获取行情为空,停止自动报单."), HSLogLevel.ERROR);
                    this.StopAutoTrade();
                    return tCode;
                }

                // 开平标志
                EntrustBS bsDirection = code.BSDirection.GetValueOrDefault();
                FuturesDirection ocFlag = FuturesDirection.Open;
                OptionGroupOCDirection newOCDirection = OptionGroupOCDirection.Open;
                // On close the side is the reverse of the leg's configured side and the offset
                // becomes Close: a leg configured Sell is closed with a Buy and a Close flag.
                if (OptionGroupOCDirection.Open != ocDirection)
                {
                    bsDirection = code.BSDirection == EntrustBS.Buy ? EntrustBS.Sell : EntrustBS.Buy;
                    ocFlag = FuturesDirection.Close;
                    newOCDirection = OptionGroupOCDirection.Close;
                }
                Double entrustPrice = 0.0;
                // Underlying legs take the FutureHandicap level on their own side (Buy uses
                // Buy1Price, Sell uses Sell1Price); other legs take the opposite Handicap level
                // (Buy uses SellFuture1, Sell uses BuyFuture1); both use a zero tolerance and the
                // contract's tick.
                if (code.CodeType == OptionGroupCodeType.UnderlyingStock)
                {
                    Int32 tolerance = 0;

                    FutureHandicap futHandicap = bsDirection == EntrustBS.Buy ? FutureHandicap.Buy1Price : FutureHandicap.Sell1Price;
                    entrustPrice = QuoteHelper.GetFutuHandicapPrice(futuSnapshot, futHandicap, bsDirection, OffsetType.None, tolerance, contract.PriceTick);
                }
                else
                {
                    Int32 tolerance = 0;
                    Handicap horizon = bsDirection == EntrustBS.Buy ? Handicap.SellFuture1 : Handicap.BuyFuture1;
                    entrustPrice = QuoteHelper.GetHandicapPrice(futuSnapshot, horizon, bsDirection, OffsetType.None, tolerance, contract.PriceTick);
                }
                // The price is passed by reference, so the value sent is whatever CorrectPrice
                // leaves in it.
                QuoteHelper.CorrectPrice(futuSnapshot,ref entrustPrice);
                
                // The order goes out with the trade contract code and exchange; on error the call
                // logs, stops auto trading and returns null.
                FutureEntrustResponse entrust = this.DoFutuEntrust(contract.ContractCode, contract.ExchangeType, bsDirection, ocFlag, entrustPrice, futuAmount);
                if (entrust.HasError)
                {
                    this.WriteLog(String.Concat("合约", futCode, " 报单出错 ", entrust.ErrorInfo), HSLogLevel.ERROR);
                    this.StopAutoTrade();
                    return tCode;
                }
                tCode = new OAGroupTradeCode();
                tCode.GroupTradeID = tradeID;
                tCode.GroupID = code.GroupID;
                tCode.GroupName = String.Format("{0}期权组", ManagerName);
                tCode.TradeType = tradeType;

                tCode.GroupCode = futCode;
                tCode.GroupAmount = groupAmount;
                tCode.EntrustAmount = futuAmount;
                tCode.BusinessAmount = 0;
                tCode.BSDirection = bsDirection;
                tCode.OCDirection = newOCDirection;
                tCode.GroupOCDirection = ocDirection;
                tCode.ArbStatus = OptionGroupArbStatus.WaitTrade;
                tCode.EntrustTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                // Set to the placement tick, so the first timed cancel of this leg has to wait
                // MinReEntrustTime seconds.
                tCode.LastWithDrawTime = Environment.TickCount;
                tCode.CodeType = code.CodeType;
                // Read from code.Option, so even futures legs need a non-null Option.
                tCode.MarketType = code.Option.MarketType;
                // Per-group quantity of the leg, with null counting as 0.
                tCode.GroupDetailAmount = code.EntrustAmount == null ? 0 : code.EntrustAmount.Value;

                OAGroupEntrustInfo entrustInfo = new OAGroupEntrustInfo();
                entrustInfo.GroupTradeID = tCode.GroupTradeID;
                entrustInfo.EntrustCode = contract.ContractCode;
                entrustInfo.ExchangeType = contract.ExchangeType;
                // Futures records are identified by FrontId, SessionId and OrderRef, which are the
                // keys HandlerFutuReturn matches on; EntrustNo is filled in later from reports.
                entrustInfo.FrontId = entrust.FrontId;
                entrustInfo.SessionId = entrust.SessionId;
                entrustInfo.OrderRef = entrust.OrderRef;
                entrustInfo.EntrustAmount = futuAmount;
                entrustInfo.EntrustStatus = entrust.EntrustStatus;
                // Stored as an eight-digit year-month-day integer from the local clock.
                entrustInfo.EntrustDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
                entrustInfo.EntrustPrice = entrustPrice;
                entrustInfo.BSDirection = bsDirection;
                entrustInfo.OCDirection = ocFlag;
                entrustInfo.PriceTick = contract.PriceTick;
                entrustInfo.AccountType = OptionGroupAccountType.Future;

                tCode.OTGroupEntrustInfos.Add(entrustInfo);
            }
            else
            {
                // No trade contract maps to the quote code, so the leg fails and auto trading
                // stops.
                this.WriteLog(String.Concat("合约", futCode, " 没有对应的报单合约."), HSLogLevel.ERROR);
                this.StopAutoTrade();
            }
            return tCode;
        }
        /// <summary>
        /// Same sizing and failure rules as the futures leg; the stock order carries only a side,
        /// no offset flag. It is priced from the opposite Handicap level using the tick for the
        /// quote's market, and the record starts as WaitEntrust with the EntrustNo returned by the
        /// send.
        /// </summary>
        private OAGroupTradeCode DoStockEntrust(Int32 tradeID, OAGroupCode code, OptionGroupTradeType tradeType, OptionGroupOCDirection ocDirection, Int32 groupAmount, Double threshold)
        {
            OAGroupTradeCode tCode = null;
            String stockCode = code.GroupCode;
            Int32 stockAmount = (code.EntrustAmount == null ? 0 : code.EntrustAmount.Value) * groupAmount;
            if (stockAmount == 0)
            {
                WriteLog(String.Concat("合约", stockCode, " 报单数量为0,不报单."), HSLogLevel.DEBUG);
                return tCode;
            }
            QuoteSnapshot stockQuote = QuoteHelper.GetQuoteCode(stockCode.ToUpper());
            if (stockQuote == null)
            {
                WriteLog(String.Concat("合约", stockCode, " 获取行情编码为空,停止自动报单."), HSLogLevel.ERROR);
                this.StopAutoTrade();
                return tCode;
            }

            // 判断委托方向
            EntrustBS bsDirection = code.BSDirection.GetValueOrDefault();
            // On close the side is reversed from the leg's configured side; on open the configured
            // side is used, and a null side falls back to the enum default.
            if (OptionGroupOCDirection.Open != ocDirection)
            {
                bsDirection = code.BSDirection == EntrustBS.Buy ? EntrustBS.Sell : EntrustBS.Buy;
            }

            QuoteSnapshot contract = QuoteHelper.GetSnapshot(stockCode, stockQuote.MarketCode);
            if (contract != null)
            {
                Double entrustPrice = 0.0;

                int diff = 0;
                Handicap horizon = bsDirection == EntrustBS.Buy ? Handicap.SellFuture1 : Handicap.BuyFuture1;
                Double priceTick = QuoteHelper.GetPriceTick(stockQuote.MarketCode);
                entrustPrice = QuoteHelper.GetHandicapPrice(contract, horizon, bsDirection, OffsetType.None, diff, priceTick);
                QuoteHelper.CorrectPrice(contract, ref entrustPrice);

                StockEntrustResponse entrust = this.DoStockEntrust(stockCode, stockQuote.MarketCode, bsDirection, entrustPrice, stockAmount);
                if (entrust.HasError)
                {
                    this.WriteLog(String.Concat("合约", stockCode, " 报单出错 ", entrust.ErrorInfo), HSLogLevel.ERROR);
                    this.StopAutoTrade();
                    return tCode;
                }
                tCode = new OAGroupTradeCode();
                tCode.GroupTradeID = tradeID;
                tCode.GroupID = code.GroupID;
                tCode.GroupName = String.Format("{0}期权组", ManagerName);
                tCode.TradeType = tradeType;
                tCode.GroupCode = stockCode;
                tCode.GroupAmount = groupAmount;
                tCode.EntrustAmount = stockAmount;
                tCode.BusinessAmount = 0;
                tCode.BSDirection = bsDirection;
                // Unlike the futures and option legs, the stock leg stores the group direction
                // itself as its direction.
                tCode.OCDirection = ocDirection;
                tCode.GroupOCDirection = ocDirection;
                tCode.ArbStatus = OptionGroupArbStatus.WaitTrade;
                tCode.EntrustTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                tCode.LastWithDrawTime = Environment.TickCount;
                tCode.CodeType = code.CodeType;
                tCode.MarketType = code.Option.MarketType;
                tCode.GroupDetailAmount = code.EntrustAmount == null ? 0 : code.EntrustAmount.Value;

                OAGroupEntrustInfo entrustInfo = new OAGroupEntrustInfo();
                entrustInfo.GroupTradeID = tCode.GroupTradeID;
                entrustInfo.EntrustCode = stockCode;
                // The record keeps the leg's MarketType as its exchange, while the order itself
                // was sent with the quote's market code.
                entrustInfo.ExchangeType = code.MarketType;
                entrustInfo.EntrustNo = entrust.EntrustNo.ToString();
                entrustInfo.EntrustAmount = stockAmount;
                entrustInfo.EntrustStatus = EntrustStatus.WaitEntrust;
                entrustInfo.EntrustDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
                entrustInfo.EntrustPrice = entrustPrice;
                entrustInfo.BSDirection = bsDirection;
                // The group direction is mapped to a futures-style Open/Close flag so the record
                // carries the same fields as the other account types.
                entrustInfo.OCDirection = ocDirection == OptionGroupOCDirection.Open ? FuturesDirection.Open : FuturesDirection.Close;
                entrustInfo.PriceTick = priceTick;
                entrustInfo.AccountType = OptionGroupAccountType.Stock;

                tCode.OTGroupEntrustInfos.Add(entrustInfo);
            }
            else
            {
                this.WriteLog(String.Concat("合约", stockCode, " 获取行情为空,停止自动报单."), HSLogLevel.ERROR);
                this.StopAutoTrade();
            }
            return tCode;
        }

        /// <summary>
        /// Same sizing and failure rules as the other legs; the option quote code is looked up as
        /// given, without upper-casing. It is priced from the opposite Handicap level with the
        /// option's TickSize and sent as Uncovered, and the record keeps the EntrustNo and the
        /// leg's MarketType used by HandlerStockOptioneturn to match reports.
        /// </summary>
        private OAGroupTradeCode DoOptionEntrust(Int32 tradeID, OAGroupCode code, OptionGroupTradeType tradeType, OptionGroupOCDirection ocDirection, Int32 groupAmount, Double threshold)
        {
            OAGroupTradeCode tCode = null;
            String optionCode = code.GroupCode;
            Int32 optionAmount = (code.EntrustAmount == null ? 0 : code.EntrustAmount.Value) * groupAmount;
            if (optionAmount == 0)
            {
                WriteLog(String.Concat("合约", optionCode, " 报单数量为0,不报单."), HSLogLevel.DEBUG);
                return tCode;
            }
            QuoteSnapshot optionQuote = QuoteHelper.GetQuoteCode(optionCode);
            if (optionQuote == null)
            {
                WriteLog(String.Concat("合约", optionCode, " 获取行情编码为空,停止自动报单."), HSLogLevel.ERROR);
                this.StopAutoTrade();
                return tCode;
            }

            QuoteSnapshot contract = QuoteHelper.GetSnapshot(optionCode, optionQuote.MarketCode);
            if (contract != null)
            {
                EntrustBS bsDirection = code.BSDirection.GetValueOrDefault();
                FuturesDirection ocFlag = FuturesDirection.Open;
                OptionGroupOCDirection newOCDirection = OptionGroupOCDirection.Open;
                // On close the side flips and the offset becomes Close, as for futures legs.
                if (OptionGroupOCDirection.Open != ocDirection)
                {
                    bsDirection = code.BSDirection == EntrustBS.Buy ? EntrustBS.Sell : EntrustBS.Buy;
                    ocFlag = FuturesDirection.Close;
                    newOCDirection = OptionGroupOCDirection.Close;
                }

                Double entrustPrice = 0.0;
                Int32 tallogy = 0;
                Handicap handcap = bsDirection == EntrustBS.Buy ? Handicap.SellFuture1 : Handicap.BuyFuture1;
                entrustPrice = QuoteHelper.GetHandicapPrice(contract, handcap, bsDirection, OffsetType.None, tallogy, code.Option.TickSize);
                QuoteHelper.CorrectPrice(contract,ref entrustPrice);

                String marketType = code.MarketType;

                StockOptionEntrustResponse entrust = this.DoOptionEntrust(optionCode, marketType, bsDirection, ocFlag, entrustPrice, optionAmount, CoveredFlag.Uncovered);
                if (entrust.HasError)
                {
                    this.WriteLog(String.Concat("合约", optionCode, " 报单出错 ", entrust.ErrorInfo), HSLogLevel.ERROR);
                    this.StopAutoTrade();
                    return tCode;
                }
                tCode = new OAGroupTradeCode();
                tCode.GroupTradeID = tradeID;
                tCode.GroupID = code.GroupID;
                tCode.GroupName = String.Format("{0}期权组", ManagerName);
                tCode.TradeType = tradeType;
                tCode.GroupCode = optionCode;
                tCode.GroupAmount = groupAmount;
                tCode.EntrustAmount = optionAmount;
                tCode.BusinessAmount = 0;
                tCode.BSDirection = bsDirection;
                tCode.OCDirection = newOCDirection;
                tCode.GroupOCDirection = ocDirection;
                tCode.ArbStatus = OptionGroupArbStatus.WaitTrade;
                tCode.EntrustTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                tCode.LastWithDrawTime = Environment.TickCount;
                tCode.CodeType = code.CodeType;
                tCode.MarketType = code.Option.MarketType;
                tCode.GroupDetailAmount = code.EntrustAmount == null ? 0 : code.EntrustAmount.Value;

                OAGroupEntrustInfo entrustInfo = new OAGroupEntrustInfo();
                entrustInfo.EntrustNo = entrust.EntrustNo.ToString();
                entrustInfo.GroupTradeID = tCode.GroupTradeID;
                entrustInfo.EntrustCode = optionCode;
                entrustInfo.ExchangeType = marketType;
                entrustInfo.EntrustAmount = optionAmount;
                entrustInfo.EntrustStatus = EntrustStatus.WaitEntrust;
                entrustInfo.EntrustDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
                entrustInfo.EntrustPrice = entrustPrice;
                entrustInfo.BSDirection = bsDirection;
                entrustInfo.OCDirection = ocFlag;
                entrustInfo.PriceTick = code.Option.TickSize;
                entrustInfo.AccountType = OptionGroupAccountType.Option;

                tCode.OTGroupEntrustInfos.Add(entrustInfo);
            }
            else
            {
                this.WriteLog(String.Concat("合约", optionCode, " 获取行情为空,停止自动报单."), HSLogLevel.ERROR);
                this.StopAutoTrade();
            }
            return tCode;
        }

        /// <summary>
        /// Builds a futures order on the container's futures account, tagged with the model ID and
        /// an OA trigger. Any direction other than Open is sent as Close.
        /// </summary>
        public FutureEntrustResponse DoFutuEntrust(String contractCode, String exchangeType, EntrustBS entrustBS, FuturesDirection futuDirection, Double entrustPrice, Int32 entrustAmount)
        {
            FutureEntrustRequest tradeInfo = new FutureEntrustRequest();
            tradeInfo.ContractCode = contractCode;
            tradeInfo.EntrustAmount = entrustAmount;
            tradeInfo.ExchangeType = exchangeType;
            tradeInfo.EntrustBS = entrustBS;
            tradeInfo.FuturesDirection = futuDirection == FuturesDirection.Open ? FuturesDirection.Open : FuturesDirection.Close;
            tradeInfo.EntrustPrice = entrustPrice;
            tradeInfo.ModelID = Constant.MODEL_ID;
            tradeInfo.Account = ((OptionArbitrage)Container).GetAccount(OptionGroupAccountType.Future).AccountID;
            FutureEntrustResponse response = SELLAFENContext.EntrustData.FutuEntrust(tradeInfo,
                new TriggerInfos(((OptionArbitrage)Container).GetAccount(OptionGroupAccountType.Future)) { ModelId = Constant.MODEL_ID, StrategyID = "OA", TriggerId = "0", TriggerInfo = "OA" }, true);
            return response;
        }
        /// <summary>
        /// Builds a stock order on the container's stock account with the same model and trigger
        /// tags; no offset is involved.
        /// </summary>
        public StockEntrustResponse DoStockEntrust(String stockCode, String exchangeType, EntrustBS entrustBS, Double entrustPrice, Int32 entrustAmount)
        {
            StockEntrustRequest tradeInfo = new StockEntrustRequest();
            tradeInfo.StockCode = stockCode;
            tradeInfo.ExchangeType = exchangeType;
            tradeInfo.EntrustBS = entrustBS;
            tradeInfo.EntrustPrice = entrustPrice;
            tradeInfo.EntrustAmount = entrustAmount;
            tradeInfo.ModelID = Constant.MODEL_ID;
            tradeInfo.Account = ((OptionArbitrage)Container).GetAccount(OptionGroupAccountType.Stock).AccountID;
            StockEntrustResponse response = SELLAFENContext.EntrustData.StockEntrust(tradeInfo,
                new TriggerInfos(((OptionArbitrage)Container).GetAccount(OptionGroupAccountType.Stock)) { ModelId = Constant.MODEL_ID, StrategyID = "OA", TriggerId = "0", TriggerInfo = "OA" }, true);
            return response;
        }
        /// <summary>
        /// Builds an option order on the container's option account, tagging the trigger with the
        /// option account type.
        /// </summary>
        public StockOptionEntrustResponse DoOptionEntrust(String optionCode, String exchangeType, EntrustBS entrustBS, FuturesDirection ocDirection, Double entrustPrice, Int32 entrustAmount, CoveredFlag coveredFlag)
        {
            StockOptionEntrustRequest tradeInfo = new StockOptionEntrustRequest();
            tradeInfo.OptionCode = optionCode;
            tradeInfo.EntrustAmount = entrustAmount;
            tradeInfo.ExchangeType = exchangeType;
            tradeInfo.EntrustBS = entrustBS;
            tradeInfo.EntrustOC = ocDirection;
            tradeInfo.EntrustPrice = entrustPrice;
            tradeInfo.CoveredFlag = coveredFlag;
            tradeInfo.ModelID = Constant.MODEL_ID;
            tradeInfo.Account = ((OptionArbitrage)Container).GetAccount(OptionGroupAccountType.Option).AccountID;
            StockOptionEntrustResponse response = SELLAFENContext.EntrustData.StockOptionEntrust(tradeInfo,
                new TriggerInfos(((OptionArbitrage)Container).GetAccount(OptionGroupAccountType.Option)) { ModelId = Constant.MODEL_ID, StrategyID = "OA", TriggerId = "0", TriggerInfo = "OA", AccountType = OptionGroupAccountType.Option }, true);
            // On error it logs, adding extra text only for the Coverd flag, and returns a newly
            // constructed response instead of the one received.
            if (response.HasError)
            {
                var covered = coveredFlag == CoveredFlag.Coverd ? "多单平仓" : String.Empty;
                WriteLog("合约" + optionCode + covered + " 报单出错 " + response.ErrorInfo, HSLogLevel.ERROR);
                return new StockOptionEntrustResponse();
            }
            return response;
        }
        /// <summary>
        /// Cancels a futures order using FrontId, SessionId, OrderRef, EntrustNo and code. On error
        /// it asks the monitor to re-query futures entrusts and replays the monitor's current
        /// futures list through the event queue, so local record status catches up. Returns true
        /// when the response has no error.
        /// </summary>
        public Boolean DoFutuWithDraw(OAGroupEntrustInfo entrust)
        {
            FutureWithdrawRequset tradeInfo = new FutureWithdrawRequset();
            tradeInfo.FrontId = entrust.FrontId;
            tradeInfo.SessionId = entrust.SessionId;
            tradeInfo.OrderRef = entrust.OrderRef;
            tradeInfo.EntrustNo = entrust.EntrustNo;
            tradeInfo.ContractCode = entrust.EntrustCode;
            tradeInfo.ModelID = Constant.MODEL_ID;
            tradeInfo.Account = ((OptionArbitrage)Container).GetAccount(OptionGroupAccountType.Future).AccountID;
            FutureWithdrawResponse response = SELLAFENContext.EntrustData.FutureWithdraw(tradeInfo, new TriggerInfos(((OptionArbitrage)Container).GetAccount(OptionGroupAccountType.Future))
            { ModelId = Constant.MODEL_ID, StrategyID = "EntrustLB", TriggerId = "0", TriggerInfo = "0" });
            if (response.HasError)
            {
                this.m_Parent.EntrustMonitorRegion.QueryFutuEntrusts();
                this.LoadFutuEntrusts();

                this.WriteLog(String.Format("{0} {1} {2} {3} 撤单出错.", entrust.EntrustNo, tradeInfo.ContractCode, EnumHelper.GetDescription(entrust.EntrustStatus), response.ErrorInfo), HSLogLevel.DEBUG);
            }
            return !response.HasError;
        }
        /// <summary>
        /// An EntrustNo that does not parse as an integer is sent as 0.
        /// </summary>
        public Boolean DoStockWithDraw(OAGroupEntrustInfo entrust)
        {
            StockWithdrawEntrustRequest tradeInfo = new StockWithdrawEntrustRequest();
            Int32 entrustNO = 0;
            Int32.TryParse(entrust.EntrustNo, out entrustNO);
            tradeInfo.EntrustNo = entrustNO;
            tradeInfo.Code = entrust.EntrustCode;
            tradeInfo.ModelID = Constant.MODEL_ID;
            tradeInfo.Account = ((OptionArbitrage)Container).GetAccount(OptionGroupAccountType.Stock).AccountID;
            StockWithdrawResponse response = SELLAFENContext.EntrustData.StockWithdraw(tradeInfo, new TriggerInfos(((OptionArbitrage)Container).GetAccount(OptionGroupAccountType.Stock))
            {ModelId = Constant.MODEL_ID, StrategyID = "EntrustLB", TriggerId = "0", TriggerInfo = "0" });
            if (response.HasError)
            {
                this.m_Parent.EntrustMonitorRegion.QueryStockEntrusts();
                this.LoadStockEntrusts();

                this.WriteLog(String.Format("{0} {1} {2} {3} 撤单出错.", entrust.EntrustNo, entrust.EntrustCode, EnumHelper.GetDescription(entrust.EntrustStatus), response.ErrorInfo), HSLogLevel.DEBUG);
            }
            return !response.HasError;
        }
        /// <summary>
        /// Option cancels are keyed by EntrustNo and ExchangeType only; failure handling mirrors
        /// the futures cancel, for option entrusts.
        /// </summary>
        public Boolean DoOptionWithDraw(OAGroupEntrustInfo entrust)
        {
            StockOptionWithdrawRequest tradeInfo = new StockOptionWithdrawRequest();
            Int32 entrustNO = 0;
            Int32.TryParse(entrust.EntrustNo, out entrustNO);
            tradeInfo.EntrustNo = entrustNO;
            tradeInfo.ExchangeType = entrust.ExchangeType;
            tradeInfo.ModelID = Constant.MODEL_ID;
            tradeInfo.Account = ((OptionArbitrage)Container).GetAccount(OptionGroupAccountType.Option).AccountID;
            StockOptionWithDrawResponse response = SELLAFENContext.EntrustData.StockOptionWithDraw(tradeInfo, new TriggerInfos(((OptionArbitrage)Container).GetAccount(OptionGroupAccountType.Option))
            { ModelId = Constant.MODEL_ID, StrategyID = "EntrustLB", TriggerId = "0", TriggerInfo = "0", AccountType = OptionGroupAccountType.Option });
            if (response.HasError)
            {
                this.m_Parent.EntrustMonitorRegion.QueryOptionEntrusts();
                this.LoadOptionEntrusts();

                this.WriteLog(String.Format("{0} {1} {2} {3} 撤单出错.", entrust.EntrustNo, entrust.EntrustCode, EnumHelper.GetDescription(entrust.EntrustStatus), response.ErrorInfo), HSLogLevel.DEBUG);
            }
            return !response.HasError;
        }
        /// <summary>
        /// Re-places the unfilled rest of a futures record at a fresh price with the original side
        /// and offset, following the same price rules as the first placement. On success the old
        /// record is marked ReEntrusted with AutoReEntrust cleared, so the same remainder is not
        /// placed twice; the new record holds the new order identity. Failures return null without
        /// stopping auto trading, leaving that to the caller.
        /// </summary>
        public OAGroupEntrustInfo DoReFutuEntrust(OptionGroupCodeType codeType, OAGroupEntrustInfo entrust)
        {
            Int32 reEntrustAmount = entrust.GetReEntrustAmount();
            // Looked up by the record's trade contract code, upper-cased, not by the leg's quote
            // code.
            QuoteSnapshot futuQuote = QuoteHelper.GetQuoteCode(entrust.EntrustCode.ToUpper());
            if (futuQuote == null)
            {
                this.WriteLog(String.Concat("合约", entrust.EntrustCode, " 获取行情编码为空,停止自动报单."), HSLogLevel.ERROR);
                return null;
            }
            QuoteSnapshot futuSnapshot = QuoteHelper.GetSnapshot(entrust.EntrustCode.ToUpper(), futuQuote.MarketCode);
            if (futuSnapshot == null)
            {
                this.WriteLog(String.Concat("合约", entrust.EntrustCode, " 获取行情为空,停止自动报单."), HSLogLevel.ERROR);
                return null;
            }
            Double entrustPrice = 0.0;
            if (codeType == OptionGroupCodeType.UnderlyingStock)
            {
                Int32 tallogy = 0;
                FutureHandicap handicap =  entrust.BSDirection == EntrustBS.Buy ? FutureHandicap.Buy1Price : FutureHandicap.Sell1Price;
                entrustPrice = QuoteHelper.GetFutuHandicapPrice(futuSnapshot, handicap, entrust.BSDirection, OffsetType.None, tallogy, entrust.PriceTick);
            }
            else
            {
                Int32 tallogy = 0;
                Handicap handicap = entrust.BSDirection == EntrustBS.Buy ? Handicap.SellFuture1 : Handicap.BuyFuture1;
                entrustPrice = QuoteHelper.GetHandicapPrice(futuSnapshot, handicap, entrust.BSDirection, OffsetType.None, tallogy, entrust.PriceTick);
            }
            QuoteHelper.CorrectPrice(futuSnapshot, ref entrustPrice);

            FutureEntrustResponse futuEntrust = this.DoFutuEntrust(entrust.EntrustCode, entrust.ExchangeType, entrust.BSDirection, entrust.OCDirection, entrustPrice, reEntrustAmount);
            if (futuEntrust.HasError)
            {
                this.WriteLog(String.Concat("合约", entrust.EntrustCode, " 报单出错  ", futuEntrust.ErrorInfo), HSLogLevel.ERROR);
                return null;
            }
            entrust.ReEntrusted = true;
            entrust.AutoReEntrust = false;
            OAGroupEntrustInfo newEntrust = new OAGroupEntrustInfo();
            newEntrust.GroupTradeID = entrust.GroupTradeID;
            newEntrust.EntrustCode = entrust.EntrustCode;
            newEntrust.ExchangeType = entrust.ExchangeType;
            newEntrust.FrontId = futuEntrust.FrontId;
            newEntrust.SessionId = futuEntrust.SessionId;
            newEntrust.OrderRef = futuEntrust.OrderRef;
            newEntrust.EntrustAmount = reEntrustAmount;
            newEntrust.EntrustStatus = futuEntrust.EntrustStatus;
            newEntrust.EntrustDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
            newEntrust.EntrustPrice = entrustPrice;
            newEntrust.BSDirection = entrust.BSDirection;
            newEntrust.OCDirection = entrust.OCDirection;
            newEntrust.PriceTick = entrust.PriceTick;
            newEntrust.AccountType = entrust.AccountType;

            return newEntrust;
        }
        /// <summary>
        /// Same steps as the futures re-entrust, for an option record: opposite-side price with the
        /// record's tick, sent Uncovered, new record starting as WaitEntrust with the new
        /// EntrustNo.
        /// </summary>
        public OAGroupEntrustInfo DoReOptionEntrust(OAGroupEntrustInfo entrust)
        {
            Int32 reEntrustAmount = entrust.GetReEntrustAmount();
            QuoteSnapshot optionQuote = QuoteHelper.GetQuoteCode(entrust.EntrustCode.ToUpper());
            if (optionQuote == null)
            {
                this.WriteLog(String.Concat("合约", entrust.EntrustCode, " 获取行情编码为空,停止自动报单."), HSLogLevel.ERROR);
                return null;
            }
            QuoteSnapshot optionSnapshot = QuoteHelper.GetSnapshot(entrust.EntrustCode, optionQuote.MarketCode);
            if (optionSnapshot == null)
            {
                this.WriteLog(String.Concat("合约", entrust.EntrustCode, " 获取行情为空,停止自动报单."), HSLogLevel.ERROR);
                return null;
            }

            Double entrustPrice = 0.0;
            Int32 tallogy = 0;
            Handicap horizon = entrust.BSDirection == EntrustBS.Buy ? Handicap.SellFuture1 : Handicap.BuyFuture1;
            entrustPrice = QuoteHelper.GetHandicapPrice(optionSnapshot, horizon, entrust.BSDirection, OffsetType.None, tallogy, entrust.PriceTick);
            QuoteHelper.CorrectPrice(optionSnapshot, ref entrustPrice);

            StockOptionEntrustResponse optionEntrust = this.DoOptionEntrust(entrust.EntrustCode, entrust.ExchangeType, entrust.BSDirection, entrust.OCDirection, entrustPrice, reEntrustAmount, CoveredFlag.Uncovered);
            if (optionEntrust.HasError)
            {
                this.WriteLog(String.Concat("合约", entrust.EntrustCode, " 报单出错  ", optionEntrust.ErrorInfo), HSLogLevel.ERROR);
                return null;
            }
            entrust.ReEntrusted = true;
            entrust.AutoReEntrust = false;
            OAGroupEntrustInfo newEntrust = new OAGroupEntrustInfo();
            newEntrust.EntrustNo = optionEntrust.EntrustNo.ToString();
            newEntrust.GroupTradeID = entrust.GroupTradeID;
            newEntrust.EntrustCode = entrust.EntrustCode;
            newEntrust.ExchangeType = entrust.ExchangeType;
            newEntrust.EntrustAmount = reEntrustAmount;
            newEntrust.EntrustStatus = EntrustStatus.WaitEntrust;
            newEntrust.EntrustDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
            newEntrust.EntrustPrice = entrustPrice;
            newEntrust.BSDirection = entrust.BSDirection;
            newEntrust.OCDirection = entrust.OCDirection;
            newEntrust.PriceTick = entrust.PriceTick;
            newEntrust.AccountType = entrust.AccountType;

            return newEntrust;
        }
        public OAGroupEntrustInfo DoReStockEntrust(OAGroupEntrustInfo entrust)
        {
            Int32 reEntrustAmount = entrust.GetReEntrustAmount();
            // Stock remainders of fewer than 100 shares are never re-placed. A null result is
            // treated as failure, which stops auto trading.
            if (reEntrustAmount < 100)
            {
                return null;
            }
            QuoteSnapshot stockQuote = QuoteHelper.GetQuoteCode(entrust.EntrustCode.ToUpper());
            if (stockQuote == null)
            {
                this.WriteLog(String.Concat("合约", entrust.EntrustCode, " 获取行情编码为空,停止自动报单."), HSLogLevel.ERROR);
                return null;
            }
            QuoteSnapshot stockSnapshot = QuoteHelper.GetSnapshot(entrust.EntrustCode, stockQuote.MarketCode);
            if (stockSnapshot == null)
            {
                this.WriteLog(String.Concat("合约", entrust.EntrustCode, " 获取行情为空,停止自动报单."), HSLogLevel.ERROR);
                return null;
            }

            Double entrustPrice = 0.0;
            Int32 tallogy = 0;
            Handicap horizon = entrust.BSDirection == EntrustBS.Buy ? Handicap.SellFuture1 : Handicap.BuyFuture1;
            entrustPrice = QuoteHelper.GetHandicapPrice(stockSnapshot, horizon, entrust.BSDirection, OffsetType.None, tallogy, entrust.PriceTick);
            QuoteHelper.CorrectPrice(stockSnapshot, ref entrustPrice);
            // The order is sent with the quote's market code, while the new record copies the old
            // record's ExchangeType.
            StockEntrustResponse stockEntrust = this.DoStockEntrust(entrust.EntrustCode, stockQuote.MarketCode, entrust.BSDirection, entrustPrice, reEntrustAmount);
            if (stockEntrust.HasError)
            {
                this.WriteLog(String.Concat("合约", entrust.EntrustCode, " 报单出错  ", stockEntrust.ErrorInfo), HSLogLevel.ERROR);
                return null;
            }
            entrust.ReEntrusted = true;
            entrust.AutoReEntrust = false;
            OAGroupEntrustInfo newEntrust = new OAGroupEntrustInfo();
            newEntrust.EntrustNo = stockEntrust.EntrustNo.ToString();
            newEntrust.GroupTradeID = entrust.GroupTradeID;
            newEntrust.EntrustCode = entrust.EntrustCode;
            newEntrust.ExchangeType = entrust.ExchangeType;
            newEntrust.EntrustAmount = reEntrustAmount;
            newEntrust.EntrustStatus = EntrustStatus.WaitEntrust;
            newEntrust.EntrustDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
            newEntrust.EntrustPrice = entrustPrice;
            newEntrust.BSDirection = entrust.BSDirection;
            newEntrust.OCDirection = entrust.OCDirection;
            newEntrust.PriceTick = entrust.PriceTick;
            newEntrust.AccountType = entrust.AccountType;

            return newEntrust;
        }
        /// <summary>
        /// Report handling is deferred onto Template.EventQueue with a zero first argument instead
        /// of running inline; if Template is null the report is dropped.
        /// </summary>
        private void EnqueueStockReturn(StockEntrustQueryResponse e)
        {
            this.Template?.EventQueue.AddEvent(0, null, (item) => { this.HandlerStockReturn(e); });
        }
        private void EnqueueFutuReturn(FutureEntrustQueryResponse e)
        {
            this.Template?.EventQueue.AddEvent(0, null, (item) => { this.HandlerFutuReturn(e); });
        }
        private void EnqueueOptionReturn(OptionEntrustItem e)
        {
            this.Template?.EventQueue.AddEvent(0, null, (item) => { this.HandlerStockOptioneturn(e); });
        }
        /// <summary>
        /// Finds the first futures record in any trade sum whose FrontId, SessionId and OrderRef
        /// match the report, updates it, then returns without looking further. Reports carry
        /// cumulative fills: a record at 3 with a report of 7 adds 4 to the leg, adds 4 times the
        /// report price to the leg's price sum and recomputes the average. A leg is Complete once
        /// its fills reach its entrust amount; otherwise a flagged remainder is re-placed unless
        /// Status is Error.
        /// </summary>
        public void HandlerFutuReturn(FutureEntrustQueryResponse entrust)
        {
            foreach (OAGroupTradeSum groupSum in this.GroupSumInfos)
            {
                foreach (OAGroupTradeCode code in groupSum.OTGroupTradeCodes)
                {
                    OAGroupEntrustInfo entrustInfo = code.OTGroupEntrustInfos.Where(e => e.AccountType == OptionGroupAccountType.Future && e.FrontId == entrust.FrontId && e.SessionId == entrust.SessionId && e.OrderRef == entrust.OrderRef).FirstOrDefault();
                    if (entrustInfo != null)
                    {
                        entrustInfo.ReturnTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        entrustInfo.EntrustStatus = entrust.EntrustStatus;
                        entrustInfo.EntrustSubmitStatus = entrust.EntrustSubmitStatus;
                        // Status fields are updated even for a completed leg, but fills on it are
                        // no longer counted.
                        if (OptionGroupArbStatus.Complete == code.ArbStatus)
                        {
                            return;
                        }
                        Int32 addAmount = 0;
                        if (entrustInfo.BusinessAmount < entrust.BusinessAmount)
                        {
                            addAmount = entrust.BusinessAmount - entrustInfo.BusinessAmount;
                            code.BusinessAmount += addAmount;
                            code.SumBusinessPrice += addAmount * entrust.BusinessPrice;
                            // This division only runs after a positive addAmount was added, so
                            // BusinessAmount is above zero here.
                            code.BusinessPrice = code.SumBusinessPrice / code.BusinessAmount;

                            entrustInfo.BusinessPrice = entrust.BusinessPrice;
                            entrustInfo.BusinessAmount = entrust.BusinessAmount;
                            // The sum's after-fill diff is recomputed by the strategy on every
                            // fill.
                            groupSum.AfterThreshold = this.CurrentStrategy.GetBusinessDiff(groupSum, this.OptionTCodes);

                            this.UpdateHold(groupSum, code, addAmount);
                        }
                        // Futures records get their exchange entrust number from the report here,
                        // which DoFutuWithDraw later sends.
                        entrustInfo.EntrustNo = entrust.EntrustNo;
                        if (code.BusinessAmount >= code.EntrustAmount)
                        {
                            code.ArbStatus = OptionGroupArbStatus.Complete;
                            groupSum.BusinessNum += 1;
                            // The sum completes once the number of completed legs reaches the leg
                            // count recorded at placement.
                            if (groupSum.BusinessNum >= groupSum.EntrustNum)
                            {
                                groupSum.ArbStatus = OptionGroupArbStatus.Complete;
                            }
                        }
                        else if (entrustInfo.AutoReEntrust && entrustInfo.GetReEntrustAmount() > 0)
                        {
                            // AutoReEntrust is set by DoWithDraw, so this branch normally runs
                            // when a cancel report shows quantity left; on failure, or while
                            // Status is Error, the record is flagged NeedReEntrust for a later
                            // manual DoReEntrust.
                            if (this.Status != OAStatus.Error)
                            {
                                OAGroupEntrustInfo newEntrust = null;
                                if (this.DoReEntrust(code.CodeType, entrustInfo, out newEntrust))
                                {
                                    groupSum.ReEntrustTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                                    code.OTGroupEntrustInfos.Add(newEntrust);
                                    code.LastWithDrawTime = Environment.TickCount;
                                }
                                else
                                {
                                    entrustInfo.NeedReEntrust = true;
                                    this.StopAutoTrade();
                                }
                            }
                            else
                            {
                                entrustInfo.NeedReEntrust = true;
                            }
                        }
                        // Raised after all bookkeeping, only for a positive fill delta.
                        if (this.OnGroupHoldUpdate != null && addAmount > 0)
                        {
                            this.OnGroupHoldUpdate(code, addAmount);
                        }
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Same steps as HandlerFutuReturn, but stock records are matched on EntrustNo alone,
        /// compared as strings.
        /// </summary>
        public void HandlerStockReturn(StockEntrustQueryResponse entrust)
        {
            foreach (OAGroupTradeSum groupSum in this.GroupSumInfos)
            {
                foreach (OAGroupTradeCode code in groupSum.OTGroupTradeCodes)
                {
                    OAGroupEntrustInfo entrustInfo = code.OTGroupEntrustInfos.Where(e => e.AccountType == OptionGroupAccountType.Stock && e.EntrustNo == entrust.EntrustNo.ToString()).FirstOrDefault();
                    if (entrustInfo != null)
                    {
                        entrustInfo.ReturnTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        entrustInfo.EntrustStatus = entrust.EntrustStatus;
                        if (OptionGroupArbStatus.Complete == code.ArbStatus)
                        {
                            return;
                        }
                        Int32 addAmount = 0;
                        if (entrustInfo.BusinessAmount < entrust.BusinessAmount)
                        {
                            addAmount = entrust.BusinessAmount - entrustInfo.BusinessAmount;
                            code.BusinessAmount += addAmount;
                            code.SumBusinessPrice += addAmount * entrust.BusinessPrice;
                            code.BusinessPrice = code.SumBusinessPrice / code.BusinessAmount;

                            entrustInfo.BusinessPrice = entrust.BusinessPrice;
                            entrustInfo.BusinessAmount = entrust.BusinessAmount;
                            groupSum.AfterThreshold = this.CurrentStrategy.GetBusinessDiff(groupSum, this.OptionTCodes);

                            this.UpdateHold(groupSum, code, addAmount);
                        }

                        entrustInfo.EntrustNo = entrust.EntrustNo.ToString();
                        if (code.BusinessAmount >= code.EntrustAmount)
                        {
                            code.ArbStatus = OptionGroupArbStatus.Complete;
                            groupSum.BusinessNum += 1;
                            if (groupSum.BusinessNum >= groupSum.EntrustNum)
                            {
                                groupSum.ArbStatus = OptionGroupArbStatus.Complete;
                            }
                        }
                        else if (entrustInfo.AutoReEntrust && entrustInfo.GetReEntrustAmount() > 0)
                        {
                            if (this.Status != OAStatus.Error)
                            {
                                OAGroupEntrustInfo newEntrust = null;
                                if (this.DoReEntrust(code.CodeType, entrustInfo, out newEntrust))
                                {
                                    groupSum.ReEntrustTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                                    code.OTGroupEntrustInfos.Add(newEntrust);
                                    code.LastWithDrawTime = Environment.TickCount;
                                }
                                else
                                {
                                    entrustInfo.NeedReEntrust = true;
                                    this.StopAutoTrade();
                                }
                            }
                            else
                            {
                                entrustInfo.NeedReEntrust = true;
                            }
                        }

                        if (this.OnGroupHoldUpdate != null && addAmount > 0)
                        {
                            this.OnGroupHoldUpdate(code, addAmount);
                        }
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Same steps as HandlerFutuReturn, but option records are matched on both EntrustNo and
        /// ExchangeType.
        /// </summary>
        public void HandlerStockOptioneturn(OptionEntrustItem entrust)
        {
            foreach (OAGroupTradeSum groupSum in this.GroupSumInfos)
            {
                foreach (OAGroupTradeCode code in groupSum.OTGroupTradeCodes)
                {
                    OAGroupEntrustInfo entrustInfo = code.OTGroupEntrustInfos.Where(e => e.AccountType == OptionGroupAccountType.Option && e.EntrustNo == entrust.EntrustNo.ToString() && e.ExchangeType == entrust.ExchangeType).FirstOrDefault();
                    if (entrustInfo != null)
                    {
                        entrustInfo.ReturnTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        entrustInfo.EntrustStatus = entrust.EntrustStatus;
                        if (OptionGroupArbStatus.Complete == code.ArbStatus)
                        {
                            return;
                        }
                        Int32 addAmount = 0;
                        if (entrustInfo.BusinessAmount < entrust.BusinessAmount)
                        {
                            addAmount = entrust.BusinessAmount - entrustInfo.BusinessAmount;
                            code.BusinessAmount += addAmount;
                            code.SumBusinessPrice += addAmount * entrust.BusinessPrice;
                            code.BusinessPrice = code.SumBusinessPrice / code.BusinessAmount;
                            entrustInfo.BusinessPrice = entrust.BusinessPrice;
                            entrustInfo.BusinessAmount = entrust.BusinessAmount;
                            groupSum.AfterThreshold = this.CurrentStrategy.GetBusinessDiff(groupSum, this.OptionTCodes);

                            this.UpdateHold(groupSum, code, addAmount);
                        }

                        entrustInfo.EntrustNo = entrust.EntrustNo.ToString();
                        if (code.BusinessAmount >= code.EntrustAmount)
                        {
                            code.ArbStatus = OptionGroupArbStatus.Complete;
                            groupSum.BusinessNum += 1;
                            if (groupSum.BusinessNum >= groupSum.EntrustNum)
                            {
                                groupSum.ArbStatus = OptionGroupArbStatus.Complete;
                            }
                        }
                        else if (entrustInfo.AutoReEntrust && entrustInfo.GetReEntrustAmount() > 0)
                        {
                            if (this.Status != OAStatus.Error)
                            {
                                OAGroupEntrustInfo newEntrust = null;
                                if (this.DoReEntrust(code.CodeType, entrustInfo, out newEntrust))
                                {
                                    groupSum.ReEntrustTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                                    code.OTGroupEntrustInfos.Add(newEntrust);
                                    code.LastWithDrawTime = Environment.TickCount;
                                }
                                else
                                {
                                    entrustInfo.NeedReEntrust = true;
                                    this.StopAutoTrade();
                                }
                            }
                            else
                            {
                                entrustInfo.NeedReEntrust = true;
                            }
                        }

                        if (this.OnGroupHoldUpdate != null && addAmount > 0)
                        {
                            this.OnGroupHoldUpdate(code, addAmount);
                        }
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Puts the manager into Error, which blocks DoOpen and DoClose, and marks every WaitTrade
        /// sum Failed so DoReEntrust() can pick it up; Complete sums are left as they are, and no
        /// orders are cancelled here.
        /// </summary>
        public void StopAutoTrade()
        {
            this.Status = OAStatus.Error;
            foreach (OAGroupTradeSum groupTradeSum in this.GroupSumInfos)
            {
                if (groupTradeSum.ArbStatus == OptionGroupArbStatus.WaitTrade)
                {
                    groupTradeSum.ArbStatus = OptionGroupArbStatus.Failed;
                }
            }
        }
        /// <summary>
        /// 更新持仓
        /// </summary>
        /// <param name="groupSum"></param>
        /// <param name="code"></param>
        /// <param name="addAmount"></param>
        private void UpdateHold(OAGroupTradeSum groupSum, OAGroupTradeCode code, Int32 addAmount)
        {
            Int32 minCodeAmount = groupSum.OTGroupTradeCodes.Min(q => q.BusinessAmount);
            // Per-group quantity of this leg; GroupAmount is the positive batch size set at
            // placement, so the division yields 1 for option legs sent one per group.
            Int32 detailAmount = code.EntrustAmount / code.GroupAmount;
            if (code.BusinessAmount == minCodeAmount * detailAmount)
            {
                groupSum.GroupBusinessAmount = minCodeAmount;
                if (groupSum.GroupOCDirection == OptionGroupOCDirection.Open)
                {
                    this.GroupHoldAmount += (addAmount / detailAmount);
                    this.Template.ExposureAmount -= (addAmount / detailAmount);
                }
                else
                {
                    this.GroupHoldAmount -= (addAmount / detailAmount);
                    this.CloseEntrustAmount -= (addAmount / detailAmount);
                    if (this.GroupHoldAmount == 0)
                    {
                        this.Status = OAStatus.Completed;
                    }
                }
            }

            // Per-leg hold counters are updated on every fill, signed by the leg's BSFlag. Which
            // counters depend on the strategy name: parity splits underlying, call (matching
            // OptionTCodes[0]'s call code) and put; box splits four legs across OptionTCodes[0]
            // and [1]. Any other strategy updates only the group counters.
            Int32 bsFlag = code.BSFlag;
            if (this.CurrentStrategy.StrategyName == this.Template.PutCallParityStrategyName)
            {
                if (code.CodeType == OptionGroupCodeType.UnderlyingStock)
                {
                    groupSum.UnderlyingBusinessNum += addAmount;
                    this.UnderlyingHoldAmount += bsFlag * addAmount;
                }
                else
                {
                    // Any option leg other than OptionTCodes[0]'s call is counted as the put.
                    if (code.GroupCode == this.OptionTCodes[0].COptionCode.OptionCode)
                    {
                        groupSum.CallBusinessNum += addAmount;
                        this.CallHoldAmount += bsFlag * addAmount;
                        this.CallHoldStr = this.CallHoldAmount.ToString();
                    }
                    else
                    {
                        groupSum.PutBusinessNum += addAmount;
                        this.PutHoldAmount += bsFlag * addAmount;
                        this.PutHoldStr = this.PutHoldAmount.ToString();
                    }
                }
            }
            else if (this.CurrentStrategy.StrategyName == this.Template.BoxSpreadStrategyName)
            {
                if (code.GroupCode == this.OptionTCodes[0].COptionCode.OptionCode)
                {
                    groupSum.KsCallBusinessNum += addAmount;
                    this.KsCallHoldAmount += bsFlag * addAmount;
                    this.CallHoldStr = String.Format("spc {0}  kbc {1}", this.KsCallHoldAmount, this.KbCallHoldAmount);
                }
                else if (code.GroupCode == this.OptionTCodes[0].POptionCode.OptionCode)
                {
                    groupSum.KsPutBusinessNum += addAmount;
                    this.KsPutHoldAmount += bsFlag * addAmount;
                    this.PutHoldStr = String.Format("spc {0}  kbc {1}", this.KsPutHoldAmount, this.KbPutHoldAmount);
                }
                else if (code.GroupCode == this.OptionTCodes[1].COptionCode.OptionCode)
                {
                    groupSum.KbCallBusinessNum += addAmount;
                    this.KbCallHoldAmount += bsFlag * addAmount;
                    this.CallHoldStr = String.Format("spc {0}  kbc {1}", this.KsCallHoldAmount, this.KbCallHoldAmount);
                }
                else
                {
                    groupSum.KbPutBusinessNum += addAmount;
                    this.KbPutHoldAmount += bsFlag * addAmount;
                    this.PutHoldStr = String.Format("spc {0}  kbc {1}", this.KsPutHoldAmount, this.KbPutHoldAmount);
                }
            }
        }
        /// <summary>
        /// True only when both lists are non-null, equally long and match position by position on
        /// CodeName and BSDirection, so the same legs in a different order compare unequal.
        /// </summary>
        private Boolean CompareGroupCodes(List<OAGroupCode> oldGroupCodes, List<OAGroupCode> newGroupCodes)
        {
            if (oldGroupCodes == null || newGroupCodes == null || oldGroupCodes.Count() != newGroupCodes.Count())
            {
                return false;
            }
            for (int i = 0; i < oldGroupCodes.Count(); i++)
            {
                if (oldGroupCodes[i].CodeName == newGroupCodes[i].CodeName &&
                    oldGroupCodes[i].BSDirection == newGroupCodes[i].BSDirection)
                {
                    continue;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Logs through the container's LogRegion, so it needs SetContainer to have run.
        /// </summary>
        private void WriteLog(String msg, HSLogLevel logLevel)
        {
            ((OptionArbitrage)Container).LogRegion.AddLog(msg, logLevel);
        }
        /// <summary>
        /// Replays every entrust the parent's monitor already holds through the event queue, so
        /// fills and statuses known before this manager was attached reach its records.
        /// </summary>
        private void LoadAllEntrusts()
        {
            this.LoadFutuEntrusts();
            this.LoadStockEntrusts();
            this.LoadOptionEntrusts();
        }
        private void LoadFutuEntrusts()
        {
            // ToList takes a snapshot, so changes to the monitor collection during the loop do not
            // affect the enumeration.
            var futuEntrusts = this.m_Parent.EntrustMonitorRegion.FutuEntrustInfos.ToList<FutureEntrustQueryResponse>();
            if (futuEntrusts != null)
            {
                foreach (FutureEntrustQueryResponse entrust in futuEntrusts)
                {
                    this.EnqueueFutuReturn(entrust);
                }
            }
        }
        private void LoadStockEntrusts()
        {
            var stockEntrusts = this.m_Parent.EntrustMonitorRegion.StockEntrustInfos.ToList<StockEntrustQueryResponse>();
            if (stockEntrusts != null)
            {
                foreach (StockEntrustQueryResponse entrust in stockEntrusts)
                {
                    this.EnqueueStockReturn(entrust);

                }
            }
        }
        private void LoadOptionEntrusts()
        {
            var stockOptionEntrusts = this.m_Parent.EntrustMonitorRegion.StockOptionEntrustInfos.ToList<OptionEntrustItem>();
            if (stockOptionEntrusts != null)
            {
                foreach (OptionEntrustItem entrust in stockOptionEntrusts)
                {
                    this.EnqueueOptionReturn(entrust);

                }
            }
        }
        #endregion

        #region Public Methods
        public void CancelSubscribe()
        {
        }

        /// <summary>
        /// Routes each report by runtime type onto the matching queue; other response types are
        /// ignored.
        /// </summary>
        public void UpdateResponse(QueryResponse response)
        {
            if (response is StockEntrustQueryResponse)
            {
                this.EnqueueStockReturn(response as StockEntrustQueryResponse);
                return;
            }
            if (response is FutureEntrustQueryResponse)
            {
                this.EnqueueFutuReturn(response as FutureEntrustQueryResponse);
                return;
            }
            if (response is OptionEntrustItem)
            {
                this.EnqueueOptionReturn(response as OptionEntrustItem);
            }
        }

        /// <summary>
        /// The base call must come first so Container is set before it is cast to the parent and
        /// before the existing entrusts are replayed.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            this.m_Parent = (OptionArbitrage)Container;
            this.LoadAllEntrusts();
        }
        #endregion
    }

}
