/*
 * Tracks an option account: the latest report for each order and its covered-call positions.
 * UpdateResponse compares each order report with the stored one under its key, returns null for
 * stale or repeated reports, and passes the filled and hanging changes of accepted ones to
 * OptionGroupChangeUpdateHoldInfo. That method edits the covered-call position for the option code
 * in place, or adds a new one for a first opening fill. The order dictionary and position bag are
 * shared by both methods.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace SELLAFEN.DataCenter
{
    public class OptionAccountDates:AccoutDatas
    {
        /// <summary>
        /// The base constructor runs first, then the position bag and order dictionary are created
        /// empty.
        /// </summary>
        public OptionAccountDates()
            : base()
        {
            this.OptionHoldInfos = new ConcurrentBag<OptionHoldItem>();
            this.OptionEntrustInfos = new ConcurrentDictionary<string, OptionEntrustItem>();
        }

        public ConcurrentDictionary<string, QueryResponse> OrderDic { get; set; }

        public OptionAssetItem AccountBalance { get; set; }

        public ConcurrentBag<OptionHoldItem> OptionHoldInfos { get; set; }
        /// <summary>
        /// Holds the last accepted report per order, keyed by GetEntrustKey, against which each new
        /// report is compared.
        /// </summary>
        public ConcurrentDictionary<string, OptionEntrustItem> OptionEntrustInfos { get; set; }

        /// <summary>
        /// Follows the same stale-report rules as the futures version: lower status level or
        /// smaller filled amount returns null, and so does a repeat of a filled report. Otherwise
        /// the changes since the stored report are applied to holdings.
        /// </summary>
        public QueryResponse UpdateResponse(OptionEntrustItem entrust)
        {
            int oldBusinessAmount = 0;
            int oldHangAmount = 0;
            OptionGroupChangeType groupChange = OptionGroupChangeType.Create;
            OptionEntrustItem oldEntrustRef;
            string key = entrust.GetEntrustKey();
            bool IsNeedUpdate = true;
            OptionEntrustInfos.TryGetValue(key, out oldEntrustRef);
            if (!OptionEntrustInfos.TryGetValue(key, out oldEntrustRef))
            {
               OptionEntrustInfos.TryAdd(key, entrust);
            }
            
            // A report under a new key counts in full: its whole filled and hanging amounts become
            // the changes passed on.
            if (oldEntrustRef == null)
            {

                oldBusinessAmount = entrust.BusinessAmount;
                oldHangAmount = entrust.GetHangAmount();
                OptionEntrustInfos.TryUpdate(key, entrust, oldEntrustRef);
            }
            else
            {

                if (ArbitrageHelper.GetStockStatusLevel(oldEntrustRef) > ArbitrageHelper.GetStockStatusLevel(entrust))
                {
                    IsNeedUpdate = false;
                }
                if (oldEntrustRef.BusinessAmount > entrust.BusinessAmount)
                {
                    IsNeedUpdate = false;
                }
                // A repeat of a filled report (the order's report after its fill's) is skipped, as
                // the stock version skips it, so a fill reaches the listeners once.
                else if (oldEntrustRef.BusinessAmount == entrust.BusinessAmount && entrust.BusinessAmount > 0 && Math.Abs(oldEntrustRef.BusinessBalance - entrust.BusinessBalance) < 0.00000001 && Math.Abs(oldEntrustRef.BusinessPrice - entrust.BusinessPrice) < 0.00000001 && oldEntrustRef.EntrustStatus == entrust.EntrustStatus)
                {
                    IsNeedUpdate = false;
                }

                if (IsNeedUpdate)
                {
                    // Example: stored filled 4 and new filled 6 give a fill change of 2; the hang
                    // change is found the same way from GetHangAmount.
                    oldBusinessAmount = entrust.BusinessAmount - oldEntrustRef.BusinessAmount;
                    oldHangAmount = entrust.GetHangAmount() - oldEntrustRef.GetHangAmount();
                    groupChange = OptionGroupChangeType.Modify;
                    OptionEntrustInfos.TryUpdate(key, entrust, oldEntrustRef);
                }

            }
            // Rejected reports return null and touch neither positions nor the stored order.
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
        private void OptionGroupChangeUpdateHoldInfo(OptionEntrustItem entrust, int businessAmout, int oldHangAmount, OptionGroupChangeType groupChange)
        {

            {
                // A call with neither a fill change nor a hang change leaves positions alone.
                if (businessAmout > 0 || oldHangAmount != 0)
                {
                    // Only covered-call positions are looked up, matched by option code alone; the
                    // first match in the bag is the one edited.
                    OptionHoldItem holdInfo = OptionHoldInfos.FirstOrDefault(p => p.OptionCode == entrust.OptionCode && p.HoldType == OptionHoldDirection.CoverdCall);
                    if (holdInfo != null)
                    {

                        // An opening order adds the fill change to the hold, current and enable
                        // amounts, and any other direction subtracts it from all three; the hang
                        // change plays no part in these amounts.
                        if (entrust.EntrustOC == FuturesDirection.Open)
                        {
                            holdInfo.HoldAmount += businessAmout;
                            holdInfo.CurrentAmount += businessAmout;
                            holdInfo.EnableAmount += businessAmout;
                        }
                        else
                        {
                            holdInfo.HoldAmount -= businessAmout;
                            holdInfo.CurrentAmount -= businessAmout;
                            holdInfo.EnableAmount -= businessAmout;
                        }


                    }
                    else
                    {

                        // A holding is created only for a filled opening order, with its codes,
                        // covered-call type and the fill change as its amounts.
                        if (entrust.BusinessAmount > 0)
                            {

                                if (entrust.EntrustOC == FuturesDirection.Open)
                                {
                                    holdInfo = new OptionHoldItem()
                                    {
                                        ContractCode = entrust.ContractCode,
                                        OptionCode = entrust.OptionCode,
                                        HoldType = OptionHoldDirection.CoverdCall,
                                        HoldAmount = businessAmout,
                                        CurrentAmount = businessAmout,
                                        EnableAmount = businessAmout
                                    };
                                    this.OptionHoldInfos.Add(holdInfo);
                                }
                            }
                        }
                    
                }
            }

        }
    }
}
