/*
 * Keeps the hedging state of one multi-combination portfolio and runs its automatic delta hedging
 * with stock or futures orders. TriggerHedging queues DummyAutoHedging. That method turns the
 * portfolio Delta into a signed order count through GetOpenWidth, which adds the holdings of the
 * chosen hedging code to the money exposure of the other codes in HedgingHoldList from
 * CalculateRestHedging. Once the count passes BandWidth, RunningHedge sends it as a close part and
 * an open part. Each accepted order passes through an UpdateManualReponse overload, which freezes
 * the quantity and registers a WithdrawInfo. Later order updates arrive through OnFutuUpdate and
 * FrozenHold, which adjust holdings and recompute OpenWidth.
 */
using System;
using HSUCF.Log;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Xpf.Core;
using SELLAFEN.DataCenter;
using Newtonsoft.Json;
using IUV.Common.Models;
using System.Collections.Concurrent;
using SELLAFEN.Common;
using IUV.Core;
using IUV.Adapter.Quote;
using System.Windows.Threading;
using System.Windows;

namespace SELLAFEN.MultipleCombRiskManager
{
    /// <summary>
    /// Portfolio-level monitor item. Its HedgingHoldList entries carry the hold, open and frozen
    /// counts that every sizing method reads, and its Container is cast to QCControl or
    /// MultipleCombRiskManager for logging, accounts and the trade monitor region.
    /// </summary>
    public class MCombPortfolioMonitorItem : MonitorItemBase
    {
        /// <summary>
        /// Time of the last order sent by RunningHedge. It starts at DateTime.MinValue, so the
        /// first order is never held back by the five-second gap check.
        /// </summary>
        private DateTime lastEntrustSendTime
        {
            set;
            get;
        }
        /// <summary>
        /// Random GUID fixed per instance. It is stamped on every HedgingData this item creates and
        /// is written in update logs to tie them back to this portfolio.
        /// </summary>
        public string TriggerKey { get; set; }
        /// <summary>
        /// Queue that runs DummyAutoHedging when TriggerHedging adds an event. Sizing and ordering
        /// happen in the queued callback, not in the caller.
        /// </summary>
        private OEventQueue freeEventQueue;

        /// <summary>
        /// 行情是否已经初始化成功
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [JsonIgnore]
        public bool IsQuoteInited { get; set; }

        /// <summary>
        /// 具体信息
        /// </summary>
        public List<McombMonitorItem> HuiZongMonitorItems
        {
            get { return GetValue(() => HuiZongMonitorItems); }
            set { SetValue(() => HuiZongMonitorItems, value); }
        }

        /// <summary>
        /// 运算对冲数量
        /// </summary>
        /// <param name="expiration"></param>
        /// <param name="Delta"></param>
        /// <returns></returns>
        public double HandlerHedgingCalc(McombMonitorItem expiration, double Delta)
        {
            // Converts a Delta into a hedge quantity of the opposite sign, rounded half away from
            // zero. For example, Delta 123.5 on a "CZ" code gives 124, returned as -124. NaN gives
            // 0.
            double result = 0;
            double tmp = 0;
            if (double.IsNaN(Delta))
            {
                return result;
            }
            // The market code comes from the first hold detail. With no details it is null and
            // falls to the default branch.
            string nMarketCode = expiration.HoldDetails.FirstOrDefault()?.Detail.MarketCode;

            switch (nMarketCode)
            {
                case "CZ":
                case "ZJ":
                    tmp = Math.Round(Delta / (double)100 * (double)100, MidpointRounding.AwayFromZero) * -1;
                    break;
                case "SH":
                    // For "SH" the Delta is first divided by the hedging code's MoneyMultiplier.
                    // With a multiplier of 300, Delta 900 becomes -3. This branch needs
                    // HedgingCode to be set.
                    tmp = Math.Round(Delta / (double)HedgingCode.MoneyMultiplier, MidpointRounding.AwayFromZero) * -1;
                    break;
                default:
                    tmp = Math.Round(Delta, MidpointRounding.AwayFromZero) * -1;
                    break;
            }

            result += tmp;

            return result;
        }

        /// <summary>
        /// 敞口金额计算
        /// </summary>
        /// <param name="expiration"></param>
        /// <returns></returns>
        public double ExposureAmountCalc(McombMonitorItem expiration)
        {
            double result = 0;
            // Returns 0 when the bare-head position is missing or NaN. Otherwise Delta must have a
            // value, because .Value is read without a check.
            if (!expiration.BareHeadPositions.HasValue || double.IsNaN(expiration.BareHeadPositions.Value))
            {
                return result;
            }
            double tmpHedging = HandlerHedgingCalc(expiration, expiration.Delta.Value);

            // CalculateRestHedging returns null when any other code lacks a snapshot. The nullable
            // sum is then null, and the result falls back to 0 instead of a partial figure.
            result = (tmpHedging + CalculateRestHedging()) ?? 0;
            return result;
        }

        /// <summary>
        /// 敞口金额计算-基于planDetailItem
        /// </summary>
        /// <param name="expiration"></param>
        /// <returns></returns>
        public double ExposureAmountCalc(McombMonitorItem expiration, MComDetailMonitorItem detailMonitorItem)
        {
            double result = 0;
            // Same as the overload above, except that the position check and the Delta come from
            // the plan detail item rather than from the expiration-level item.
            if (!detailMonitorItem.BareHeadPositions.HasValue || double.IsNaN(detailMonitorItem.BareHeadPositions.Value))
            {
                return result;
            }
            double tmpHedging = HandlerHedgingCalc(expiration, detailMonitorItem.Delta.Value);

            result = (tmpHedging + CalculateRestHedging()) ?? 0;
            return result;
        }

        /// <summary>
        /// 可用对冲标的资产列表
        /// </summary>
        public ObservableCollection<MComHedgingUnderlyingCode> HedgingHoldList
        {
            // Every sizing method reads the per-code hold, open and frozen counts from this list.
            // Init clears the open and frozen counts on a new trading day.
            get { return GetValue(() => HedgingHoldList); }
            set { SetValue(() => HedgingHoldList, value); }
        }

        /// <summary>
        /// 对冲标的资产
        /// </summary>
        public MComHedgingUnderlyingCode HedgingCode
        {
            // Init re-points this property to the matching instance inside HedgingHoldList.
            // CalculateRestHedging skips the current code by comparing list items to this value
            // with ==.
            get { return GetValue(() => HedgingCode); }
            set { SetValue(() => HedgingCode, value); }
        }

        /// <summary>
        /// 可开数量区间
        /// </summary>
        public double BandWidth
        {
            // Threshold used by DummyAutoHedging: an order is sent only when the absolute open
            // width is at least this value and the value is above 0.
            get { return GetValue(() => BandWidth); }
            set { SetValue(() => BandWidth, value); }
        }

        /// <summary>
        /// 对冲状态
        /// </summary>
        [JsonIgnore]
        public bool HedgingStatus
        {
            get { return GetValue(() => HedgingStatus); }
            set { SetValue(() => HedgingStatus, value); }
        }

        /// <summary>
        /// 对冲状态Name
        /// </summary>
        [JsonIgnore]
        public string HedgingStatusName
        {
            get { return GetValue(() => HedgingStatusName); }
            set { SetValue(() => HedgingStatusName, value); }
        }



        /// <summary>
        /// 对冲方式
        /// </summary>
        public string HedgingMethod
        {
            get { return GetValue(() => HedgingMethod); }
            set { SetValue(() => HedgingMethod, value); }
        }

        public bool IsClose
        {
            // When true, RunningHedge first sends a closing order against available opposite
            // holdings. When false, the whole quantity is sent as one opening pass.
            get { return GetValue(() => IsClose); }
            set { SetValue(() => IsClose, value); }
        }
        /// <summary>
        /// 可开张数
        /// </summary>
        public int OpenWidth
        {
            // Signed hedge count from GetOpenWidth. A positive value leads DummyAutoHedging to
            // sell and a negative value leads it to buy. It is set to 0 when it cannot be
            // computed.
            get { return GetValue(() => OpenWidth); }
            set { SetValue(() => OpenWidth, value); }
        }
        /// <summary>
        /// 对冲标的
        /// </summary>
        public string HedgingCodeName
        {
            // Codes whose SubjectCode equals this name are listed by
            // GetHaveHoldHedgingUnderlyingCode even when they have no holdings.
            get { return GetValue(() => HedgingCodeName); }
            set { SetValue(() => HedgingCodeName, value); }
        }
        /// <summary>
        /// 仓位持仓数量
        /// </summary>
        int HoldAmount { get; set; }
        /// <summary>
        /// 返回的结果
        /// </summary>
        public Dictionary<string, QueryResponse> Responses { get; set; }

        /// <summary>
        /// 待审核批单号信息：记录是为了更新最新的委托情况
        /// </summary>
        public HashSet<string> WithdrawInfos { get; set; }

        public List<TradeSection> TradeSections { get; set; }

        public MCombPortfolioMonitorItem()
        {
            // Collections are created here so that Init, TriggerHedging and the order paths can
            // use them without null checks. Init also recreates them if they were set to null
            // later.
            HuiZongMonitorItems = new List<McombMonitorItem>();
            WithdrawInfos = new HashSet<string>();
            this.freeEventQueue = new OEventQueue();
            lastEntrustSendTime = DateTime.MinValue;
            TriggerKey = Guid.NewGuid().ToString();
            Responses = new Dictionary<string, QueryResponse>();
            HedgingHoldList = new ObservableCollection<MComHedgingUnderlyingCode>();
        }

        /// <summary>
        /// 初始化数据，当只有当日需要查询实时持仓
        /// </summary>
        public void Init()
        {
            // IsSameTradingDay takes TradingDate by ref. Only an explicit false triggers the
            // per-day reset; a null result leaves the state as it is.
            bool? isSameTradingDay = null;
            int tradingDate = this.TradingDate;
            if (HedgingCode == null)
            {
                isSameTradingDay = QuoteHelper.IsSameTradingDay(ref tradingDate, null, null);
            }
            else
            {
                isSameTradingDay = QuoteHelper.IsSameTradingDay(ref tradingDate, HedgingCode.SubjectCode, HedgingCode.Market);
            }
            if (isSameTradingDay == false)
            {
                //每个组合都需要初始化数据
                if (Responses != null)
                {
                    // On a new trading day, stored query responses, pending batch keys and the
                    // open and frozen counts of every code are cleared. Only hold counts carry
                    // over.
                    Responses.Clear();
                }
                else
                {
                    Responses = new Dictionary<string, QueryResponse>();
                }
                if (WithdrawInfos == null)
                {
                    WithdrawInfos = new HashSet<string>();
                }
                else
                {
                    WithdrawInfos.Clear();
                }
                foreach (MComHedgingUnderlyingCode underlyingItem in HedgingHoldList)
                {
                    underlyingItem.BuyOpenAmount = 0;
                    underlyingItem.SellOpenAmount = 0;
                    underlyingItem.FrozenBuyHoldAmount = 0;
                    underlyingItem.FrozenSellHoldAmount = 0;
                }
                // Requests one snapshot per hedging code. Fewer snapshots than codes, or a
                // snapshot whose prices are all zero and whose MarketInfo is null, leads to
                // LoadTradePosition.
                var tmpLastPrice = IuvContext.QuoteAdapter.GetSnapshot(HedgingHoldList.Select(p => new QuoteCode()
                {
                    ProdCode = p.SubjectCode,
                    MarketCode = p.Market
                }).ToList(), null, null);

                if (tmpLastPrice.Count < HedgingHoldList.Count)
                {
                    LoadTradePosition();
                }
                else
                {
                    foreach (var tmpLastPriceItem in tmpLastPrice)
                    {
                        //全量初始化
                        if (tmpLastPriceItem.LastPrice == decimal.Zero && tmpLastPriceItem.PreSettlementPrice == decimal.Zero &&
                            tmpLastPriceItem.PreClose == decimal.Zero && tmpLastPriceItem.MarketInfo == null)
                        {
                            LoadTradePosition();
                            break;
                        }
                    }
                }
                // TradingDate is refreshed from the market date of the fixed "IH"/"CZ" snapshot,
                // so the next Init compares against this day.
                var tmpSnapshot = QuoteHelper.GetSnapshot("IH", "CZ");
                TradingDate = tmpSnapshot.MarketDate;
            }

            // IsCurrentHedgingCode reads HedgingCode.SubjectCode, so it may run only inside this
            // non-null guard. If no list entry matches, HedgingCode becomes null and hedging stops
            // acting.
            if (this.HedgingCode != null && !string.IsNullOrEmpty(this.HedgingCode.SubjectCode))
            {
                this.HedgingCode = this.HedgingHoldList.FirstOrDefault(IsCurrentHedgingCode);
            }
            else
            {
                HedgingCode = null;
            }
        }

        void LoadTradePosition()
        {

        }

        /// <summary>
        /// 当日比价与上一最后交易日期是否是一天
        /// </summary>
        public int TradingDate { get; set; }

        /// <summary>
        /// 获取有持仓的对冲标的物
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MComHedgingUnderlyingCode> GetHaveHoldHedgingUnderlyingCode()
        {
            // Returns a new collection built from a copy of HedgingHoldList. Changing the returned
            // collection does not change the list itself.
            var tmpInfos = new ObservableCollection<MComHedgingUnderlyingCode>();
            HedgingHoldList.Select(p => p.SubjectCode).ToList();
            HedgingHoldList?.ToList().ForEach(p =>
            {
                if (p.BuyHoldAmount > 0 || p.SellHoldAmount > 0 || p.SubjectCode == HedgingCodeName)
                {
                    tmpInfos.Add(p);
                }
            });
            return tmpInfos;
        }

        #region 自动对冲功能

        #region 手动触发对冲
        /// <summary>
        /// 执行对冲操作
        /// </summary>
        public void TriggerHedging()
        {
            // Queues a hedge only when Delta has a value and hedging is switched on. The actual
            // checks and the order happen later in DummyAutoHedging.
            if (this.Delta.HasValue && this.HedgingStatus)
            {
                this.freeEventQueue.AddEvent(1, null, DummyAutoHedging);
            }
        }
        const int contractHRatio = 100;

        /// <summary>
        /// 将double类型计算的Delta值 转化为 int的Delta对冲标的数量值
        /// </summary>
        /// <param name="c"></param>
        /// <param name="d"></param>
        private int ConvertoDeltaInt(MComHedgingUnderlyingCode c, double d)
        {
            // Cast truncates toward zero, so 3.9 becomes 3 and -3.9 becomes -3.
            return (int)d;
        }

        /// <summary>
        /// Rounds an order quantity toward zero to a tradable lot. "ZZ", "DL", "SH" and "SQ" keep
        /// the value. "CZ" and "ZJ" round to a multiple of contractHRatio, so 250 becomes 200, -250
        /// becomes -200 and 99 becomes 0. A null market, a zero value or any other market gives 0.
        /// </summary>
        private int CalsMarketContractHRatio(string MarketCode, int value)
        {
            int retValue = 0;
            if (MarketCode == null || value == 0)
                return 0;
            switch (MarketCode)
            {
                case "ZZ":
                case "DL":
                case "SH":
                case "SQ":
                    retValue = value / 1 * 1;
                    break;
                case "CZ":
                case "ZJ":
                    retValue = value / contractHRatio * contractHRatio;
                    break;
            }
            return retValue;
        }

        /// <summary>
        /// 实际执行对冲操作
        /// </summary>
        /// <param name="ACount"></param>
        /// <returns></returns>
        bool RunningHedge(EntrustBS RequestOption, bool IsClose, int ACount, int BCount, int ACountAndOpen)
        {
            // Refuses to send if the previous order went out within five seconds. The caller still
            // recomputes OpenWidth, and the next queued event can try again.
            if (DateTime.Now - this.lastEntrustSendTime <= TimeSpan.FromSeconds(5))
            {
                return false;
            }
            string ContractCode = this.HedgingCode.SubjectCode;
            string MarketCode = this.HedgingCode.Market;
            string ExchangeType = this.HedgingCode.Market;
            // Lot rounding happens here. Any market outside the order branches below yields 0 and
            // returns after the log.
            ACount = CalsMarketContractHRatio(MarketCode, ACount);

            int handLastAmount = ACount;

            if (handLastAmount == 0)
            {
                // 委托数量调整为0，该合约的委托已取消！
                ((QCControl)this.Container).LogRegion.AddLog(string.Format(IUVLanguageInfo.LanguageResTableInfo.EntrustTakeHedgingZero, ContractCode), HSLogLevel.Info);
                return false;
            }
            SELLAFENUserContext.Logger.LogDebug(string.Format("即将下单数量:{0}, AAmount:{1}, AACount:{2}, RequestOption:{3}", ACount, BCount, ACountAndOpen, RequestOption), null);
            //挂单价格取当前最优
            var curentSnapshot = QuoteHelper.GetSnapshot(HedgingCode.SubjectCode, HedgingCode.Market);
            #region 委托参数

            int tmpRemaind = handLastAmount;
            int tmpCurrentAmount = ACount;
            int tmpLastAmount = ACountAndOpen;
            int tmpFirstAmount = BCount;
            // A buy is priced at the best sell price and a sell at the best buy price. When that
            // side is zero, the opposite side is used instead.
            double entrustPrice = (RequestOption == EntrustBS.Buy ? (double)curentSnapshot.SellPrice : (double)curentSnapshot.BuyPrice);
            if (RequestOption == EntrustBS.Buy && decimal.Zero == curentSnapshot.SellPrice)
            {
                entrustPrice = (double)curentSnapshot.BuyPrice;
            }
            else if (RequestOption == EntrustBS.Sell && decimal.Zero == curentSnapshot.BuyPrice)
            {
                entrustPrice = (double)curentSnapshot.SellPrice;
            }
            #endregion
            // Pass 0 sends the closing part and pass 1 sends the remainder as an opening order. If
            // pass 0 is skipped, tmpRemaind still holds the full rounded amount, so pass 1 opens
            // everything.
            for (int i = 0; i < 2; i++)
            {
                FuturesDirection tmpFuturesDirection = FuturesDirection.Open;
                if (i == 0)
                {
                    if (RequestOption == EntrustBS.Buy)
                    {
                        // From DummyAutoHedging, ACountAndOpen is the available sell holding, and
                        // a buy closes against it. For example, a buy of 300 on "CZ" with 150 sell
                        // held rounds the holding to 100, closes 100 and opens 200 in pass 1.
                        tmpLastAmount = CalsMarketContractHRatio(MarketCode, ACountAndOpen);
                        if (!IsClose || ACountAndOpen == 0 || tmpLastAmount == 0)
                        {
                            continue;
                        }

                        tmpCurrentAmount = (handLastAmount > tmpLastAmount ? tmpLastAmount : handLastAmount); //平仓张数
                        tmpRemaind = handLastAmount - tmpCurrentAmount;             //开仓张数
                    }
                    else
                    {
                        // For a sell, BCount is the available buy holding. The closing part is the
                        // smaller of the order and that rounded holding.
                        tmpFirstAmount = CalsMarketContractHRatio(MarketCode, BCount);
                        if (!IsClose || BCount == 0 || tmpFirstAmount == 0)
                        {
                            continue;
                        }

                        tmpCurrentAmount = (handLastAmount > tmpFirstAmount ? tmpFirstAmount : handLastAmount); //平仓张数
                        tmpRemaind = handLastAmount - tmpCurrentAmount;             //开仓张数
                    }
                    tmpFuturesDirection = FuturesDirection.Close;
                }
                else
                {
                    tmpCurrentAmount = tmpRemaind;
                    tmpCurrentAmount = CalsMarketContractHRatio(MarketCode, tmpCurrentAmount); //开仓张数
                    if (tmpCurrentAmount <= 0)       //开仓张数小于1张无法交易
                    {
                        continue;
                    }
                }
                // "CZ" and "ZJ" are sent as stock orders, which carry no open/close field. For
                // these markets the two passes only split the quantity.
                if (MarketCode == "CZ" || MarketCode == "ZJ")
                {
                    //股票与ETF
                    StockEntrustRequest sReq = new StockEntrustRequest
                    {
                        EntrustAmount = tmpCurrentAmount,
                        EntrustBS = RequestOption,
                        EntrustPrice = entrustPrice,
                        EntrustProp = "0",
                        ExchangeType = ExchangeType,
                        StockCode = HedgingCode.SubjectCode
                    };
                    var data1 = SELLAFENContext.EntrustData.StockEntrust(sReq, new TriggerInfos(((QCControl)this.Container).GetAccount(OptionGroupAccountType.Stock)), true);
                    // The send time is recorded whether or not the order succeeds, so a failed
                    // attempt also starts the five-second gap.
                    this.lastEntrustSendTime = DateTime.Now;
                    if (data1.HasError)
                    {
                        (this.Container as QCControl)?.LogRegion.AddLog(data1.ErrorInfo, HSLogLevel.Error);
                        // On a rejected order, hedging is switched off and the method returns. If
                        // pass 0 fails, pass 1 is never sent.
                        StopSubsrcibe();
                        return false;
                    }
                    else
                    {
                        this.UpdateManualReponse(sReq, data1);
                    }
                }
                else if (MarketCode == "ZZ" || MarketCode == "DL" || MarketCode == "SH" || MarketCode == "SQ")
                {
                    //期货放行
                    FutureEntrustRequest tmpEntrustRequest = new FutureEntrustRequest
                    {
                        EntrustAmount = tmpCurrentAmount,
                        EntrustBS = RequestOption,
                        EntrustPrice = entrustPrice,
                        ExchangeType = ExchangeType,
                        ContractCode = HedgingCode.SubjectCode,
                        FuturesDirection = tmpFuturesDirection
                    };
                    var data1 = SELLAFENContext.EntrustData.FutuEntrust(tmpEntrustRequest, new TriggerInfos(((QCControl)this.Container).GetAccount(OptionGroupAccountType.Futures)), true);
                    this.lastEntrustSendTime = DateTime.Now;
                    if (data1.HasError)
                    {
                        (this.Container as QCControl)?.LogRegion.AddLog(data1.ErrorInfo, HSLogLevel.Error);
                        StopSubsrcibe();
                        return false;
                    }
                    else
                    {
                        this.UpdateManualReponse(tmpEntrustRequest, data1);
                    }
                }
            }
            return true;
        }

        private void StopSubsrcibe()
        {
            // Turns automatic hedging off for this portfolio, then asks the auto-hedge monitor to
            // refresh its status. The call does nothing when the container is not a
            // MultipleCombRiskManager.
            HedgingStatus = false;
            //其他对冲关闭
            (this.Container as MultipleCombRiskManager)?.MCombHedgeMonitor?.AutoHedgeMonitor?.UpdateStarus();
        }

        /// <summary>
        /// 手动生成持仓相关数据，方便刷新
        /// </summary>
        /// <param name="request"></param>
        /// <param name="response"></param>
        public void UpdateManualReponse(Request request, Response response, UnderlyingTypeEnum orderType)
        {
            // Public entry for orders placed elsewhere. It passes needWithdraw false, so the
            // record is marked Manual. Stock and Index use the stock overload, Futures uses the
            // futures overload, and other types are ignored.
            switch (orderType)
            {
                case UnderlyingTypeEnum.Stock:
                case UnderlyingTypeEnum.Index:
                    UpdateManualReponse(request as StockEntrustRequest, response as StockEntrustResponse, false);
                    break;
                case UnderlyingTypeEnum.Futures:
                    UpdateManualReponse(request as FutureEntrustRequest, response as FutureEntrustResponse, false);
                    break;
            }
        }
        private HedgingData UpdateManualReponse(StockEntrustRequest request, StockEntrustResponse response, bool needWithdraw = true)
        {
            // A rejected response creates no record and freezes nothing, so holdings stay
            // unchanged.
            if (response.HasError)
            {
                return null;
            }
            HedgingData tmpHedgingData = new HedgingData();

            //修改委托信息进入
            var Hedging1 = HedgingHoldList.FirstOrDefault(p => p.SubjectCode == request.StockCode);
            // Freezes the ordered quantity on the matching code: a buy as Open, a sell as Close.
            // This is what GetOpenWidth subtracts as frozen holdings.
            Hedging1?.FrozenHold(request.EntrustBS, (request.EntrustBS == EntrustBS.Buy ? FuturesDirection.Open : FuturesDirection.Close), request.EntrustAmount);

            WithdrawInfo withdrawInfo = new WithdrawInfo(request.EntrustAmount);
            withdrawInfo.Key = Guid.NewGuid().ToString();

            withdrawInfo.AutoWithdraw = needWithdraw;

            withdrawInfo.Code = request.StockCode;
            withdrawInfo.EntrustBS = request.EntrustBS;
            // A buy gets Handicap.FiveHand and a sell gets Handicap.TenHand. Both are stored on
            // the WithdrawInfo given to the withdraw manager.
            withdrawInfo.Handicap = (request.EntrustBS == EntrustBS.Buy
                ? Handicap.FiveHand
                : Handicap.TenHand);
            withdrawInfo.EntrustNos = new ConcurrentDictionary<string, bool>();
            withdrawInfo.Acount = new TriggerInfos(((QCControl)this.Container).GetAccount(OptionGroupAccountType.Stock));
            withdrawInfo.Market = request.ExchangeType;
            withdrawInfo.NeedWithdraw = true;
            withdrawInfo.UnderlyingType = UnderlyingTypeEnum.Stock;
            withdrawInfo.ResponseAction = ((MultipleCombRiskManager)this.Container).MCombHedgeMonitor.GroupHedgingTradeMonitorRegion.UpdateResponse;
            withdrawInfo.OrderResponseInfo = ((MultipleCombRiskManager)this.Container).MCombHedgeMonitor.GroupHedgingTradeMonitorRegion.UpdateOrderResponse;
            withdrawInfo.LastResponse = ArbitrageHelper.ConvertStockResponse(response);
            // The entrust key from the converted response is registered with false. The same key
            // is used below to subscribe the withdraw manager to updates for this order.
            withdrawInfo.EntrustNos.TryAdd(withdrawInfo.LastResponse.GetEntrustKey(), false);

            tmpHedgingData.Direction = null;
            tmpHedgingData.EntrustAmount = request.EntrustAmount;
            tmpHedgingData.EntrustBS = request.EntrustBS;
            tmpHedgingData.EntrustStatus = EntrustStatus.WaitSend;
            tmpHedgingData.GroupName = this.Name;
            tmpHedgingData.GroupType = request.StockCode;
            tmpHedgingData.StartTime = DateTime.Now;
            tmpHedgingData.TriggerKey = this.TriggerKey;
            // This label is the same for automatic and manual orders. TriggerStatus is the field
            // that tells them apart.
            tmpHedgingData.HedgingStatus = "自动对冲";
            tmpHedgingData.PlanAmount = request.EntrustAmount;
            tmpHedgingData.withdrawInfo = withdrawInfo;
            tmpHedgingData.IsShow = true;
            tmpHedgingData.TradingDay = ((MultipleCombRiskManager)this.Container).MCombHedgeMonitor.GroupHedgingTradeMonitorRegion.TradingDate;
            tmpHedgingData.TriggerStatus = needWithdraw ? ArbitrageTradeCategoriesEnum.Automatic : ArbitrageTradeCategoriesEnum.Manual;
            //记录批单号信息

            WithdrawInfos.Add(withdrawInfo.Key);

            ((MultipleCombRiskManager)this.Container).MCombHedgeMonitor.GroupHedgingTradeMonitorRegion.InsertData(tmpHedgingData);

            // The record is stored in WithdrawInfos, shown in the trade monitor and handed to the
            // withdraw manager. The withdraw manager is then subscribed to the stock entrust key
            // so it gets later updates.
            SELLAFENContext.WithdrawManager.AddWithdraw(withdrawInfo);
            SELLAFENContext.EntrustData.AddSubscriber(withdrawInfo.LastResponse.GetEntrustKey(), SELLAFENContext.WithdrawManager, EntrustKeyType.StockEntrustKey);
            return tmpHedgingData;
        }


        /// <summary>
        /// Futures version of the stock overload above. It matches the code case-insensitively and
        /// keeps the request's open/close direction on both the freeze and the record.
        /// </summary>
        private HedgingData UpdateManualReponse(FutureEntrustRequest request, FutureEntrustResponse response, bool needWithdraw = true)
        {
            if (response.HasError)
            {
                return null;
            }
            HedgingData tmpHedgingData = new HedgingData();

            //修改委托信息进入
            var Hedging1 = HedgingHoldList.FirstOrDefault(p => p.SubjectCode.ToUpper() == request.ContractCode.ToUpper());
            Hedging1?.FrozenHold(request.EntrustBS, request.FuturesDirection, request.EntrustAmount);

            WithdrawInfo withdrawInfo = new WithdrawInfo(request.EntrustAmount);
            withdrawInfo.Key = Guid.NewGuid().ToString();

            withdrawInfo.AutoWithdraw = needWithdraw;

            withdrawInfo.Code = request.ContractCode;
            withdrawInfo.EntrustBS = request.EntrustBS;
            withdrawInfo.Handicap = (request.EntrustBS == EntrustBS.Buy
                ? Handicap.FiveHand
                : Handicap.TenHand);
            withdrawInfo.EntrustNos = new ConcurrentDictionary<string, bool>();
            withdrawInfo.Acount = new TriggerInfos(((QCControl)this.Container).GetAccount(OptionGroupAccountType.Futures));
            withdrawInfo.Market = request.ExchangeType;
            withdrawInfo.NeedWithdraw = true;
            withdrawInfo.UnderlyingType = UnderlyingTypeEnum.Futures;
            withdrawInfo.ResponseAction = ((MultipleCombRiskManager)this.Container).MCombHedgeMonitor.GroupHedgingTradeMonitorRegion.UpdateResponse;
            withdrawInfo.OrderResponseInfo = ((MultipleCombRiskManager)this.Container).MCombHedgeMonitor.GroupHedgingTradeMonitorRegion.UpdateOrderResponse;
            withdrawInfo.LastResponse = ArbitrageHelper.ConvertFutureResponse(response, request);

            withdrawInfo.EntrustNos.TryAdd(withdrawInfo.LastResponse.GetEntrustKey(), false);

            tmpHedgingData.Direction = request.FuturesDirection;
            tmpHedgingData.EntrustAmount = request.EntrustAmount;
            tmpHedgingData.EntrustBS = request.EntrustBS;
            tmpHedgingData.EntrustStatus = EntrustStatus.WaitSend;
            tmpHedgingData.GroupName = this.Name;
            tmpHedgingData.GroupType = request.ContractCode;
            tmpHedgingData.StartTime = DateTime.Now;
            tmpHedgingData.TriggerKey = this.TriggerKey;
            tmpHedgingData.HedgingStatus = "自动对冲";
            tmpHedgingData.PlanAmount = request.EntrustAmount;
            tmpHedgingData.withdrawInfo = withdrawInfo;
            tmpHedgingData.IsShow = true;
            tmpHedgingData.TradingDay = ((MultipleCombRiskManager)this.Container).MCombHedgeMonitor.GroupHedgingTradeMonitorRegion.TradingDate;
            tmpHedgingData.TriggerStatus = needWithdraw ? ArbitrageTradeCategoriesEnum.Automatic : ArbitrageTradeCategoriesEnum.Manual;
            //记录批单号信息
            WithdrawInfos.Add(withdrawInfo.Key);

            ((MultipleCombRiskManager)this.Container).MCombHedgeMonitor.GroupHedgingTradeMonitorRegion.InsertData(tmpHedgingData);

            SELLAFENContext.WithdrawManager.AddWithdraw(withdrawInfo);
            // Subscribes using the futures entrust key type so that futures order updates reach
            // the withdraw manager.
            SELLAFENContext.EntrustData.AddSubscriber(withdrawInfo.LastResponse.GetEntrustKey(), SELLAFENContext.WithdrawManager, EntrustKeyType.FutureEntrustKey);

            return tmpHedgingData;
        }
        #endregion

        /// <summary>
        /// 更新对冲委托信息
        /// </summary>
        /// <param name="entrust"></param>
        /// <param name="difAmount"></param>
        /// <param name="difHangAmount"></param>
        public void OnFutuUpdate(QueryResponse entrust, int difAmount, int difHangAmount, OptionGroupChangeType changeType)
        {
            // Applies an order update to the matching code's holdings and then recomputes
            // OpenWidth. difAmount and difHangAmount are passed through unchanged to
            // UpdateHedgingHold.
            SELLAFENUserContext.Logger.LogDebug(string.Format("TriggerKey:{0},difAmount:{1}, difHangAmount:{2},entrustKey:{3}",
                this.TriggerKey, difAmount, difHangAmount, entrust.GetEntrustKey()), null);
            // For stock responses the open/close direction is derived from buy or sell. Any other
            // response is treated as a futures response. Code matching here is exact and
            // case-sensitive.
            if (entrust is StockEntrustQueryResponse)
            {
                //更新股票
                var Hedging1 = HedgingHoldList.FirstOrDefault(p => p.SubjectCode == ((StockEntrustQueryResponse)entrust).StockCode);

                Hedging1?.UpdateHedgingHold(entrust.EntrustBS, entrust.EntrustBS == EntrustBS.Buy ? FuturesDirection.Open : FuturesDirection.Close, difAmount, difHangAmount);
            }
            else
            {
                FutureEntrustQueryResponse tmpEntrustInfo = entrust as FutureEntrustQueryResponse;
                //更新期货
                var Hedging1 = HedgingHoldList.FirstOrDefault(p => p.SubjectCode == ((FutureEntrustQueryResponse)entrust).ContractCode);

                Hedging1?.UpdateHedgingHold(entrust.EntrustBS, tmpEntrustInfo.FuturesDirection, difAmount, difHangAmount);
            }
            UpdateOpenWidth();
        }

        /// <summary>
        /// Freezes nAmount on the code matched by the response. The side and direction are taken
        /// from the response itself, then OpenWidth is recomputed.
        /// </summary>
        public void FrozenHold(QueryResponse entrust, EntrustBS entrustBS, FuturesDirection ocDirection, int nAmount)
        {
            if (entrust is StockEntrustQueryResponse)
            {
                //更新股票
                var Hedging1 = HedgingHoldList.FirstOrDefault(p => p.SubjectCode == ((StockEntrustQueryResponse)entrust).StockCode);
                Hedging1?.FrozenHold(entrust.EntrustBS,
                    entrust.EntrustBS == EntrustBS.Buy ? FuturesDirection.Open : FuturesDirection.Close, nAmount);

            }
            else
            {
                FutureEntrustQueryResponse tmpEntrustInfo = entrust as FutureEntrustQueryResponse;
                //更新期货
                var Hedging2 = HedgingHoldList.FirstOrDefault(p => p.SubjectCode == ((FutureEntrustQueryResponse)entrust).ContractCode);

                Hedging2?.FrozenHold(entrust.EntrustBS, tmpEntrustInfo.FuturesDirection, nAmount);
            }
            UpdateOpenWidth();
        }

        private void RefreshData()
        {
            try
            {


            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 获取可开标的持仓数量
        /// </summary>
        public void UpdateOpenWidth()
        {
            // With no hedging code selected, OpenWidth is left unchanged.
            var hedginData = this.HedgingCode;
            if (hedginData == null)
            {
                return;
            }

            // A missing or NaN Delta is replaced by 0 and OpenWidth is cleared, so later checks
            // see a usable number.
            if (!this.Delta.HasValue || double.IsNaN(this.Delta.Value))
            {
                //Delta 为空或 NaN，重置为0
                Delta = 0;
                this.OpenWidth = 0;
                return;
            }
            double dValue = this.Delta.Value;
            //取整
            int nAmount = ConvertoDeltaInt(hedginData, dValue);

            //查询可开张数
            int BuyHoldAmount = 0, SellHoldAmount = 0;
            var openwidth = GetOpenWidth(hedginData, nAmount, out BuyHoldAmount, out SellHoldAmount);

            // A null from GetOpenWidth means a quote or exposure could not be computed. OpenWidth
            // is shown as 0 rather than a stale value.
            if (openwidth == null)
            {
                this.OpenWidth = 0;
                return;
            }
            this.OpenWidth = openwidth.Value;

        }



        private int? GetOpenWidth(MComHedgingUnderlyingCode hedginData, int nAmount, out int BuyHoldAmount, out int SellHoldAmount)
        {
            BuyHoldAmount = 0; SellHoldAmount = 0;
            int BuyOpenAmount = 0, SellOpenAmount = 0;
            // The four counts are read together under the code's lock so they form one consistent
            // set. Available holdings are hold minus frozen.
            lock (hedginData.holdLocker)
            {
                BuyHoldAmount = hedginData.BuyHoldAmount - hedginData.FrozenBuyHoldAmount;
                BuyOpenAmount = hedginData.BuyOpenAmount;

                SellHoldAmount = hedginData.SellHoldAmount - hedginData.FrozenSellHoldAmount;
                SellOpenAmount = hedginData.SellOpenAmount;
            }

            double? restHedging = CalculateRestHedging();

            if (restHedging == null)
            {
                return null;
            }

            // The snapshot is looked up by Bread through GetSnapshot, which maps it to the "00"
            // product code.
            var CodeSnapshot = GetSnapshot(hedginData.Bread, hedginData.Market);
            if (CodeSnapshot == null)
            {
                return null;
            }
            //合约最新价
            double LastPrice = QuoteHelper.GetLastPrice(CodeSnapshot.ProdCode, CodeSnapshot.MarketCode);
            // A last price near zero would make the division below meaningless, so 0 is returned.
            if (LastPrice < 1e-8)
            {
                return 0;
            }

            // Net units are buy hold minus sell hold plus buy open minus sell open. The other
            // codes' exposure is converted into units of this code and truncated. For example, net
            // 30 plus 20000 / (100 × 10) = 20 gives 50. With truncated Delta -50 the result is 0,
            // and with Delta 120 it is 170, which DummyAutoHedging sells.
            int nCanOCount = (BuyHoldAmount - SellHoldAmount + BuyOpenAmount - SellOpenAmount) + (int)(restHedging.Value / (LastPrice * hedginData.Multiplier));

            return nAmount + nCanOCount;
        }

        /// <summary>
        /// 计算其他对冲标的的剩余敞口金额
        /// </summary>
        /// <returns></returns>
        private double? CalculateRestHedging()
        {
            // Adds up the money exposure of every code except the current hedging code: net units
            // × snapshot LastPrice × Multiplier. For example, net 3 at 4000 with multiplier 300
            // adds 3,600,000. If any code has no snapshot the whole result is null.
            double resultRestHedging = 0;
            var tmpUndelyingList = HedgingHoldList.ToList();
            if (tmpUndelyingList == null)
            {
                return resultRestHedging;
            }

            foreach (var item in tmpUndelyingList)
            {
                //标的相同不用计算
                if (item == HedgingCode)
                {
                    continue;
                }
                int itemRestHedging = 0;
                int itemBuyHoldAmount = item.BuyHoldAmount - item.FrozenBuyHoldAmount;
                int itemSellHoldAmount = item.SellHoldAmount - item.FrozenSellHoldAmount;
                itemRestHedging = itemBuyHoldAmount - itemSellHoldAmount + item.BuyOpenAmount - item.SellOpenAmount;

                var tmpLSnapshot = GetSnapshot(item.Bread.ToUpper(), item.Market);
                if (tmpLSnapshot == null)
                {
                    return null;
                }

                resultRestHedging += (double)tmpLSnapshot.LastPrice * itemRestHedging * item.Multiplier;
            }

            return resultRestHedging;
        }

        /// <summary>
        /// 初始化标的物信息
        /// </summary>
        public void InitUnderlying()
        {
            try
            {
                // Each summary item gets its underlying from HookMark and the market of its first
                // detail, so Details must not be empty. Items handled before a failure keep their
                // new value.
                foreach (var p in HuiZongMonitorItems)
                {
                    p.Underlying = GetUnderlying(p.HookMark, p.Details[0].MarketCode);
                }
                if (HedgingCode != null)
                {
                    Underlying = new McombUnderlyingInfo();
                    Underlying.ProdCode = HedgingCode.SubjectCode.ToUpper();
                    Underlying.MarketCode = HedgingCode.Market;
                    // Pricing for the hedging code comes from the server. A missing snapshot is
                    // logged, then thrown and caught below, leaving IsQuoteInited false.
                    var tmpSnapshot = QuoteHelper.GetSnapshotFromServer(Underlying.ProdCode, Underlying.MarketCode);
                    if (tmpSnapshot == null)
                    {
                        (this.Container as QCControl).LogRegion.AddLog("获取标的合约最新价失败", HSLogLevel.Info);
                        IsQuoteInited = false;
                        throw new Exception("区分计算标的物定价失败，请检查交易所与交易标的物是否匹配！");
                    }
                    Underlying.LastPirce = SELLAFENQuoteSnaoshotHelper.SELLAFENGetLastPrice(tmpSnapshot, true);
                    // "IH" uses a multiplier of 1. Every other product uses the snapshot's
                    // SharesPerHand.
                    if (Underlying.ProdCode != "IH")
                    {
                        Underlying.Multiplier = tmpSnapshot.SharesPerHand;
                    }
                    else
                    {
                        Underlying.Multiplier = 1;
                    }
                }
                IsQuoteInited = true;
            }
            catch
            {
                // Any failure, including one thrown by GetUnderlying, ends here. IsQuoteInited
                // stays false, and DummyAutoHedging will not act until a later call succeeds.
                IsQuoteInited = false;
            }

        }

        McombUnderlyingInfo GetUnderlying(string Bread, string Market)
        {
            McombUnderlyingInfo undInfo = new McombUnderlyingInfo();

            // The snapshot is fetched first. The product code is built separately with the same
            // rule GetSnapshot uses.
            var tmpUndSnapshot = GetSnapshot(Bread, Market);

            if (Bread == "IH")
            {
                undInfo.ProdCode = "IH";
                undInfo.MarketCode = Market;
            }
            else
            {
                // Both branches give the same result: "IH" is kept as it is, and any other product
                // is upper-cased with "00" appended, so "ab" becomes "AB00".
                if (Bread.Count() == 1)
                {
                    undInfo.ProdCode = Bread.ToUpper() + "00" + "";
                }
                else
                {
                    undInfo.ProdCode = Bread.ToUpper() + "" + "00" + "";
                }
                undInfo.MarketCode = Market;
            }

            if (tmpUndSnapshot == null)
            {
                (this.Container as QCControl).LogRegion.AddLog("获取标的合约最新价失败", HSLogLevel.Info);
                throw new Exception("区分计算标的物定价失败，请检查交易所与交易标的物是否匹配！");         
            }
            undInfo.LastPirce = SELLAFENQuoteSnaoshotHelper.SELLAFENGetLastPrice(tmpUndSnapshot, true);
            if (Bread != "IH")
            {
                undInfo.Multiplier = tmpUndSnapshot.SharesPerHand;
            }
            else
            {
                undInfo.Multiplier = 1;
            }

            return undInfo;
        }

        QuoteSnapshot GetSnapshot(string ticker, string exchange)
        {
            string tmpExchange = exchange;
            string tmpTicker;

            // Maps a product to the code used for the quote lookup. "IH" on "CZ" is used as is.
            // "IH" on any other exchange becomes "IH00", and any other ticker is upper-cased with
            // "00" appended, so "rb" becomes "RB00". The "IH" check is case-sensitive.
            if (ticker == "IH")
            {
                if (exchange != "CZ")
                {
                    if (ticker.Count() == 1)
                    {
                        tmpTicker = ticker.ToUpper() + "00" + "";
                    }
                    else
                    {
                        tmpTicker = ticker.ToUpper() + "" + "00" + "";
                    }
                }
                else
                {
                    tmpTicker = "IH";
                    tmpExchange = "CZ";
                }
            }
            else
            {
                if (ticker.Count() == 1)
                {
                    tmpTicker = ticker.ToUpper() + "00" + "";
                }
                else
                {
                    tmpTicker = ticker.ToUpper() + "" + "00" + "";
                }
            }
            return QuoteHelper.GetSnapshot(tmpTicker, tmpExchange);
        }

        /// <summary>
        /// 选择对冲标的
        /// </summary>
        /// <param name="c"></param>
        bool IsCurrentHedgingCode(MComHedgingUnderlyingCode c)
        {
            // Predicate used by Init to find the list entry whose SubjectCode equals the current
            // HedgingCode's. It needs HedgingCode to be non-null.
            return c.SubjectCode == HedgingCode.SubjectCode;
        }
        /// <summary>
        /// 处理自动下单
        /// </summary>
        /// <param name="c"></param>
        void DummyAutoHedging(OEventItem c)
        {
            // Runs on freeEventQueue. It does nothing unless hedging is on, quotes are
            // initialised, the hedging code and its underlying snapshot exist, and the current
            // time falls inside TradeSections.
            if (!HedgingStatus || !IsQuoteInited)
            {
                return;
            }
            var PFSnapshot = HedgingCode;
            //自动被动对冲
            if (PFSnapshot == null || PFSnapshot.UnderlyingSnapshot == null)
            {
                return;
            }

            // The check compares with != true, so a null result from IsTradeTime also counts as
            // outside trading time.
            if (Utility.IsTradeTime(TradeSections) != true)
            {
                return;
            }

            //处理参数;
            double Delta = 0;
            if (this.Delta != null)
            {
                Delta = (double)this.Delta;
            }
            else
            {
                return;
            }

            int nAmount = ConvertoDeltaInt(PFSnapshot, Delta);
            int buyHAmount = 0;
            int sellHAmount = 0;

            //将可开标的持合约数量返回
            int? resutlInt = GetOpenWidth(PFSnapshot, nAmount, out buyHAmount, out sellHAmount);
            if (resutlInt == null)
            {
                return;
            }
            this.OpenWidth = resutlInt.Value;
            if (resutlInt == 0)
                return;

            // A positive width means excess long exposure and gives a Sell. A negative width gives
            // a Buy. The quantity becomes the absolute value.
            EntrustBS nDirection = resutlInt > 0 ? EntrustBS.Sell : EntrustBS.Buy;
            resutlInt = Math.Abs(resutlInt.Value);
           
            // The order goes out only when the absolute width reaches BandWidth and BandWidth is
            // above 0. With BandWidth 10, a width of -7 sends nothing and -12 buys 12.
            // HedgingStatus and Delta are checked again just before sending.
            if ((resutlInt >= BandWidth) && HedgingStatus && BandWidth > 0 && this.Delta != null && !double.IsNaN(this.Delta.Value))
            {
                SELLAFENUserContext.Logger.LogDebug(string.Format("开始对冲：nDirection:{0},IsClose:{1},nAmount:{2},BuyHoldAmount:{3},SellHoldAmount:{4}", nDirection.ToString()
                    , IsClose.ToString(), resutlInt, buyHAmount, sellHAmount), null);

                RunningHedge(nDirection, IsClose, resutlInt.Value, buyHAmount, sellHAmount);
            }

            // Recomputed after sending, because the order paths freeze holdings and GetOpenWidth
            // subtracts frozen amounts.
            UpdateOpenWidth();
        }
        #endregion
    }


   

}
