/*
 * Schedules the automatic withdrawal of orders at a set time of day. AddWithdrawOrderTimer keeps
 * one timer per order key, created from a per-exchange OperationQueue that is itself created on
 * first use. It sets the timer to fire after the gap between the order's insert and expire times,
 * and a second call for the same key only reschedules. TryRemoveWithdrawOrder drops the key's
 * timer from the map and from its exchange queue. GenerateExpireDateTime turns a time-of-day
 * setting into the next matching moment.
 */
using Prironor.Common.Utilities;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Prironor.Plugin.Trade.Common
{
    public class WithdrawOrderTimer
    {
        public static WithdrawOrderTimer Instance = new WithdrawOrderTimer();

        /// 全局锁，写队列时
        private static Object lockObj = new Object();

        /// <summary>
        /// 撤单队列定时器字典，理论上每个交易所都是唯一的，带有交易所编码
        /// </summary>
        private ConcurrentDictionary<BusinessOrderKey, IOperationTimer> timerOperationDic;

        /// <summary>
        /// 撤单队列字典，理论上每个交易所都是唯一的，带有交易所编码
        /// </summary>
        private ConcurrentDictionary<string, OperationQueue<WithdrawOrderParam>> exchangeTypeOperationQueue;

        public WithdrawOrderTimer()
        {
            this.timerOperationDic = new ConcurrentDictionary<BusinessOrderKey, IOperationTimer>();
            this.exchangeTypeOperationQueue = new ConcurrentDictionary<string, OperationQueue<WithdrawOrderParam>>();
        }

        /// <summary>
        /// Takes only the hour, minute and second of settingTime and places them on the date of
        /// currentDateTime; a result at or before now rolls to the next day. With now at 14:30:00,
        /// a setting of 15:00:00 gives today 15:00:00, while 09:00:00 or 14:30:00 gives tomorrow at
        /// that time.
        /// </summary>
        public DateTime GenerateExpireDateTime(DateTime currentDateTime, DateTime settingTime)
        {
            DateTime result;

            DateTime dueDateTime = currentDateTime.Date;
            dueDateTime = dueDateTime.AddHours(settingTime.Hour);
            dueDateTime = dueDateTime.AddMinutes(settingTime.Minute);
            result = dueDateTime.AddSeconds(settingTime.Second);

            if (result <= currentDateTime)
            {
                result = result.AddDays(1);
            }

            return result;
        }

        public void AddWithdrawOrderTimer(OperationQueue<WithdrawOrderParam>.OperationCallback callback, WithdrawOrderParam state, DateTime expire)
        {
            try
            {
                // Lookup, creation and registration of the timer and its queue happen under
                // lockObj, so two concurrent adds for one key cannot create two timers.
                lock (lockObj)
                {
                    IOperationTimer operationTimer;

                    if (!timerOperationDic.TryGetValue(state.BusinessOrderKey, out operationTimer))
                    {
                        OperationQueue<WithdrawOrderParam> operationQueue;
                        if (!exchangeTypeOperationQueue.TryGetValue(state.RspQryOrder.ExchangeType, out operationQueue))
                        {
                            operationQueue = new OperationQueue<WithdrawOrderParam>(state.RspQryOrder.ExchangeType);
                            exchangeTypeOperationQueue.TryAdd(state.RspQryOrder.ExchangeType, operationQueue);
                        }

                        // The callback and state reach only a newly created timer; for a key
                        // already present they are not handed on, and only the delay below
                        // changes.
                        operationTimer = operationQueue.CreateTimer(callback, state);
                        timerOperationDic.TryAdd(state.BusinessOrderKey, operationTimer);

                        NLogger.LogBusiInfo($"新增定时撤单 委托号 {state.RspQryOrder.EntrustNo} 资金账号 {state.BusinessOrderKey.FundAccount} 撤单时间 {state.ExpireTime.ToString("yyyy-MM-dd HH:mm:ss")}", ""); 
                    }
                    else
                    {
                        NLogger.LogBusiInfo($"调整定时撤单 委托号 {state.RspQryOrder.EntrustNo} 资金账号 {state.BusinessOrderKey.FundAccount} 撤单时间 {state.ExpireTime.ToString("yyyy-MM-dd HH:mm:ss")}", "");
                    }

                    // The delay is ExpireTime minus InsertTime in milliseconds, truncated to int,
                    // not the time left from now: insert 14:30:00 and expire 15:00:00 give
                    // 1,800,000.
                    operationTimer.Change((int)(state.ExpireTime - state.InsertTime).TotalMilliseconds, -1);
                }
            }
            catch (Exception e)
            {
                NLogger.LogSysError("加载定时撤单报错 error: " + e.Message + "\n" + e.StackTrace, "WithdrawOrderTimer.AddWithdrawOrderTimer");
            }
        }

        /// <summary>
        /// Removes the key's timer from the map first, then from the exchange's queue. exchangeType
        /// must be the one used when the timer was added; otherwise the timer leaves the map but
        /// stays in its queue, and an error is logged. A missing key only logs an error, and logMsg
        /// is appended to the success log.
        /// </summary>
        public bool TryRemoveWithdrawOrder(BusinessOrderKey businessOrderKey, string exchangeType, string logMsg = "")
        {
            bool result = false;

            try
            {
                IOperationTimer operationTimer;

                if (timerOperationDic.TryRemove(businessOrderKey, out operationTimer))
                {
                    OperationQueue<WithdrawOrderParam> operationQueue;
                    if (!exchangeTypeOperationQueue.TryGetValue(exchangeType, out operationQueue))
                    {
                        NLogger.LogSysError("移除定时撤单失败,无法找到当前交易所定时撤单队列 exchangeType: " + exchangeType + "EntrustNo:+" + businessOrderKey.EntrustNo, "WithdrawOrderTimer.TryRemoveWithdrawOrder");
                    }
                    else
                    {
                        operationQueue.RemoveTimer(operationTimer);
                        NLogger.LogBusiInfo($"移除定时撤单 委托号 {businessOrderKey.EntrustNo} 资金账号 {businessOrderKey.FundAccount} {logMsg}", "");
                    }
                }
                else
                {
                    NLogger.LogSysError("移除定时撤单失败,移除撤单对象失败 exchangeType: " + exchangeType + "EntrustNo:+" + businessOrderKey.EntrustNo, "WithdrawOrderTimer.TryRemoveWithdrawOrder");
                }
            }
            catch (Exception e)
            {
                NLogger.LogSysError("移除定时撤单报错 error: " + e.Message + "\n" + e.StackTrace, "WithdrawOrderTimer.TryRemoveWithdrawOrder");
            }

            return result;
        }
    }

    /// <summary>
    /// State for one scheduled withdrawal: the order key, the order row, and the insert and expire
    /// times whose difference sets the timer delay.
    /// </summary>
    public class WithdrawOrderParam
    {
        public BusinessOrderKey BusinessOrderKey;

        public RspQryOrder RspQryOrder;
    
        public DateTime InsertTime { get; set; }

        public DateTime ExpireTime { get; set; }
    }
}
