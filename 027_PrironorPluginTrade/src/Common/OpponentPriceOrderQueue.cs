/*
 * Holds orders waiting to be repriced at the opponent price, grouped by contract, and acts on them
 * when a quote snapshot for that contract arrives. AddOpponentPriceOrder files an order under its
 * code and exchange type, subscribes QuoteReceived to the snapshot notification, and requests a
 * quote. QuoteReceived takes the contract's whole group out of the map, skips orders older than
 * six seconds of exchange time, and hands the rest to InvokeOrderChangeHandle, which asks the user
 * on the UI thread and opens the price-change view. CheckEventAttch then prunes stale orders of
 * other contracts and unsubscribes once nothing is left. The map, the subscription flag and the
 * subscription itself are guarded by lockObj.
 */
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Plugin.Trade.View;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Windows;

namespace Prironor.Plugin.Trade.Common
{
    public class OpponentPriceOrderQueue
    {
        /// <summary>
        /// Shared instance used by callers; the map and the flag belong to the instance, while
        /// lockObj is static.
        /// </summary>
        public static OpponentPriceOrderQueue Instance = new OpponentPriceOrderQueue();

        /// 全局锁，写队列时
        private static Object lockObj = new Object();

        /// 按行情推送进行改单
        private ConcurrentDictionary<string, ConcurrentDictionary<BusinessOrderKey, OpponentPriceOrderParam>> ordersToChangingDic
            = new ConcurrentDictionary<string, ConcurrentDictionary<BusinessOrderKey, OpponentPriceOrderParam>>();

        /// <summary>
        /// True while QuoteReceived is subscribed to RspQryHQSnapshotNotify; it is read and written
        /// only under lockObj, so the handler is attached at most once and detached only when the
        /// map is empty.
        /// </summary>
        private bool EventAttached = false;

        public void AddOpponentPriceOrder(string code, string exchangType, OpponentPriceOrderParam opponentPriceOrderParam)
        {
            // A null order or an empty code or exchange type is ignored silently: nothing is
            // queued and no quote is requested.
            if (opponentPriceOrderParam == null || string.IsNullOrEmpty(code) || string.IsNullOrEmpty(exchangType))
            {
                return;
            }

            try
            {
                lock (lockObj)
                {
                    //插入改单队列
                    string key = code + "_" + exchangType;

                    // Orders are grouped under the key code + "_" + exchange type, so code ABC on
                    // exchange X gives "ABC_X"; QuoteReceived builds the same key from the
                    // snapshot, so both sides must use identical strings.
                    ConcurrentDictionary<BusinessOrderKey, OpponentPriceOrderParam> opponentPriceOrderParamDic;
                    // Lookup and insertion happen under lockObj, so QuoteReceived cannot remove
                    // this group between the lookup and the add below.
                    if (!ordersToChangingDic.TryGetValue(key, out opponentPriceOrderParamDic))
                    {
                        opponentPriceOrderParamDic = new ConcurrentDictionary<BusinessOrderKey, OpponentPriceOrderParam>();

                        if (!ordersToChangingDic.TryAdd(key, opponentPriceOrderParamDic))
                        {
                            NLogger.LogSysWarn("添加失败 key: " + key, "OpponentPriceOrderQueue.AddOpponentPriceOrder");
                        }
                    }

                    // A second add for the same BusinessOrderKey is rejected and logged, and the
                    // order already queued keeps its InsertTime; a quote is still requested.
                    if (!opponentPriceOrderParamDic.TryAdd(opponentPriceOrderParam.BusinessOrderKey, opponentPriceOrderParam))
                    {
                        NLogger.LogSysWarn("添加失败 EntrustNo: " + opponentPriceOrderParam.BusinessOrderKey, "OpponentPriceOrderQueue.AddOpponentPriceOrder");
                    }

                    //行情推送结果进行处理
                    if (!EventAttached)
                    {
                        // CheckEventAttch clears this flag when it unsubscribes, so the first add
                        // after the map empties subscribes again.
                        EventAttached = true;
                        ClientService.GetInstance().RspQryHQSnapshotNotify += new Action<RspQryHQSnapshot, bool>(QuoteReceived);
                    }

                    //发送请求合约行情的请求
                    ClientService.GetInstance().ReqQuoteQry(code, exchangType);
                }
            }
            catch (Exception e)
            {
                // Any exception from the lookup, the subscription or the quote request is logged
                // and swallowed; by then the order may already be queued.
                NLogger.LogSysError("加载对手价下单入队列 error: " + e.Message, "OpponentPriceOrderQueue.AddOpponentPriceOrder");
            }
        }

        /// <summary>
        /// Handles every snapshot the same way, since isPush is not read; snapshots without a code
        /// or exchange type are ignored.
        /// </summary>
        private void QuoteReceived(RspQryHQSnapshot rspData, bool isPush)
        {
            if (rspData == null || string.IsNullOrEmpty(rspData.Code) || string.IsNullOrEmpty(rspData.ExchangeType))
            {
                return;
            }
            try
            {
                //行情推送的合约key
                string key = rspData.Code + "_" + rspData.ExchangeType;

                //获取改单队列
                ConcurrentDictionary<BusinessOrderKey, OpponentPriceOrderParam> opponentPriceDic;
                bool removed;
                lock (lockObj)
                {
                    // The whole group is taken out under lockObj, so each queued order is handled
                    // by at most one snapshot; an order added after this point starts a new group
                    // that waits for the next snapshot.
                    removed = ordersToChangingDic.TryRemove(key, out opponentPriceDic);
                }
                // No group for this contract means the snapshot is not for a queued contract, and
                // CheckEventAttch is not run.
                if (!removed)
                {
                    return;
                }

                if (!opponentPriceDic.IsEmpty)
                {
                    // Orders expire when inserted six seconds or more before the current exchange
                    // time: with exchange time 10:00:10 the cut-off is 10:00:04, so an order
                    // inserted at 10:00:04 is dropped and logged while one at 10:00:05 is
                    // repriced. InsertTime must be on the same clock for this comparison to hold.
                    DateTime delayedTime = PublicDataService.GetInstance().GetCurrentExchangeTime("").AddSeconds(-6);
                    foreach (KeyValuePair<BusinessOrderKey, OpponentPriceOrderParam> item in opponentPriceDic)
                    {
                        if (item.Value.InsertTime <= delayedTime)
                        {
                            NLogger.LogBusiError("按对手价改单超时, 委托号:" + item.Key.EntrustNo + ",资金账号:" + item.Key.FundAccount, "");
                            continue;
                        }
                        //调用改单
                        InvokeOrderChangeHandle(delayedTime, rspData, item.Value.RspQryOrder);
                    }

                    // Runs only when the removed group was non-empty, and reuses the same cut-off
                    // to purge the stale orders of other contracts.
                    CheckEventAttch(delayedTime);
                }
            }
            catch (Exception e)
            {
                NLogger.LogSysError("QuoteReceived error: " + e.Message, "OpponentPriceOrderQueue.QuoteReceived");
            }
        }

        /// <summary>
        /// Computes the opponent price for one order and, if it differs from the order price,
        /// queues a confirmation and the price-change view on the UI dispatcher; an order whose
        /// code or exchange type differs from the snapshot's does nothing.
        /// </summary>
        private void InvokeOrderChangeHandle(DateTime delayedTime, RspQryHQSnapshot rspData, RspQryOrder item)
        {
            if (rspData.Code.Equals(item.EntrustCode) && rspData.ExchangeType.Equals(item.ExchangeType))
            {
                double opponentPrice = 0;
                // EntrustBs '1' is treated as a buy and repriced to the sell price; any other
                // value is repriced to the buy price. Both are rounded to the snapshot's Digits,
                // so 3512.46 with Digits 1 becomes 3512.5.
                if (item.EntrustBs == '1') //委托买，当前价格：委托价格为卖价一
                {
                    opponentPrice = Math.Round(rspData.SalePx, rspData.Digits);
                }
                else//委托卖，当前价格：委托价格为买价一
                {
                    opponentPrice = Math.Round(rspData.BuyPx, rspData.Digits);
                }

                //显示改单确认
                StringBuilder builder = new StringBuilder();

                builder.AppendLine($"{ResourceUtility.LoadString("strEntrustNoMsg")}：{item.EntrustNo}");
                builder.AppendLine($"{ResourceUtility.LoadString("strOrigOpponentPrice")}：{item.EntrustPrice}");
                builder.AppendLine($"{ResourceUtility.LoadString("strNewOpponentPrice")}：{opponentPrice}");
                string titleStr = ResourceUtility.LoadString("strChangeOrderByOpponentPriceConfirm");

                // Exact double comparison against the rounded opponent price; when they are equal
                // nothing is shown and the order stays as it is.
                if (item.EntrustPrice == opponentPrice)
                {
                    NLogger.LogBusiWarn("当前委托价格与对手价一样,无需改单, 委托号:" + item.Key.EntrustNo + ",资金账号:" + item.Key.FundAccount + ",对手价格:" + opponentPrice, "");
                    return;
                }

                // BeginInvoke queues the dialog and the view onto the application's UI dispatcher
                // and returns at once, so the loop in QuoteReceived does not wait for the user.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // The confirmation appears only while OpponentPriceOrderPrompt is on.
                    // Declining leaves the order unchanged, and clearing promptAgain turns the
                    // prompt off for later orders.
                    if (ConfigManager.GetInstance().BizConfig.OpponentPriceOrderPrompt)
                    {
                        var win = new MTOrderConfirmDialog(titleStr, builder.ToString(), "");
                        var result = win.ShowModal();

                        if (!result)
                        {
                            return;
                        }

                        if (!win.promptAgain)
                        {
                            ConfigManager.GetInstance().BizConfig.OpponentPriceOrderPrompt = false;
                        }
                    }

                    var instance = PriceChangeModel.GetInstance();
                    PriceChangeView findForm = null;
                    // With no PriceChangeModel instance, the view gets the order and price through
                    // its constructor; otherwise a plain view receives them through setInfo. In
                    // both cases OtherVmAction follows.
                    if (instance == null)
                    {
                        findForm = new View.PriceChangeView(item, opponentPrice);
                    }
                    else
                    {
                        findForm = new View.PriceChangeView();
                        findForm.setInfo(item, opponentPrice);
                    }
                    findForm.OtherVmAction();
                }));
            }
        }

        /// <summary>
        /// Sweeps every remaining group: it removes orders at or before the cut-off, drops groups
        /// left empty, and unsubscribes QuoteReceived once the map is empty.
        /// </summary>
        private void CheckEventAttch(DateTime delayedTime)
        {
            if (ordersToChangingDic.Count > 0)
            {
                List<string> removeKeys1 = new List<string>();

                foreach (var opponentPriceBusinessDic in ordersToChangingDic)
                {
                    OpponentPriceOrderParam businessOrderParam;

                    List<BusinessOrderKey> removeKeys2 = new List<BusinessOrderKey>();
                    foreach (var opponentPriceBusiness in opponentPriceBusinessDic.Value)
                    {
                        // Same rule as in QuoteReceived: an order exactly at the cut-off counts as
                        // expired.
                        if (opponentPriceBusiness.Value.InsertTime <= delayedTime)
                        {
                            removeKeys2.Add(opponentPriceBusiness.Key);
                        }
                    }

                    // Keys are collected first and removed afterwards, so the group is not changed
                    // while it is being enumerated.
                    foreach (var removeKey in removeKeys2)
                    {
                        if (!opponentPriceBusinessDic.Value.TryRemove(removeKey, out businessOrderParam))
                        {
                            NLogger.LogSysError("移除失败, EntrustNo:" + removeKey.EntrustNo + ",FundAccount:" + removeKey.FundAccount, "OpponentPriceOrderQueue.CheckEventAttch");
                        }
                    }

                    if (opponentPriceBusinessDic.Value.IsEmpty)
                    {
                        removeKeys1.Add(opponentPriceBusinessDic.Key);
                    }
                }

                ConcurrentDictionary<BusinessOrderKey, OpponentPriceOrderParam> tempDic;
                foreach (var removeKey in removeKeys1)
                {
                    // Under the lock, and only while still empty, so an order just added to this
                    // contract's queue is not dropped with it.
                    lock (lockObj)
                    {
                        if (ordersToChangingDic.TryGetValue(removeKey, out tempDic) && tempDic.IsEmpty)
                        {
                            ordersToChangingDic.TryRemove(removeKey, out tempDic);
                        }
                    }
                }
            }

            lock (lockObj)
            {
                if (ordersToChangingDic.IsEmpty)
                {
                    // Delegate removal matches by target and method, so this new delegate over
                    // QuoteReceived removes the one added in AddOpponentPriceOrder; it is done
                    // under lockObj together with the flag, so a concurrent add sees both in step.
                    ClientService.GetInstance().RspQryHQSnapshotNotify -= new Action<RspQryHQSnapshot, bool>(QuoteReceived);
                    EventAttached = false;
                }
            }
        }
    }

    /// <summary>
    /// A queued order: its key, the order row used for repricing, and the time it was queued, which
    /// is compared against the exchange-time cut-off.
    /// </summary>
    public class OpponentPriceOrderParam
    {
        public BusinessOrderKey BusinessOrderKey;

        public RspQryOrder RspQryOrder;
    
        public DateTime InsertTime { get; set; }
    }
}
