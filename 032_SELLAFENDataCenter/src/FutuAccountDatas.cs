/*
 * Keeps a futures account's latest report for each order and adjusts its positions from those
 * reports. UpdateResponse checks each incoming order report against the stored one under the same
 * key. It drops reports that would move the order backwards and turns the rest into a
 * filled-amount change and a hanging-amount change. Those changes go to
 * OptionGroupChangeUpdateHoldInfo, which finds the buy-side or sell-side position for the contract
 * and edits its total, today and old hold and available amounts in place, or creates a position
 * for a first opening fill. The order dictionary and position bag are shared state that both
 * methods mutate.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using IuvAdapterMdl.Dict.Exchange;

namespace SELLAFEN.DataCenter
{
    public class FutuAccountDatas:AccoutDatas
    {
        /// <summary>
        /// The base constructor runs first; then the position bag, order dictionary and Monitor are
        /// created, so UpdateResponse and the position update can use them without null checks.
        /// </summary>
        public FutuAccountDatas()
            :base()
        {
            this.FutuHoldInfos = new ConcurrentBag<FutureHoldInfoQueryResponse>();
            this.EntrustInfos = new ConcurrentDictionary<string, FutureEntrustQueryResponse>();
            this.Monitor = new FutureInfoMonitor();
        }
        

        public FutureQryBalanceResponse AccountBalance { get; set; }
        /// <summary>
        /// Positions are found by a linear search on contract code and side, and the entries found
        /// are edited in place rather than replaced.
        /// </summary>
        public ConcurrentBag<FutureHoldInfoQueryResponse> FutuHoldInfos { get; set; }
        /// <summary>
        /// Holds the last accepted report per order, keyed by GetEntrustKey; each incoming report
        /// is compared with this entry to decide whether it is stale and how much it changed.
        /// </summary>
        public ConcurrentDictionary<string, FutureEntrustQueryResponse> EntrustInfos { get; set; }
        /// <summary>
        /// Returns the report when it was applied and null when it was judged stale. For a first
        /// report the change amounts are its full filled and hanging amounts; otherwise they are
        /// the difference from the stored report.
        /// </summary>
        public QueryResponse UpdateResponse(FutureEntrustQueryResponse entrust)
        {
            int oldBusinessAmount = 0;
            int oldHangAmount = 0;
            OptionGroupChangeType groupChange = OptionGroupChangeType.Create;
            FutureEntrustQueryResponse oldEntrustRef;
            string key = entrust.GetEntrustKey();
            bool IsNeedUpdate = true;
            // A key not yet present gets the incoming report, and oldEntrustRef stays null, which
            // marks the report as new below.
            if (!EntrustInfos.TryGetValue(key, out oldEntrustRef))
            {
                EntrustInfos.TryAdd(key, entrust);
            }
            
            if (oldEntrustRef == null)
            {

                oldBusinessAmount = entrust.BusinessAmount;
                oldHangAmount = entrust.GetHangAmount();
                EntrustInfos.TryUpdate(key, entrust, oldEntrustRef);
            }
            else
            {

                // A report is stale if its status level is below the stored one or its filled
                // amount is smaller; either condition alone blocks the update, so an out-of-order
                // report cannot undo progress already recorded.
                if (ArbitrageHelper.GetStockStatusLevel(oldEntrustRef) > ArbitrageHelper.GetStockStatusLevel(entrust))
                {
                    IsNeedUpdate = false;
                }
                if (oldEntrustRef.BusinessAmount > entrust.BusinessAmount)
                {
                    IsNeedUpdate = false;
                }

                if(IsNeedUpdate)
                {
                    // Example: stored filled 2 with hang 3, new report filled 5 with hang 0 gives
                    // a fill change of 3 and a hang change of -3.
                    oldBusinessAmount = entrust.BusinessAmount - oldEntrustRef.BusinessAmount;
                    oldHangAmount = entrust.GetHangAmount() - oldEntrustRef.GetHangAmount();
                    groupChange = OptionGroupChangeType.Modify;
                    EntrustInfos.TryUpdate(key, entrust, oldEntrustRef);
                }

            }
            var aaaa = EntrustInfos[key];
            // Only accepted reports reach the position update, so a rejected stale report changes
            // neither the stored order nor any position.
            if (IsNeedUpdate)
            {
                OptionGroupChangeUpdateHoldInfo(entrust, oldBusinessAmount, oldHangAmount, groupChange);
                return entrust;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 强制修改成交及持仓信息
        /// </summary>
        private void OptionGroupChangeUpdateHoldInfo(FutureEntrustQueryResponse entrust, int businessAmout, int oldHangAmount, OptionGroupChangeType groupChange)
        {

            {
                // Nothing is done unless there is new fill or the hanging amount moved; a repeated
                // report with both changes zero leaves positions alone.
                if (businessAmout > 0 || oldHangAmount != 0)
                {
                    // Buy-to-open and sell-to-close both map to the buy-side position, and every
                    // other combination maps to the sell side. Example: a sell order with
                    // CloseToday reduces the buy-side position it closes.
                    EntrustBS entrustBS = ((entrust.EntrustBS == EntrustBS.EntrustBuy && entrust.FuturesDirection == FuturesDirection.Open) || (entrust.EntrustBS == EntrustBS.EntrustSell && (entrust.FuturesDirection == FuturesDirection.CloseToday || entrust.FuturesDirection == FuturesDirection.CloseHistory))) ? EntrustBS.EntrustBuy : EntrustBS.EntrustSell;

                    FutureHoldInfoQueryResponse holdInfo = FutuHoldInfos.FirstOrDefault(p => p.ContractCode == entrust.ContractCode && p.EntrustBS == entrustBS);
                
                    if (holdInfo != null)
                    {

                        // Opening fills add the fill change to the total and today hold and
                        // available amounts, then return at once, skipping the hang handling and
                        // the clamping below.
                        if (entrust.FuturesDirection == FuturesDirection.Open)
                        {
                            holdInfo.HoldAmount += businessAmout;
                            holdInfo.TodayHoldAmount += businessAmout;//当日持仓数据
                            holdInfo.EnableAmount += businessAmout;
                            holdInfo.TodayEnableAmount += businessAmout;
                            return;
                        }
                        else
                        {
                            // Closing fills lower the total hold, then take the same reduction
                            // from either the old or the today hold.
                            holdInfo.HoldAmount -= businessAmout;
                            #region 可用数量
                            // For ExchangeType_E.StockOption the close direction decides which
                            // part shrinks; for other exchange types the old part is used up
                            // first.
                            if (entrust.ExchangeType == ExchangeType_E.StockOption)
                            {
                                if (entrust.FuturesDirection == FuturesDirection.CloseHistory)
                                {
                                    holdInfo.OldHoldAmount -= businessAmout;
                                }
                                else
                                {
                                    holdInfo.TodayHoldAmount -= businessAmout;
                                }
                            }
                            else
                            {
                                // Example: old hold 3 and a fill change of 5: all 3 come from old
                                // hold, leaving it 0, and the other 2 come off today hold.
                                if (holdInfo.OldHoldAmount >= businessAmout)
                                {
                                    holdInfo.OldHoldAmount-= businessAmout;
                                }
                                else
                                {
                                    var todayChange = ( businessAmout- holdInfo.OldHoldAmount);
                                    holdInfo.TodayHoldAmount -= todayChange;
                                    holdInfo.OldHoldAmount = 0;
                                }
                            }
                            #endregion
                        }
                        #region 撤销则更新可用数量
                        // Available amounts move by the hang change only when the fill change is
                        // zero, so only the hanging amount moved; this is reached only for closing
                        // orders, since opening ones returned above. A positive hang change
                        // reserves quantity and a negative one frees it.
                        if (businessAmout == 0)
                        {
                            holdInfo.EnableAmount -= oldHangAmount;

                            #region 可用数量
                            if (entrust.ExchangeType == ExchangeType_E.StockOption)
                            {
                                if (entrust.FuturesDirection == FuturesDirection.CloseHistory)
                                {
                                    holdInfo.OldEnableAmount -= oldHangAmount;
                                }
                                else
                                {
                                    holdInfo.TodayEnableAmount -= oldHangAmount;
                                }
                            }
                            else
                            {
                                // A positive hang change reserves old available first. Example:
                                // old enable 2 and hang 5: old enable becomes 0 and today enable
                                // drops by 3.
                                if (oldHangAmount > 0)
                                {
                                    if (holdInfo.OldEnableAmount >= oldHangAmount)
                                    {
                                        holdInfo.OldEnableAmount -= oldHangAmount;
                                    }
                                    else
                                    {
                                        var todayChange =(oldHangAmount - holdInfo.OldEnableAmount);
                                        holdInfo.TodayEnableAmount -= todayChange;
                                        holdInfo.OldEnableAmount = 0;
                                    }
                                }
                                else
                                {
                                    // A negative hang change frees quantity. It goes back into
                                    // today's available up to today's unreserved room, and any
                                    // remainder is added to the previous-day available amount.
                                    // Example: today hold 10, today enable 6, hang -5: room 4 is
                                    // less than 5, so old enable grows by 1 and today enable
                                    // becomes 10.
                                    if (holdInfo.TodayHoldAmount-holdInfo.TodayEnableAmount >= Math.Abs(oldHangAmount))
                                    {
                                        holdInfo.TodayEnableAmount -= oldHangAmount;
                                    }
                                    else
                                    {
                                        var old=(Math.Abs(oldHangAmount) - (holdInfo.TodayHoldAmount - holdInfo.TodayEnableAmount));
                                        holdInfo.OldEnableAmount += old;
                                        holdInfo.TodayEnableAmount = holdInfo.TodayHoldAmount;
                                    }
                                }
                            }
                            #endregion
                        }
                        #endregion
                        // The clamping below keeps every amount at zero or above and every
                        // available amount at most its matching hold amount, for the total and for
                        // the today and old parts.
                        if (holdInfo.EnableAmount < 0)
                        {
                            holdInfo.EnableAmount = 0;
                        }
                        if (holdInfo.HoldAmount < 0)
                        {
                            holdInfo.HoldAmount = 0;
                        }
                        if (holdInfo.TodayEnableAmount < 0)
                        {
                            holdInfo.TodayEnableAmount = 0;
                        }
                        if (holdInfo.TodayHoldAmount < 0)
                        {
                            holdInfo.TodayHoldAmount = 0;
                        }
                        if (holdInfo.OldEnableAmount < 0)
                        {
                            holdInfo.OldEnableAmount = 0;
                        }
                        if (holdInfo.OldHoldAmount < 0)
                        {
                            holdInfo.OldHoldAmount = 0;
                        }
                        //总量
                        if (holdInfo.EnableAmount > holdInfo.HoldAmount)
                        {
                            holdInfo.EnableAmount = holdInfo.HoldAmount;
                        }

                        //分部进行检查
                        if (holdInfo.TodayEnableAmount > holdInfo.TodayHoldAmount)
                        {
                            holdInfo.TodayEnableAmount = holdInfo.TodayHoldAmount;
                        }
                        if (holdInfo.OldEnableAmount > holdInfo.OldHoldAmount)
                        {
                            holdInfo.OldEnableAmount = holdInfo.OldHoldAmount;
                        } 
                    }
                    else
                    {

                        // With no matching position, one is made only for an opening order that
                        // has some filled amount; closing reports and unfilled orders leave the
                        // bag unchanged.
                        if (entrust.BusinessAmount > 0)
                        {

                            {
                                if (entrust.FuturesDirection == FuturesDirection.Open)
                                {
                                    // The new position takes the report's cumulative filled amount
                                    // as its total and today hold and available amounts, and its
                                    // fill price as opening price, with margin and profit zero and
                                    // the old parts left at their defaults.
                                    holdInfo = new FutureHoldInfoQueryResponse()
                                    {
                                        ContractCode = entrust.ContractCode,
                                        EntrustBS = (entrust.EntrustBS == EntrustBS.EntrustBuy ? EntrustBS.EntrustBuy : EntrustBS.EntrustSell),
                                        HoldAmount = entrust.BusinessAmount,
                                        EnableAmount = entrust.BusinessAmount,
                                        TodayHoldAmount = entrust.BusinessAmount,
                                        TodayEnableAmount = entrust.BusinessAmount,
                                        OpenPrice = entrust.BusinessPrice,
                                        Margin = 0,
                                        HoldProfit=0
                                    };
                                    this.FutuHoldInfos.Add(holdInfo);
                                }
                            }

                        }
                    }
                }
            }


        }
        }
        
    }
