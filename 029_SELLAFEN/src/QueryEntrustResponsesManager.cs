/*
 * Collects stock and futures entrust replies from one or more data connections, caches them, and
 * forwards each reply to the subscribers that registered its key. The connection handlers clone
 * each reply, store it in the concurrent caches and push it onto a shared queue under
 * lock_onAddHold. A background task drains that queue, turns request IDs and ETF entrust numbers
 * into entrust keys on each DealModel, and posts the subscriber's callback onto one of the
 * OEventQueue instances, chosen by the model's Key. A second background thread watches orders sent
 * through AddAsycStockEntrust. When no reply has mapped an order's request ID within five seconds,
 * it looks for a matching reply in the cache or asks the connection by batch number. SetDataApi
 * must have run before any reply is dispatched, because it creates the event queues.
 */
using HSUCF.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SELLAFEN
{
    /// <summary>
    /// 委托回报管理器
    /// 用来管理委托回报对象的查询和释放
    /// </summary>
    public class QueryEntrustResponsesManager : IQueryRespones
    {
        /// <summary>
        /// 委托回报字典key是委托号 value是回报
        /// </summary>
        [JsonProperty]
        ConcurrentDictionary<string, StockEntrustQueryResponse> stockResponses = new ConcurrentDictionary<string, StockEntrustQueryResponse>();

        /// <summary>
        /// Maps a stock entrust number to the set of entrust keys seen for it in replies.
        /// GetStockResponse goes through this map to reach stockResponses.
        /// </summary>
        ConcurrentDictionary<int, HashSet<string>> stockResponsesEntrust = new ConcurrentDictionary<int, HashSet<string>>();

        /// <summary>
        /// 批号-->委托号
        /// </summary>
        [JsonProperty]
        ConcurrentDictionary<int, string> stockBatchNo2EntrustNo = new ConcurrentDictionary<int, string>();

        /// <summary>
        /// Latest futures reply per key from ArbitrageHelper.GetFutureKey.
        /// dataApi_FutureEntrustResponse won't replace an entry with a reply whose traded amount or
        /// balance is smaller.
        /// </summary>
        protected ConcurrentDictionary<string, FutureEntrustQueryResponse> FutuResponses = new ConcurrentDictionary<string, FutureEntrustQueryResponse>();

        #region 加载
        /// <summary>
        /// 构造函数
        /// </summary>
        public QueryEntrustResponsesManager()
        {
            // Field initializers have already run, so queue, dealModels and the events exist when
            // the loops below start. dataApis is set first because the recheck thread reads it
            // when it resolves a late order.
            this.dataApis = new List<DataApiWithErrorReport>();
            //开启现货委托回报处理线程
            ProcessQueryResponses();
            // Both loops run for the life of the process. The reply loop runs on a Task; the
            // recheck loop runs on a background thread that does not keep the process alive.
            ProcessQueryState();
        }
        #endregion



        #region 一些公共接口
        /// <summary>
        /// Connection wrappers, each carrying a subscription count. Unlike the reply caches marked
        /// JsonProperty, this list is excluded from serialization.
        /// </summary>
        [JsonIgnore]
        private List<DataApiWithErrorReport> dataApis
        {

            get;
            set;
        }

        /// <summary>
        /// 向DataApi注册回调
        /// </summary>
        /// <param name="dataApi"></param>
        public void SetDataApi(IDataApi dataApi)
        {
            // subCount starts at 1 for this first subscriber. SubscribeDataApi and
            // UnSubscribeDateApi raise and lower it, and the wrapper is dropped when it reaches
            // zero.
            DataApiWithErrorReport dataApiReport = new DataApiWithErrorReport() { subCount = 1 };

            dataApiReport.SetDataApi(dataApi);

            dataApiReport.getSoketRespone += this.dataApi_StockEntrustResponse;

            dataApiReport.getFuturesRespone += this.dataApi_FutureEntrustResponse;

            dataApiReport.DataApi.SecuErrorResponse += new SecuErrorEventHandler(dataApi_SecuErrorResponse);
            // ReportError blocks until its task sets resetEvent. Setting reportDateTime back to
            // MinValue afterwards lets the next ReportError call pass its 15-second check again.
            this.ReportError();
            this.reportDateTime = DateTime.MinValue;
            // Dispatch indexes eventQueens by Key % 5, so replies can be posted only after this
            // loop has run at least once.
            for (int i = 0; i < 5; i++)
            {
                eventQueens.Add(new OEventQueue());
            }
            this.dataApis.Add(dataApiReport);
        }

        /// <summary>
        /// Caches a stock reply and hands it to the processing loop. arg1 is never read, which lets
        /// AddKey replay a stored reply by passing null.
        /// </summary>
        void dataApi_StockEntrustResponse(DataApiWithErrorReport arg1, StockEntrustQueryResponse arg2)
        {
            StockEntrustQueryResponse after = arg2.Clone() as StockEntrustQueryResponse;

            string key = arg2.GetEntrustKey();

            HashSet<string> ks = new HashSet<string>();

            // TryGetValue overwrites ks, so on a hit the empty set built above is discarded. On a
            // miss a one-element set is added. Several keys can pile up under one entrust number.
            if(stockResponsesEntrust.TryGetValue(arg2.EntrustNo,out ks))
            {
                if (!ks.Contains(key))
                {
                    ks.Add(key);
                }

            }
            else
            {
                stockResponsesEntrust.TryAdd(arg2.EntrustNo, new HashSet<string>() { key });
            }

            // The last reply wins: for an existing key the update lambda returns the new clone.
            stockResponses.AddOrUpdate(after.GetEntrustKey(), after, (k, value) => value = after);


            // Enqueue and Set happen under the same lock the loop dequeues under. If the loop is
            // not yet waiting, the AutoResetEvent stays signalled, so its next WaitOne returns at
            // once and the reply is still picked up.
            lock (this.lock_onAddHold)
            {
                queue.Enqueue(after);
                // Above 50 pending replies only a debug line is written; nothing is dropped.
                if (queue.Count > 50)
                {
                    UcfContext.LogDebug("应答过多，性能问题" + queue.Count);
                }
                queryResponseQueneEvent.Set();
            }
        }

        /// <summary>
        /// Caches a futures reply and queues it, unless it would move the traded amount or balance
        /// backwards. As in the stock handler, arg1 is not read.
        /// </summary>
        void dataApi_FutureEntrustResponse(DataApiWithErrorReport arg1, FutureEntrustQueryResponse arg2)
        {
            string key = ArbitrageHelper.GetFutureKey(arg2);

            FutureEntrustQueryResponse response = arg2.Clone() as FutureEntrustQueryResponse;

            UcfContext.LogDebug("期货回报：" + JsonConvert.SerializeObject(response));
        
            // Example: a stored BusinessAmount of 10 and a new one of 5 returns here with nothing
            // stored or queued. Equal values pass, which is how AddKey's replay of the stored
            // reply gets through.
            if (FutuResponses.ContainsKey(key))
            {
                FutureEntrustQueryResponse old = FutuResponses[key];

                if (old.BusinessAmount > response.BusinessAmount)
                {
                    return;
                }

                if (old.BusinessBalance > response.BusinessBalance)
                {
                    return;
                }

            }

            FutuResponses.AddOrUpdate(key, response, (k, value) => response);

            UcfContext.LogDebug("期货持仓：" + JsonConvert.SerializeObject(response));

            lock (this.lock_onAddHold)
            {
                queue.Enqueue(response);
                queryResponseQueneEvent.Set();
            }
        }

        void dataApi_SecuErrorResponse(StockErrorResponse arg1)
        {
        }
        #endregion

        #region 实现IQueryRespones
        /// <summary>
        /// 获取现货委托回报
        /// </summary>
        /// <param name="entrustNo"></param>
        /// <returns></returns>
        public StockEntrustQueryResponse GetStockResponse(int entrustNo)
        {
            // Resolves an entrust number to a cached reply through stockResponsesEntrust and
            // returns null when the number was never seen. A key set is never empty once created,
            // but when it holds several keys, HashSet order decides which reply comes back.
            StockEntrustQueryResponse response = null;

            HashSet<string> keys = new HashSet<string>();

            stockResponsesEntrust.TryGetValue(entrustNo, out keys);

            if (keys == null) return null;

            this.stockResponses.TryGetValue(keys.FirstOrDefault(), out response);

            return response;
        }

        public void ReportError()
        {
            // Runs at most once per 15 seconds, measured from reportDateTime. With MinValue the
            // difference is always large enough to pass.
            if ((DateTime.Now - reportDateTime).TotalSeconds > 15)
            {
                if (isReporting)
                {
                    resetEvent.WaitOne();

                    return;
                }
                else
                {
                    Task.Factory.StartNew(() =>
                   {

                       foreach (var item in dataApis)
                       {
                           try
                           {
                           }
                           catch (Exception ex)
                           {
                               UcfContext.LogDebug(ex.ToString());
                               this.reportDateTime = DateTime.MinValue;
                           }

                       }

                       resetEvent.Set();
                   });

                    // Blocks the caller until the task has walked every connection and set
                    // resetEvent. resetEvent is a ManualResetEvent that this class never resets,
                    // so after the first pass this wait, and the one above, return at once.
                    resetEvent.WaitOne();

                    this.reportDateTime = DateTime.Now;

                    this.isReporting = false;
                }


            }
        }

        /// <summary>
        /// 通过requestID得到委托回报
        /// </summary>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public string GetEntrustWithRequestID(int requestID)
        {
            // Filled by the processing loop from replies with a nonzero RequestId. An empty string
            // means no reply has carried this request ID yet.
            if (stockBatchNo2EntrustNo.ContainsKey(requestID))
            {
                return stockBatchNo2EntrustNo[requestID];
            }
            return "";
        }


        /// <summary>
        /// Registers one subscriber for one key. The subscriber's DealModel is found by reference
        /// or created with the next keyModelId. Both steps happen under the dealModels lock, so two
        /// callers can't create two models for the same subscriber.
        /// </summary>
        public void AddKey(string entrustNo, IUpdateResponse key, EntrustKeyType keyType)
        {
            DealModel dealModel = null;

            lock (this.dealModels)
            {
                dealModel = this.dealModels.FirstOrDefault(k => k.updateResponse == key);

                if (dealModel == null)
                {
                    dealModel = new DealModel(key, ++this.keyModelId);

                    dealModels.Add(dealModel);
                }

            }


            switch (keyType)
            {
                case EntrustKeyType.EntrustNo:

                    lock (this.dealModels) dealModel.entrustNos.Add(entrustNo);

                    // stockResponses is keyed by GetEntrustKey, so a replay happens only when
                    // entrustNo is in that key form. The replayed reply then goes through the
                    // handler and queue like a fresh one, so a late subscriber still receives the
                    // current state.
                    if (stockResponses.ContainsKey(entrustNo))
                    {
                        dataApi_StockEntrustResponse(null, stockResponses[entrustNo]);
                    }

                    break;

                case EntrustKeyType.FutureKey:

                    lock (this.dealModels) dealModel.entrustNos.Add(entrustNo);

                    if (FutuResponses.ContainsKey(entrustNo))
                    {
                        dataApi_FutureEntrustResponse(null, FutuResponses[entrustNo]);
                    }
                    break;

                case EntrustKeyType.ETFEntrustNo:

                    // Dictionary.Add throws ArgumentException if this ETF number is already
                    // registered. The processing loop later adds the keys of replies carrying this
                    // entrust number to the subscriber's model.
                    this.etfEntrustShow.Add(entrustNo, key);

                    break;
                // BatchNo falls through to default: the model is created but no key is stored.
                case EntrustKeyType.BatchNo:

                default:
                    break;
            }
        }


        /// <summary>
        /// Starts the single consumer of queue. For each stock reply, it first resolves the reply's
        /// request ID and any ETF entrust number into the owning DealModel's entrustNos. It then
        /// notifies the model holding the reply's entrust key. Futures replies skip the resolution
        /// steps.
        /// </summary>
        void ProcessQueryResponses()
        {

            Task.Factory.StartNew(() =>
            {
                while (true)
                {

                    try
                    {

                        // Count and Dequeue are read under lock_onAddHold, the lock the reply
                        // handlers enqueue under; an empty queue parks the loop until the next
                        // Set.
                        QueryResponse entrust = null;

                        lock (this.lock_onAddHold)
                        {
                            if (queue.Count > 0)
                            {
                                entrust = queue.Dequeue();
                            }
                        }

                        if (entrust == null)
                        {
                            queryResponseQueneEvent.WaitOne();

                            continue;
                        }

                        if (entrust as StockEntrustQueryResponse != null)
                        {
                            StockEntrustQueryResponse res = entrust as StockEntrustQueryResponse;

                            string requestiD = res.RequestId.ToString();

                            string entrustID = res.GetEntrustKey();

                            // lock_submit is static, so this resolution step excludes UnSubscribe
                            // across every instance of the manager.
                            lock (lock_submit)
                            {
                                // A RequestId of 0 is treated as no request, and TryAdd keeps the
                                // first entrust key seen for a request ID. The ID is matched as a
                                // string against DealModel.requestStates, which TransferSubscribe
                                // fills, and is moved into entrustNos so the dispatch below finds
                                // it.
                                if (res.RequestId != 0)
                                {
                                    this.stockBatchNo2EntrustNo.TryAdd(res.RequestId, res.GetEntrustKey());

                                    lock (this.dealModels)
                                    {
                                        DealModel item = this.dealModels.FirstOrDefault(k => k.requestStates.Contains(requestiD));

                                        if (item != null)
                                        {
                                            item.entrustNos.Add(entrustID);
                                            item.requestStates.Remove(requestiD);
                                        }
                                    }

                                }
                            }
                            // Adds this reply's entrust key to the subscriber registered for its
                            // ETF entrust number, so later replies with that key reach it
                            // directly.
                            if (this.etfEntrustShow.ContainsKey(res.EntrustNo.ToString()))
                            {
                                var sub = this.etfEntrustShow[res.EntrustNo.ToString()];

                                lock (this.dealModels)
                                {
                                    DealModel item = this.dealModels.FirstOrDefault(k => k.updateResponse == sub);

                                    if (item != null)
                                    {
                                        HashSet<string> his = item.entrustNos;

                                        if (!his.Contains(entrustID))
                                        {
                                            his.Add(entrustID);
                                        }
                                    }
                                }
                            }

                            DealModel dealModel;

                            lock (this.dealModels)
                            {
                                // Only the first model holding the key is notified. If two
                                // subscribers registered the same key, the one earlier in
                                // dealModels gets the reply.
                                dealModel = this.dealModels.FirstOrDefault(k => k.entrustNos.Contains(entrustID));
                            }

                            if (dealModel != null)
                            {
                                // Key % 5 sends every reply for one subscriber to the same
                                // OEventQueue. entrust and dealModel are declared inside the loop
                                // body, so each callback captures its own pair.
                                eventQueens[dealModel.Key % 5].AddEvent(dealModel.Key, null, (e) => { dealModel.updateResponse.UpdateResponse(entrust); });
                            }


                            // Records the batch number as seen. GetBatchNo then won't hand it out,
                            // and OnConfirmOrder uses membership in this set to choose between
                            // searching the cache and querying the connection.
                            if (!batchNoSet.Contains(res.BatchNo))
                            {
                                lock (batchNoSet)
                                {
                                    this.batchNoSet.Add(res.BatchNo);
                                }
                            }


                        }
                        else if (entrust as FutureEntrustQueryResponse != null)
                        {
                            FutureEntrustQueryResponse res = entrust as FutureEntrustQueryResponse;

                            string entrustNo = res.GetEntrustKey();

                            DealModel dealModel;

                            lock (this.dealModels)
                            {
                                dealModel = this.dealModels.FirstOrDefault(k => k.entrustNos.Contains(entrustNo));
                            }

                            if (dealModel != null)
                            {
                                eventQueens[dealModel.Key % 5].AddEvent(dealModel.Key, null, (e) => { dealModel.updateResponse.UpdateResponse(entrust); });

                            }


                        }



                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and the loop moves on to the next reply; the
                        // failing reply is not requeued.
                        UcfContext.LogError("应答处理异常" + ex.ToString());
                    }
                }
            });

        }

        #region helper method

        /// <summary>
        /// Stock keys must be numeric, because int.Parse throws FormatException otherwise. Index,
        /// Option and any other type give null.
        /// </summary>
        public Response GetResponse(string key,UnderlyingTypeEnum underlyingType)
        {
            switch (underlyingType)
            {
                case UnderlyingTypeEnum.Futures:
                    FutureEntrustQueryResponse res;

                    this.FutuResponses.TryGetValue(key, out res);

                   return  res;

                case UnderlyingTypeEnum.Stock:

                   return this.GetStockResponse(int.Parse(key));

                case UnderlyingTypeEnum.Index:
                    break;
                case UnderlyingTypeEnum.Option:
                    break;
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Drops the subscriber's model, and with it every key and pending request ID the model
        /// held. When no model exists, Remove(null) finds nothing; the catch swallows any error.
        /// </summary>
        public void UnSubscribe(IUpdateResponse Key)
        {
            lock (lock_submit)
            {
                try
                {
                    lock (this.dealModels)
                    {
                        DealModel dealModel = this.dealModels.FirstOrDefault(k => k.updateResponse == Key);

                        this.dealModels.Remove(dealModel);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Detach is reference-counted: the wrapper and its handlers are removed only when the
        /// count reaches zero. Removing with a newly built delegate works because delegates compare
        /// equal when their target and method match.
        /// </summary>
        public void UnSubscribeDateApi(IDataApi dataApi)
        {
            var dataApiModel = this.dataApis.FirstOrDefault(k => k.DataApi == dataApi);

            if (dataApiModel != null)
            {
                dataApiModel.subCount--;

                if (dataApiModel.subCount <= 0)
                {
                    this.dataApis.Remove(dataApiModel);

                    dataApiModel.getSoketRespone -= this.dataApi_StockEntrustResponse;
                    dataApiModel.getFuturesRespone -= this.dataApi_FutureEntrustResponse;
                    dataApiModel.DataApi.SecuErrorResponse -= new SecuErrorEventHandler(dataApi_SecuErrorResponse);
                }
            }
        }


        /// <summary>
        /// Either raises the count of an existing wrapper or creates a new wrapper with count 1
        /// through SetDataApi.
        /// </summary>
        public void SubscribeDataApi(IDataApi dataApi)
        {
            var dataApiModel = this.dataApis.FirstOrDefault(k => k.DataApi == dataApi);

            if (dataApiModel != null)
            {
                dataApiModel.subCount++;
            }
            else
            {
                SetDataApi(dataApi);
            }

        }

        /// <summary>
        /// 生成一个订单号
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        public int GetBatchNo(int key, int length)
        {
            // Builds a number with length digits whose leading digits are key. Example: key 12 and
            // length 6 give keyLength 2, hasCount 10000 and the range 120000 to 129999;
            // Random.Next excludes its upper bound, so the result lies in 120000 to 129998. If
            // length is below key's digit count, hasCount truncates to 0 and Random.Next(0, -1)
            // throws ArgumentOutOfRangeException.
            Random rd = new Random();

            int keyLength = key.ToString().Length;

            int hasCount = (int)Math.Pow(10, length - keyLength);

            var newSStart = key * hasCount;//1000

            var newSEnd = (key + 1) * hasCount - 1;//9999

            var number = rd.Next(newSStart, newSEnd);

            // Draws again until the number is absent from batchNoSet, then reserves it under the
            // same lock, so two callers can't receive the same number.
            lock (batchNoSet)
            {
                while (batchNoSet.Contains(number))
                {
                    number = rd.Next(newSStart, newSEnd);
                }

                batchNoSet.Add(number);
            }

            return number;
        }




        #endregion

        #endregion


        /// <summary>
        /// Registers each subscriber in turn through the single-subscriber AddKey; batchNo is not
        /// read.
        /// </summary>
        public void AddKey(string entrustNo, List<IUpdateResponse> Keys, EntrustKeyType keyType, string batchNo = "")
        {
            Keys.ForEach(e =>
            {
                AddKey(entrustNo, e, keyType);
            });

        }



        /// <summary>
        /// Moves keys to target's model, creating the model if needed, all under the dealModels
        /// lock. With a source, each key leaves source's entrustNos, or failing that its
        /// requestStates, and lands in the same set on target; keys the source doesn't hold are
        /// skipped. Without a source, every key is added to target's entrustNos.
        /// </summary>
        public void TransferSubscribe(List<string> keys, IUpdateResponse target, IUpdateResponse source = null)
        {
            lock (this.dealModels)
            {
            DealModel dealModel = this.dealModels.FirstOrDefault(k => k.updateResponse == target);

            if (dealModel == null)
            {
                dealModel = new DealModel(target, ++this.keyModelId);

                dealModels.Add(dealModel);
            }

            if (source != null)
            {
                // If source has no model, target's own model stands in. Each key is then removed
                // from and re-added to the same set, so nothing changes.
                DealModel source_dealModel = this.dealModels.FirstOrDefault(k => k.updateResponse == source) ?? dealModel;



                foreach (var item in keys)
                {
                    if (source_dealModel.entrustNos.Contains(item))
                    {
                        source_dealModel.entrustNos.Remove(item);

                        dealModel.entrustNos.Add(item);
                    }
                    else if (source_dealModel.requestStates.Contains(item))
                    {
                        source_dealModel.requestStates.Remove(item);

                        dealModel.requestStates.Add(item);
                    }
                }
            }
            else
            {
                foreach (var item in keys)
                {
                    dealModel.entrustNos.Add(item);
                }
            }
            }

        }

        public void AddWithdrawKey(int key, string EntrustKey, IUpdateResponse Key, EntrustKeyType keyType)
        {
            throw new Exception("未使用");
        }


        #region 决定是否需要查询检查
        /// <summary>
        /// This event is only waited on and never set in this class, so every wait on it lasts its
        /// full timeout.
        /// </summary>
        AutoResetEvent autoResetEvent = new AutoResetEvent(false);


        /// <summary>
        /// 增加超时提醒
        /// </summary>
        /// <param name="dataApi"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public int AddAsycStockEntrust(IDataApi dataApi, StockEntrustRequest request, IUpdateResponse updateResponse)
        {
            // The returned request ID becomes RequeryState.BatchNo, while EntrustNo keeps the
            // request's own batch number. The recheck thread compares the request ID against
            // stockBatchNo2EntrustNo and searches replies by the request's batch number.
            int requestID = dataApi.StockEntrustAsync(request);

            // Every entry gets a deadline five seconds from now and is appended, so the list stays
            // in deadline order and the recheck thread only needs to look at its head.
            lock (requestStates)
            requestStates.Add(new RequeryState()
            {
                BatchNo = requestID,
                EndTime = DateTime.Now.AddSeconds(5),
                EntrustNo = request.BatchNo,
                dataApi = dataApi,
                stockEntrustRequest = request
            });

            return requestID;
        }


        /// <summary>
        /// Takes waiting orders in the order they were added and sleeps until the first one's
        /// deadline. The new Thread is started here as a background thread.
        /// </summary>
        void ProcessQueryState()
        {
            new Thread(new ThreadStart(() =>
           {

               while (true)
               {
                   try
                   {
                       // With nothing pending, the thread polls once a second, so a new entry is
                       // noticed within about that time.
                       if (requestStates.Count == 0)
                       {
                           autoResetEvent.WaitOne(1000);

                           continue;
                       }

                       RequeryState state;

                       lock (requestStates)
                       {
                           state = this.requestStates[0];
                       }

                       // Example: an entry added 2 seconds ago has about 3000 ms left, so the
                       // thread sleeps that long and then checks the head again.
                       var needReward = state.EndTime - DateTime.Now;

                       if (needReward.TotalMilliseconds < 0)
                       {
                           try
                           {
                               // Only orders whose request ID no reply has mapped go on to
                               // OnConfirmOrder. Its exceptions are dropped so the entry is
                               // removed either way, and no order is checked twice.
                               if (!stockBatchNo2EntrustNo.ContainsKey(state.BatchNo))
                                   OnConfirmOrder(state);
                           }
                           catch
                           {

                           }

                           lock (requestStates)
                           {
                               this.requestStates.Remove(state);
                           }
                       }
                       else
                       {
                           autoResetEvent.WaitOne((int)needReward.TotalMilliseconds);
                       }
                   }
                   catch (Exception ex)
                   {
                       UcfContext.LogError(ex.ToString());
                   }


               }

           })) { IsBackground = true }.Start();
        }

        void OnConfirmOrder(RequeryState confim)
        {

            // Checks again, since a reply can land between the thread's check and this call. The
            // requestId counter below only numbers the log line.
            if (stockBatchNo2EntrustNo.ContainsKey(confim.BatchNo))
            {
                return;
            }

            UcfContext.LogDebug("发生重报:" + ++this.requestId + "BatchNo      " + confim.BatchNo);

            // A batch number absent from batchNoSet was neither handed out by GetBatchNo nor seen
            // in a reply. In that case the connection is queried; otherwise cached replies are
            // matched on code, amount, side and price.
            if (!this.batchNoSet.Contains(confim.stockEntrustRequest.BatchNo))
            {
                ReentrustByResponse(confim);

                return;
            }

            // The stored price must lie within 0.001 of the request's price.
            var response = this.stockResponses.Values.Where(e => e.StockCode == confim.stockEntrustRequest.StockCode && e.EntrustAmount == confim.stockEntrustRequest.EntrustAmount && e.EntrustBS == confim.stockEntrustRequest.EntrustBS && Math.Abs(e.EntrustPrice - confim.stockEntrustRequest.EntrustPrice) < 0.001).ToList();

            ProcessReentrustByResponse(response, confim);

        }

        void ReentrustByResponse(RequeryState confim)
        {
            if (stockBatchNo2EntrustNo.ContainsKey(confim.BatchNo))
            {
                return;
            }

            // The query runs on the recheck thread and blocks it until the connection answers.
            // Unlike the cache search, price is not compared here.
            var response = confim.dataApi.QueryStockEntrustByBatchNo(confim.stockEntrustRequest.BatchNo).Where(e => e.StockCode == confim.stockEntrustRequest.StockCode && e.EntrustAmount == confim.stockEntrustRequest.EntrustAmount && e.EntrustBS == confim.stockEntrustRequest.EntrustBS).ToList();

            ProcessReentrustByResponse(response, confim);
        }

        void ProcessReentrustByResponse(List<StockEntrustQueryResponse> response, RequeryState confirm)
        {
            // The wrapper for the order's connection receives the chosen reply through
            // AddResponse.
            var holdinfo = this.dataApis.FirstOrDefault(k => k.DataApi == confirm.dataApi);
            // No match leaves the order unresolved. One match is fed to its connection. With
            // several matches, the one whose entrust time lies closest to the deadline is taken,
            // among those with span still under 30; for example, spans of -4 and 10 give the one
            // at -4.
            switch (response.Count)
            {
                case 0:
                    break;
                case 1:
                    var onlyResponse = response[0];
                    if (holdinfo != null)
                    {
                        holdinfo.AddResponse(onlyResponse);
                    }
                    break;
                default:
                    double min = 0;

                    StockEntrustQueryResponse minResponse = null;

                    foreach (var item in response)
                    {
                        double span = (DateTimeHelper.IntToTime(item.EntrustTime) - confirm.EndTime).TotalSeconds;

                        if (span < 30)
                        {
                            if (minResponse == null)
                            {
                                minResponse = item;

                                min = span;
                            }
                            else
                            {
                                // A later candidate replaces the current one only when it is
                                // strictly closer to the deadline, so ties keep the earlier reply.
                                if (Math.Abs(min) > Math.Abs(span))
                                {
                                    minResponse = item;

                                    min = span;
                                }
                            }
                        }

                    }

                    if (minResponse != null)
                    {
                        var onMinResponse = minResponse;

                        holdinfo.AddResponse(onMinResponse);
                    }

                    break;
            }
        }




        public StockHoldInfoQueryResponse GetStockHoldInfo(IDataApi dataApi, string code)
        {

            // Finds the wrapper for this connection with Equals and forwards the call; returns
            // null when the connection was never set. GetFutuHoldInfo below works the same way.
            var dateApi = this.dataApis.FirstOrDefault(k => k.DataApi.Equals(dataApi));

            if (dateApi != null)
            {
                return dateApi.GetStockHoldInfo(code);
            }

            return null;

        }

        public List<FutureHoldInfoQueryResponse> GetFutuHoldInfo(IDataApi dataApi, string code)
        {
            var dateApi = this.dataApis.FirstOrDefault(k => k.DataApi.Equals(dataApi));

            if (dateApi != null)
            {
                return dateApi.GetFutuHoldInfo(code);
            }

            return null;
        }





        /// <summary>
        /// Batch numbers reserved by GetBatchNo or seen in stock replies; writes are made under a
        /// lock on the set itself.
        /// </summary>
        HashSet<int> batchNoSet = new HashSet<int>();

        /// <summary>
        /// One model per subscriber; every search and change of this list is made under a lock on
        /// the list itself.
        /// </summary>
        List<DealModel> dealModels = new List<DealModel>();

        /// <summary>
        /// Only numbers the log lines written by OnConfirmOrder.
        /// </summary>
        int requestId = 0;

        /// <summary>
        /// Static, so all instances share it; it keeps request-ID resolution and UnSubscribe from
        /// running at the same time.
        /// </summary>
        static object lock_submit = new object();

        /// <summary>
        /// Orders awaiting confirmation, in deadline order; entries are taken and removed under a
        /// lock on the list itself.
        /// </summary>
        List<RequeryState> requestStates = new List<RequeryState>();

        /// <summary>
        /// The capacity 5 only sizes the list; the queues themselves are added by SetDataApi.
        /// </summary>
        List<OEventQueue> eventQueens = new List<OEventQueue>(5);

        /// <summary>
        /// Pending replies from both handlers; read and written only under lock_onAddHold.
        /// </summary>
        readonly Queue<QueryResponse> queue = new Queue<QueryResponse>();

        private AutoResetEvent queryResponseQueneEvent = new AutoResetEvent(false);
        /// <summary>
        /// Pre-incremented whenever a model is created, so the first model gets Key 1.
        /// </summary>
        private int keyModelId = 0;

        private ManualResetEvent resetEvent = new ManualResetEvent(false);

        private bool isReporting = false;

        private object lock_onAddHold = new object();

        /// <summary>
        /// Maps an ETF entrust number to its subscriber; AddKey writes it and the processing loop
        /// reads it.
        /// </summary>
        Dictionary<string, IUpdateResponse> etfEntrustShow = new Dictionary<string, IUpdateResponse>();

        DateTime reportDateTime { get; set; }

        #endregion

        /// <summary>
        /// Routing record for one subscriber. entrustNos holds the keys whose replies reach
        /// updateResponse, and requestStates holds request IDs, as strings, that wait for their
        /// first reply to turn them into entrust keys. Key chooses the event queue.
        /// </summary>
        internal class DealModel
        {
            public IUpdateResponse updateResponse { get; set; }

            public HashSet<string> entrustNos { get; set; }

            public HashSet<string> requestStates { get; set; }

            public int Key { get; set; }

            public DealModel(IUpdateResponse updateResponse, int key)
            {
                this.updateResponse = updateResponse;
                this.Key = key;
                this.requestStates = new HashSet<string>();
                this.entrustNos = new HashSet<string>();
            }
        }
    }
}
