/*
 * Automates moving a position from one contract (OROptionCode) to another (AimOROptionCode) in
 * paired orders, one leg on each contract. Subcribe hooks both contracts' snapshot events. Each
 * update for either contract queues a job on the container's ExtendibleEventQueue. The job
 * refreshes HoldAmount and OptionSpread, then, if IsOper allows it, sends up to UnitStep units as
 * two orders: open on OROptionCode, close on AimOROptionCode. Amount, Progress and the two entrust
 * timestamps carry state between jobs, and Status both gates trading and sets IsReadOnly.
 * Per-class settings come from the container's _extendibleParamDic, keyed by ClassName.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;

using HSUCF.WPF.Core;
using HSUCF.Util.Predicates;

using SELLAFEN;
using SELLAFEN.DataCenter;
using static SELLAFEN.OptionRiskManager.ORExtendibleMarketTypes;

using HSUCF.Log;
using HSUCF.Util.Threading;


namespace SELLAFEN.OptionRiskManager
{
    public class OROptionExtendibleItem : Region, IComparable<OROptionExpiration>
    {
        public string OptionCode { get { return GetValue(() => OptionCode); } set { SetValue(() => OptionCode, value); } }
        public string OptionName { get { return GetValue(() => OptionName); } set { SetValue(() => OptionName, value); } }
        /// <summary>
        /// Refreshed from quotes by UpdateHoldAmount, and also the ceiling that the AimAmount
        /// setter clamps to.
        /// </summary>
        public int? HoldAmount { get { return GetValue(() => HoldAmount); } set { SetValue(() => HoldAmount, value); } }
        public OptionHoldDirection HoldType { get { return GetValue(() => HoldType); } set { SetValue(() => HoldType, value); } }
        /// <summary>
        /// Target number of units to move; IsOper stops trading once Amount reaches it.
        /// </summary>
        public int AimAmount
        {
            get
            {
                return GetValue(() => AimAmount);
            }
            set
            {
                // Stores the value first, so the clamp below compares the new target. Setting
                // AimAmount again re-enters this setter with HoldAmount, which is not greater, so
                // the recursion stops after one level. When HoldAmount is null the comparison is
                // false and no clamp happens. Progress is then recomputed: Amount 2 with AimAmount
                // 3 gives 0.67, and AimAmount 0 gives 0.
                SetValue(() => AimAmount, value);
                if (AimAmount > HoldAmount) AimAmount = HoldAmount.Value;
                this.Progress = AimAmount == 0 ? Math.Round(0d, 2) : Math.Round((Amount.GetValueOrDefault() / (double)AimAmount), 2);
            }
        }
        public double Progress { get { return GetValue(() => Progress); } set { SetValue(() => Progress, value); } }
        /// <summary>
        /// Set by QuoteSpread on the dispatcher thread and compared against ExtendibleThreshold in
        /// IsOper, with null read as 0 on both sides.
        /// </summary>
        public decimal?OptionSpread { get { return GetValue(() => OptionSpread); } set { SetValue(() => OptionSpread, value); } }
        public decimal? ExtendibleThreshold { get { return GetValue(() => ExtendibleThreshold); } set { SetValue(() => ExtendibleThreshold, value); } }
        /// <summary>
        /// Units already completed in paired orders; each successful pair adds the unit size sent.
        /// </summary>
        public int? Amount { get { return GetValue(() => Amount); } set { SetValue(() => Amount, value); } }
        public string AimOptionCode { get { return GetValue(() => AimOptionCode); } set { SetValue(() => AimOptionCode, value); } }
        public string AimOptionName { get { return GetValue(() => AimOptionName); } set { SetValue(() => AimOptionName, value); } }

        public AlgoTradeStatus Status
        {
            get
            {
                return GetValue(() => Status);
            }
            set
            {
                // IsReadOnly follows Status, so it is true only while Status is 监控中. Any other
                // state, including error or finished, makes the item editable again.
                SetValue(() => Status, value);
                IsReadOnly = Status == AlgoTradeStatus.监控中;
            }
        }
        public string Opertor { get { return GetValue(() => Opertor); } set { SetValue(() => Opertor, value); } }

        public OROptionCode OROptionCode
        {
            get
            {
                return GetValue(() => this.OROptionCode);
            }
            set
            {
                SetValue(() => this.OROptionCode, value);
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return GetValue(() => IsReadOnly);
            }
            set
            {
                SetValue(() => IsReadOnly, value);
            }
        }
        public OROptionCode AimOROptionCode
        {
            get
            {
                return GetValue(() => AimOROptionCode);
            }
            set
            {
                SetValue(() => AimOROptionCode, value);
            }
        }
        public string ClassName
        {
            get; set;
        }
        public int ExpireDate
        {
            get; set;
        }

        public int ExpireDay
        {
            get; set;
        }
        public OptionType Type
        {
            get; set;
        }

        public string Month
        {
            get; set;
        }
        public int ExpireMonth
        {
            get; set;
        }

        public double ExercisePrice
        {
            get; set;
        }

        public double AimExercisePrice
        {
            get; set;
        }

        public double AimMultiple
        {
            get; set;
        }

        /// <summary>
        /// Stamped by IsOper each time the earlier gates pass. After a successful pair it is copied
        /// into LastEntrustSuccTime.
        /// </summary>
        DateTime LastEntrustTime
        { get; set; }

        /// <summary>
        /// Stays DateTime.MinValue until the first successful pair; until then IsOper skips the
        /// pause check.
        /// </summary>
        DateTime LastEntrustSuccTime
        { get; set; }
        
        /// <summary>
        /// A new item starts with Status 停止, so no order is placed until Status is set to 监控中
        /// elsewhere.
        /// </summary>
        public OROptionExtendibleItem()
        {
            Opertor = 开仓常量.字母;
            Status = AlgoTradeStatus.停止;
           
        }

        /// <summary>
        /// Does nothing unless both contracts are set. Removing before adding keeps one handler per
        /// event, even if this is called repeatedly. The immediate call passes 开盘集合竞价, which IsOper
        /// rejects, so it only refreshes HoldAmount and the spread and never sends an order.
        /// </summary>
        public void Subcribe()
        {
            if (this.OROptionCode == null || this.AimOROptionCode == null) return;
            this.OROptionCode.OnSnapshotUpdate -= OperEntLst_OnQuotationUpdated;
            this.OROptionCode.OnSnapshotUpdate += OperEntLst_OnQuotationUpdated;

            AimOROptionCode.OnSnapshotUpdate -= OperEntLst_OnQuotationUpdated;
            AimOROptionCode.OnSnapshotUpdate += OperEntLst_OnQuotationUpdated;

            OperEntLst_OnQuotationUpdated(this.OROptionCode, IUV.Common.Models.TradeStatus.开盘集合竞价);
        }

        /// <summary>
        /// Runs one pass on demand using a fresh snapshot of OptionCode in upper case. It stops
        /// when there is no snapshot or when IsTradeTime gives anything other than true. It passes
        /// the snapshot's own TradeStatus, so all IsOper gates still apply. Exceptions are logged
        /// and not rethrown.
        /// </summary>
        public void ForceExcuted()
        {
            try
            {

                var qs = QuoteHelper.GetSnapshot(this.OptionCode.ToUpper(), this.OROptionCode.MarketCode);
                if(qs == null)
                {
                    return;
                }
                if (Utility.IsTradeTime(qs.MarketInfo.TradeSections) != true)
                {
                    return;
                }
                OperEntLst_OnQuotationUpdated(this.OROptionCode, qs.TradeStatus);
            }
            catch(Exception ex)
            {
                SELLAFENUserContext.Logger.LogException(ex);
            }          
        }



        
        /// <summary>
        /// Detaches the handler from both contracts; with either contract missing, nothing is
        /// detached.
        /// </summary>
        public void UnSubcribe()
        {
            if (this.OROptionCode == null || this.AimOROptionCode == null)
            {
                return;
            }
            this.OROptionCode.OnSnapshotUpdate -= OperEntLst_OnQuotationUpdated;
            AimOROptionCode.OnSnapshotUpdate -= OperEntLst_OnQuotationUpdated;
        }

        /// <summary>
        /// Shared handler for both contracts' snapshot events. Snapshots whose code matches neither
        /// contract are ignored.
        /// </summary>
        private void OperEntLst_OnQuotationUpdated(OROptionCode optioncode, IUV.Common.Models.TradeStatus status)
        {
            if (optioncode == null || this.OROptionCode == null || this.AimOROptionCode == null) return;
            if ((optioncode.OptionCode != this.OROptionCode.OptionCode) && (optioncode.OptionCode != AimOROptionCode.OptionCode))
            {
                return;
            }

            //买卖自动下单
            (this.Container as OptionRiskManager)?.OROptionExtendibleMonitorRegion?.ExtendibleEventQueue.AddEvent(1, null, p =>
            {
                try
                {
                    UpdateHoldAmount(optioncode);

                    QuoteSpread();
                    if (!IsOper(status))
                    {
                        return;
                    }
                    DoEntrust();
                }
                catch (Exception ex)
                {
                    SetErrorStatus();
                    SELLAFENUserContext.Logger.LogException(ex);
                }


            });
        }

        /// <summary>
        /// Only snapshots of this item's own OptionCode update HoldAmount, so aim-contract updates
        /// leave it unchanged. Under 开仓 it uses BuyHoldAmount, otherwise SellHoldAmount.
        /// </summary>
        private void UpdateHoldAmount(OROptionCode optionCode)
        {
            if (OptionCode.Equals(optionCode.OptionCode))
            {
                HoldAmount = HoldType == OptionHoldDirection.开仓 ? optionCode.BuyHoldAmount : optionCode.SellHoldAmount;
            }
            
        }

        /// <summary>
        /// The spread is the cost difference between the two legs in contract-value terms. Example
        /// under 开仓: aim SellPrice 1.20 × Multiplier 10 = 12, minus own BuyPrice 1.00 × Multiplier
        /// 10 = 10, gives a spread of 2. Otherwise it is own SellPrice × Multiplier minus aim
        /// BuyPrice × Multiplier.
        /// </summary>
        private void QuoteSpread()
        { 
            decimal caclValue= HoldType == OptionHoldDirection.开仓 ? AimOROptionCode.SellPrice*(decimal)AimOROptionCode.Multiplier - this.OROptionCode.BuyPrice*(decimal)this.OROptionCode.Multiplier : this.OROptionCode.SellPrice * (decimal)this.OROptionCode.Multiplier - AimOROptionCode.BuyPrice * (decimal)AimOROptionCode.Multiplier;

            // Invoke is synchronous, so the queued job waits until OptionSpread is set before
            // IsOper reads it.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(()=>
            {
                OptionSpread = caclValue; }));
        }

        /// <summary>
        /// The gates are checked in order, and the first one that fails returns false: Status must
        /// be 监控中, the market status must be 连續竞价 (连续竞价), AimAmount must be at least 1, Amount must
        /// be below AimAmount, the pause since the last success must have elapsed, and the spread
        /// must not exceed the threshold.
        /// </summary>
        private bool IsOper(IUV.Common.Models.TradeStatus status)
        {
            if (this.Status != AlgoTradeStatus.监控中)
            {
                return false;
            }
            if (status != IUV.Common.Models.TradeStatus.连续竞价)
            {
                return false;
            }
            if (AimAmount<1)
            {
                return false;
            }
            if (Amount.GetValueOrDefault() >= AimAmount)
            {
                return false;
            }
            // Stamped before the pause and spread checks, so it records every attempt that reached
            // this point, not only those that trade.
            LastEntrustTime = DateTime.Now;
            if(LastEntrustSuccTime!= DateTime.MinValue)
            {
                TimeSpan ts = LastEntrustTime.Subtract(LastEntrustSuccTime);
                // With the region missing, the whole chain yields null and the method returns
                // false. A ClassName missing from the dictionary makes the indexer throw, which
                // the queued job catches and turns into 异常. Example of the pause: with
                // ContinuousCommissionTime 5 and the last success 3 seconds ago, the result is
                // false.
                var setting = (this.Container as OptionRiskManager)?.OROptionExtendibleMonitorRegion?._extendibleParamDic[this.ClassName];
                if (setting == null) return false;
                if(ts.TotalSeconds < setting.ContinuousCommissionTime)
                {
                    return false;
                }
            }
            
            // Trades only when the spread is at or below the threshold. With ExtendibleThreshold
            // 2, a spread of 2 passes and 2.01 does not.
            if (OptionSpread.GetValueOrDefault() > this.ExtendibleThreshold.GetValueOrDefault())
            {
                return false;
            }
            return true;
            
        }

        /// <summary>
        /// Picks the order path from OROptionCode.MarketType. 玉米_, 天然橡胶_, 螺纹钢_ and 豆油_ go to the
        /// futures path, 白糖_ and 甲醇_ to the option path, and any other type sends nothing.
        /// </summary>
        public void DoEntrust()
        {
            var type = this.OROptionCode.MarketType;
            switch (type)
            {
                case 玉米_:
                case 天然橡胶_:
                case 螺纹钢_:
                case 豆油_:
                    DoFutureEntrust();
                    return;

                case 白糖_:
                case 甲醇_:
                    DoOptionEntrust();
                    return;
            }
           
        }

        /// <summary>
        /// 期权下单
        /// </summary>
        public void DoOptionEntrust()
        {
            // Reads the same per-class settings as IsOper; when the region is missing, nothing is
            // sent.
            var setting = (this.Container as OptionRiskManager)?.OROptionExtendibleMonitorRegion?._extendibleParamDic[this.ClassName];
            if (setting == null) return;
            var request = new StockOptionEntrustRequest();
            request.OptionCode = this.OROptionCode.OptionCode;
            // The unit size is the remaining amount capped at UnitStep. Example: AimAmount 10,
            // Amount 7, UnitStep 5 gives 3, while Amount 2 would give 5.
            int unit = AimAmount - Amount.GetValueOrDefault() <= setting.UnitStep ? AimAmount - Amount.GetValueOrDefault() : setting.UnitStep;
            request.EntrustAmount = unit;
            request.ExchangeType = this.OROptionCode.MarketType;
            // The first leg buys under 开仓 and sells otherwise, opening on the item's own contract
            // at that contract's BuyPrice or SellPrice.
            request.EntrustBS = HoldType == OptionHoldDirection.开仓 ? EntrustBS.买 : EntrustBS.卖;
            request.EntrustOC = FuturesDirection.Open;
            request.CoveredFlag = CoveredFlag.Speculation;
            request.EntrustPrice = (double)(HoldType == OptionHoldDirection.开仓 ? this.OROptionCode.BuyPrice : this.OROptionCode.SellPrice);
            // A price within 0.000001 of zero counts as missing. The error is logged and the item
            // moves to 异常 before any order is sent.
            if (Math.Abs(request.EntrustPrice - 0)< 0.000001)
            {
                (this.Container as OptionRiskManager)?.LogRegion.AddLog("委托" + OptionName + "价格是0", HSLogLevel.Error);
                SetErrorStatus();
                return;
            }
            var response = SELLAFENContext.EntrustData.StockOptionEntrust(request, new TriggerInfos(((QCControl)this.Container).GetAccount(OptionGroupAccountType.OptionMarketAccountType)), true);
            if (response.HasError)
            {
                (this.Container as OptionRiskManager)?.LogRegion.AddLog("委托" + this.OptionName + "失败:"+ response.ErrorInfo, HSLogLevel.Error);
                SetErrorStatus();
                return;
            }

            // Each accepted order is registered for automatic withdrawal before the second leg is
            // sent.
            AddListener(request, response,OROptionCode.MarketCode);

            var request1 = new StockOptionEntrustRequest();
            request1.OptionCode = this.AimOROptionCode.OptionCode;
            request1.EntrustAmount = unit;
            request1.ExchangeType = AimOROptionCode.MarketType;
            // The second leg takes the opposite side with the same unit count and closes on the
            // aim contract. It is priced at the aim SellPrice when selling and at the aim BuyPrice
            // when buying.
            request1.EntrustBS = request.EntrustBS == EntrustBS.买 ? EntrustBS.卖 : EntrustBS.买;
            request1.EntrustOC = FuturesDirection.Close;
            request1.EntrustPrice = (double)(request1.EntrustBS == EntrustBS.卖 ? this.AimOROptionCode.SellPrice : this.AimOROptionCode.BuyPrice);
            if (Math.Abs(request1.EntrustPrice - 0) <0.000001)
            {
                (this.Container as OptionRiskManager)?.LogRegion.AddLog("委托" + this.AimOptionName + "价格是0", HSLogLevel.Error);
                SetErrorStatus();
                return;
            }
            var response1 = SELLAFENContext.EntrustData.StockOptionEntrust(request1, new TriggerInfos(((QCControl)this.Container).GetAccount(OptionGroupAccountType.OptionMarketAccountType)), true);
            if (response1.HasError)
            {
                (this.Container as OptionRiskManager)?.LogRegion.AddLog("委托" + this.AimOptionName + "失败:" + response1.ErrorInfo, HSLogLevel.Error);
                SetErrorStatus();
                return;
            }
            AddListener(request1, response1,AimOROptionCode.MarketCode);

            // Amount only advances after both legs are accepted. Reaching AimAmount sets Status to
            // 监控结束, which IsOper then rejects.
            Amount=(Amount.GetValueOrDefault() +request.EntrustAmount);
            Progress = Math.Round((Amount.Value / (double)AimAmount), 2);

            // Records the successful time used by the pause check in IsOper.
            LastEntrustSuccTime = LastEntrustTime;
            if(Amount >= AimAmount)
            {
                SetAllEntrustFlag();
            }
        }

        /// <summary>
        /// Mirrors DoOptionEntrust for futures contracts. It uses FutureEntrustRequest with
        /// ContractCode and FuturesDirection, and both legs are placed under the FuturesAccountType
        /// account, which is set on each request.
        /// </summary>
        public void DoFutureEntrust()
        {
        var setting = (this.Container as OptionRiskManager)?.OROptionExtendibleMonitorRegion?._extendibleParamDic[this.ClassName];
            if (setting == null) return;
            var request = new FutureEntrustRequest();
            request.ContractCode = this.OROptionCode.OptionCode;
            // Same unit rule as the option path: the remaining amount capped at UnitStep.
            int unit = AimAmount - Amount.GetValueOrDefault() <= setting.UnitStep ? AimAmount - Amount.GetValueOrDefault() : setting.UnitStep;
            request.EntrustAmount = unit;
            request.ExchangeType = this.OROptionCode.MarketType;
            request.EntrustBS = HoldType == OptionHoldDirection.开仓 ? EntrustBS.买 : EntrustBS.卖;
            request.FuturesDirection = FuturesDirection.Open;
            request.EntrustPrice = (double)(HoldType == OptionHoldDirection.开仓 ? this.OROptionCode.BuyPrice : this.OROptionCode.SellPrice);
            request.Account = ((OptionRiskManager)this.Container).GetAccount(OptionGroupAccountType.FuturesAccountType).AccountID;
            if (Math.Abs(request.EntrustPrice - 0) < 0.000001)
            {
                (this.Container as OptionRiskManager)?.LogRegion.AddLog("委托" + OptionName + "价格是0", HSLogLevel.Error);
                SetErrorStatus();
                return;
            }
            var response = SELLAFENContext.EntrustData.FutuEntrust(request, new TriggerInfos(((QCControl)this.Container).GetAccount(OptionGroupAccountType.FuturesAccountType)), true);
            if (response.HasError)
            {
                (this.Container as OptionRiskManager)?.LogRegion.AddLog("委托" + this.OptionName + "失败:" + response.ErrorInfo, HSLogLevel.Error);
                SetErrorStatus();
                return;
            }

            AddListener(request, response, OROptionCode.MarketCode);

            var request1 = new FutureEntrustRequest();
            request1.ContractCode = AimOROptionCode.OptionCode;
            request1.EntrustAmount = unit;
            request1.ExchangeType = AimOROptionCode.MarketType;
            request1.EntrustBS = request.EntrustBS == EntrustBS.买 ? EntrustBS.卖 : EntrustBS.买;
            request1.FuturesDirection = FuturesDirection.Close;
            request1.EntrustPrice = (double)(request1.EntrustBS == EntrustBS.卖 ? this.AimOROptionCode.SellPrice : this.AimOROptionCode.BuyPrice);
            request1.Account = ((OptionRiskManager)this.Container).GetAccount(OptionGroupAccountType.FuturesAccountType).AccountID;
            if (Math.Abs(request1.EntrustPrice - 0) < 0.000001)
            {
                (this.Container as OptionRiskManager)?.LogRegion.AddLog("委托" + this.AimOptionName + "价格是0", HSLogLevel.Error);
                SetErrorStatus();
                return;
            }
            var response1 = SELLAFENContext.EntrustData.FutuEntrust(request1, new TriggerInfos(((QCControl)this.Container).GetAccount(OptionGroupAccountType.FuturesAccountType)), true);
            if (response1.HasError)
            {
                (this.Container as OptionRiskManager)?.LogRegion.AddLog("委托" + this.AimOptionName + "失败:" + response1.ErrorInfo, HSLogLevel.Error);
                SetErrorStatus();
                return;
            }
            AddListener(request1, response1, AimOROptionCode.MarketCode);

            Amount = (Amount.GetValueOrDefault() + request.EntrustAmount);
            Progress = Math.Round((Amount.Value / (double)AimAmount), 2);
            // Only a fully accepted pair updates the success time that drives the pause in IsOper.
            LastEntrustSuccTime = LastEntrustTime;

            if (Amount >= AimAmount)
            {
                SetAllEntrustFlag();
            }
        }

        /// <summary>
        /// Builds the option order record from the response (batch, entrust numbers, price, time)
        /// and the request (codes, amount, direction). It then registers a WithdrawInfo with the
        /// withdraw manager. The withdraw timespan is 3000 ms, and Handicap is chosen from
        /// HoldType, so both legs of a pair get the same value. The entry is keyed by BatchNo, and
        /// the withdraw manager is subscribed to entrust updates by batch-number key.
        /// </summary>
        private void AddListener(StockOptionEntrustRequest request,StockOptionEntrustResponse response,string market)
        {
            var item = new OptionEntrustItem();
            item.BatchNo = response.BatchNo;
            item.EntrustBS = response.EntrustBS;
            item.EntrustNo = response.EntrustNo;
            item.EntrustPrice = response.EntrustPrice;
            item.EntrustTime = response.EntrustTime;
            item.StockCode = response.StockCode;
            item.ContractCode = request.ContractCode;
            item.EntrustAmount = request.EntrustAmount;
            item.EntrustOC = request.EntrustOC;
            item.ExchangeType = request.ExchangeType;
            item.OptionCode = request.OptionCode;
            item.AccountID = ((OptionRiskManager)this.Container).GetAccount(OptionGroupAccountType.OptionMarketAccountType).AccountID;

            WithdrawInfo withdrawInfo = new WithdrawInfo(request.EntrustAmount)
            {
                AutoWithdraw = true,
                EntrustBS = request.EntrustBS,
                Handicap = (HoldType == OptionHoldDirection.开仓 ? Handicap.SellPrice1 : Handicap.BuyPrice1),
                WithdrawTimespan = new TimeSpan(0, 0, 0, 0, 3000),
                Code = request.OptionCode,
                Market =market,
                UnderlyingType = UnderlyingTypeEnum.Stock,
                Acount = new TriggerInfos(((QCControl)this.Container).GetAccount(OptionGroupAccountType.OptionMarketAccountType)),
                Key = request.BatchNo.ToString(),
                LastResponse = item,
                AccountID = ((OptionRiskManager)this.Container).GetAccount(OptionGroupAccountType.OptionMarketAccountType).AccountID,
                NeedWithdraw= true
            };
            // Seeds the entrust-key map with this order's key set to false.
            withdrawInfo.EntrustNos.TryAdd(item.GetEntrustKey(), false);

            SELLAFENContext.WithdrawManager.AddWithdraw(withdrawInfo);
            SELLAFENContext.EntrustData.AddSubscriber(item.GetEntrustKey(), SELLAFENContext.WithdrawManager,EntrustKeyType.批次号);
        }


        /// <summary>
        /// Futures counterpart: it converts the response into a query response for LastResponse.
        /// The WithdrawInfo is keyed by OrderRef, and the subscription uses the OrderRef key type
        /// under the futures account.
        /// </summary>
        private void AddListener(FutureEntrustRequest request, FutureEntrustResponse response, string market)
        {
            FutureEntrustQueryResponse queryResponse = ArbitrageHelper.ConvertFutureResponse(response, request);


            WithdrawInfo withdrawInfo = new WithdrawInfo(request.EntrustAmount)
            {
                AutoWithdraw = true,
                EntrustBS = request.EntrustBS,
                Handicap = (HoldType == OptionHoldDirection.开仓 ? Handicap.SellPrice1 : Handicap.BuyPrice1),
                WithdrawTimespan = new TimeSpan(0, 0, 0, 0, 3000),
                Code = request.ContractCode,
                Market = market,
                UnderlyingType = UnderlyingTypeEnum.Futures,
                Acount = new TriggerInfos(((QCControl)this.Container).GetAccount(OptionGroupAccountType.FuturesAccountType)),
                Key = response.OrderRef.ToString(),
                LastResponse = queryResponse,
                AccountID = ((OptionRiskManager)this.Container).GetAccount(OptionGroupAccountType.FuturesAccountType).AccountID,
                NeedWithdraw = true
            };
            withdrawInfo.EntrustNos.TryAdd(queryResponse.GetEntrustKey(), false);

            SELLAFENContext.WithdrawManager.AddWithdraw(withdrawInfo);
            SELLAFENContext.EntrustData.AddSubscriber(queryResponse.GetEntrustKey(), SELLAFENContext.WithdrawManager, EntrustKeyType.OrderRef);
        }

        /// <summary>
        /// Moving Status out of 监控中 blocks IsOper and also clears IsReadOnly through the Status
        /// setter. Opertor is reset to its constructor value.
        /// </summary>
        private void SetErrorStatus()
        {
            this.Status = AlgoTradeStatus.异常;
            this.Opertor = 开仓常量.字母;
        }

        /// <summary>
        /// Marks the target as reached; like the error state, this ends automatic trading for the
        /// item.
        /// </summary>
        private void SetAllEntrustFlag()
        {
            this.Status = AlgoTradeStatus.监控结束;
            this.Opertor = 开仓常量.字母;
        }

        /// <summary>
        /// Orders by Month using string.CompareTo, which is culture-sensitive. A null argument
        /// makes this item sort after it.
        /// </summary>
        public int CompareTo(OROptionExpiration other)
        {
            if (other == null) return 1;
            return this.Month.CompareTo(other.Month);
        }
    }

}
