/*
 * Keeps the in-memory day trades and orders for every logged-in account, and turns pushed returns
 * and paged query results into updates of them. Pushed trade and order returns and query records
 * all end in UpdateTradeItem or UpdateOrderItem. These put a delegate on one serial work queue, so
 * inserts and merges run one at a time in arrival order, while the public getters read under two
 * spin locks. A trade that arrives before its order is parked by match key and applied once the
 * order is added. Legs of a combination order are collected per entrust number and fund account,
 * paired when their cumulative amounts are equal, and sent on as one combined fill after the order
 * itself has been pushed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Prironor.Api.TradeApi.Mgr;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Common.Config;
using Prironor.Log;
using Prironor.Common.Extend;
using Prironor.Api.TradeApi.Api;
using Prironor.Common.Converters;
using Prironor.Common.Utilities;
using System.Threading;
using Prironor.DataModel.TradeCmd;

namespace Prironor.Business.Core.Services
{
    public class TradeOrderMgr
    {
        /// <summary>
        /// Lazy with its default thread-safe mode creates exactly one instance even if several
        /// threads call GetInstance first, so the constructor's event subscription also happens
        /// only once.
        /// </summary>
        private static Lazy<TradeOrderMgr> singleton = new Lazy<TradeOrderMgr>(() => new TradeOrderMgr());

        public static TradeOrderMgr GetInstance()
        {
            return singleton.Value;
        }

        private TradeOrderMgr()
        {
            // Each code-info init notification from here queues a re-check of code names and
            // EntrustKp on every stored trade and order.
            ClientService.GetInstance().CodeInfoInitNotify += CodeInfoInfoInitRecv;
        }

        //串行工作队列
        private SingleThreadQueueSchedueller BusinessWorkQueue = new SingleThreadQueueSchedueller();

        /// <summary>
        /// Trades are kept sorted by time, business id and entrust number. They are written only
        /// from actions on BusinessWorkQueue and read by the getters below under businessLock.
        /// </summary>
        private SortedDictionary<BusinessTradeKey, RspQryBusiness> _AllTradeArray = new SortedDictionary<BusinessTradeKey, RspQryBusiness>();
        /// <summary>
        /// Holds the running filled quantity per key from GetSummaryKeyByEntrustWithCode.
        /// UpdateTradeItem copies it into BusinessAmountTot and raises it by each newly added
        /// trade's BusinessAmount.
        /// </summary>
        private ConcurrentDictionary<string, int> _BusinessAmoutSummary = new ConcurrentDictionary<string, int>();

        /// <summary>
        /// Holds trades whose order was not yet in _AllOrderDict, grouped by MatchKey. The list for
        /// a key is removed and replayed onto the order when that order is added from a push or
        /// with a non-zero filled amount.
        /// </summary>
        private ConcurrentDictionary<string, List<RspQryBusiness>> _UnMatchTradeArray = new ConcurrentDictionary<string, List<RspQryBusiness>>();

        /// <summary>
        /// Called with the request key once the last record of a trade query has been processed on
        /// the work queue, so by then every record of that query is already stored.
        /// </summary>
        internal Action<string> QryBusinessDealFinishedNtf;

        /// <summary>
        /// SpinLock is a struct and is used through this mutable field. It must not become readonly
        /// or be copied, or Enter and Exit would act on separate copies.
        /// </summary>
        private SpinLock businessLock;

        /// <summary>
        /// Holds the order seen at its first push, keyed by entrust number plus fund account.
        /// CombBusiness.Calc needs an entry here before it can price a combined fill.
        /// </summary>
        ConcurrentDictionary<string, RspQryOrder> CombOrderDir = new ConcurrentDictionary<string, RspQryOrder>();

        /// <summary>
        /// Holds leg trades of combination orders, keyed by entrust number plus fund account.
        /// DealRealPush fills it and SendCombRtnInfo drains it through Calc.
        /// </summary>
        ConcurrentDictionary<string, CombBusiness> DirNeedSend = new ConcurrentDictionary<string, CombBusiness>();

        private object orderSync = new object();
        /// <summary>
        /// Empties the trade list and the running fill totals together under businessLock. Actions
        /// already waiting on BusinessWorkQueue still run afterwards and add their trades to the
        /// emptied collections.
        /// </summary>
        internal void ClearTradeArray()
        {
            bool lockTaken = false;
            try
            {
                // The lockTaken flag lets the finally block call Exit only when Enter really
                // acquired the lock.
                businessLock.Enter(ref lockTaken);

                _AllTradeArray.Clear();
                _BusinessAmoutSummary.Clear();
            }
            finally
            {
                if (lockTaken) businessLock.Exit();
            }
        }
        /// <summary>
        /// Returns a new list of the stored trades in key order. The list is a snapshot, but its
        /// elements are the same objects the manager keeps updating.
        /// </summary>
        public List<RspQryBusiness> GetTradeArray
        {
            get
            {
                bool lockTaken = false;
                try
                {
                    businessLock.Enter(ref lockTaken);

                    return _AllTradeArray.Values.ToList();
                }
                finally
                {
                    if (lockTaken) businessLock.Exit();
                }
            }
        }
        /// <summary>
        /// Does a full scan under the lock, comparing each trade's GetUserKey with that of info.
        /// </summary>
        public List<RspQryBusiness> GetTradeArrayByUserInfo(UserBase info)
        {
            bool lockTaken = false;
            try
            {
                businessLock.Enter(ref lockTaken);

                return _AllTradeArray.Values.Where(x => x.GetUserKey() == info.GetUserKey()).ToList();
            }
            finally
            {
                if (lockTaken) businessLock.Exit();
            }
        }
        public List<RspQryBusiness> GetTradeArrayByTraderID(string traderID)
        {
            bool lockTaken = false;
            try
            {
                businessLock.Enter(ref lockTaken);

                return _AllTradeArray.Values.Where(p => p.TraderId == traderID).ToList();
            }
            finally
            {
                if (lockTaken) businessLock.Exit();
            }
        }
        /// <summary>
        /// A trade is returned only when both its TraderId and its user key match.
        /// </summary>
        public List<RspQryBusiness> GetTradeArrayByTraderIDFundAccunt(string traderID, UserBase user)
        {
            bool lockTaken = false;
            try
            {
                businessLock.Enter(ref lockTaken);

                return _AllTradeArray.Values.Where(p => p.TraderId == traderID && p.GetUserKey() == user.GetUserKey()).ToList();
            }
            finally
            {
                if (lockTaken) businessLock.Exit();
            }
        }

        /// <summary>
        /// 成交回报
        /// </summary>
        /// <param name="info"></param>
        /// <param name="rsp"></param>
        internal void OnTradeRtn(UserBase info, PushTradeRtn rsp)
        {
            // A null push is ignored without logging.
            if (rsp == null) return;

            // Value and historical trade query sessions skip the conversion below, so every push
            // for them is stored as a trade.
            if ((info.BusiType != BusiType.ValueQuery) && (info.BusiType != BusiType.HisTradeQuery))
            {
                // For these entrust statuses the return is turned into an order return and is not
                // stored as a trade.
                if (rsp.EntrustStatus == '6' ||
                   rsp.EntrustStatus == '5' ||
                   rsp.EntrustStatus == '9' ||
                   rsp.EntrustStatus == 'D')
                {
                    //新的投研需要委托申报没有量，导致成交上报的数量不是委托里，为了让前端的解决这个问题，将成交回报转为委托回报
                    var entrustRtn = new PushOrderRtn()
                    {
                        InitDate = rsp.InitDate,
                        EntrustNo = rsp.EntrustNo,
                        FundAccount = rsp.FundAccount,
                        ExchangeType = rsp.ExchangeType,
                        Code = rsp.Code,
                        EntrustBs = rsp.EntrustBs,
                        EntrustStatus = rsp.EntrustStatus,
                        EntrustAmount = rsp.EntrustAmount,
                        EntrustPrice = rsp.EntrustPrice,
                        EntrustTime = rsp.ReportTime,
                        WithdrawAmount = Math.Abs(rsp.BusinessAmount), //当成交回报委托回报为成交或者撤单的时候用其代替委托回报 撤单量 会转为正数
                        BusinessAmount = rsp.EntrustAmount - Math.Abs(rsp.BusinessAmount),
                        ErrorMessage = rsp.ErrorMessage,
                    };

                    // Worked example: EntrustAmount 10 and BusinessAmount -4 give WithdrawAmount 4
                    // and BusinessAmount 6. OnOrderRtn then recomputes 10 - 4 = 6 from the
                    // withdraw amount, so both steps agree.
                    OnOrderRtn(info, entrustRtn);
                    // Returning here keeps the same report from also being stored as a trade.
                    return;
                }
            }


            var item = new RspQryBusiness(info, rsp);

            //构建成交
            CheckTradeCodeNameAndKp(item);
            // The quote check already ran on the line above, and isPush true makes UpdateTradeItem
            // skip it. The trade is also logged and pushed to the client as a fill.
            UpdateTradeItem(item, true, false, "");
            // The sound plays when message filtering is off, or when it is on and the return's
            // operator number matches the current one.
            if (!ConfigManager.GetInstance().BizConfig.IsShowMsgVisible || (ConfigManager.GetInstance().BizConfig.IsShowMsgVisible &&
                ClientService.GetInstance().IsSameOprNo(rsp.OperatorNo)))
            {
                SoundUtility.GetInstance().PlayTradeSound();
            }

            // The refresh signal is raised right away, while the queued trade update may not have
            // run yet.
            CoreDataService.GetCoreDataInstance().SetHFQrySignal(info, RefreshTriggerFlag.TradeTrigger);
        }

        /// <summary>
        /// Files one leg trade of a combination order under entrust number plus fund account. It
        /// goes to the left list when its code equals the first leg parsed from ArbitCode and to
        /// the right list when it equals the second. A CombBusiness is created for the key on first
        /// use.
        /// </summary>
        internal void DealRealPush(RspQryBusiness rsp)
        {
            // Example: entrust number 123 and fund account A1 give the key 123A1. SendCombRtnInfo
            // and UpdateOrderItem build the key the same way.
            string keys = rsp.EntrustNo.ToString() + rsp.FundAccount;
            var itemsLeg = CodeParseHelper.Parse(rsp.ArbitCode);

            if (rsp.EntrustCode == itemsLeg.First)
            {
                CombBusiness comb;
                if (DirNeedSend.TryGetValue(keys, out comb))
                {
                    comb.CombBusinessLeft.Add(rsp);
                }
                else
                {
                    CombBusiness newComb = new CombBusiness();
                    newComb.CombBusinessLeft.Add(rsp);
                    DirNeedSend.TryAdd(keys, newComb);
                }

            }
            else if (rsp.EntrustCode == itemsLeg.Second)
            {
                CombBusiness comb;
                if (DirNeedSend.TryGetValue(keys, out comb))
                {
                    comb.CombBusinessRight.Add(rsp);
                }
                else
                {
                    CombBusiness newComb = new CombBusiness();
                    newComb.CombBusinessRight.Add(rsp);
                    DirNeedSend.TryAdd(keys, newComb);
                }
            }
            // Pairing runs after every filed leg and sets rspBusi from this trade. A trade
            // matching neither leg is not filed, but it still triggers pairing if a CombBusiness
            // already exists for the key.
            if (DirNeedSend.TryGetValue(keys, out CombBusiness rsp1))
                rsp1.DealRealPushComb(rsp);

        }

        /// <summary>
        /// Prices and pushes one combined fill when Calc finds a paired set of legs and the order
        /// in CombOrderDir. It is called after each leg trade push and when an order is first
        /// pushed, so whichever of the two arrives last releases the fill.
        /// </summary>
        internal void SendCombRtnInfo(string keys)
        {
            if (DirNeedSend.TryGetValue(keys, out CombBusiness rsp))
            {
                var dayTradeDigital = rsp.Calc();

                if (dayTradeDigital != null)
                {
                    // Carries the comb's running total over all combined fills produced so far,
                    // including this one.
                    dayTradeDigital.BusinessAmountTot = rsp.BusinessAmountTotal;
                    // The prefix sets the combined fill's id apart from that of the leg trade it
                    // was built from.
                    dayTradeDigital.BusinessId = "Comb" + dayTradeDigital.BusinessId;
                    NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString("strCombTradeInfo"), dayTradeDigital.BusinessId,
                     dayTradeDigital.EntrustNo, dayTradeDigital.EntrustCode,
                     dayTradeDigital.BusinessPrice, dayTradeDigital.EntrustAmount, dayTradeDigital.BusinessAmount,
                     dayTradeDigital.BusinessAmountTot,
                     EntrustConverter.GetBs(dayTradeDigital.EntrustBs), EntrustConverter.GetKp(dayTradeDigital.EntrustKp), dayTradeDigital.FundAccount));
                    ClientService.GetInstance().PushRspFill(dayTradeDigital);
                }
            }
        }

        /// <summary>
        /// Queues the insert or merge of one trade on BusinessWorkQueue and returns at once. A null
        /// newItem only queues the end-of-query notice when isEnd is true. Because the queue is
        /// serial, the total lookup and the existence check below see every earlier trade.
        /// </summary>
        private void UpdateTradeItem(RspQryBusiness newItem, bool isPush = false, bool isEnd = false, string reqKey = "")
        {
            Action action = delegate
            {
                if (newItem != null)
                {
                    // Pushed items were checked by the caller before queuing; query records are
                    // checked here inside the queue.
                    if (!isPush) CheckTradeCodeNameAndKp(newItem);//改用hqsnanshort 不再从hq请求

                    int amountSummary = 0;
                    var entrustSummaryKey = newItem.GetSummaryKeyByEntrustWithCode();
                    // When the key is missing, amountSummary stays 0.
                    if (_BusinessAmoutSummary.TryGetValue(entrustSummaryKey, out amountSummary))
                    {
                        newItem.BusinessAmountTot = amountSummary;
                    }

                    RspQryBusiness oldItem;
                    // A trade already stored under the same time, id and entrust number is a
                    // repeat. Its total is set to the running total without adding its amount
                    // again.
                    if (_AllTradeArray.TryGetValue(new BusinessTradeKey(newItem.BusinessTime, newItem.BusinessId, newItem.EntrustNo), out oldItem))
                    {
                        newItem.BusinessAmountTot = amountSummary;
                        // Status is '7' while the total stays below EntrustAmount and '8' once it
                        // reaches or passes it.
                        newItem.EntrustStatus =  newItem.BusinessAmountTot <newItem.EntrustAmount? '7': '8';
                        if (isPush)
                        {
                            NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString("strTradeInfo"), newItem.BusinessId,
                              newItem.EntrustCode, EntrustConverter.GetBs(newItem.EntrustBs),
                              EntrustConverter.GetKp(newItem.EntrustKp), newItem.EntrustAmount, newItem.BusinessAmount,
                              newItem.BusinessPrice, newItem.EntrustNo, EntrustConverter.GetStatus(newItem.EntrustStatus),
                              newItem.BusinessTime, EntrustConverter.GetHedge(newItem.HedgeType), newItem.FundAccount));
                            // Only trades with an ArbitCode feed the combination pairing and the
                            // combined-fill push.
                            if (string.IsNullOrWhiteSpace(newItem.ArbitCode) == false)
                            {
                                DealRealPush(newItem);
                                SendCombRtnInfo(newItem.EntrustNo.ToString() + newItem.FundAccount);
                            }

                            ClientService.GetInstance().PushRspFill(newItem);
                        }
                        // Merges into the stored object and forwards it only when UpdateValue
                        // reports a change.
                        if (oldItem.UpdateValue(newItem))
                        {
                            ClientService.GetInstance().SetRspQryTrade(newItem);
                        }
                    }
                    else
                    {
                        // Worked example: running total 300, this fill 200 and EntrustAmount 1000
                        // give BusinessAmountTot 500 and status '7'. A fill of 700 instead gives
                        // 1000 and status '8'.
                        newItem.BusinessAmountTot = newItem.BusinessAmount + amountSummary;
                        newItem.EntrustStatus =  newItem.BusinessAmountTot <newItem.EntrustAmount? '7': '8';
                        // The operator number is the lookup key when present; otherwise the fund
                        // account is used.
                        newItem.StpOrderRef = OrderRefMgr.GetInstance().MatchStpOrderRef(string.IsNullOrEmpty(newItem.OperatorNo) ? newItem.FundAccount : newItem.OperatorNo, newItem.SessionNo, newItem.EntrustReference);
                        if (isPush)
                        {
                            NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString("strTradeInfo"), newItem.BusinessId,
                                newItem.EntrustCode, EntrustConverter.GetBs(newItem.EntrustBs),
                                EntrustConverter.GetKp(newItem.EntrustKp), newItem.EntrustAmount, newItem.BusinessAmount,
                                newItem.BusinessPrice, newItem.EntrustNo, EntrustConverter.GetStatus(newItem.EntrustStatus),
                                newItem.BusinessTime, EntrustConverter.GetHedge(newItem.HedgeType), newItem.FundAccount));
                            if (string.IsNullOrWhiteSpace(newItem.ArbitCode) == false)
                            {
                                DealRealPush(newItem);
                                SendCombRtnInfo(newItem.EntrustNo.ToString() + newItem.FundAccount);
                            }
                            ClientService.GetInstance().PushRspFill(newItem);
                        }
                        bool lockTaken = false;
                        try
                        {
                            // The lock covers only the writes, since the queue already runs
                            // writers one at a time, while getters on other threads read under
                            // this lock.
                            businessLock.Enter(ref lockTaken);
                            CmdTradeOrderData.GetInstance().MatchCmdId(newItem);
                            // SortedDictionary.Add throws on a duplicate key. The TryGetValue
                            // above with the same key sends repeats to the merge branch instead.
                            _AllTradeArray.Add(new BusinessTradeKey(newItem.BusinessTime, newItem.BusinessId, newItem.EntrustNo), newItem);

                            // TryUpdate replaces the total only if it still equals amountSummary.
                            // With amountSummary 0 the key is treated as new, and TryAdd creates
                            // it.
                            if (amountSummary > 0)
                            {
                                _BusinessAmoutSummary.TryUpdate(entrustSummaryKey, newItem.BusinessAmountTot, amountSummary);
                            }
                            else
                            {
                                _BusinessAmoutSummary.TryAdd(entrustSummaryKey, newItem.BusinessAmountTot);
                            }
                        }
                        finally
                        {
                            if (lockTaken) businessLock.Exit();
                        }

                        ClientService.GetInstance().SetRspQryTrade(newItem);
                        // Applies the trade to its order or parks it for later. This runs inside
                        // the queued action, so it sees orders added by earlier queued actions.
                        UpdateOrderItem(newItem, isPush);
                    }
                }
                // isEnd is handled even when newItem is null, so an empty last record still
                // finishes the query.
                if (isEnd)
                {
                    QryBusinessDealFinishedNtf?.Invoke(reqKey);
                    NLogger.LogSysInfo("!!! UpdateTradeItem End...");
                }
            };

            BusinessWorkQueue.AddAction(action);
        }

        /// <summary>
        /// Fills missing display fields from the latest quote snapshot for the code and exchange.
        /// With no snapshot, the item is left as it is.
        /// </summary>
        private void CheckTradeCodeNameAndKp(RspQryBusiness item)
        {
            RspQryHQSnapshot hqSnap = PublicDataService.GetInstance().GetLastHQ(item.EntrustCode, item.ExchangeType);
            if (hqSnap != null)
            {
                if (string.IsNullOrEmpty(item.CodeName))
                {
                    item.CodeName = hqSnap.CodeName;
                    // Exchange type and underlying code come from the snapshot only together with
                    // a missing code name.
                    item.ExchangeType = hqSnap.ExchangeType;
                    item.UnderlyingCode = hqSnap.UnderlyingCode;
                }

                if (item.BusinessBalance == 0)
                {
                    // Worked example: price 3.5, amount 10 and contract unit 100 give 3500. The
                    // result is rounded to the snapshot's digits, or to 4 places when digits is 0.
                    // A non-zero balance from the counter is kept.
                    item.BusinessBalance = Math.Round(item.BusinessPrice * item.BusinessAmount * hqSnap.ContractUnit,hqSnap.Digits == 0 ? 4 : hqSnap.Digits);
                }

                // A snapshot for which HQIsKpEnable is false resets EntrustKp to '\0', even if the
                // counter sent a value.
                if (!BusinessUtility.HQIsKpEnable(hqSnap))
                {
                    item.EntrustKp = '\0';
                }
            }
        }

        /// <summary>
        /// Sends one trade query for user using a copy of req1. Each record goes through
        /// UpdateTradeItem without the push-only steps, and reqKey reaches
        /// QryBusinessDealFinishedNtf after the last record. With no trade API for the user,
        /// nothing is sent and callBack is never called.
        /// </summary>
        internal void ReqQryBusiness(ReqQryField req1, UserBase user, Action<RspTaskInfo> callBack = null, string reqKey = "")
        {
            //复制出来防止被修改
            var req = req1.AutoCopy();

            //通过cn获取tradeapi

            ClientTradeApi api = ClientTradeApiMgr.GetIntance().TradeApi(user);

            // One RspTaskInfo object is reused for every record of this query, so a callback that
            // keeps it will see later values.
            var rspTaskInfo = new RspTaskInfo();
            if (api == null) return;

            api.QryBusiness(req, (rsp, isEnd) =>
            {
                //成交查询

                Detail.UserLoginMgr.GetInstance().RmRequest("ReqQryBusiness", user, new Detail.ResponseInfo() { ErrorNo = rsp.ErrorNo, ErrorInfo = rsp.ErrorInfo, isFinish = isEnd }, false);
                // Progress goes to callBack for every record, before that record is queued.
                rspTaskInfo.Finish = isEnd;
                rspTaskInfo.ErrorNo = rsp.ErrorNo;
                rspTaskInfo.ErrorInfo = rsp.ErrorInfo;

                callBack?.Invoke(rspTaskInfo);
                // A record with no business id, or with id "0", carries no trade. It still queues
                // a null item so the end notice runs after all earlier records.
                if (rsp == null || string.IsNullOrWhiteSpace(rsp.BusinessId) || rsp.BusinessId == "0")
                {
                    UpdateTradeItem(null, false, isEnd, reqKey);
                    return;
                }
                else
                {
                    rsp.UserInfo = user;
                    UpdateTradeItem(rsp, false, isEnd, reqKey);
                }
            });
        }
        /// <summary>
        /// 委托明细数组
        /// </summary>
        private SortedDictionary<BusinessOrderKey, RspQryOrder> _AllOrderArray = new SortedDictionary<BusinessOrderKey, RspQryOrder>();
        /// <summary>
        /// Paging state per user for ReqQryOrder: the next position string, a fallback position,
        /// and a flag set once a non-final order has been seen.
        /// </summary>
        private ConcurrentDictionary<UserBase, StrtoInt> ptDic = new ConcurrentDictionary<UserBase, StrtoInt>();
        /// <summary>
        /// Entrust statuses treated as final when paging orders. Any other status makes the next
        /// query restart from before that order.
        /// </summary>
        char[] status = new char[] { '5', '6', '8', '9' };

        /// <summary>
        /// Holds the same orders as _AllOrderArray, keyed by GetOrderKey for direct lookup. Both
        /// are written together under orderLock.
        /// </summary>
        private Dictionary<string, RspQryOrder> _AllOrderDict = new Dictionary<string, RspQryOrder>();

        /// <summary>
        /// 读取委托锁对象
        /// </summary>
        private SpinLock orderLock;
        /// <summary>
        /// Clears both order collections under one lock hold so they stay in step.
        /// </summary>
        internal void ClearOrderArray()
        {
            bool lockTaken = false;
            try
            {
                orderLock.Enter(ref lockTaken);

                _AllOrderArray.Clear();
                _AllOrderDict.Clear();
            }
            finally
            {
                if (lockTaken) orderLock.Exit();
            }
        }
        /// <summary>
        /// Returns a snapshot list of orders in key order; the elements are the live stored
        /// objects.
        /// </summary>
        public List<RspQryOrder> GetOrderArray
        {
            get
            {
                bool lockTaken = false;
                try
                {
                    orderLock.Enter(ref lockTaken);

                    return _AllOrderArray.Values.ToList();
                }
                finally
                {
                    if (lockTaken) orderLock.Exit();
                }
            }
        }

        public List<RspQryOrder> GetOrderArrayByUserInfo(UserBase info)
        {
            bool lockTaken = false;
            try
            {
                orderLock.Enter(ref lockTaken);

                return _AllOrderArray.Values.Where(x => x.GetUserKey() == info.GetUserKey()).ToList();
            }
            finally
            {
                if (lockTaken) orderLock.Exit();
            }
        }
        public List<RspQryOrder> GetOrderArrayByTraderID(string traderID)
        {
            bool lockTaken = false;
            try
            {
                orderLock.Enter(ref lockTaken);

                return _AllOrderArray.Values.Where(x => x.TraderId == traderID).ToList();
            }
            finally
            {
                if (lockTaken) orderLock.Exit();
            }
        }
        public List<RspQryOrder> GetOrderArrayByTraderIDFundAccout(string traderID, UserBase user)
        {
            bool lockTaken = false;
            try
            {
                orderLock.Enter(ref lockTaken);

                return _AllOrderArray.Values.Where(x => x.TraderId == traderID && x.GetUserKey() == user.GetUserKey()).ToList();
            }
            finally
            {
                if (lockTaken) orderLock.Exit();
            }
        }

        /// <summary>
        /// Looks up by the string from key.GetOrderKey() instead of scanning the sorted array, and
        /// returns null when nothing is found.
        /// </summary>
        public RspQryOrder GetOrder(BusinessOrderKey key)
        {
            bool lockTaken = false;
            RspQryOrder rsp = null;
            try
            {
                orderLock.Enter(ref lockTaken);

                var ekey = key.GetOrderKey();

                _AllOrderDict.TryGetValue(ekey, out rsp);
            }
            finally
            {
                if (lockTaken) orderLock.Exit();
            }
            return rsp;
        }
        /// <summary>
        /// Scans all orders and returns the first with this entrust number and user key, or null.
        /// </summary>
        public RspQryOrder GetOrderByUserInfoAndNO(UserBase info, int entrustNo)
        {
            bool lockTaken = false;
            try
            {
                orderLock.Enter(ref lockTaken);

                return _AllOrderArray.Values.FirstOrDefault(x => x.EntrustNo == entrustNo && x.GetUserKey() == info.GetUserKey());
            }
            finally
            {
                if (lockTaken) orderLock.Exit();
            }
        }

        /// <summary>
        /// 委托回报
        /// </summary>
        /// <param name="info"></param>
        /// <param name="rsp"></param>
        internal void OnOrderRtn(UserBase info, PushOrderRtn rsp)
        {
            if (rsp == null) return;
            // Returns with an error are logged and dropped before any state changes.
            if (rsp.ErrorNo != 0)
            {
                NLogger.LogBusiInfo(string.Format("OnOrderRtn ErrorNo={0}", rsp.ErrorNo), "TradeOrderMgr.OnOrderRtn");
                return;
            }
            if (rsp.EntrustType == '2') return;//对于改单申报的回报不进行处理

            // Example: EntrustAmount 10 and WithdrawAmount 3 give BusinessAmount 7. With no
            // withdrawal, the reported amount is kept.
            if (rsp.WithdrawAmount > 0) rsp.BusinessAmount = rsp.EntrustAmount - rsp.WithdrawAmount;
            var item = new RspQryOrder(info, rsp);
            //构建委托
            CheckOrderCodeNameAndKp(item);

            // forceCheck is false because the check ran just above. bPush true turns on logging,
            // first-push registration for combination pricing, and the order push, all inside the
            // queued action.
            UpdateOrderItem(item, false,true);

            // For statuses '5' and '6', reasons 50, 51 and 52 log a warning with a fixed reason
            // text; other reasons log nothing.
            if (item.EntrustStatus == '5' || item.EntrustStatus == '6')
            {
                switch (item.WithdrawReason)
                {
                    case 50:
                        NLogger.LogBusiWarn(string.Format(ResourceUtility.LoadString("strWithdrawWarn"), item.EntrustNo, item.EntrustCode, "柜台撤单"));
                        break;
                    case 51:
                        NLogger.LogBusiWarn(string.Format(ResourceUtility.LoadString("strWithdrawWarn"), item.EntrustNo, item.EntrustCode, "交易所撤单"));
                        break;
                    case 52:
                        NLogger.LogBusiWarn(string.Format(ResourceUtility.LoadString("strWithdrawWarn"), item.EntrustNo, item.EntrustCode, "自成交撤单"));
                        break;
                }
            }

            // Uses the same operator filter as trades. Status '2' plays success, '9' or 'D' plays
            // failure, and '4' or '6' plays the cancel sound.
            if (!ConfigManager.GetInstance().BizConfig.IsShowMsgVisible || (ConfigManager.GetInstance().BizConfig.IsShowMsgVisible &&
                ClientService.GetInstance().IsSameOprNo(rsp.OperatorNo)))
            {
                if (rsp.EntrustStatus == '2')
                {
                    SoundUtility.GetInstance().PlayEntrustSucceed();
                }
                else if (rsp.EntrustStatus == '9' || rsp.EntrustStatus == 'D')
                {
                    SoundUtility.GetInstance().PlayEntrustFailed();
                }
                else if (rsp.EntrustStatus == '4' || rsp.EntrustStatus == '6')
                {
                    SoundUtility.GetInstance().PlayCancelSucceedSound();
                }
            }

            CoreDataService.GetCoreDataInstance().SetHFQrySignal(info, RefreshTriggerFlag.TradeTrigger);
        }

        /// <summary>
        /// Applies a new trade to its stored order and forwards the order only when UpdateValue
        /// reports a change. If the order is not stored yet, the trade is appended to the list for
        /// its MatchKey. This method is not queued itself and is called from the queued trade
        /// action.
        /// </summary>
        private void UpdateOrderItem(RspQryBusiness tradeItem, bool isPush = false)
        {
            RspQryOrder item = null;
            _AllOrderDict.TryGetValue(tradeItem.GetOrderKey(), out item);
            if (item != null)
            {
                if (item.UpdateValue(tradeItem))
                {
                    ClientService.GetInstance().SetRspQryOder(item);
                    ClientService.GetInstance().SetRspQryCmdOrder(item);
                }
            }
            else
            {
                List<RspQryBusiness> unMatchTradeArray;
                // The list for a MatchKey is created on the first parked trade and extended by
                // later ones.
                if (_UnMatchTradeArray.TryGetValue(tradeItem.MatchKey, out unMatchTradeArray))
                {
                    unMatchTradeArray.Add(tradeItem);
                }
                else
                {
                    unMatchTradeArray = new List<RspQryBusiness>();
                    unMatchTradeArray.Add(tradeItem);
                    _UnMatchTradeArray.TryAdd(tradeItem.MatchKey, unMatchTradeArray);
                }
            }
        }

        /// <summary>
        /// Queues an UpdateChange on an already stored order. An order that is not stored is only
        /// logged and nothing is kept.
        /// </summary>
        private void UpdateOrderChangeItem(RspQryOrder newItem)
        {
            Action action = delegate
            {
                CheckOrderCodeNameAndKp(newItem);

                var item = GetOrder(new BusinessOrderKey(newItem.FundAccount, newItem.EntrustTime, newItem.EntrustNo, newItem.InitDate));
                if (item != null)
                {
                    if (item.UpdateChange(newItem))
                    {
                        ClientService.GetInstance().SetRspQryOder(item);
                        ClientService.GetInstance().SetRspQryCmdOrder(item);
                    }
                }
                else
                {
                    NLogger.LogBusiDebug(string.Format("委托改单更新出错! EntrustNo:{0}", newItem.EntrustNo));
                }
            };

            BusinessWorkQueue.AddAction(action);
        }

        /// <summary>
        /// 委托明细回单
        /// </summary>
        /// <param name="newItem"></param>
        /// <param name="forceCheck"></param>
        /// <param name="bPush"></param>
        private void UpdateOrderItem(RspQryOrder newItem, bool forceCheck = true,bool bPush = false)
        {
            Action action = delegate
            {
                if (forceCheck) CheckOrderCodeNameAndKp(newItem);//改用hqsnanshort 不再从hq请求

                // GetOrder takes orderLock for the lookup, and the insert below takes it again. No
                // other writer can run in between because both steps sit in one queued action.
                var item = GetOrder(new BusinessOrderKey(newItem.FundAccount, newItem.EntrustTime, newItem.EntrustNo, newItem.InitDate));
                if (item != null)
                {
                    if (item.UpdateValue(newItem))
                    {
                        ClientService.GetInstance().SetRspQryOder(item);
                        ClientService.GetInstance().SetRspQryCmdOrder(item);
                    }
                    if (bPush)
                    {
                        NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString("strEntrustInfo"), item.EntrustNo,
                            item.EntrustCode, EntrustConverter.GetBs(item.EntrustBs), EntrustConverter.GetKp(item.EntrustKp),
                            item.EntrustAmount, item.BusinessAmount, item.WithdrawAmount, EntrustConverter.GetStatus(item.EntrustStatus),
                            item.EntrustTime, EntrustConverter.GetHedge(item.Hedge), item.FundAccount));

                        string keys = item.EntrustNo.ToString() + item.FundAccount;

                        // Only the first push for a key registers the order and tries to release a
                        // combined fill. Later pushes update that same stored object through
                        // UpdateValue.
                        if (!CombOrderDir.ContainsKey(keys))
                        {
                            CombOrderDir[keys] = item;
                            SendCombRtnInfo(keys);
                        }

                        ClientService.GetInstance().PushRspOrder(item);
                    }
                }
                else
                {
                    bool lockTaken = false;
                    try
                    {
                        orderLock.Enter(ref lockTaken);

                        CmdTradeOrderData.GetInstance().MatchCmdId(newItem);
                        newItem.StpOrderRef = OrderRefMgr.GetInstance().MatchStpOrderRef(string.IsNullOrEmpty(newItem.OperatorNo) ? newItem.FundAccount : newItem.OperatorNo, newItem.SessionNo, newItem.EntrustReference);

                        // Parked trades are replayed only when this is a push or the order already
                        // shows a filled amount; otherwise they stay parked.
                        if(bPush ||newItem.BusinessAmount > 0)//委托状态更新，可能有成交先返回， 需要做一个补偿
                        {
                            List<RspQryBusiness> unMatchTradeArray;
                            if (_UnMatchTradeArray.TryRemove(newItem.MatchKey, out unMatchTradeArray))
                            {
                                foreach (RspQryBusiness rspQryBusiness in unMatchTradeArray)
                                {
                                    newItem.UpdateValue(rspQryBusiness);
                                }
                            }
                        }
                      

                        // Both Add calls throw if the key is already present, so the GetOrder
                        // lookup above must resolve to the same key as these.
                        _AllOrderArray.Add(new BusinessOrderKey(newItem.FundAccount, newItem.EntrustTime, newItem.EntrustNo, newItem.InitDate), newItem);
                        _AllOrderDict.Add(newItem.GetOrderKey(), newItem);

                    }
                    finally
                    {
                        if (lockTaken) orderLock.Exit();
                    }

                    ClientService.GetInstance().SetRspQryOder(newItem);
                    ClientService.GetInstance().SetRspQryCmdOrder(newItem);
                    if (bPush)
                    {
                        NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString("strEntrustInfo"), newItem.EntrustNo,
                       newItem.EntrustCode, EntrustConverter.GetBs(newItem.EntrustBs), EntrustConverter.GetKp(newItem.EntrustKp),
                       newItem.EntrustAmount, newItem.BusinessAmount, newItem.WithdrawAmount, EntrustConverter.GetStatus(newItem.EntrustStatus),
                       newItem.EntrustTime, EntrustConverter.GetHedge(newItem.Hedge), newItem.FundAccount));

                        string keys = newItem.EntrustNo.ToString() + newItem.FundAccount;

                        if (!CombOrderDir.ContainsKey(keys))
                        {
                            CombOrderDir[keys] = newItem;
                            SendCombRtnInfo(keys);
                        }
                        ClientService.GetInstance().PushRspOrder(newItem);
                    }
                }
            };

            BusinessWorkQueue.AddAction(action);
        }

        /// <summary>
        /// Runs the same quote-snapshot fill as the trade check, without the balance calculation.
        /// </summary>
        private void CheckOrderCodeNameAndKp(RspQryOrder item)
        {
            RspQryHQSnapshot hqSnap = PublicDataService.GetInstance().GetLastHQ(item.EntrustCode, item.ExchangeType);
            if (hqSnap != null)
            {
                if (string.IsNullOrEmpty(item.CodeName))
                {
                    item.CodeName = hqSnap.CodeName;
                    item.ExchangeType = hqSnap.ExchangeType;
                    item.UnderlyingCode = hqSnap.UnderlyingCode;
                }

                if (!BusinessUtility.HQIsKpEnable(hqSnap))
                {
                    item.EntrustKp = '\0';
                }
            }
        }

        /// <summary>
        /// Ignores notifications that fail CodeInfoInitCheck. Otherwise it queues a pass over all
        /// stored trades and orders, so items stored before code data was ready get their names and
        /// EntrustKp filled.
        /// </summary>
        public void CodeInfoInfoInitRecv(CodeInfoInit value)
        {
            if (CodeInfoInitEx.CodeInfoInitCheck(value) == false) return;

            Action action = delegate
            {
                NLogger.LogSysDebug(">>>>>>>CheckCodeName Start", "CheckCodeName");
                // The snapshot lists are taken on the queue thread, where queued inserts also run,
                // so the loops do not see the collections change.
                var orders = _AllOrderArray.Values.ToList();

                var trades = _AllTradeArray.Values.ToList();
                foreach (var trade in trades)
                {
                    CheckTradeCodeNameAndKp(trade);
                }

                foreach (RspQryOrder order in orders)
                {
                    CheckOrderCodeNameAndKp(order);
                }
            };
            BusinessWorkQueue.AddAction(action);

        }

        /// <summary>
        /// Queues the same pass after combination codes are initialized. It enumerates the
        /// collections directly, since no queued writer runs at the same time.
        /// </summary>
        internal void CombCodeInitialized()
        {
            Action action = delegate
            {
                foreach (var trade in _AllTradeArray.Values)
                {
                    CheckTradeCodeNameAndKp(trade);
                }
                foreach (RspQryOrder order in _AllOrderArray.Values)
                {
                    CheckOrderCodeNameAndKp(order);
                }
            };
            BusinessWorkQueue.AddAction(action);
        }

        /// <summary>
        /// Sends one paged order query for user, starting from the position saved for that user,
        /// and updates the paging state from the returned records. Without a trade API it returns
        /// before sending.
        /// </summary>
        internal void ReqQryOrder(ReqQryField req1, UserBase user, Action<RspTaskInfo> callBack = null)
        {
            //复制出来防止被修改
            var req = req1.AutoCopy();
            //通过cn获取tradeapi
            ClientTradeApi api = ClientTradeApiMgr.GetIntance().TradeApi(user);

            StrtoInt str;
            // The first call for a user sends the copied request's own PositionStr and creates
            // empty paging state.
            if (ptDic.TryGetValue(user, out str))
            {
                req.PositionStr = str.PStrNext;
            }
            else
            {
                ptDic.TryAdd(user, new StrtoInt());
            }
            bool value;
            // firstQry is fixed when the request is made. It stays true for the whole first query;
            // the user counts as queried only after that query's last record.
            bool firstQry = !dictQryOrderIsFirst.TryGetValue(user, out value);

            NLogger.LogSysDebug("ReqQryOrder请求:" + user.AccountID + "+" + req.PositionStr);
            var rspTaskInfo = new RspTaskInfo();
            if (api == null) return;

            api.QryOrder(req, (rsp, isEnd) =>
            {
                //委托查询
                Detail.UserLoginMgr.GetInstance().RmRequest("ReqQryOrder", user, new Detail.ResponseInfo() { ErrorNo = rsp.ErrorNo, ErrorInfo = rsp.ErrorInfo, isFinish = isEnd }, false);
                rspTaskInfo.ErrorNo = rsp.ErrorNo;
                rspTaskInfo.ErrorInfo = rsp.ErrorInfo;
                rspTaskInfo.Finish = isEnd;
                callBack?.Invoke(rspTaskInfo);
                if (rsp == null || string.IsNullOrWhiteSpace(rsp.EntrustCode))
                {
                    NLogger.LogSysDebug("ReqQryOrder分页查询" + user.AccountID + "完成，nextstr" + ptDic[user].PStrNext + ", overstr" + ptDic[user].PStrover);
                    // Worked example: records A final at p1, B not final at p2 and C final at p3
                    // leave PStrNext p3, PStrover p1 and the flag set. This branch then sets
                    // PStrNext to p1, so the next query re-reads B and C. When all records were
                    // final, PStrNext stays at the last position.
                    if (ptDic[user].iGetOver)
                    {
                        ptDic[user].PStrNext = ptDic[user].PStrover;
                        ptDic[user].PStrover = "";
                        ptDic[user].iGetOver = false;
                    }
                    else
                    {
                        ptDic[user].PStrover = "";
                    }
                    return;
                }
                else
                {
                    // Records with an error are skipped without touching the paging state.
                    if (rsp.ErrorNo != 0 )
                    {
                        return;
                    }
                    ptDic[user].PStrNext = rsp.PositionStr;
                    if (!status.Contains(rsp.EntrustStatus))//委托状态不为终态时，将pstr的值赋给strover 全部取出后用strover替代strnext作为下一个分页查询的pstr
                    {
                        ptDic[user].iGetOver = true;
                    }
                    if (!ptDic[user].iGetOver)//已完成的orderstatus pstr赋给strover
                    {
                        ptDic[user].PStrover = rsp.PositionStr;
                    }
                    rsp.UserInfo = user;
                    // && binds before ||. On a user's first query, final-state orders are skipped
                    // when SysAction is Startup or FromTimerWith1555; every other record is stored
                    // or merged.
                    if (!firstQry || (user.SysAction != SysAction.Startup && user.SysAction != SysAction.FromTimerWith1555 || !rsp.IsFinalState))
                        UpdateOrderItem(rsp);
                    if (isEnd)
                    {
                        // Only the presence of the key is read later; TryAdd keeps the first
                        // marker.
                        dictQryOrderIsFirst.TryAdd(user, false);
                    }
                }
            });
        }

        /// <summary>
        /// Asks for one order by entrust number and stores or merges each returned record with the
        /// quote check. It neither reads nor changes the paging state and has no callback.
        /// </summary>
        internal void ReqQryOrderByEntrustNo(int entrustNo, UserBase user)
        {
            var req = new ReqQryField() { EntrustNo =entrustNo, RequestNum = 1 };

            //通过cn获取tradeapi
            ClientTradeApi api = ClientTradeApiMgr.GetIntance().TradeApi(user);

            api?.QryOrder(req, (rsp, isEnd) =>
            {
                //委托查询
                if (rsp.ErrorNo != 0)
                {
                    return;
                }
                rsp.UserInfo = user;
                UpdateOrderItem(rsp);
            }
            );
        }

        /// <summary>
        /// Links the first stored order and the first stored trade that match entrust number,
        /// session number and entrust reference to the command and child command ids. Each
        /// collection is searched under its own lock, one after the other. Only the order is
        /// forwarded to the client.
        /// </summary>
        public void NotifyCmdLegEntrustAdd(CmdEntrustInfo cmdEntrust)
        {
            bool lockTaken1 = false;
            try
            {
                orderLock.Enter(ref lockTaken1);

                var order = _AllOrderArray.Values.FirstOrDefault(x => x.EntrustNo == cmdEntrust.EntrustNo && x.SessionNo == cmdEntrust.SessionNo && x.EntrustReference == cmdEntrust.EntrustReference);
                if(order != null)
                {
                    order.CmdId = cmdEntrust.CmdId;
                    order.ChildCmdId = cmdEntrust.ChildCmdId;
                    ClientService.GetInstance().SetRspQryCmdOrder(order);
                }
            }
            finally
            {
                if (lockTaken1) orderLock.Exit();
            }

            
            bool lockTaken2 = false;
            try
            {
                businessLock.Enter(ref lockTaken2);

                var businees = _AllTradeArray.Values.FirstOrDefault(x => x.EntrustNo == cmdEntrust.EntrustNo && x.SessionNo == cmdEntrust.SessionNo && x.EntrustReference == cmdEntrust.EntrustReference);
                if (businees != null)
                {
                    businees.CmdId = cmdEntrust.CmdId;
                    businees.ChildCmdId = cmdEntrust.ChildCmdId;
                }
            }
            finally
            {
                if (lockTaken2) businessLock.Exit();
            }
        }

        /// <summary>
        /// Keys are users whose first ReqQryOrder has delivered its last record.
        /// </summary>
        private ConcurrentDictionary<UserBase, Boolean> dictQryOrderIsFirst = new ConcurrentDictionary<UserBase, bool>();

        /// <summary>
        /// Collects leg trades of one combination order. Incoming legs wait in CombBusinessLeft and
        /// CombBusinessRight, paired prefixes move to the private matched lists, and Calc turns a
        /// matched set into one fill.
        /// </summary>
        public class CombBusiness
        {
            public CombBusiness()
            {
                rspBusi = new RspQryBusiness();
                CombBusinessLeft = new List<RspQryBusiness>();
                CombBusinessRight = new List<RspQryBusiness>();
                BusinessLeft = new List<RspQryBusiness>();
                BusinessRight = new List<RspQryBusiness>();
            }
            /// <summary>
            /// Sum of left-leg amounts over all fills Calc has produced for this comb.
            /// </summary>
            public int BusinessAmountTotal;
            public List<RspQryBusiness> CombBusinessLeft { get; set; }
            public List<RspQryBusiness> CombBusinessRight { get; set; }
            private List<RspQryBusiness> BusinessLeft { get; set; }
            private List<RspQryBusiness> BusinessRight { get; set; }
            /// <summary>
            /// Built from the latest leg trade and reused by Calc as the combined fill it returns.
            /// </summary>
            public RspQryBusiness rspBusi { get; set; }
            /// <summary>
            /// Finds the shortest left prefix whose cumulative amount equals that of some right
            /// prefix, and moves both prefixes to the matched lists. Worked example: left amounts
            /// 3, 2 and right amounts 1, 4. Left 3 against right 1 then 5 fails; left 5 against
            /// right 1 then 5 matches, so both trades of each leg move.
            /// </summary>
            public void DealRealPushComb(RspQryBusiness rsp)
            {
                RspQryBusiness rspBusiness = new RspQryBusiness(rsp);
                rspBusi = rspBusiness;

                // Pairing needs at least one waiting trade on each leg.
                if (CombBusinessLeft.Count > 0 && CombBusinessRight.Count > 0)
                {
                    int BusiAmountLeft = 0;
                    int BusiAmountRight = 0;
                    int IsHave = 0;
                    int IndexLeft = 0;
                    int IndexRight = 0;
                    for (int i = 0; i < CombBusinessLeft.Count; i++)
                    {
                        IndexLeft++;
                        BusiAmountLeft += CombBusinessLeft[i].BusinessAmount;
                        BusiAmountRight = 0;
                        IndexRight = 0;
                        for (int j = 0; j < CombBusinessRight.Count; j++)
                        {
                            IndexRight++;
                            BusiAmountRight += CombBusinessRight[j].BusinessAmount;

                            // Once the right sum passes the left sum, no longer right prefix can
                            // equal it, so the next left prefix is tried.
                            if (BusiAmountRight > BusiAmountLeft)
                            {
                                break;
                            }
                            if (BusiAmountLeft == BusiAmountRight)
                            {
                                IsHave = 1;
                                break;
                            }
                        }
                        if (IsHave == 1)
                        {
                            break;
                        }
                    }

                    // With no match, the index counters are ignored and nothing moves.
                    if (IsHave == 1)
                    {
                        for (int i = 0; i < IndexLeft; i++)
                        {
                            BusinessLeft.Add(CombBusinessLeft[i]);
                        }
                        for (int j = 0; j < IndexRight; j++)
                        {
                            BusinessRight.Add(CombBusinessRight[j]);
                        }
                        // Removing from the highest index down keeps the remaining indices valid.
                        while (IndexLeft > 0)
                        {
                            CombBusinessLeft.RemoveAt(--IndexLeft);
                        }
                        while (IndexRight > 0)
                        {
                            CombBusinessRight.RemoveAt(--IndexRight);
                        }
                    }
                }
            }
            /// <summary>
            /// Returns null until both matched lists hold trades and the order is in CombOrderDir.
            /// In that case the matched lists are kept and priced on a later call.
            /// </summary>
            public RspQryBusiness Calc()
            {
                if (BusinessLeft.Count == 0 || BusinessRight.Count == 0)
                {
                    return null;
                }
                RspQryOrder rspOrder;

                string keys = rspBusi.EntrustNo.ToString() + rspBusi.FundAccount;
                if (TradeOrderMgr.GetInstance().CombOrderDir.ContainsKey(keys))
                {
                    rspOrder = TradeOrderMgr.GetInstance().CombOrderDir[keys];
                }
                else
                {
                    return null;
                }

                var LeftMoney = BusinessLeft.Sum(x => x.BusinessPrice * x.BusinessAmount);
                var RightMoney = BusinessRight.Sum(x => x.BusinessPrice * x.BusinessAmount);

                // The left amount is used as the fill amount, since pairing made it equal to the
                // right amount.
                var BusiAmount = BusinessLeft.Sum(x => x.BusinessAmount);
                BusinessAmountTotal += BusiAmount;

                // Worked example: left 2 at 10 and right 2 at 8 give sums 20 and 16 over amount 2.
                // The price is 18 for WeaveType 'D' or 'E', and 2 otherwise.
                if (rspOrder.WeaveType == 'D' || rspOrder.WeaveType == 'E')
                    rspBusi.BusinessPrice = (LeftMoney + RightMoney) / BusiAmount;
                else
                    rspBusi.BusinessPrice = (LeftMoney - RightMoney) / BusiAmount;

                rspBusi.StpOrderRef = rspOrder.StpOrderRef;
                // The combined fill shows the order's ArbitCode in place of a leg code.
                rspBusi.EntrustCode = rspOrder.ArbitCode;
                rspBusi.BusinessAmount = BusiAmount;
                // Clearing the matched lists makes the next Calc return null until another pair is
                // found.
                BusinessLeft.Clear();
                BusinessRight.Clear();
                return rspBusi;
            }
        }
    }
}
