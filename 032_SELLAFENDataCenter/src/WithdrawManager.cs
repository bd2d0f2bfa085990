/*
 * Tracks orders that are to be cancelled after a delay and, once the cancel is confirmed, placed
 * again as a new order for the unfilled quantity. AddWithdraw registers a WithdrawInfo and arms a
 * one-shot timer. The timer's DelayAction sends a cancel for the order held in LastResponse and
 * records that order's key in EntrustKeys. Order reports come back through UpdateResponse, which
 * finds the owning WithdrawInfo by key in its EntrustNos and refreshes its state. It also detects
 * completion, and when a cancel sent here is confirmed and NeedRedeem is set, it calls
 * RedeemStock, RedeemFuture or RedeemOption. Each successful re-placement adds the new key to
 * EntrustNos, subscribes this manager to it and re-arms the timer, so the cancel-and-replace cycle
 * repeats while AutoWithdraw stays set and MaxWithDrawTimes is above zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using IUV.Core;
using IUV.Adapter.Quote;
using IUV.Component.Quote;
using Newtonsoft.Json;

namespace SELLAFEN.DataCenter
{
    /// <summary>
    /// The redeem methods pass this instance to EntrustData.AddSubscriber for every new order key,
    /// so reports for those orders arrive in UpdateResponse.
    /// </summary>
    public class WithdrawManager : IUpdateResponse
    {
        private string _flag;

        public string Tag
        {
            get { return _flag; }
            set { _flag = value; }
        }
        /// <summary>
        /// Used as a concurrent set of tracked WithdrawInfo objects: the byte value is always 0 and
        /// only the keys matter. The update handlers scan these keys linearly for the entry whose
        /// EntrustNos contains a report's entrust key.
        /// </summary>
        private ConcurrentDictionary<WithdrawInfo, byte> WithdrawList;
        /// <summary>
        /// Entrust keys of orders this manager has sent a cancel for; the value is always false.
        /// The update handlers use membership here to tell a cancel sent by this manager from a
        /// cancel made elsewhere. They remove the key when they start a redeem, which, together
        /// with the EntrustNos flag, lets one cancel lead to at most one redeem.
        /// </summary>
        private ConcurrentDictionary<string, bool> EntrustKeys;

        public WithdrawManager()
        {
            this.WithdrawList = new ConcurrentDictionary<WithdrawInfo, byte>();
            this.EntrustKeys = new ConcurrentDictionary<string, bool>();
        }

        /// <summary>
        /// Only drops the entry from WithdrawList and leaves withdrawInfo.Timeout running. Once it
        /// is removed, the update handlers can no longer match reports to this entry.
        /// </summary>
        public void RemoveWithdraw(WithdrawInfo withdrawInfo)
        {
            if (WithdrawList.ContainsKey(withdrawInfo))
            {
                byte b = 0;
                WithdrawList.TryRemove(withdrawInfo, out b);
            }
        }

        /// <summary>
        /// Always returns true. If the entry is already present, the call still arms a new timer
        /// and overwrites Timeout without cancelling the old one.
        /// </summary>
        public bool AddWithdraw(WithdrawInfo withdrawInfo)
        {
            if (!WithdrawList.ContainsKey(withdrawInfo))
            {
                WithdrawList.TryAdd(withdrawInfo, 0);
            }
            // The delay is the span from now until the time Utility.AddTradeSeconds returns for
            // WithdrawTimespan seconds. For example, a returned time 30 seconds ahead fires
            // DelayAction in about 30 seconds.
            withdrawInfo.Timeout = SELLAFENContext.Timer.AddOneTimeAction(Utility.AddTradeSeconds(DateTime.Now, withdrawInfo.WithdrawTimespan.TotalSeconds)- DateTime.Now, e => this.DelayAction(withdrawInfo), null);
            return true;
        }
        /// <summary>
        /// 手动撤单
        /// </summary>
        public bool ManualWithdraw(WithdrawInfo withdrawInfo)
        {
            // Stopping the timer and clearing AutoWithdraw both keep DelayAction from sending its
            // own cancel. Clearing NeedWithdraw makes the update handlers skip the redeem when the
            // cancel report arrives, so the order is only cancelled. The method returns false only
            // for a null LastResponse or a futures cancel that reports an error. It returns true
            // when no cancel is sent because the order is not trading, and for option responses.
            if (null != withdrawInfo.Timeout)
                withdrawInfo.Timeout.Cancel();
            withdrawInfo.AutoWithdraw = false;
            withdrawInfo.NeedWithdraw = false;
            if (null == withdrawInfo.LastResponse)
            {
                return false;

            }
            if (ArbitrageHelper.IsStockOnTrading(withdrawInfo.LastResponse.EntrustStatus))
            {
                if (withdrawInfo.LastResponse is StockEntrustQueryResponse)
                {
                    StockEntrustQueryResponse response = (StockEntrustQueryResponse)withdrawInfo.LastResponse;
                    StockWithdrawEntrustRequest withdraw = new StockWithdrawEntrustRequest()
                    {
                        EntrustNo = response.EntrustNo,
                        Code=response.StockCode
                    };
                    // The stock cancel is asynchronous and no callback is passed, so a true result
                    // only means the request was issued.
                    SELLAFENContext.EntrustData.StockWithdrawAsyc(withdraw, withdrawInfo.Acount);
                     // The key is recorded so that the update handlers see this cancel as one sent
                     // by this manager. With NeedWithdraw false, they still do not redeem.
                     EntrustKeys.TryAdd(response.GetEntrustKey(),false);
                    return true;
                }
                else if (withdrawInfo.LastResponse is FutureEntrustQueryResponse)
                {
                    FutureEntrustQueryResponse response = (FutureEntrustQueryResponse)withdrawInfo.LastResponse;
                    FutureWithdrawRequset withdraw = new FutureWithdrawRequset()
                    {
                        EntrustNo = response.EntrustNo,
                        ContractCode = response.ContractCode,
                        FrontId = response.FrontId,
                        OrderRef = response.OrderRef,
                        Account = response.AccountID,
                        SessionId = response.SessionId
                    };
                    // The futures cancel is synchronous. The key is recorded only when the result
                    // has no error.
                    var result = SELLAFENContext.EntrustData.FutureWithdraw(withdraw, withdrawInfo.Acount);
                    if (result.HasError)
                        return false;
                    EntrustKeys.TryAdd(response.GetEntrustKey(),false);
                    return true;
                }
            }
            return true;
        }
        /// <summary>
        /// 手动赎回
        /// </summary>
        public bool ManualRedeem(WithdrawInfo withdrawInfo)
        {
            // Sends no cancel. It reloads the order through EntrustData.GetResponse and places the
            // replacement at once if the order is already cancelled or part-cancelled. If
            // GetResponse returns null, the stored LastResponse is checked instead. Every path
            // returns true, including option responses and a null LastResponse.
            withdrawInfo.AutoWithdraw = false;
            if (null != withdrawInfo.Timeout)
                withdrawInfo.Timeout.Cancel();
            if (withdrawInfo.LastResponse is StockEntrustQueryResponse)
            {
                // The account type matches the branch: STK_OPT for stock orders here, FUT for
                // futures below.
                var response = SELLAFENContext.EntrustData.GetResponse(withdrawInfo.LastResponse.GetEntrustKey(), new Account() { AccountID= withdrawInfo.Acount.Account,AccountType= OptionGroupAccountType.STK_OPT });
                if (null != response)
                {
                    withdrawInfo.LastResponse = response;
                }
                //已撤销 部分撤销
                if (withdrawInfo.LastResponse.EntrustStatus == EntrustStatus.EntrustCanceled || withdrawInfo.LastResponse.EntrustStatus == EntrustStatus.EntrustPartCanceled)
                {
                    StockEntrustQueryResponse item = (StockEntrustQueryResponse)withdrawInfo.LastResponse;
                    // Once the new order is stored in LastResponse, later reports for the old key
                    // fail the key guard in the update handlers and are ignored.
                    RedeemStock(item, withdrawInfo);
                    return true;
                }
            }
            else if (withdrawInfo.LastResponse is FutureEntrustQueryResponse)
            {
                var response = SELLAFENContext.EntrustData.GetResponse(withdrawInfo.LastResponse.GetEntrustKey(), new Account() { AccountID = withdrawInfo.Acount.Account, AccountType = OptionGroupAccountType.FUT });
                if (null != response)
                {
                    withdrawInfo.LastResponse = response;
                }
                if (withdrawInfo.LastResponse.EntrustStatus == EntrustStatus.EntrustCanceled || withdrawInfo.LastResponse.EntrustStatus == EntrustStatus.EntrustPartCanceled)
                {
                    FutureEntrustQueryResponse item = (FutureEntrustQueryResponse)withdrawInfo.LastResponse;
                    RedeemFuture(item, withdrawInfo);
                }
            }
            return true;
        }

        /// <summary>
        /// 撤单后回报触发赎回
        /// </summary>
        public bool ManualWithdrawRedeem(WithdrawInfo withdrawInfo)
        {
            // Same cancel as ManualWithdraw, but NeedWithdraw is set to true. When the cancel
            // report comes back, the update handler therefore places the replacement order,
            // provided NeedRedeem is set. Because AutoWithdraw is cleared, the timer that the
            // redeem re-arms reaches DelayAction and returns at once, so no further automatic
            // cancels follow.
            if (null != withdrawInfo.Timeout)
                withdrawInfo.Timeout.Cancel();
            //撤销订单
            withdrawInfo.AutoWithdraw = false;
            withdrawInfo.NeedWithdraw = true;
            if (null == withdrawInfo.LastResponse)
            {
                return false;
            }
            if (ArbitrageHelper.IsStockOnTrading(withdrawInfo.LastResponse.EntrustStatus))
            {
                if (withdrawInfo.LastResponse is StockEntrustQueryResponse)
                {
                    StockEntrustQueryResponse response = (StockEntrustQueryResponse)withdrawInfo.LastResponse;
                    StockWithdrawEntrustRequest withdraw = new StockWithdrawEntrustRequest()
                    {
                        EntrustNo = response.EntrustNo,
                        Code = response.StockCode
                    };
                    SELLAFENContext.EntrustData.StockWithdrawAsyc(withdraw, withdrawInfo.Acount);
                    // Recording the key is what lets the stock update handler accept the cancel
                    // report as this manager's cancel and start the redeem.
                    EntrustKeys.TryAdd(response.GetEntrustKey(),false);
                    return true;
                }
                else if (withdrawInfo.LastResponse is FutureEntrustQueryResponse)
                {
                    FutureEntrustQueryResponse response = (FutureEntrustQueryResponse)withdrawInfo.LastResponse;
                    FutureWithdrawRequset Withdraw = new FutureWithdrawRequset()
                    {
                        EntrustNo = response.EntrustNo,
                        ContractCode = response.ContractCode,
                        FrontId = response.FrontId,
                        OrderRef = response.OrderRef,
                        Account = response.AccountID,
                        SessionId=response.SessionId
                    };
                    var result = SELLAFENContext.EntrustData.FutureWithdraw(Withdraw, withdrawInfo.Acount);
                    if (result.HasError)
                        return false;
                    EntrustKeys.TryAdd(response.GetEntrustKey(),false);
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Timer callback for one WithdrawInfo. It stops when AutoWithdraw is off or
        /// MaxWithDrawTimes is zero or below. If there is no LastResponse yet, or CanWithdraw
        /// rejects the order, it re-arms itself and tries again after another WithdrawTimespan.
        /// After sending a cancel it does not re-arm; the next timer comes from the redeem method
        /// once the replacement order is placed. Each cancel sent lowers MaxWithDrawTimes by one,
        /// so a value of 3 allows three cancels before the early return stops the cycle.
        /// </summary>
        private void DelayAction(WithdrawInfo a)
        {
            if (!a.AutoWithdraw)
                return;

            if (a.MaxWithDrawTimes <= 0)
                return;

            // LastResponse may still be null here, hence the null-conditional access.
            SELLAFENUserContext.Logger.LogDebug($"撤单 请求 {a.LastResponse?.GetEntrustKey()}");

            if (a.AutoWithdraw && a.NeedWithdraw)
            {
                if (null == a.LastResponse)
                {
                    a.Timeout = SELLAFENContext.Timer.AddOneTimeAction(Utility.AddTradeSeconds(DateTime.Now, a.WithdrawTimespan.TotalSeconds) - DateTime.Now, e => this.DelayAction(a), null);
                    return;
                }
                // A null CanWithdraw delegate counts as approval.
                if (null == a.CanWithdraw || a.CanWithdraw.Invoke(a))
                {
                    // UnderlyingType decides the cast of LastResponse, so it has to agree with the
                    // response type stored there. Any other type sends nothing and does not re-arm
                    // the timer.
                    switch (a.UnderlyingType)
                    {
                        case UnderlyingTypeEnum.股票:
                            var stockResponse = (StockEntrustQueryResponse)a.LastResponse;
                            if (ArbitrageHelper.IsStockOnTrading(stockResponse))
                            {
                                SELLAFENUserContext.Logger.LogDebug($"撤单 INFO: {a.LastResponse.GetEntrustKey()}");
                                // Asynchronous cancel: failures surface only in the callback,
                                // which logs them and passes a QueryResponse with HasError set to
                                // ErrorAction. The counter and EntrustKeys are updated without
                                // waiting for that callback.
                                SELLAFENContext.EntrustData.StockWithdrawAsyc(new StockWithdrawEntrustRequest()
                                {
                                    EntrustNo = stockResponse.EntrustNo,
                                    Code = stockResponse.StockCode
                                }, a.Acount, errorResponse =>
                                {
                                    if (errorResponse.HasError)
                                    {
                                        SELLAFENUserContext.Logger.LogInfo($"撤单 失败 {a.LastResponse.GetEntrustKey()} {errorResponse.ErrorInfo}");
                                        a.ErrorAction.Invoke(a, new QueryResponse() { ErrorInfo=errorResponse.ErrorInfo,HasError=true});
                                    }
                                });
                                a.MaxWithDrawTimes--;
                                EntrustKeys.TryAdd(stockResponse.GetEntrustKey(),false);
                                break;
                            }

                            break;
                        case UnderlyingTypeEnum.期货:
                            var futureResponse = (FutureEntrustQueryResponse)a.LastResponse;
                            if (ArbitrageHelper.IsStockOnTrading(futureResponse.EntrustStatus))
                            {
                                // In the futures and option branches, the key is recorded before
                                // the synchronous cancel call and stays recorded even if the call
                                // returns an error.
                                EntrustKeys.TryAdd(futureResponse.GetEntrustKey(),false);
                                SELLAFENUserContext.Logger.LogDebug($"撤单 INFO: {a.LastResponse.GetEntrustKey()}");
                                FutureWithdrawRequset withDrawRequest = new FutureWithdrawRequset()
                                {
                                    ContractCode =futureResponse.ContractCode,
                                    FrontId =futureResponse.FrontId,
                                    OrderRef =futureResponse.OrderRef,
                                    SessionId =futureResponse.SessionId,
                                    Account = futureResponse.AccountID,
                                    EntrustNo =futureResponse.EntrustNo
                                };
                                // A failed futures cancel is only logged. MaxWithDrawTimes still
                                // decreases, and no timer is re-armed here.
                                var result = SELLAFENContext.EntrustData.FutureWithdraw(withDrawRequest, a.Acount);
                                if (result.HasError)
                                {
                                    SELLAFENUserContext.Logger.LogDebug($"撤单 FAILED: {a.LastResponse.GetEntrustKey()} {result.ErrorInfo}");
                                }
                                else
                                {
                                    SELLAFENUserContext.Logger.LogDebug($"撤单 SUCCESS: {a.LastResponse.GetEntrustKey()} {result.ErrorInfo}");
                                }
                                a.MaxWithDrawTimes--;
                            }

                            break;
                        case UnderlyingTypeEnum.期权:
                            var optionResponse = (OptionEntrustItem)a.LastResponse;
                            if (ArbitrageHelper.IsStockOnTrading(optionResponse.EntrustStatus))
                            {
                                EntrustKeys.TryAdd(optionResponse.GetEntrustKey(),false);
                                SELLAFENUserContext.Logger.LogDebug($"撤单 INFO: {a.LastResponse.GetEntrustKey()}");
                                StockOptionWithdrawRequest withDrawRequest = new StockOptionWithdrawRequest()
                                {
                                    EntrustNo =optionResponse.EntrustNo,
                                    ExchangeType = optionResponse.ExchangeType
                                };
                                // As with futures, a failed option cancel is only logged, and the
                                // attempt still counts against MaxWithDrawTimes.
                                var result = SELLAFENContext.EntrustData.StockOptionWithDraw(withDrawRequest, a.Acount);
                                if (result.HasError)
                                {
                                    SELLAFENUserContext.Logger.LogDebug($"撤单 FAILED: {a.LastResponse.GetEntrustKey()} {result.ErrorInfo}");
                                }
                                a.MaxWithDrawTimes--;
                            }
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    a.Timeout = SELLAFENContext.Timer.AddOneTimeAction(Utility.AddTradeSeconds(DateTime.Now, a.WithdrawTimespan.TotalSeconds) - DateTime.Now, e => this.DelayAction(a), null);
                }
            }
        }
        /// <summary>
        /// Places the replacement stock order after a confirmed cancel. The price comes from the
        /// current snapshot through ArbitrageHelper.GetEntrustPrice. The request comes from
        /// GetEntrust when that delegate is set; otherwise it is built from the unfilled quantity.
        /// The order is sent asynchronously, and the callback stores the result.
        /// </summary>
        private void RedeemStock(StockEntrustQueryResponse stockResponse, WithdrawInfo e)
        {
            double Price = ArbitrageHelper.GetEntrustPrice(QuoteHelper.GetSnapshot(e.Code, e.Market),stockResponse.EntrustBS, e.Handicap, e.Offset, e.OffsetType);
            // Clamps the price to the limit from GetLimitPrice: a buy never goes above it and a
            // sell never goes below it. For example, a buy at 10.5 with limit 10.2 is sent at
            // 10.2, and a sell at 9.8 with limit 10.0 is sent at 10.0. The side tested is
            // e.EntrustBS, not the side of the cancelled order.
            if (e.GetLimitPrice!=null)
            {
                double limitPrice = e.GetLimitPrice(e);                
                if (e.EntrustBS == EntrustBS.买入)
                {
                    if (Price > limitPrice)
                    {
                        Price = limitPrice;
                    }
                }
                else
                {
                    if (Price < limitPrice)
                    {
                        Price = limitPrice;
                    }
                }
            }

            StockEntrustRequest StockEntrustRequest = null;
                       
            if (e.GetEntrust != null)
            {
                // A request from GetEntrust is used as it is, so the clamped Price and the
                // computed quantity are not applied to it. The cast requires the delegate to
                // return a StockEntrustRequest.
                StockEntrustRequest = (StockEntrustRequest)e.GetEntrust(e);
            }else
            {
                StockEntrustRequest = new StockEntrustRequest()
                {
                    EntrustAmount = Utility.Round(stockResponse.EntrustAmount - stockResponse.BusinessAmount,RoundType.Two,100),
                    EntrustBS = stockResponse.EntrustBS,
                    EntrustPrice = Price,
                    ExchangeType = e.Market,
                    StockCode = e.Code,
                };
                int batchNo = -1;
                // BatchNo is set only when Key parses as an integer; otherwise the request keeps
                // its default.
                if (int.TryParse(e.Key,out batchNo))
                {
                    StockEntrustRequest.BatchNo = batchNo;
                }
            }
            // On success, the new key goes into EntrustNos with its redeem flag false, and the
            // order becomes LastResponse so the update handlers accept its reports. It is
            // subscribed for this manager and UpdateObject, and the timer is re-armed for the next
            // cancel. On failure, the cycle stops: OrderResponseInfo and ErrorAction receive the
            // error, and no timer is set.
            SELLAFENContext.EntrustData.StockEntrustAsyc(StockEntrustRequest, e.Acount, true, entrustResponse =>
            {
                StockEntrustRequest.ModelID = e.ModelID;
                if (!entrustResponse.HasError)
                {
                    var response = ArbitrageHelper.ConvertStockResponse(entrustResponse);
                    e.EntrustNos.TryAdd(response.GetEntrustKey(), false);
                    try
                    {
                        // Exceptions thrown by OrderResponseInfo are swallowed so they cannot stop
                        // the state updates that follow.
                        if (e.OrderResponseInfo != null)
                            e.OrderResponseInfo(e, response);
                    }catch { }

                    e.LastResponse = response;

                    SELLAFENContext.EntrustData.AddSubscriber(response.GetEntrustKey(), new List<IUpdateResponse>() { this, e.UpdateObject }, entrustKeyType: EntrustKeyType.股票);

                    e.Timeout = SELLAFENContext.Timer.AddOneTimeAction(Utility.AddTradeSeconds(DateTime.Now, e.WithdrawTimespan.TotalSeconds) - DateTime.Now, e1 => this.DelayAction(e), null);

                    SELLAFENUserContext.Logger.LogDebug($"赎回 已委托：{stockResponse.GetEntrustKey()} {entrustResponse.EntrustNo}");

                }
                else
                {
                    
                    try {
                        lock (this)
                        {
                            if (e.OrderResponseInfo != null)
                                e.OrderResponseInfo(e, new StockEntrustQueryResponse() { HasError=true,ErrorInfo = entrustResponse.ErrorInfo });
                        }
                    }catch { }
                    SELLAFENUserContext.Logger.LogDebug($"赎回 失败：{stockResponse.GetEntrustKey()} {entrustResponse.ErrorInfo}");
                    if (e.ErrorAction != null)
                        e.ErrorAction(e, new QueryResponse() { HasError = true, ErrorInfo = entrustResponse.ErrorInfo });
                }
            });
            try
            {
                // Runs right after the asynchronous submission, without waiting for the callback.
                // An exception, including the one raised when RequestAction is null, is swallowed.
                e.RequestAction(e, StockEntrustRequest);
            }
            catch
            {
            }
        }
        //赎回FuturesContract 
        private void RedeemFuture(FutureEntrustQueryResponse a, WithdrawInfo e)
        {
            // The -1 default means no limit, because the clamp below applies only to a positive
            // limit.
            double limitPirce = -1;
            if (e.GetLimitPrice != null)
            {
                limitPirce = e.GetLimitPrice(e);
            }
            IuvContext.QuoteAdapter.GetKeyboradWizard("TTU_ENTRUST_PRICE_INPUT_WIZARD", 20);
            double EntrustPrice = ArbitrageHelper.GetEntrustPrice(QuoteHelper.GetSnapshot(e.Code, e.Market),a.EntrustBS, e.Handicap, e.Offset, e.OffsetType);
            // A zero price retries the whole redeem after 5 seconds, with no cap on the number of
            // retries.
            if (EntrustPrice==0)
            {
                SELLAFENContext.Timer.AddOneTimeAction(TimeSpan.FromSeconds(5), e1 => this.RedeemFuture(a, e), null);
                return;
            }
            if (limitPirce > 0)
            {
                if (e.EntrustBS == EntrustBS.买入)
                {
                    if (EntrustPrice > limitPirce)
                    {
                        EntrustPrice = limitPirce;
                    }
                }
                else
                {
                    if (EntrustPrice < limitPirce)
                    {
                        EntrustPrice = limitPirce;
                    }
                }
            }
            FutureEntrustRequest request = new FutureEntrustRequest()
            {
                EntrustAmount =a.EntrustAmount - a.BusinessAmount,
                EntrustBS = a.EntrustBS,
                EntrustPrice = EntrustPrice,
                ExchangeType = a.ExchangeType,
                ContractCode = a.ContractCode,
                FuturesDirection = a.FuturesDirection
            };
            // Synchronous order. The converted response reaches OrderResponseInfo whether or not
            // the call failed.
            var r = SELLAFENContext.EntrustData.FutuEntrust(request, e.Acount, true);
            FutureEntrustQueryResponse response = ArbitrageHelper.ConvertFutureResponse(r, request);


            try
            {
                lock (this)
                {
                    if (e.OrderResponseInfo != null)
                        e.OrderResponseInfo(e, response);
                }
            }
            catch { }
            if (!r.HasError)
            {
                // The futures key is built by ArbitrageHelper.GetFutureKey from the result, and
                // subscriptions and EntrustNos use that key.
                string key = ArbitrageHelper.GetFutureKey(r);
                e.EntrustNos.TryAdd(key, false);
                e.Timeout = SELLAFENContext.Timer.AddOneTimeAction(Utility.AddTradeSeconds(DateTime.Now, e.WithdrawTimespan.TotalSeconds) - DateTime.Now, e1 => this.DelayAction(e), null);
                e.LastResponse = response;
                SELLAFENContext.EntrustData.AddSubscriber(key, new List<IUpdateResponse>() { this,e.UpdateObject }, entrustKeyType: EntrustKeyType.期货);

                SELLAFENUserContext.Logger.LogDebug($"赎回 已委托：{a.GetEntrustKey()} {r.SessionId + "|" + r.OrderRef}");
            }
            else
            {
                // On failure, the attempt is only logged. ErrorAction is not called and no timer
                // is armed, so the cycle for this entry stops here.
                SELLAFENUserContext.Logger.LogDebug($" 赎回 失败：{a.GetEntrustKey()} {r.ErrorInfo}");
            }
        }
        //赎回
        private void RedeemOption(OptionEntrustItem a, WithdrawInfo e)
        {
            // Mirrors RedeemStock for options, but the order is synchronous. The quantity is
            // rounded through Utility.Round with 1, CoveredFlag is fixed, and the new key is the
            // entrust number as a string.
            double EntrustPrice = ArbitrageHelper.GetEntrustPrice(QuoteHelper.GetSnapshot(e.Code, e.Market),a.EntrustBS, e.Handicap, e.Offset, e.OffsetType);
            if (e.GetLimitPrice != null)
            {
                double limitPrice = e.GetLimitPrice(e);
                if (e.EntrustBS == EntrustBS.买入)
                {
                    if (EntrustPrice > limitPrice)
                    {
                        EntrustPrice = limitPrice;
                    }
                }
                else
                {
                    if (EntrustPrice < limitPrice)
                    {
                        EntrustPrice = limitPrice;
                    }
                }
            }
            StockOptionEntrustRequest request = null;
            if (e.GetEntrust != null)
            {
                request=(StockOptionEntrustRequest) e.GetEntrust(e);
            }
            else
            {
                request = new StockOptionEntrustRequest()
                {
                    EntrustAmount = Utility.Round(a.EntrustAmount - a.BusinessAmount,RoundType.Two,1),
                    EntrustBS = a.EntrustBS,
                    EntrustPrice = EntrustPrice,
                    ExchangeType = a.ExchangeType,
                    ContractCode = a.ContractCode,
                    CoveredFlag = CoveredFlag.套保标记,
                    EntrustOC = a.EntrustOC,
                    OptionCode = a.OptionCode
                };
                int batchNo = -1;
                if (int.TryParse(e.Key,out batchNo))
                {
                    request.BatchNo = batchNo;
                }
            }
            var response = SELLAFENContext.EntrustData.StockOptionEntrust(request, e.Acount, true);
            OptionEntrustItem entrustItem = ArbitrageHelper.ConvertStockOptionResponse(response, request);
            try
            {
                lock (this)
                {
                    if (e.OrderResponseInfo != null)
                        e.OrderResponseInfo(e, entrustItem);
                }
            }
            catch { }
            if (!response.HasError)
            {
                string key = response.EntrustNo.ToString();
                e.EntrustNos.TryAdd(key, false);
                e.LastResponse = entrustItem;
                SELLAFENContext.EntrustData.AddSubscriber(key,new List<IUpdateResponse>() { this ,e.UpdateObject}, entrustKeyType: EntrustKeyType.期权);

                e.Timeout = SELLAFENContext.Timer.AddOneTimeAction(Utility.AddTradeSeconds(DateTime.Now, e.WithdrawTimespan.TotalSeconds) - DateTime.Now, e1 => this.DelayAction(e), null);


                SELLAFENUserContext.Logger.LogDebug($" 赎回 已委托：{a.GetEntrustKey()} {response.EntrustNo}");
            }
            else
            {
                SELLAFENUserContext.Logger.LogDebug($"赎回 失败 {a.GetEntrustKey()}  { response.ErrorInfo}");
                // Unlike the other failure paths, ErrorAction is invoked here without a null
                // check.
                e.ErrorAction.Invoke(e, new QueryResponse() { ErrorInfo = response.ErrorInfo, HasError = true });
            }


            try
            {
                e.RequestAction(e, request);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Single entry point for order reports from EntrustData. It dispatches on the runtime
        /// type, ignores any other QueryResponse type, and logs exceptions from the handlers
        /// instead of passing them on.
        /// </summary>
        public void UpdateResponse(QueryResponse response)
        {
             
            try
            {
                if (response is StockEntrustQueryResponse)
                {
                    UpdateStockResponse((StockEntrustQueryResponse)response);
                }
                else if (response is FutureEntrustQueryResponse)
                {
                    UpdateFutureResponse((FutureEntrustQueryResponse)response);
                }
                else if (response is OptionEntrustItem)
                {
                    UpdateOptionResponse((OptionEntrustItem)response);
                }
            }
            catch (Exception ex)
            {
                SELLAFENUserContext.Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Handles a stock report under lock(this): it finds the owning entry, refreshes its state,
        /// detects completion and decides whether a confirmed cancel should lead to a redeem.
        /// Reports whose key matches no tracked entry are logged as warnings and dropped.
        /// </summary>
        private void UpdateStockResponse(StockEntrustQueryResponse a)
        {
            try
            {
                WithdrawInfo item = null;
                string key = a.GetEntrustKey();
                lock (this)
                {
                    item = WithdrawList.Keys.Where(e => e.EntrustNos.ContainsKey(key)).FirstOrDefault();
                    if (item == null)
                    {
                        SELLAFENUserContext.Logger.LogWarn("未找到订阅" + JsonConvert.SerializeObject(a));
                        return;
                    }

                    // Only reports for the entry's latest order are processed. Late reports for an
                    // order that was already replaced are ignored.
                    if (item.LastResponse != null && item.LastResponse.GetEntrustKey() != key)
                        return;

                    // Past the guard, LastResponse is either null or has this key, so the report
                    // is stored as the latest state.
                    if (item.LastResponse == null || ArbitrageHelper.IsStockOnTrading(a.EntrustStatus))
                    {
                        item.LastResponse = a;
                    }
                    else if (a.GetEntrustKey() == item.LastResponse.GetEntrustKey())
                    {
                        item.LastResponse = a;
                    }
                    //委托：失败  撤单：失败
                    if (a.HasError)
                    {
                        // Errors from the order or from its cancel are handed to ErrorAction
                        // through the timer, not invoked inline, and no further processing happens
                        // for this report.
                        SELLAFENContext.Timer.AddAction(DateTime.Now, e => item.ErrorAction.Invoke(item, a), null);
                        return;
                    }

                    var response = a;
                    // item.Response accumulates the reports; its BusinessAmount is the filled
                    // total used in the completion check.
                    item.Response.UpdateResponse(a);
                    //完成撤销 && 缩单数量小于50 回报
                    if (!ArbitrageHelper.IsStockOnTrading(a) && item.EntrustAmount - item.Response.BusinessAmount < 50)
                    {
                        if (!item.IsFinish)
                        {
                            item.IsFinish = true;
                            if (null != item.Timeout)
                                item.Timeout.Cancel();
                            item.FinishEvent?.Invoke(item);
                            // Removal waits one minute, so reports arriving meanwhile can still be
                            // matched to the entry.
                            SELLAFENContext.Timer.AddOneTimeAction(TimeSpan.FromMinutes(1), e => WithdrawList.TryRemove(item, out byte b), null);
                        }
                    }
                    bool isRedeem = false;
                    // A redeem needs four things: a redeemable report, NeedWithdraw set, a cancel
                    // sent by this manager, and no earlier redeem for this key. Setting
                    // EntrustNos[key] and removing the key from EntrustKeys keeps a repeated
                    // report from placing a second order. Without NeedRedeem, automatic cancelling
                    // is switched off instead.
                    if (ArbitrageHelper.CanRedeem(response) && item.NeedWithdraw && EntrustKeys.ContainsKey(key) && !item.EntrustNos[key])
                    {
                        //赎回
                        if (item.NeedRedeem )
                        {
                            item.EntrustNos[key] = true;
                            bool b=false;
                            EntrustKeys.TryRemove(a.GetEntrustKey(), out b);
                            SELLAFENUserContext.Logger.LogDebug($"{key} 撤单成功");
                            isRedeem = true;
                        }
                        else
                        {
                            item.AutoWithdraw = false;
                        }
                    }
                    // ResponseAction sees the cancel report before the replacement order is
                    // placed.
                    OrderResult(a,item);
                    if (isRedeem)
                    {
                        // The replacement quantity comes from this report's EntrustAmount minus
                        // BusinessAmount.
                        RedeemStock(a, item);
                    }
                }
            }
            catch (Exception ex)
            {
                SELLAFENUserContext.Logger.LogError(ex.ToString());
            }
        }

        /// <summary>
        /// Same flow as the stock handler. Here completion needs less than 1 unit unfilled.
        /// </summary>
        private void UpdateOptionResponse(OptionEntrustItem a)
        {
            try
            {
                WithdrawInfo item = null;
                string key = a.GetEntrustKey();
                lock (this)
                {
                    item = WithdrawList.Keys.Where(e => e.EntrustNos.ContainsKey(key)).FirstOrDefault();
                    if (item == null)
                    {
                        SELLAFENUserContext.Logger.LogWarn("未找到订阅" + JsonConvert.SerializeObject(a));
                        return;
                    }

                    if (item.LastResponse != null && item.LastResponse.GetEntrustKey() != key)
                        return;

                    if (item.LastResponse == null || ArbitrageHelper.IsStockOnTrading(a.EntrustStatus))
                    {
                        item.LastResponse = a;
                    }
                    else if (a.GetEntrustKey() == item.LastResponse.GetEntrustKey())
                    {
                        item.LastResponse = a;
                    }
                    //委托：失败  撤单：失败
                    if (a.HasError)
                    {
                        SELLAFENContext.Timer.AddAction(DateTime.Now, e => item.ErrorAction(item, a), null);
                        return;
                    }

                    var response = a;
                    item.Response.UpdateResponse(a);
                    //完成撤销 && 缩单数量小于1 回报
                    if (!ArbitrageHelper.IsStockOnTrading(a.EntrustStatus) && item.EntrustAmount - item.Response.BusinessAmount < 1)
                    {
                        if (!item.IsFinish)
                        {
                            item.IsFinish = true;
                            if (null != item.Timeout)
                                item.Timeout.Cancel();
                            item.FinishEvent?.Invoke(item);
                            SELLAFENContext.Timer.AddOneTimeAction(TimeSpan.FromMinutes(1), e => WithdrawList.TryRemove(item, out byte b), null);
                        }
                    }
                    bool isRedeem = false;
                    if (ArbitrageHelper.CanRedeem(response) && item.NeedWithdraw && !item.EntrustNos[key])
                    {
                        // A redeemable report for a cancel this manager did not send turns off
                        // automatic cancelling and sets HasError. ResponseAction then receives
                        // this report here and again below.
                        if (!EntrustKeys.ContainsKey(key))
                        {
                            item.AutoWithdraw = false;
                            item.HasError = true;
                            OrderResult(a, item);
                        }
                        else
                        {

                            //赎回
                            if (item.NeedRedeem)
                            {
                                item.EntrustNos[key] = true;
                                bool b=false;
                                EntrustKeys.TryRemove(a.GetEntrustKey(), out b);
                                SELLAFENUserContext.Logger.LogDebug($"{key} 撤单成功");
                                isRedeem = true;
                            }
                            else
                            {
                                item.AutoWithdraw = false;
                            }
                        }
                    }
                    OrderResult(a, item);
                    if (isRedeem)
                    {
                        RedeemOption(a, item);
                    }
                }
            }
            catch (Exception ex)
            {
                SELLAFENUserContext.Logger.LogError(ex.ToString());
            }
        }
        /// <summary>
        /// Reports to the entry's ResponseAction and swallows its exceptions, so a failing consumer
        /// cannot abort the update handlers.
        /// </summary>
        private void OrderResult(QueryResponse a,WithdrawInfo e)
        {
            try
            {
                if (null != e.ResponseAction)
                    e.ResponseAction(e, a);
            }catch { }
        }
        /// <summary>
        /// Futures variant of the handler, without its own try/catch: exceptions go back to
        /// UpdateResponse's catch. Unmatched reports are dropped without a warning, and a matched
        /// report always becomes LastResponse.
        /// </summary>
        private void UpdateFutureResponse(FutureEntrustQueryResponse a)
        {
            WithdrawInfo item = null;
            string key = a.GetEntrustKey();
            lock (this)
            {
                item = WithdrawList.Keys.Where(e => e.EntrustNos.ContainsKey(key)).FirstOrDefault();
                if (item == null)
                    return;

                if (item.LastResponse != null && item.LastResponse.GetEntrustKey() != key)
                    return;

                item.LastResponse = a;
                if (a.HasError)
                {
                    SELLAFENContext.Timer.AddAction(DateTime.Now, e => item.ErrorAction(item, a), null);
                    return;
                }
                var response = a;
                item.Response.UpdateResponse(a);

                // Futures count as complete only on EntrustFinish with a positive fill amount and
                // fill price, and with nothing left unfilled on the entry. For example, 5
                // entrusted with 5 filled gives 0.
                if (a.EntrustStatus == EntrustStatus.EntrustFinish && a.BusinessAmount > 0 && a.BusinessPrice > 0 && item.EntrustAmount - item.Response.BusinessAmount <= 0)
                {
                    if (!item.IsFinish)
                    {
                        item.IsFinish = true;
                        if (null != item.Timeout)
                            item.Timeout.Cancel();
                        item.FinishEvent?.Invoke(item);
                        SELLAFENContext.Timer.AddOneTimeAction(TimeSpan.FromMinutes(1), e => WithdrawList.TryRemove(item, out byte b), null);
                    }
                }
                bool isRedeem = false;
                if (ArbitrageHelper.CanRedeem(response) && item.NeedWithdraw && !item.EntrustNos[key])
                {
                    if (!EntrustKeys.ContainsKey(key))
                    {
                        item.AutoWithdraw = false;
                        item.HasError = true;
                        OrderResult(a, item);
                    }
                    else
                    {
                        if (item.NeedRedeem)
                        {
                            item.EntrustNos[key] = true;
                            bool b=false;
                            EntrustKeys.TryRemove(a.GetEntrustKey(), out b);
                            isRedeem = true;
                        }
                        else
                        {
                            item.AutoWithdraw = false;
                        }
                    }
                }
                OrderResult(a, item);
                if (isRedeem)
                {
                    // RedeemFuture may defer itself in 5-second steps when no price is available,
                    // and it runs its first attempt inside this lock.
                    RedeemFuture(response, item);
                }
            }
        }

        /// <summary>
        /// Matches an error by its EntrustKey without taking the lock. The error is wrapped as a
        /// StockEntrustQueryResponse whatever the order type, and passed to ErrorAction through the
        /// timer.
        /// </summary>
        public void UpdateErrorResponse(ErrorResponse error)
        {
            var item = WithdrawList.Keys.Where(e => e.EntrustNos.ContainsKey(error.EntrustKey)).FirstOrDefault();
            if (null != item)
            {
                StockEntrustQueryResponse response = new StockEntrustQueryResponse()
                {
                    ErrorInfo = error.ErrorInfo,
                    HasError = true
                };
                SELLAFENContext.Timer.AddAction(DateTime.Now, e => item.ErrorAction(item, response), null); 
            }
        }
    }
}
