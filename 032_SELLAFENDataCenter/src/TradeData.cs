/*
 * Wraps an IDataApi trading adapter for stock, futures and stock-option accounts. Order and
 * withdraw calls are passed to the adapter, and each accepted order is recorded in a DataCenter
 * against the trigger that placed it. Entrust pushes from the adapter update the DataCenter under
 * a per-asset lock and are then fanned out to listeners through five event queues. Stock pushes go
 * through a bounded queue drained by one background task, while futures and option pushes are
 * dispatched on the pushing thread. SetDataApi must run before any other member, and after it a
 * one-minute timer reloads the entrusts, balance and holdings of every loaded account.
 */
using App.Trading;
using HSUCF.Log;
using HSUCF.WPF.BaseObject;
using IUV.Common.Models;
using IUV.Component.Quote;
using IUV.Core;
using IuvAdapterMdl.Dict.Exchange;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SELLAFEN.DataCenter
{
    /// <summary>
    /// 交易数据对象
    /// </summary>
    public class TradeData : ITradeApi
    {
        /// <summary>
        /// Created in SetDataApi. Until then it is null, so every member that reads accounts or
        /// entrusts throws a NullReferenceException if called earlier.
        /// </summary>
        private DataCenter dCenter;
        /// <summary>
        /// Created in SetDataApi and bound to the same DataCenter. Only FutuEntrust asks it
        /// CanOrder, and only the futures push handler feeds it updates.
        /// </summary>
        private DataCenterHandlers.IOrderHandler riskmanager;


        /// <summary>
        /// Set once by SetDataApi; a later call with another adapter returns early without
        /// replacing it or wiring more events.
        /// </summary>
        private IDataApi dApi;

        /// <summary>
        /// Filled on first use by QueryContractCode. An empty list means not loaded yet, so the
        /// next call queries again.
        /// </summary>
        public List<ContractCodeQueryResponse> ContractCode { get; set; } = new List<ContractCodeQueryResponse>();
        /// <summary>
        /// Filled by QueryAllContractCode. The futures push handler also reads it for contract
        /// multipliers, and uses 1 when the list is empty or the contract is missing.
        /// </summary>
        public List<ContractCodeQueryResponse> AllContractCode { get; set; } = new List<ContractCodeQueryResponse>();
        public List<OptionCodeItem> StockOptionCodes { get; set; } = new List<OptionCodeItem>();

        public Action<StockHoldInfoQueryResponse, Account> StockHoldUpdate { get; set; }
        /// <summary>
        /// Invoked by InitAccount on a background task, with the full hold list, after each reload,
        /// which happens at subscription and again every minute.
        /// </summary>
        public Action<List<StockHoldInfoQueryResponse>, Account> AllStockHoldUpdate { get; set; }

        /// <summary>
        /// Raised after each stock balance reload. A failed balance query is swallowed, so the
        /// event is then skipped for that round.
        /// </summary>
        public Action<StockQryBalanceResponse, Account> StockBalanceUpdate { get; set; }

        public Action<FutureHoldInfoQueryResponse, Account> FutuHoldUpdate { get; set; }
        public Action<List<FutureHoldInfoQueryResponse>, Account> AllFutuHoldUpdate { get; set; }

        public Action<FutureQryBalanceResponse, Account> FutuBalanceUpdate { get; set; }

        public Action<OptionHoldItem, Account> OptionHoldUpdate { get; set; }
        public Action<List<OptionHoldItem>, Account> AllOptionHoldUpdate { get; set; }
        public Action<OptionAssetItem, Account> OptionBalanceUpdate { get; set; }

        /// <summary>
        /// 账户key锁
        /// </summary>
        private object secuLock = new object();
        /// <summary>
        /// Taken around DataCenter.UpdateResponse for futures pushes, around futures lookups in
        /// AddSubscriber and around futures account removal. This keeps an unsubscribe from
        /// interleaving with an update of the same dictionaries.
        /// </summary>
        private object futuLock = new object();
        /// <summary>
        /// The option counterpart of futuLock. It guards option pushes, option lookups and option
        /// account removal.
        /// </summary>
        private object optionLock = new object();

        public ConcurrentDictionary<string, List<string>> OrderingList;
        /// <summary>
        /// Filled by the stock push handler. One entrust number can map to several entrust keys,
        /// and a key is added once per number.
        /// </summary>
        private ConcurrentDictionary<int, HashSet<string>> EntrustNoDic;  //请求编号-委托单索引
        /// <summary>
        /// Pending asynchronous stock requests, keyed by the request id the adapter returned. An
        /// entry is removed by whichever of the entrust push, the error push or the timeout gets it
        /// first, and the others then find nothing.
        /// </summary>
        private ConcurrentDictionary<int, StockOrderState> stockOrders;

        /// <summary>
        /// 在途委托单的撤单请求编号
        /// </summary>
        private ConcurrentDictionary<string, int> stockWdRequestIds;



        /// <summary>
        /// 第一批委托
        /// </summary>
        private readonly BlockingCollection<QueryResponse> dataUpdateEntrustQueue = new BlockingCollection<QueryResponse>(500);
        /// <summary>
        /// 委托单静态数据
        /// </summary>
        private Dictionary<string, IUpdateResponse> subscriberStaticDic; //数据中心传过来的静态数据
        /// <summary>
        /// Serves two purposes. GetBatchNo avoids every number already in it, and
        /// POrderTimeoutCallBack takes its in-memory matching path only when the request's batch
        /// number is present. Numbers come from GetBatchNo and from every stock push.
        /// </summary>
        private HashSet<int> pushBatchNoSet;  //委托单批号
        /// <summary>
        /// Entrust-level listeners. Each IUpdateResponse has one entry holding the set of entrust
        /// keys it follows. Do not confuse it with subscribers on the next line, which holds
        /// account-level listeners matched by account id.
        /// </summary>
        private List<EntrustSubscription> subcribers; // 添加到集合中的数据
        private List<AccountSubscription> subscribers;
        /// <summary>
        /// Filled with five queues in SetDataApi. A listener's sequence modulo 5 picks its queue,
        /// so each listener's events always go to the same queue.
        /// </summary>
        private List<OEventQueue> oEventQueues;

        private AutoResetEvent waitOne = new AutoResetEvent(false);

        /// <summary>
        /// A shared counter that numbers both entrust and account subscriptions. The number later
        /// picks the event queue.
        /// </summary>
        private int key = 0;

        private System.Threading.ManualResetEvent manualResetEvent = new ManualResetEvent(false);
        private bool IsOn = false;

        /// <summary>
        /// 数据推送主线程锁
        /// </summary>
        private object subscribersLokc = new object();
        /// <summary>
        /// 委托回报处理锁
        /// </summary>
        private object addSubscribersLokc = new object();
        /// <summary>
        /// 委托密集型场景下的数据更新
        /// </summary>
        private ConcurrentDictionary<string, FutureEntrustQueryResponse> UpdateManyEntrustMap = new ConcurrentDictionary<string, FutureEntrustQueryResponse>(); 

        /// <summary>
        /// Held by InitAccount across an entire futures reload, so reloads of different futures
        /// accounts run one at a time.
        /// </summary>
        private object EntrustInsertLock = new object();
        /// <summary>
        /// ETF代码更新时间
        /// </summary>
        private DateTimeOffset etfUpdateDate = DateTimeOffset.MinValue;
        private List<ETFCodeQueryResponse> etfCodes = new List<ETFCodeQueryResponse>();

        private List<OptionCodeItem> optionDemoCodes = new List<OptionCodeItem>();
        /// <summary>
        /// 序列化配置
        /// </summary>
        private JsonSerializerSettings profilesjsonSetting = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto
        };

        /// <summary>
        /// Reassigns the same fresh objects the field initializers already made. dCenter, dApi and
        /// riskmanager stay null until SetDataApi.
        /// </summary>
        public TradeData()
        {
            secuLock = new object();
            futuLock = new object();
            optionLock = new object();
            OrderingList = new ConcurrentDictionary<string, List<string>>();
            EntrustNoDic = new ConcurrentDictionary<int, HashSet<string>>();
            stockOrders = new ConcurrentDictionary<int, StockOrderState>();

            stockWdRequestIds = new ConcurrentDictionary<string, int>();
            subscriberStaticDic = new Dictionary<string, IUpdateResponse>();
            pushBatchNoSet = new HashSet<int>();

            subcribers = new List<EntrustSubscription>();
            subscribers = new List<AccountSubscription>();
            oEventQueues = new List<OEventQueue>(5);

            waitOne = new AutoResetEvent(false);
            manualResetEvent = new ManualResetEvent(false);
            addSubscribersLokc = new object();
            EntrustInsertLock = new object();
            subscribersLokc = new object();
            UpdateManyEntrustMap = new ConcurrentDictionary<string, FutureEntrustQueryResponse>();
            etfUpdateDate = DateTimeOffset.MinValue;
            etfCodes = new List<ETFCodeQueryResponse>();
            optionDemoCodes = new List<OptionCodeItem>();
            profilesjsonSetting = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto
            };

            ContractCode = new List<ContractCodeQueryResponse>();
            AllContractCode = new List<ContractCodeQueryResponse>();
            StockOptionCodes = new List<OptionCodeItem>();
        }
        /// <summary>
        /// 添加交易账户
        /// </summary>
        /// <param name="account"></param>
        public void AddAccount(Account account)
        {
            // Returns early for an account already in the data center. Any account type outside
            // the three cases always falls through and is added.
            switch (account.AccountType)
            {
                case OptionGroupAccountType.STOCK:
                    if (this.dCenter.StockAccounts.ContainsKey(account.AccountID))
                    {
                        return;
                    }
                    break;
                case OptionGroupAccountType.FUTU:
                    if (this.dCenter.FutuAccounts.ContainsKey(account.AccountID))
                    {
                        return;
                    }
                    break;
                case OptionGroupAccountType.STOCKOPTION:
                    if (this.dCenter.OptionAccounts.ContainsKey(account.AccountID))
                    {
                        return;
                    }
                    break;
                default:
                    break;
            }
            SELLAFENUserContext.Logger.LogInfo($"添加交易账户【{account.AccountID}_{account.AccountType}】", null);
            // Registers the account before InitAccount runs. InitAccount's task skips any account
            // that is not present, so this order matters.
            dCenter.AddAccount(account);
            InitAccount(account);
        }

        /// <summary>
        /// 添加数据订阅，主界面
        /// </summary>
        /// <param name="id">账户编号</param>
        /// <param name="key">订阅key</param>
        /// <param name="level">订阅级别</param>
        public void AddSubscriber(string id, IUpdateResponse key, SubscriberLevel level)
        {
            // Deduplicates by the same key reference and level. If an entry exists with a
            // different account id, it is kept unchanged, so the new id is ignored.
            lock (subscribers)
            {
                var newList = subscribers;
                AccountSubscription moduleData = newList.FirstOrDefault(p => p.GetKey() == key && p.GetLevel() == level);
                if (moduleData == null)
                {
                    moduleData = new AccountSubscription(key, ++this.key);
                    moduleData.SetAccountId(id);
                    moduleData.SetLevel(level);
                    newList.Add(moduleData);
                }
            }
        }

        /// <summary>
        /// 添加委托单订阅
        /// </summary>
        /// <param name="entrustNo">委托编号</param>
        /// <param name="Key">订阅key</param>
        /// <param name="keyType">委托类型</param>
        public void AddSubscriber(string entrustNo, List<IUpdateResponse> Keys, EntrustKeyType keyType)
        {
            // Keys are added one at a time, and an exception for one key is swallowed so the
            // remaining keys are still subscribed.
            foreach (var item in Keys)
            {
                try
                {
                    AddSubscriber(entrustNo, item, keyType);
                }catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// The entrust string is used both as the DataCenter lookup key and as the value matched
        /// against each entrust's GetEntrustKey() during dispatch, so it has to be in that key
        /// form.
        /// </summary>
        public void AddSubscriber(string entrustNo, IUpdateResponse Key, EntrustKeyType keyType)
        {
            if (Key == null)
            {
                return;
            }
            EntrustSubscription subcriber = null;
            QueryResponse queryTemp;

            // 简历委托单关系
            lock (subcribers)
            {
                // Matching uses reference equality on the key, so each listener object owns
                // exactly one EntrustSubscription however many entrusts it follows.
                subcriber = subcribers.FirstOrDefault(p => p.GetKey() == Key);
                if (subcriber == null)
                {
                    subcriber = new EntrustSubscription(Key, ++this.key);
                    subcribers.Add(subcriber);
                }
            }

            queryTemp = null;

            // 查询当前存在子委托单
            switch (keyType)
            {
                case EntrustKeyType.SecuEntrustNoKey:
                    // For an entrust that already exists, the current state is put on the dispatch
                    // queue so the new listener gets it without waiting for the next push. The
                    // queue delivers to every listener of that entrust, not just this one.
                    subcriber.GetEntrustNos().Add(entrustNo);
                    lock (secuLock)
                    {
                        queryTemp = dCenter.GetResponse(entrustNo, UnderlyingTypeEnum.Secu);
                    }
                    if (queryTemp != null)
                    {
                        SELLAFENUserContext.Logger.LogDebug($"{entrustNo}_{queryTemp.EntrustStatus}_添加委托单订阅_{queryTemp.GetHashCode()}_{Key.GetHashCode()}", null);
                        dataUpdateEntrustQueue.Add(queryTemp);
                    }
                    break;
                case EntrustKeyType.FutureAccountKey:
                    subcriber.GetEntrustNos().Add(entrustNo);

                    QueryResponse queryResponse;
                    lock (futuLock)
                    {
                        queryResponse = dCenter.GetResponse(entrustNo, UnderlyingTypeEnum.Future);
                    }

                    if (queryResponse != null)
                    {
                        subcriber.GetEntrustNos().Add(entrustNo);

                        // Futures and option entrusts are dispatched straight from this thread
                        // instead of going through the queue that stock entrusts use.
                        UpdateManyDateAndResponse(queryResponse.GetEntrustKey(), queryResponse as FutureEntrustQueryResponse);
                    }
                   
                    break;
                case EntrustKeyType.OptionEntrustNoKey:
                    subcriber.GetEntrustNos().Add(entrustNo);
                    lock (optionLock)
                    {
                        queryResponse = dCenter.GetResponse(entrustNo, UnderlyingTypeEnum.Option);
                    }

                    if (queryResponse != null)
                    {
                        UpdateManyOptionDateAndResponse(queryResponse.GetEntrustKey(), queryResponse as OptionEntrustItem);
                    }

                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Removes the key from both the entrust-level and the account-level lists. The id and
        /// level arguments are not used for matching.
        /// </summary>
        public void CancelSubscriber(string id, IUpdateResponse key, SubscriberLevel level)
        {
            var subcriber = subcribers.FirstOrDefault(p => p.GetKey() == key);
            if (subcriber != null)
            {
                lock (subcribers)
                {
                    subcribers.Remove(subcriber);
                }
            }
            var subscriber = subscribers.FirstOrDefault(p => p.GetKey() == key);
            if (subscriber != null)
            {
                lock (subscribers)
                {
                    subscribers.Remove(subscriber);
                }
            }
        }

        /// <summary>
        /// 订阅账户: the account's entrust pushes are kept and its balance and holdings are pushed by
        /// the one-minute resync only while it is in the data center, so subscribing adds it there.
        /// </summary>
        public void SubscribeAccount(Account account)
        {
            AddAccount(account);
        }

        /// <summary>
        /// 取消账户订阅: takes the account out of the data center, so its pushes are dropped and the
        /// resync skips it. Listeners added with AddSubscriber stay until CancelSubscriber.
        /// </summary>
        public void UnSubscribeAccount(Account account)
        {
            switch (account.AccountType)
            {
                case OptionGroupAccountType.STOCK:
                    lock (secuLock)
                    {
                        dCenter.StockAccounts.Remove(account.AccountID);
                    }
                    break;
                case OptionGroupAccountType.FUTU:
                    lock (futuLock)
                    {
                        dCenter.FutuAccounts.Remove(account.AccountID);
                    }
                    break;
                case OptionGroupAccountType.STOCKOPTION:
                    lock (optionLock)
                    {
                        dCenter.OptionAccounts.Remove(account.AccountID);
                    }
                    break;
            }
        }


        /// <summary>
        /// 设置数据连接适配器
        /// </summary>
        /// <param name="dataApi"></param>
        public void SetDataApi(IDataApi dataApi)
        {
            // The check and assignment under the lock make the first adapter win. Every later call
            // returns before events are attached a second time.
            lock (this)
            {
                if (this.dApi != null)
                {
                    return;
                }
                this.dApi = dataApi;
            }
            dApi.SecuEntrustReturn += new SecuEntrustReturnEventHandler(DApi_SecuEntrustReturn);
            dApi.FutuEntrustReturn += new FutuEntrustReturnEventHandler(DApi_FutuEntrustReturn);
            dApi.OptionEntrustReturn += new OptionEntrustReturnEventHandler(DApi_OptionEntrustReturn);
            dApi.SecuErrorResponse += new SecuErrorEventHandler(DApi_SecuErrorResponse);
            dCenter = new DataCenter();
            // Five queues, to match the modulo 5 that every dispatch uses. Changing one number
            // without the other indexes out of range or leaves queues idle.
            for (int i = 0; i < 5; i++)
            {
                oEventQueues.Add(new OEventQueue());
            }

            riskmanager = new RiskManager();
            riskmanager.SetDataCenter(dCenter);

            // Called last, because the background tasks and the timer read dCenter and dApi, which
            // are set just above.
            creatThreads();
        }

        /// <summary>
        /// 股票委托
        /// </summary>
        public StockEntrustResponse StockEntrust(StockEntrustRequest stockEntrust, TriggerInfos account, bool needRisk = true)
        {
            try
            {
                if (account.Account == null || account.AccountType != OptionGroupAccountType.STOCK)
                {
                    return new StockEntrustResponse() { HasError = true, ErrorInfo = "非股票账户，无法委托" };
                }
                stockEntrust.Account = account.Account;
                stockEntrust.ModelID = account.ModelId;
                // Send errors are returned unchanged. Only an accepted order is recorded, under
                // stock code plus entrust number, so pushes can find the trigger that placed it.
                var response = dApi.StockEntrust(stockEntrust);
                if (!response.HasError)
                {
                    dCenter.AddData(response.StockCode + response.EntrustNo, account);
                }
                return response;
            }
            catch
            {
                return new StockEntrustResponse() { HasError = true, ErrorInfo = "股票委托异常" };
            }
        }

        /// <summary>
        /// 股票异步委托
        /// </summary>
        public void StockEntrustAsyc(StockEntrustRequest stockEntrust, TriggerInfos account, bool needRisk = true, Action<StockEntrustResponse> response = null)
        {
            try
            {
                if (account.Account == null || account.AccountType != OptionGroupAccountType.STOCK)
                {
                    response?.Invoke(new StockEntrustResponse() { HasError = true, ErrorInfo = "股票账户不存在" });
                    return;
                }
                stockEntrust.Account = account.Account;
                stockEntrust.ModelID = account.ModelId;
                // The push handlers look the request up under addSubscribersLokc, so a push that
                // arrives while the order is being sent waits until its pending entry is stored.
                lock (addSubscribersLokc)
                {
                    // The adapter returns only a request id. The entrust number arrives later in a
                    // push that carries this id, which is how the pending entry below is found.
                    int requestId = dApi.StockEntrustAsync(stockEntrust);
                    var pending = new StockOrderState()
                    {
                        requestId = requestId,
                        Request = stockEntrust,
                        OrderDate = DateTime.Now.AddSeconds(10),
                        stockEntrustCallBack = response,
                        BatchNo = stockEntrust.BatchNo,
                        requestType = StockRequestType.Entrust
                    };
                    // OrderDate is send time plus 10 seconds, and the timer fires at about that
                    // time. PasreMatchStock measures entrust times from that instant.
                    var timeout = SELLAFENContext.Timer.AddOneTimeAction(TimeSpan.FromSeconds(10), o => POrderTimeoutCallBack(pending), null);
                    pending.cts = timeout;
                    stockOrders.TryAdd(requestId, pending);
                }
            }
            catch
            {
                response?.Invoke(new StockEntrustResponse() { HasError = true, ErrorInfo = "股票委托异常" });
            }
        }

        /// <summary>
        /// 股票组合委托
        /// </summary>
        public ComStockEntrustResponse ComStockEntrust(List<StockEntrustRequest> stockEntrust, int BatchNo, TriggerInfos account, bool needRisk = true)
        {
            try
            {
                DateTime start = DateTime.Now;
                // The account check runs before any leg is changed. Once it passes, every leg gets
                // the trigger's account and model id, overwriting any set by the caller.
                if (account.Account == null || account.AccountType != OptionGroupAccountType.STOCK)
                {
                    return new ComStockEntrustResponse() { HasError = true, ErrorInfo = "股票账户不存在" };
                }
                foreach (var item in stockEntrust)
                {
                    item.Account = account.Account;
                    item.ModelID = account.ModelId;
                }
                var response = dApi.ComStockBatchEntrust(stockEntrust, BatchNo);
                DateTime end = DateTime.Now;
                if (!response.HasError)
                {
                    // Legs with an error are not recorded, so pushes for them have no trigger, and
                    // the whole response is still returned to the caller.
                    foreach (var item in response.stockEntrustResponses)
                    {
                        if (!item.HasError)
                        {
                            dCenter.AddData(item.StockCode + item.EntrustNo, account);
                        }
                    }
                }
                // Logs the total time, including recording, next to the time spent in the adapter
                // call alone.
                SELLAFENUserContext.Logger.LogDebug(string.Format("组合委托总耗时{0}毫秒，下单耗时{1}毫秒", (DateTime.Now - start).TotalMilliseconds, (end - start).TotalMilliseconds), null);
                return response;
            }
            catch (Exception)
            {
                return new ComStockEntrustResponse() { HasError = true, ErrorInfo = "股票组合委托异常" };
            }
        }

        /// <summary>
        /// 股票撤单
        /// </summary>
        public StockWithdrawResponse StockWithdraw(StockWithdrawEntrustRequest request, TriggerInfos triggerInfo)
        {
            try
            {
                if (triggerInfo.Account == null || triggerInfo.AccountType != OptionGroupAccountType.STOCK)
                {
                    return new StockWithdrawResponse() { HasError = true, ErrorInfo = "非股票账户，无法撤单" };
                }
                request.Account = triggerInfo.Account;
                request.ModelID = triggerInfo.ModelId;
                var response = dApi.StockWithdrawEntrust(request);
                // On a failed withdraw, the entrust is checked again 10 seconds later. If it is
                // missing or no longer trading, it is queried by entrust number and replayed
                // through the push handler, so a final state the pushes missed still reaches
                // memory. An entrust still trading is left alone.
                if (response.HasError)
                {
                    SELLAFENContext.Timer.AddOneTimeAction(TimeSpan.FromSeconds(10), o =>
                    {
                        var entrust = dCenter.GetResponse(request.Code + request.EntrustNo, UnderlyingTypeEnum.Secu);
                        if (entrust != null && ArbitrageHelper.IsStockOnTrading(entrust.EntrustStatus))
                        {
                            return;
                        }
                        var entrusts = dApi.QueryStockEntrustByBatchNo(null, request.EntrustNo);
                        if (entrusts != null)
                        {
                            foreach (var item in entrusts)
                            {
                                DApi_SecuEntrustReturn(item);
                            }
                        }
                    }, null);
                }
                return response;
            }
            catch
            {
                return new StockWithdrawResponse() { HasError = true, ErrorInfo = "股票撤单异常" };
            }
        }

        /// <summary>
        /// 股票异步撤单
        /// </summary>
        public void StockWithdrawAsyc(StockWithdrawEntrustRequest request, TriggerInfos triggerInfo, Action<StockWithdrawResponse> response = null)
        {
            try
            {
                // ModelID is set before the account check, so the request is changed even when the
                // call is refused.
                request.ModelID = triggerInfo.ModelId;
                if (triggerInfo.Account == null || triggerInfo.AccountType != OptionGroupAccountType.STOCK)
                {
                    response?.Invoke(new StockWithdrawResponse() { HasError = true, ErrorInfo = "非股票账户，无法撤单" });
                    return;
                }
                // As in StockEntrustAsyc, an error push for this request waits for its entry.
                lock (addSubscribersLokc)
                {
                    int requestId = dApi.StockWithdrawAsync(request.EntrustNo);
                    // TryAdd keeps the first request id when the same entrust is withdrawn twice,
                    // so only the first timer can be cancelled by a push.
                    stockWdRequestIds.TryAdd(request.Code + request.EntrustNo, requestId);
                    var pending = new StockOrderState()
                    {
                        OrderDate = DateTime.Now.AddSeconds(10),
                        stockWithDrawCalback = response,
                        BatchNo = request.EntrustNo,
                        requestType = StockRequestType.Withdraw
                    };
                    // This timer is not POrderTimeoutCallBack. If the entrust is still trading or
                    // missing after 10 seconds, it re-queries by entrust number and replays the
                    // results. An error push does not cancel it.
                    var timeout = SELLAFENContext.Timer.AddOneTimeAction(TimeSpan.FromSeconds(10), o =>
                    {
                        var entrust = dCenter.GetResponse(request.Code + request.EntrustNo, UnderlyingTypeEnum.Secu);
                        if (entrust != null && !ArbitrageHelper.IsStockOnTrading(entrust.EntrustStatus))
                        {
                            return;
                        }
                        SELLAFENUserContext.Logger.LogWarn(string.Format("撤单超时，重新查询委托{0}", request.EntrustNo), null);
                        var entrusts = dApi.QueryStockEntrustByBatchNo(null, request.EntrustNo);
                        if (entrusts != null)
                        {
                            foreach (var item in entrusts)
                            {
                                DApi_SecuEntrustReturn(item);
                            }
                        }
                    }, null);
                    pending.cts = timeout;
                    stockOrders.TryAdd(requestId, pending);
                }
            }
            catch
            {
                response?.Invoke(new StockWithdrawResponse() { HasError = true, ErrorInfo = "股票撤单异常" });
            }
        }

        /// <summary>
        /// 期货委托
        /// </summary>
        public FutureEntrustResponse FutuEntrust(FutureEntrustRequest futuEntrust, TriggerInfos account, bool needRisk = true)
        {
            try
            {
                if (account.Account == null || account.AccountType != OptionGroupAccountType.FUTU)
                {
                    return new FutureEntrustResponse() { HasError = true, ErrorInfo = "非期货账户，无法委托" };
                }
                futuEntrust.Account = account.Account;
                futuEntrust.ModelID = account.ModelId;
                // The only order path that checks risk before sending. A refused check returns its
                // error text without contacting the adapter.
                Response check = riskmanager.CanOrder(futuEntrust, account.Account);
                if (check.HasError)
                {
                    return new FutureEntrustResponse() { HasError = true, ErrorInfo = check.ErrorInfo };
                }
                var response = dApi.FutureEntrust(futuEntrust);
                if (!response.HasError)
                {
                    dCenter.AddData(ArbitrageHelper.GetFutureKey(response), account);
                }
                return response;
            }
            catch (Exception)
            {
                return new FutureEntrustResponse() { HasError = true, ErrorInfo = "期货委托异常" };
            }
        }

        /// <summary>
        /// 期货智能开平委托
        /// </summary>
        public List<FutureEntrustResponse> SmartFutuEntrust(FutureEntrustRequest futuEntrust, TriggerInfos account, bool isAiOpen, bool NeedCheckHold = false)
        {
            // Open orders are sent unchanged. For other directions, the hold whose EntrustBS
            // equals the order's EntrustBS is looked up and the amount is split across close legs.
            var responses = new List<FutureEntrustResponse>();
            if (futuEntrust.FuturesDirection == FuturesDirection.Open)
            {
                futuEntrust.ModelID = account.ModelId;
                return SendFutuEntrust(futuEntrust, account);
            }
            var futuAccount = new Account() { AccountID = account.Account, AccountType = OptionGroupAccountType.FUTU };
            var holds = GetFutuHoldInfos(futuAccount, new HashSet<string>() { futuEntrust.ContractCode });
            FutureHoldInfoQueryResponse hold = holds == null ? null : holds.FirstOrDefault(p => p.EntrustBS == futuEntrust.EntrustBS);
            var directions = new List<FuturesDirection>();
            // When ExchangeType equals this literal, only Close then Open are tried. Otherwise
            // CloseToday comes first, so today's position is closed before older position.
            if (futuEntrust.ExchangeType == "EXCHANGE_TYPE")
            {
                directions.Add(FuturesDirection.Close);
                directions.Add(FuturesDirection.Open);
            }
            else
            {
                directions.Add(FuturesDirection.CloseToday);
                directions.Add(FuturesDirection.Close);
                directions.Add(FuturesDirection.Open);
            }
            // When isAiOpen is set, any amount left after closing the hold is opened. With no
            // hold, the whole order becomes an Open.
            if (isAiOpen)
            {
                if (hold == null)
                {
                    futuEntrust.FuturesDirection = FuturesDirection.Open;
                    return SendFutuEntrust(futuEntrust, account);
                }
                return SplitFutuEntrust(directions, hold, futuEntrust.EntrustAmount, futuEntrust, account);
            }
            if (hold == null)
            {
                if (NeedCheckHold)
                {
                    responses.Add(new FutureEntrustResponse() { HasError = true, ErrorInfo = "无可平持仓" });
                    return responses;
                }
                // With no hold to split against, the order is sent as requested.
                return SendFutuEntrust(futuEntrust, account);
            }
            // When a hold exists and isAiOpen is false, Open is removed and only close legs are sent.
            directions.Remove(FuturesDirection.Open);
            return SplitFutuEntrust(directions, hold, futuEntrust.EntrustAmount, futuEntrust, account);
        }

        /// <summary>
        /// Sends the order as requested; a sent order is recorded against its trigger.
        /// </summary>
        private List<FutureEntrustResponse> SendFutuEntrust(FutureEntrustRequest futuEntrust, TriggerInfos account)
        {
            var responses = new List<FutureEntrustResponse>();
            var response = dApi.FutureEntrust(futuEntrust);
            responses.Add(response);
            if (!response.HasError)
            {
                dCenter.AddData(ArbitrageHelper.GetFutureKey(response), account);
            }
            return responses;
        }

        /// <summary>
        /// 按开平方向拆分期货委托
        /// </summary>
        private List<FutureEntrustResponse> SplitFutuEntrust(List<FuturesDirection> directions, FutureHoldInfoQueryResponse hold, int amount, FutureEntrustRequest request, TriggerInfos triggerInfo)
        {
            // Each leg takes as much as its direction allows. For example, with CloseToday, Close,
            // Open, today 3, old 4 and amount 10, the legs are CloseToday 3 (7 left), Close 4 (3
            // left) and Open 3. Without Open, the remaining 3 are not sent.
            var responses = new List<FutureEntrustResponse>();
            for (int i = 0; i < directions.Count; i++)
            {
                int enableAmount = amount;
                if (directions[i] == FuturesDirection.CloseToday)
                {
                    // CloseToday is capped by today's enable amount and Close by the older enable
                    // amount. Open, or any other direction, is capped only by what remains.
                    enableAmount = hold.TodayEnableAmount;
                }
                else if (directions[i] == FuturesDirection.Close)
                {
                    enableAmount = hold.OldEnableAmount;
                }
                int entrustAmount = Math.Min(enableAmount, amount);
                // A direction with nothing available is skipped, so a hold with zero today amount
                // goes straight to Close.
                if (entrustAmount <= 0)
                {
                    continue;
                }
                amount -= entrustAmount;
                var response = dApi.FutureEntrust(new FutureEntrustRequest()
                {
                    Account = triggerInfo.Account,
                    ModelID = triggerInfo.ModelId,
                    ContractCode = request.ContractCode,
                    EntrustAmount = entrustAmount,
                    EntrustBS = request.EntrustBS,
                    EntrustPrice = request.EntrustPrice,
                    EntrustProp = request.EntrustProp,
                    ExchangeType = request.ExchangeType,
                    FuturesDirection = directions[i]
                });
                responses.Add(response);
                if (!response.HasError)
                {
                    dCenter.AddData(ArbitrageHelper.GetFutureKey(response), triggerInfo);
                }
                else
                {
                    // The first rejected leg stops the split. Legs already sent stay live and are
                    // returned together with the error.
                    return responses;
                }
                if (amount <= 0)
                {
                    return responses;
                }
            }
            return responses;
        }

        /// <summary>
        /// 期货撤单
        /// </summary>
        public FutureWithdrawResponse FutureWithdraw(FutureWithdrawRequset request, TriggerInfos triggerInfo)
        {
            try
            {
                if (triggerInfo.Account == null || triggerInfo.AccountType != OptionGroupAccountType.FUTU)
                {
                    return new FutureWithdrawResponse() { HasError = true, ErrorInfo = "非期货账户，无法撤单" };
                }
                SELLAFENUserContext.Logger.LogDebug(string.Format("期货撤单请求{0}", request.OrderRef), null);
                request.Account = triggerInfo.Account;
                request.ModelID = triggerInfo.ModelId;
                // Nothing is recorded here. The withdrawn state reaches memory only through a
                // later futures push.
                var response = dApi.FutureWithdrawEntrust(request);
                SELLAFENUserContext.Logger.LogDebug(string.Format("期货撤单返回{0}", request.OrderRef), null);
                return response;
            }
            catch
            {
                return new FutureWithdrawResponse() { HasError = true, ErrorInfo = "期货撤单异常" };
            }
        }

        /// <summary>
        /// 期权委托
        /// </summary>
        public StockOptionEntrustResponse StockOptionEntrust(StockOptionEntrustRequest request, TriggerInfos triggerInfo, bool needRisk = true)
        {
            try
            {
                if (triggerInfo.Account == null || triggerInfo.AccountType != OptionGroupAccountType.STOCKOPTION)
                {
                    return new StockOptionEntrustResponse() { HasError = true, ErrorInfo = "非期权账户，无法委托" };
                }
                request.Account = triggerInfo.Account;
                var response = dApi.StockOptionEntrust(request);
                if (!response.HasError)
                {
                    // The record key is the request's option code plus the response's entrust
                    // number.
                    dCenter.AddData(request.OptionCode + response.EntrustNo, triggerInfo);
                }
                return response;
            }
            catch
            {
                return new StockOptionEntrustResponse() { HasError = true, ErrorInfo = "期权委托异常" };
            }
        }

        /// <summary>
        /// 期权撤单
        /// </summary>
        public StockOptionWithDrawResponse StockOptionWithDraw(StockOptionWithdrawRequest request, TriggerInfos triggerInfo)
        {
            try
            {
                if (triggerInfo.Account == null || triggerInfo.AccountType != OptionGroupAccountType.STOCKOPTION)
                {
                    return new StockOptionWithDrawResponse() { HasError = true, ErrorInfo = "非期权账户，无法撤单" };
                }
                request.Account = triggerInfo.Account;
                request.ModelID = triggerInfo.ModelId;
                return dApi.StockOptionWithdrawEntrust(request);
            }
            catch
            {
                return new StockOptionWithDrawResponse() { HasError = true, ErrorInfo = "期权撤单异常" };
            }
        }

        /// <summary>
        /// ETF申购
        /// </summary>
        public ETFApplyResonse ETFApply(ETFApplyRequest request, TriggerInfos triggerInfo)
        {
            try
            {
                if (triggerInfo.Account == null || triggerInfo.AccountType != OptionGroupAccountType.STOCK)
                {
                    // The ETF responses report failure through IsError rather than HasError.
                    return new ETFApplyResonse() { IsError = true, ErrorInfo = "非股票账户，无法申购" };
                }
                request.Account = triggerInfo.Account;
                return dApi.ETFApply(request);
            }
            catch
            {
                return new ETFApplyResonse() { IsError = true, ErrorInfo = "ETF申购异常" };
            }
        }

        /// <summary>
        /// ETF赎回
        /// </summary>
        public ETFRedeemResponse ETFRedeem(ETFRedeemRequest request, TriggerInfos triggerInfo)
        {
            try
            {
                if (triggerInfo.Account == null || triggerInfo.AccountType != OptionGroupAccountType.STOCK)
                {
                    return new ETFRedeemResponse() { IsError = true, ErrorInfo = "非股票账户，无法赎回" };
                }
                request.Account = triggerInfo.Account;
                return dApi.ETFRedeem(request);
            }
            catch
            {
                return new ETFRedeemResponse() { IsError = true, ErrorInfo = "ETF赎回异常" };
            }
        }

        public void StockWithdrawAndRedeem(StockWithdrawEntrustRequest request, TriggerInfos acount, Func<string, StockEntrustRequest> RedeemRequest, Action<StockEntrustResponse> action)
        {
        }

        public void FtutuWithdrawAndRedeem(FutureWithdrawRequset request, TriggerInfos account, Func<string, StockEntrustRequest> RedeemRequest, Action<StockEntrustResponse> action)
        {
        }

        public void OptionWithdrawAndRedeem(StockWithdrawEntrustRequest request, TriggerInfos account, Func<string, StockEntrustRequest> RedeemRequest, Action<StockEntrustResponse> action)
        {
        }

        /// <summary>
        /// 生成不重复的委托批号
        /// </summary>
        public int GetBatchNo(int key, int length)
        {
            // Draws a number whose leading digits are the key, padded to the given total length.
            // For key 12 and length 6, the scale is 10^4, min 120000 and max 129999. Random.Next
            // excludes the upper bound, so results fall between 120000 and 129998.
            var random = new Random();
            int keyLength = key.ToString().Length;
            int scale = (int)Math.Pow(10, length - keyLength);
            int min = key * scale;
            int max = (key + 1) * scale - 1;
            int batchNo = random.Next(min, max);
            lock (pushBatchNoSet)
            {
                // Redraws until the number is not yet in pushBatchNoSet, then reserves it, all
                // under the same lock that the push handlers use.
                while (pushBatchNoSet.Contains(batchNo))
                {
                    batchNo = random.Next(min, max);
                }
                pushBatchNoSet.Add(batchNo);
            }
            return batchNo;
        }

        public List<StockHoldInfoQueryResponse> GetStockHoldInfos(Account account, HashSet<string> CodesList = null)
        {
            // An account not in the data center gives an empty list. With no code filter, every
            // hold is returned, and either way the results are Clone() copies rather than the
            // stored objects.
            if (!dCenter.StockAccounts.ContainsKey(account.AccountID))
            {
                return new List<StockHoldInfoQueryResponse>();
            }
            var holds = new List<StockHoldInfoQueryResponse>();
            if (CodesList == null || CodesList.Count == 0)
            {
                return dCenter.StockAccounts[account.AccountID].HoldInfos.Values.Select(p => p.Clone()).ToList();
            }
            foreach (var item in dCenter.StockAccounts[account.AccountID].HoldInfos.Values)
            {
                if (CodesList.Contains(item.StockCode))
                {
                    holds.Add(item.Clone());
                }
            }
            return holds;
        }

        public List<StockEntrustQueryResponse> GetStockEntrustInfos(Account account)
        {
            try
            {
                if (dCenter.StockAccounts.ContainsKey(account.AccountID))
                {
                    // Returns the stored entrust objects themselves, not copies, skipping null
                    // values.
                    return dCenter.StockAccounts[account.AccountID].EntrustInfos.Values.Where(p => p != null).ToList();
                }
                return new List<StockEntrustQueryResponse>();
            }
            catch
            {
                return new List<StockEntrustQueryResponse>();
            }
        }

        public ETFDetailInfoResponse GetETFDetailInfo(ETFDetailInfoRequest request)
        {
            var detail = new ETFDetailInfoResponse();
            var auto = new AutoResetEvent(false);
            // The query runs on a task while this thread waits up to 15 seconds. If the adapter
            // returns an empty list, indexing it throws inside the task, the wait runs out, and
            // the result reads as a timeout.
            Task.Factory.StartNew(() =>
            {
                detail = dApi.QueryEtfDetail(request)[0];
                auto.Set();
            });
            if (!auto.WaitOne(TimeSpan.FromSeconds(15)))
            {
                detail.HasError = true;
                detail.ErrorInfo = "ETF明细查询超时";
            }
            return detail;
        }

        public List<ETFCodeQueryResponse> QueryETFCode()
        {
            return dApi.QueryETFCode();
        }

        public FutureQryBalanceResponse QueryFutureBalance(Account account)
        {
            try
            {
                if (dCenter.FutuAccounts.ContainsKey(account.AccountID))
                {
                    return dCenter.FutuAccounts[account.AccountID].AccountBalance;
                }
                return new FutureQryBalanceResponse();
            }
            catch
            {
                return new FutureQryBalanceResponse();
            }
        }

        public StockQryBalanceResponse QueryStockBalance(Account account)
        {
            try
            {
                if (dCenter.StockAccounts.ContainsKey(account.AccountID))
                {
                    return dCenter.StockAccounts[account.AccountID].AccountBalance;
                }
                return new StockQryBalanceResponse();
            }
            catch
            {
                return new StockQryBalanceResponse();
            }
        }

        public List<ContractCodeQueryResponse> QueryContractCode()
        {
            // Loads only while the cached list is empty. On timeout, null is returned, but the
            // task can still assign the property later, so a later call may find it filled.
            if (ContractCode.Count() == 0)
            {
                var auto = new AutoResetEvent(false);
                Task.Factory.StartNew(() =>
                {
                    ContractCode = dApi.QueryContractCode();
                    auto.Set();
                });
                if (!auto.WaitOne(TimeSpan.FromSeconds(15)))
                {
                    return null;
                }
            }
            return ContractCode;
        }

        public List<ContractCodeQueryResponse> QueryAllContractCode()
        {
            if (AllContractCode.Count() == 0)
            {
                var auto = new AutoResetEvent(false);
                Task.Factory.StartNew(() =>
                {
                    AllContractCode = dApi.QueryAllContractCode();
                    auto.Set();
                });
                if (!auto.WaitOne(TimeSpan.FromSeconds(15)))
                {
                    return null;
                }
            }
            return AllContractCode;
        }

        public List<FutureHoldInfoQueryResponse> GetFutuHoldInfos(Account account, HashSet<string> CodesList = null)
        {
            // A null account gives null, while an unknown account gives an empty list.
            if (account == null)
            {
                return null;
            }
            if (!dCenter.FutuAccounts.ContainsKey(account.AccountID))
            {
                return new List<FutureHoldInfoQueryResponse>();
            }
            var holds = new List<FutureHoldInfoQueryResponse>();
            if (CodesList == null || CodesList.Count == 0)
            {
                return dCenter.FutuAccounts[account.AccountID].FutuHoldInfos.Where(p => p != null).Select(p => p.Clone()).ToList();
            }
            foreach (var item in dCenter.FutuAccounts[account.AccountID].FutuHoldInfos)
            {
                if (item != null && CodesList.Contains(item.ContractCode))
                {
                    holds.Add(item.Clone());
                }
            }
            return holds;
        }

        public List<FutureEntrustQueryResponse> GetFutuEntrusts(Account account)
        {
            try
            {
                if (!dCenter.FutuAccounts.ContainsKey(account.AccountID))
                {
                    // An unknown account gives null here, unlike the stock version, which returns
                    // an empty list.
                    return null;
                }
                return dCenter.FutuAccounts[account.AccountID].EntrustInfos.Values.Where(p => p != null).ToList();
            }
            catch
            {
                return new List<FutureEntrustQueryResponse>();
            }
        }

        public List<OptionCodeItem> QueryOptionCodes()
        {
            if (StockOptionCodes.Count() == 0)
            {
                var auto = new AutoResetEvent(false);
                Task.Factory.StartNew(() =>
                {
                    StockOptionCodes = dApi.QueryOptionCodes();
                    auto.Set();
                });
                if (!auto.WaitOne(TimeSpan.FromSeconds(15)))
                {
                    return null;
                }
            }
            return StockOptionCodes;
        }

        public List<OptionHoldItem> GetOptionHoldInfos(Account account, HashSet<string> CodesList = null)
        {
            if (account == null)
            {
                return null;
            }
            if (!dCenter.OptionAccounts.ContainsKey(account.AccountID))
            {
                return new List<OptionHoldItem>();
            }
            var holds = new List<OptionHoldItem>();
            if (CodesList == null || CodesList.Count == 0)
            {
                return dCenter.OptionAccounts[account.AccountID].OptionHoldInfos.Where(p => p != null).Select(p => p.Clone()).ToList();
            }
            foreach (var item in dCenter.OptionAccounts[account.AccountID].OptionHoldInfos)
            {
                // A hold matches when the filter has either its contract code or its option code.
                if (item != null && (CodesList.Contains(item.ContractCode) || CodesList.Contains(item.OptionCode)))
                {
                    holds.Add(item.Clone());
                }
            }
            return holds;
        }

        public List<OptionEntrustItem> GetOptionEntrusts(Account account)
        {
            if (!dCenter.OptionAccounts.ContainsKey(account.AccountID))
            {
                return new List<OptionEntrustItem>();
            }
            // When nothing is stored for the account, entrusts are loaded from the adapter with a
            // 15-second wait. They are inserted with TryAdd, so an entry a push stored in the
            // meantime is kept. Null is returned on timeout.
            if (dCenter.OptionAccounts[account.AccountID].OptionEntrustInfos == null || dCenter.OptionAccounts[account.AccountID].OptionEntrustInfos.Count <= 0)
            {
                var entrusts = new List<OptionEntrustItem>();
                var auto = new AutoResetEvent(false);
                Task.Factory.StartNew(() =>
                {
                    entrusts = dApi.QueryOptionEntrusts(account.AccountID);
                    auto.Set();
                });
                if (!auto.WaitOne(TimeSpan.FromSeconds(15)))
                {
                    return null;
                }
                foreach (var item in entrusts)
                {
                    dCenter.OptionAccounts[account.AccountID].OptionEntrustInfos.TryAdd(item.GetEntrustKey(), item);
                }
            }
            return dCenter.OptionAccounts[account.AccountID].OptionEntrustInfos.Values.Where(p => p != null).ToList();
        }

        public List<StockHistEntrustQueryResponse> QueryHistStockEntrust(int startDate, int EndDate, Account account)
        {
            var entrusts = new List<StockHistEntrustQueryResponse>();
            var auto = new AutoResetEvent(false);
            Task.Factory.StartNew(() =>
            {
                // A null account leaves the list empty, but the task still signals, so the caller
                // gets an empty list rather than null.
                if (account != null)
                {
                    entrusts = dApi.QueryHistStockEntrust(startDate, EndDate, account.AccountID);
                }
                auto.Set();
            });
            if (!auto.WaitOne(TimeSpan.FromSeconds(15)))
            {
                return null;
            }
            return entrusts;
        }

        public StockCoveredLockResponse StockCoveredLock(Account account, StockCoveredLockRequest request)
        {
            return dApi.StockCoveredLock(request);
        }

        public StockCoveredAvalibleAmountQueryResponse StockCoveredAvalibleAmountQuery(Account account, StockCoveredAvalibleAmountQueryRequest request)
        {
            return dApi.StockCoveredAvalibleAmountQuery(request);
        }

        public OptionEnableAmountResponse OptionEnableAmountQuery(Account account, OptionEnableAmountRequest request)
        {
            return dApi.OptionEnableAmountQuery(request);
        }

        public OptionAssetItem GetOptionBalance(Account account)
        {
            if (!dCenter.OptionAccounts.ContainsKey(account.AccountID))
            {
                return new OptionAssetItem();
            }
            return dCenter.OptionAccounts[account.AccountID].AccountBalance;
        }

        /// <summary>
        /// 获取委托单，手动时重新查询柜台
        /// </summary>
        public QueryResponse GetResponse(string key, Account account, bool isManual = false)
        {
            if (account.AccountType == OptionGroupAccountType.STOCK)
            {
                var response = dCenter.GetResponse(key, UnderlyingTypeEnum.Secu);
                if (response == null)
                {
                    return null;
                }
                // A manual request asks the adapter again and replays the first result through the
                // stock push handler. It then reads memory once more with isManual false, so the
                // recursion stops after one level.
                if (isManual)
                {
                    var entrusts = dApi.QueryStockEntrustByBatchNo(null, ((StockEntrustQueryResponse)response).EntrustNo);
                    if (entrusts != null && entrusts.Count > 0)
                    {
                        DApi_SecuEntrustReturn(entrusts[0]);
                        return GetResponse(key, account, false);
                    }
                    return null;
                }
                return response;
            }
            if (account.AccountType == OptionGroupAccountType.FUTU)
            {
                var response = dCenter.GetResponse(key, UnderlyingTypeEnum.Future);
                if (response == null)
                {
                    return null;
                }
                if (isManual)
                {
                    var futuEntrust = (FutureEntrustQueryResponse)response;
                    var entrust = dApi.QueryFutureEntrustByEntrustNo(new FutureQryEntrustRequest()
                    {
                        Account = account.AccountID,
                        ContractCode = futuEntrust.ContractCode,
                        EntrustNo = futuEntrust.EntrustNo,
                        ExchangeType = futuEntrust.ExchangeType,
                        FrontId = futuEntrust.FrontId,
                        OrderRef = futuEntrust.OrderRef,
                        SessionId = futuEntrust.SessionId
                    });
                    // The futures refresh works the same way, with the lookup built from the
                    // stored entrust's identifying fields. Accounts of any other type give null.
                    if (entrust != null)
                    {
                        DApi_FutuEntrustReturn(entrust);
                        return GetResponse(key, account, false);
                    }
                    return null;
                }
                return response;
            }
            return null;
        }

        public FutureEntrustQueryResponse QueryFutureEntrustByEntrustNo(Account account, FutureQryEntrustRequest request)
        {
            // The adapter is queried only for an account already loaded. Otherwise null is
            // returned without any query.
            if (!dCenter.FutuAccounts.ContainsKey(account.AccountID))
            {
                return null;
            }
            return dApi.QueryFutureEntrustByEntrustNo(request);
        }

        public StockOptionEntrustResponse QueryOptioneEntrustByEntrustNo(Account account, int entrustNo)
        {
            if (!dCenter.OptionAccounts.ContainsKey(account.AccountID))
            {
                return null;
            }
            return dApi.QueryOptioneEntrustByEntrustNo(entrustNo);
        }

        /// <summary>
        /// 下单错误推送
        /// </summary>
        /// <param name="a"></param>
        private void DApi_SecuErrorResponse(StockErrorResponse a)
        {
            SELLAFENUserContext.Logger.LogDebug("下单出现错误" + JsonConvert.SerializeObject(a), null);
            // Uses the same lock as the order senders, so an error for a request that is still
            // being sent waits until its pending entry exists.
            lock (addSubscribersLokc)
            {
                // Removal here makes the timeout callback find nothing and return, so the timer
                // needs no cancelling. A withdraw's own timer is not affected and still fires.
                if (!stockOrders.TryRemove(a.RequestId, out StockOrderState pending))
                {
                    return;
                }

                if (pending.requestType == StockRequestType.Entrust)
                {
                    pending.stockEntrustCallBack?.Invoke(new StockEntrustResponse() { HasError = true, ErrorInfo = a.ErrorInfo });
                }
                else if (pending.requestType == StockRequestType.Withdraw)
                {
                    // For a withdraw entry, this is the path in this class that invokes
                    // stockWithDrawCalback.
                    pending.stockWithDrawCalback?.Invoke(new StockWithdrawResponse() { EntrustNo = pending.EntrustNo, ErrorInfo = a.ErrorInfo, HasError =true });
                }
            }
        }


        /// <summary>
        /// 期权撤单或成交推送
        /// </summary>
        /// <param name="a"></param>
        private void DApi_OptionEntrustReturn(OptionEntrustItem a)
        {
            // The whole option push runs under subscribersLokc and then optionLock. The futures
            // handler takes those locks the other way round, each one separately.
            lock (subscribersLokc)
            {
                var key = a.GetEntrustKey();
                var response = a;
                QueryResponse queryResponse = null;
                lock (optionLock)
                {
                    queryResponse = dCenter.UpdateResponse(response);
                }

                if (queryResponse != null)
                {
                    UpdateManyOptionDateAndResponse(key, a);
                }
            }
        }

        /// <summary>
        /// 期货委托单推送
        /// </summary>
        /// <param name="a"></param>
        private void DApi_FutuEntrustReturn(FutureEntrustQueryResponse a)
        {

            // A traded amount with a price below 0.001 gets its price from the entrust price. Its
            // balance is price times amount times contract multiplier. For example, 4000 × 2 × 300
            // gives 2400000, or 8000 if the contract list has no match.
            if (a.BusinessAmount > 0 && a.BusinessPrice < 0.001)
            {
                a.BusinessPrice = a.EntrustPrice;
                var ContractCodeResponse = AllContractCode.FirstOrDefault(e => a.ContractCode == e.ContractCode && e.ExchangeType == a.ExchangeType);
                var Multiplier = 1.0;
                if (ContractCodeResponse != null)
                {
                    Multiplier = ContractCodeResponse.Multiplier;
                }
                a.BusinessBalance = a.BusinessPrice * a.BusinessAmount * Multiplier;
            }

            var key = "";
            key = ArbitrageHelper.GetFutureKey(a);
            QueryResponse queryResponse = null;
            lock (futuLock)
            {
                queryResponse = dCenter.UpdateResponse(a);
            }
            // Risk tracking and listener dispatch run only when UpdateResponse returns an entry.
            // Both run together under subscribersLokc.
            if (queryResponse != null)
            {
                lock (subscribersLokc)
                {
                    riskmanager.UpdateResponse(a);
                    UpdateManyDateAndResponse(key, a);
                    waitOne.Set();
                }
            }
        }
        /// <summary>
        /// 股票委托单推送
        /// </summary>
        /// <param name="a"></param>
        private void DApi_SecuEntrustReturn(StockEntrustQueryResponse a)
        {
            try
            {
                #region 快速交易
                var response = a;
                SELLAFENUserContext.Logger.LogDebug("委托回报" + JsonConvert.SerializeObject(response), null);

                var key = a.GetEntrustKey();

                #region 订单索引
                HashSet<string> dd = new HashSet<string>();
                // A new entrust number gets a one-key set. A known number gains this push's key if
                // the set does not have it yet.
                if (EntrustNoDic.TryGetValue(a.EntrustNo, out dd))
                {
                    if (!dd.Contains(key))
                    {
                        dd.Add(key);
                    }
                }
                else
                {
                    EntrustNoDic.TryAdd(a.EntrustNo, new HashSet<string>() { key });
                }
                #endregion
                QueryResponse queryResponse = null;
                lock (addSubscribersLokc)
                {
                    // A push carrying the request id of a pending order consumes that entry. It
                    // cancels the timeout and hands the converted response to the caller's
                    // callback.
                    if (a.RequestId != 0 && stockOrders.ContainsKey(a.RequestId) && stockOrders.TryRemove(a.RequestId, out StockOrderState waitE))
                    {
                        waitE?.cts?.Cancel();
                        try
                        {
                            waitE.stockEntrustCallBack?.Invoke(ArbitrageHelper.ConvertToStockResponse(a));
                        }
                        catch (Exception ex)
                        {
                            SELLAFENUserContext.Logger.LogInfo($"[{a.ExchangeType}-{a.StockCode}]-请求Id:{a.RequestId}-委托编码:{a.EntrustNo}-创建订单时发生异常:{ex.ToString()}", null);
                        }
                    }
                    lock (pushBatchNoSet)
                    {
                        // Recording the batch number here feeds both GetBatchNo's uniqueness check
                        // and the timeout's choice between in-memory matching and a counter query.
                        pushBatchNoSet.Add(a.BatchNo);
                    }
                }
                lock (secuLock)
                {
                    queryResponse = dCenter.UpdateResponse(response);
                }

              

                if (queryResponse != null)
                {
                    #region 委托单撤销成功则取消超时回溯
                    // Once the entrust is no longer trading, any pending withdraw on the same key
                    // is done. Its request id is removed and its 10-second re-query timer is
                    // cancelled.
                    if (!ArbitrageHelper.IsStockOnTrading(queryResponse.EntrustStatus))
                    {
                        if (stockWdRequestIds.TryRemove(key, out var timeOut))
                        {
                            if (stockOrders.TryRemove(timeOut, out StockOrderState waitW))
                            {
                                waitW?.cts?.Cancel();
                            }
                        }
                    }
                    #endregion
                    lock (subscribersLokc)
                    {
                        dataUpdateEntrustQueue.Add(queryResponse);

                        // Only logs a backlog of more than 50 items. Adding still blocks once the
                        // queue holds 500.
                        if (dataUpdateEntrustQueue.Count > 50)
                        {
                            SELLAFENUserContext.Logger.LogInfo("【添加委托单到插入队列1】" + dataUpdateEntrustQueue.Count, null);
                        }
                        waitOne.Set();
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any failure in a stock push is logged and swallowed, so a replay loop in
                // InitAccount or a withdraw timer carries on.
                SELLAFENUserContext.Logger.LogInfo("" + ex.ToString(), null);
            }

        }
        /// <summary>
        /// 初始化账户数据
        /// </summary>
        /// <param name="account"></param>
        private void InitAccount(Account account)
        {
            // Queries run on a background task, so the caller returns before any data is loaded.
            // Every branch first checks that the account is still in the data center.
            if (account == null)
            {
                return;
            }
            Task.Factory.StartNew(() =>
            {
                var sp = new System.Diagnostics.Stopwatch();
                switch (account.AccountType)
                {
                    case OptionGroupAccountType.STOCK:
                        if (!dCenter.StockAccounts.ContainsKey(account.AccountID))
                        {
                            return;
                        }
                        sp.Start();
                        var query1 = dApi.QueryStockEntrust(account.AccountID);
                        sp.Stop();
                        foreach (var item in query1)
                        {
                            var res = dCenter.GetResponse(item.GetEntrustKey(), UnderlyingTypeEnum.Secu);
                            // Only entrusts that are missing or differ in status or
                            // BusinessBalance by at least 1e-8 are replayed through the push
                            // handler, so an unchanged entrust is not dispatched again.
                            if (res == null || res.EntrustStatus != item.EntrustStatus ||
                                Math.Abs(res.BusinessBalance - item.BusinessBalance) >= 1e-08)
                            {
                                DApi_SecuEntrustReturn(item);
                            }
                        }
                        try
                        {
                            dCenter.StockAccounts[account.AccountID].AccountBalance = dApi.QueryStockBalance(account.AccountID);
                            StockBalanceUpdate?.Invoke(dCenter.StockAccounts[account.AccountID].AccountBalance, account);
                        }
                        catch
                        {
                        }

                        // Replaces the hold dictionary with a new one keyed by stock code.
                        // StockCode must be unique in the adapter's list, since ToDictionary
                        // throws on a duplicate, and then IsInited is not set.
                        dCenter.StockAccounts[account.AccountID].HoldInfos = new ConcurrentDictionary<string, StockHoldInfoQueryResponse>(dApi.QueryStockHold(account.AccountID).ToDictionary(p => p.StockCode, p=>p));

                        AllStockHoldUpdate?.Invoke(dCenter.StockAccounts[account.AccountID].HoldInfos.Values.ToList(), account);

                        dCenter.StockAccounts[account.AccountID].IsInited = true;
                        break;
                    case OptionGroupAccountType.FUTU:
                        if (!dCenter.FutuAccounts.ContainsKey(account.AccountID))
                        {
                            return;
                        }
                        //期指账户需要加锁,账户不同也会受到影响
                        sp.Start();
                        lock (EntrustInsertLock)
                        {
                            var r1 = dApi.QueryFutureEntrust(account.AccountID);
                            sp.Stop();
                            
                            // A failure in any futures query is logged at debug level and ends
                            // that reload, leaving the stored balance or holds from earlier
                            // rounds.
                            try
                            {
                                foreach (var item in r1)
                                {
                                    var queryResponse = dCenter.GetResponse(item.GetEntrustKey(), UnderlyingTypeEnum.Future);
                                    if (queryResponse == null || queryResponse.EntrustStatus != item.EntrustStatus ||
                                        Math.Abs(queryResponse.BusinessBalance - item.BusinessBalance) >= 1e-08)
                                    {
                                        DApi_FutuEntrustReturn(item);
                                    }
                                }

                                dCenter.FutuAccounts[account.AccountID].AccountBalance = dApi.QueryFutureBalance(account.AccountID);
                                FutuBalanceUpdate?.Invoke(dCenter.FutuAccounts[account.AccountID].AccountBalance, account);
                                dCenter.FutuAccounts[account.AccountID].FutuHoldInfos = new ConcurrentBag<FutureHoldInfoQueryResponse>(dApi.QueryFutureHold(account.AccountID));
                                AllFutuHoldUpdate?.Invoke(dCenter.FutuAccounts[account.AccountID].FutuHoldInfos.ToList(), account);
                                dCenter.FutuAccounts[account.AccountID].IsInited = true;
                            }
                            catch (Exception ex)
                            {
                                SELLAFENUserContext.Logger.LogDebug(ex.Message, null);
                            }
                        }
                        break;
                    case OptionGroupAccountType.STOCKOPTION:
                        if (!dCenter.OptionAccounts.ContainsKey(account.AccountID))
                        {
                            return;
                        }
                        sp.Start();
                        var r3 = dApi.QueryOptionEntrusts(account.AccountID);
                        sp.Stop();
                        foreach (var item in r3)
                        {
                            var queryResponse = dCenter.GetResponse(item.GetEntrustKey(), UnderlyingTypeEnum.Option);
                            if (queryResponse == null || queryResponse.EntrustStatus != item.EntrustStatus ||
                                Math.Abs(queryResponse.BusinessBalance - item.BusinessBalance) >= 1e-08)
                            {
                                DApi_OptionEntrustReturn(item);
                            }
                        }
                        // The option branch has no try block, so a failed query ends the task with
                        // an unobserved exception and leaves IsInited unchanged.
                        dCenter.OptionAccounts[account.AccountID].AccountBalance = dApi.QueryOptionAsset(account.AccountID);
                        OptionBalanceUpdate?.Invoke(dCenter.OptionAccounts[account.AccountID].AccountBalance, account);
                        dCenter.OptionAccounts[account.AccountID].OptionHoldInfos = new ConcurrentBag<OptionHoldItem>(dApi.QueryOptionHolds(account.AccountID));
                        AllOptionHoldUpdate?.Invoke(dCenter.OptionAccounts[account.AccountID].OptionHoldInfos.ToList(), account);
                        dCenter.OptionAccounts[account.AccountID].IsInited = true;

                        if (!dCenter.OptionAccounts.ContainsKey(account.AccountID))
                        {
                            dCenter.OptionAccounts.Add(account.AccountID, new OptionAccountDates());
                        }
                        dCenter.OptionAccounts[account.AccountID].IsInited = true;
                        break;
                }
            });
        }
        /// <summary>
        /// 初始化定时导入线程
        /// </summary>
        private void creatThreads()
        {
            // Starts the single consumer of the stock dispatch queue. The consumer runs for the
            // life of the object, since nothing in this class completes the queue.
            Task.Factory.StartNew(() =>
            {
                EntrustUpdateHandler();           
            });

            int l = 0;
            SELLAFENContext.Timer.AddIntervalAction(TimeSpan.FromMinutes(1), () =>
            {
                // The captured counter l skips a tick while an earlier one is still running. Each
                // InitAccount call only starts a task, so the guard covers just the loop that
                // starts them.
                if (l > 0)
                {
                    return;
                }
                Interlocked.Increment(ref l);
                try
                {
                    foreach (var item in dCenter.StockAccounts.Values)
                    {
                        InitAccount(item.Account);
                    }

                    foreach (var item in dCenter.FutuAccounts.Values)
                    {
                        InitAccount(item.Account);
                    }

                    foreach (var item in dCenter.OptionAccounts.Values)
                    {
                        InitAccount(item.Account);
                    }
                    return;
                }
                catch (Exception ex)
                {
                    SELLAFENUserContext.Logger.LogException(ex, null, default(HSLogLevel));
                }
                finally
                {
                    Interlocked.Decrement(ref l);
                }
            });
            
            // Removing the handler before adding it keeps repeated setup from subscribing twice.
            // The direct call on a task loads the ETF codes once without waiting for a market
            // event.
            IuvContext.QuoteAdapter.OnMarketInitialized -= QuoteAdapter_OnMarketInitialized;
            IuvContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;
            Task.Factory.StartNew(() =>
            {
                QuoteAdapter_OnMarketInitialized(null, null, null);
            });
        }

        /// <summary>
        /// 按订阅关系分发期货委托
        /// </summary>
        private void UpdateManyDateAndResponse(string key, FutureEntrustQueryResponse entrust)
        {
            // Dispatches the entry stored in the DataCenter rather than the pushed object. Entrust
            // listeners are matched on its entrust key and account listeners on its AccountID.
            var futuEntrust = (FutureEntrustQueryResponse)dCenter.GetResponse(key, UnderlyingTypeEnum.Future);
            string entrustNo = futuEntrust.GetEntrustKey();
            var entrustSubscribers = subcribers.Where(p => p.GetEntrustNos().Contains(entrustNo)).ToList();
            foreach (var item in entrustSubscribers)
            {
                // Each listener's delivery is queued on the queue its sequence selects. For
                // example, sequence 7 always uses queue 2.
                oEventQueues[item.GetSequence() % 5].AddEvent(item.GetSequence(), null, evt => item.GetKey()?.UpdateResponse(futuEntrust));
            }
            var accountSubscribers = subscribers.Where(p => p.GetAccountId() == futuEntrust.AccountID);
            foreach (var item in accountSubscribers)
            {
                oEventQueues[item.GetSequence() % 5].AddEvent(item.GetSequence(), null, evt => item.GetKey()?.UpdateResponse(futuEntrust));
            }
        }

        /// <summary>
        /// 按订阅关系分发期权委托
        /// </summary>
        private void UpdateManyOptionDateAndResponse(string key, OptionEntrustItem entrust)
        {
            // Entrust listeners are matched on the stored entry's key, while both kinds of
            // listener receive the pushed object and account listeners are matched on its
            // AccountID.
            var optionEntrust = (OptionEntrustItem)dCenter.GetResponse(key, UnderlyingTypeEnum.Option);
            string entrustNo = optionEntrust.GetEntrustKey();
            var entrustSubscribers = subcribers.Where(p => p.GetEntrustNos().Contains(entrustNo)).ToList();
            foreach (var item in entrustSubscribers)
            {
                oEventQueues[item.GetSequence() % 5].AddEvent(item.GetSequence(), null, evt => item.GetKey().UpdateResponse(entrust));
            }
            var accountSubscribers = subscribers.Where(p => p.GetAccountId() == entrust.AccountID);
            foreach (var item in accountSubscribers)
            {
                oEventQueues[item.GetSequence() % 5].AddEvent(item.GetSequence(), null, evt => item.GetKey()?.UpdateResponse(entrust));
            }
        }

        /// <summary>
        /// 委托队列分发线程
        /// </summary>
        private void EntrustUpdateHandler()
        {
            // Blocks until an item arrives. A failure on one item is logged and the loop continues
            // with the next.
            foreach (var entrust in dataUpdateEntrustQueue.GetConsumingEnumerable())
            {
                string key = entrust.GetEntrustKey();
                try
                {
                    if (entrust is StockEntrustQueryResponse)
                    {
                        // The stored stock entry is read again so its entrust key and batch number
                        // are current. The queued object is what listeners receive.
                        var stockEntrust = (StockEntrustQueryResponse)dCenter.GetResponse(key, UnderlyingTypeEnum.Secu);
                        string entrustId = stockEntrust.GetEntrustKey();
                        if (subscriberStaticDic.ContainsKey(stockEntrust.EntrustNo.ToString()))
                        {
                            var sub = subscriberStaticDic[stockEntrust.EntrustNo.ToString()];
                            var subcriber = subcribers.FirstOrDefault(p => p.GetKey() == sub);
                            if (subcriber != null)
                            {
                                var entrustNos = subcriber.GetEntrustNos();
                                if (!entrustNos.Contains(entrustId))
                                {
                                    entrustNos.Add(entrustId);
                                }
                            }
                        }
                        var entrustSubscribers = subcribers.Where(p => p.GetEntrustNos().Contains(entrustId));
                        foreach (var item in entrustSubscribers)
                        {
                            oEventQueues[item.GetSequence() % 5].AddEvent(item.GetSequence(), null, evt => item.GetKey()?.UpdateResponse(entrust));
                        }
                        var accountSubscribers = subscribers.Where(p => p.GetAccountId() == entrust.AccountID).ToList();
                        foreach (var item in accountSubscribers)
                        {
                            oEventQueues[item.GetSequence() % 5].AddEvent(item.GetSequence(), null, evt => item.GetKey()?.UpdateResponse(entrust));
                        }
                        lock (pushBatchNoSet)
                        {
                            pushBatchNoSet.Add(stockEntrust.BatchNo);
                        }
                    }
                    else if (entrust is FutureEntrustQueryResponse)
                    {
                        UpdateManyDateAndResponse(key, (FutureEntrustQueryResponse)entrust);
                    }
                    else if (entrust is OptionEntrustItem)
                    {
                        UpdateManyOptionDateAndResponse(key, (OptionEntrustItem)entrust);
                    }
                }
                catch (Exception ex)
                {
                    SELLAFENUserContext.Logger.LogError("委托推送处理异常:" + ex.ToString(), null);
                }
            }
        }

        /// <summary>
        /// 行情市场初始化后刷新ETF代码
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="server"></param>
        /// <param name="market"></param>
        private void QuoteAdapter_OnMarketInitialized(object obj, ServerInfo server, MarketInfo market)
        {
            DateTimeOffset now = DateTimeOffset.UtcNow;
            // Refreshes at most once per 10 minutes. A call 5 minutes after the last refresh is
            // ignored, while one 12 minutes after queries again.
            if ((now - etfUpdateDate).TotalMinutes < 10)
            {
                return;
            }
            etfCodes = dApi.QueryETFCode();
            etfUpdateDate = now;
        }

        /// <summary>
        /// 定时更新重置订单
        /// </summary>
        /// <param name="a"></param>
        private void POrderTimeoutCallBack(StockOrderState a)
        {
            // The entry is still present only when neither an entrust push nor an error push has
            // consumed this request. The timeout takes the entry and matches only in that case.
            if (!stockOrders.TryRemove(a.requestId, out StockOrderState removed))
            {
                return;
            }

            // The counter query by batch number runs when the batch number was never seen in
            // a push or the account is not loaded. In every other case the in-memory entrusts of
            // that account are matched.
            if (!pushBatchNoSet.Contains(a.Request.BatchNo) || !dCenter.StockAccounts.ContainsKey(a.Request.Account))
            {
                QueryStockEntrustWithdraw(a);
                return;
            }

            // Candidates must have the same code, amount and side, with a price within 0.001 of
            // the requested one.
            var mathEntrusts = dCenter.StockAccounts[a.Request.Account].EntrustInfos.Values.Where(e =>
                         e.StockCode == a.Request.StockCode && e.EntrustAmount == a.Request.EntrustAmount && e.EntrustBS == a.Request.EntrustBS && Math.Abs(e.EntrustPrice - a.Request.EntrustPrice) < 0.001).ToList();
            PasreMatchStock(mathEntrusts, a);
        }

        private void QueryStockEntrustWithdraw(StockOrderState a)
        {
            // The entry was already removed by the caller, so this check passes here. The counter
            // is queried by batch number and filtered on code, amount and side, without comparing
            // price.
            if (!stockOrders.ContainsKey(a.requestId))
            {
                var mathEntrusts = dApi.QueryStockEntrustByBatchNo(a.Request.BatchNo, null).Where(e =>
                     e.StockCode == a.Request.StockCode && e.EntrustAmount == a.Request.EntrustAmount && e.EntrustBS == a.Request.EntrustBS).ToList();
                PasreMatchStock(mathEntrusts,a);
            }
        }

        private void PasreMatchStock(List<StockEntrustQueryResponse> mathEntrusts,StockOrderState a)
        {
            // A single candidate is reported at once. With several, the entrust time nearest
            // OrderDate within 30 seconds wins, and on equal distance the first one found is kept.
            // With none, the callback is never invoked.
            if (mathEntrusts.Count() == 1)
            {
                var t = mathEntrusts[0];
                a.stockEntrustCallBack?.Invoke(ArbitrageHelper.ConvertToStockResponse(t));
                return;
            }
            if (mathEntrusts.Count() > 1)
            {
                double timeStamp = 0;
                StockEntrustQueryResponse temp = null;
                foreach (var e in mathEntrusts)
                {
                    // OrderDate was set to send time plus 10 seconds. An entrust time 5 seconds
                    // after sending is 5 seconds away. Any entrust within 30 counts as a candidate,
                    // and the nearest wins.
                    double tt = Math.Abs((DateTimeHelper.IntToTime(e.EntrustTime) - a.OrderDate).TotalSeconds);
                    if (tt < 30)
                    {
                        if (temp == null)
                        {
                            temp = e;
                            timeStamp = tt;
                        }
                        else
                        {
                            if (timeStamp > tt)
                            {
                                temp = e;
                                timeStamp = tt;
                            }
                        }
                    }
                }
                if (temp != null)
                {
                    var t = temp;
                    a.stockEntrustCallBack?.Invoke(ArbitrageHelper.ConvertToStockResponse(t));
                }
            }
        }

        public void Save<T>(string AccountID, string ModelName, string Name, T objectJson) where T : class
        {
            // TypeNameHandling.Auto writes type names wherever a runtime type differs from the
            // declared one, so derived objects can be rebuilt. Load does not pass these settings,
            // so restoring them depends on the adapter.
            string value = JsonConvert.SerializeObject(objectJson, Formatting.Indented, profilesjsonSetting);
            dApi.Save(AccountID, ModelName, Name, value);
        }
        public T Load<T>(string AccountID, string ModelName, string Name) where T : class
        {
            return dApi.Load<T>(AccountID, ModelName, Name);
        }
        public List<OptionExeassignResponse> QueryOptionExeassigns(string AccountID)
        {
            // Returns null for an account not loaded, otherwise queries the adapter directly
            // without caching.
            if (!dCenter.OptionAccounts.ContainsKey(AccountID))
            {
                return null;
            }
            return this.dApi.QueryOptionExeassigns(AccountID);
        }

        public OrderCoder GetOrderCoder(string IuvProdCode, string IuvMarket)
        {
            // Returns a new OrderCoder on every call without using either argument.
            return new OrderCoder();
        }

        public InfoMonitor GetInfoMonitor(Account account)
        {
            return dCenter.GetInfoMonitor(account);
        }

        /// <summary>
        /// 委托单订阅关系
        /// </summary>
        internal class EntrustSubscription
        {
            private IUpdateResponse key;
            private HashSet<string> entrustNos;
            /// <summary>
            /// Taken from the shared counter. Modulo 5 it fixes which event queue carries this
            /// listener's updates.
            /// </summary>
            private int sequence;

            public EntrustSubscription(IUpdateResponse key, int sequence)
            {
                SetKey(key);
                SetSequence(sequence);
                SetEntrustNos(new HashSet<string>());
            }

            public IUpdateResponse GetKey()
            {
                return key;
            }

            public void SetKey(IUpdateResponse value)
            {
                key = value;
            }

            public HashSet<string> GetEntrustNos()
            {
                return entrustNos;
            }

            public void SetEntrustNos(HashSet<string> value)
            {
                entrustNos = value;
            }

            public int GetSequence()
            {
                return sequence;
            }

            public void SetSequence(int value)
            {
                sequence = value;
            }
        }

        /// <summary>
        /// 账户订阅关系
        /// </summary>
        internal class AccountSubscription
        {
            private string accountId;
            private int sequence;
            /// <summary>
            /// Compared only when AddSubscriber looks for an existing entry, so one key can hold
            /// separate subscriptions at different levels.
            /// </summary>
            private SubscriberLevel level;
            private IUpdateResponse key;

            public AccountSubscription(IUpdateResponse key, int sequence)
            {
                SetKey(key);
                SetSequence(sequence);
            }

            public string GetAccountId()
            {
                return accountId;
            }

            public void SetAccountId(string value)
            {
                accountId = value;
            }

            public int GetSequence()
            {
                return sequence;
            }

            public void SetSequence(int value)
            {
                sequence = value;
            }

            public SubscriberLevel GetLevel()
            {
                return level;
            }

            public void SetLevel(SubscriberLevel value)
            {
                level = value;
            }

            public IUpdateResponse GetKey()
            {
                return key;
            }

            public void SetKey(IUpdateResponse value)
            {
                key = value;
            }
        }
    }
}
