/*
 * Tracks hedging orders placed for option groups on the futures and stock accounts, from
 * submission through fills, withdrawals and re-submission. DoGroupHedgingEntrust rounds the
 * requested quantity to the market's lot and splits it into a close leg, capped by existing
 * holdings, and an open leg for the rest. It sends each leg and records it as an
 * OTGroupHedgingTradeCode in both the displayed GroupHedgingInfos and the RunningGroupHedgingInfos
 * working list. Order returns come in through UpdateResponse and are queued on EventQueue; the
 * handlers add fills, mark a trade Done and drop it from the running list, or re-submit an
 * unfilled rest. A one-second interval event withdraws stale auto re-entrust orders during trading
 * time, and SetContainer rebuilds the running list from persisted trades still marked Doing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SELLAFEN.Common;
using SELLAFEN.DataCenter;
using HSUCF.Log;
using HSUCF.WPF.Core;
using IUV.Common.Models;
using IUV.Component.Quote;
using Newtonsoft.Json;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// Registers itself with the entrust data source as an IUpdateResponse subscriber in
    /// SetAccount, so order returns for the subscribed accounts reach UpdateResponse.
    /// </summary>
    public class OTGroupHedgingTradeMonitor : Region, IUpdateResponse
    {

        /// <summary>
        /// Both lists start empty; when the object is restored from JSON, SetContainer later fills
        /// the running list from the deserialized GroupHedgingInfos.
        /// </summary>
        public OTGroupHedgingTradeMonitor()
        {
            this.EventQueue = new OEventQueue();
            // Event 3 is also the id that SetContainer schedules every 1000 ms to call
            // OnCheckInterval. Order returns are queued as event 2 and the clear command as event
            // 4.
            this.EventQueue.RegisterEventOnce(1);//初始化
            this.EventQueue.RegisterEventOnce(3);//X秒检测商品价格

            // GroupHedgingInfos holds every trade shown to the user and is saved to disk.
            // RunningGroupHedgingInfos holds only the trades whose returns are still being
            // matched, and it is not serialized.
            this.GroupHedgingInfos = new ObservableCollection<OTGroupHedgingTradeCode>();
            this.RunningGroupHedgingInfos = new List<OTGroupHedgingTradeCode>();
        }

        /// <summary>
        /// 数据监控
        /// </summary>
        private void CheckAutoReEntrust()
        {
            // Runs from the one-second interval event. The trading-time check uses the option
            // class currently selected in the container's OptionManager, so with nothing selected
            // no withdrawal happens at all.
            OTOptionClass currentOptionClass = (Container as OptionGroupTrade).OptionManager?.SelOptionClass;

            if (currentOptionClass == null)
            {
                return;
            }

            //交易时间内 && 需要还原
            if (currentOptionClass.IsTradeTime(DateTime.Now))
            {
                // Only trades whose own AutoReEntrust flag is set are touched. The manual commands
                // clear that flag first, which takes a trade out of this timed cycle. DoWithDraw
                // is called with checkTime true, so it acts only once the per-account re-entrust
                // delay has passed, and with autoReEntrust true, so the resulting withdrawal
                // return makes the handler place the rest again.
                if (this.RunningGroupHedgingInfos != null)
                {
                    foreach (OTGroupHedgingTradeCode tC in this.RunningGroupHedgingInfos)
                    {
                        if (tC.AutoReEntrust)
                        {
                            this.DoWithDraw(tC, true, true);
                        }
                    }
                }
            }
        }

        #region 属性设置

        /// <summary>
        /// 组对冲交易
        /// </summary>
        public ObservableCollection<OTGroupHedgingTradeCode> GroupHedgingInfos
        {
            // Not marked JsonIgnore, so this list is written by Save and restored with the object;
            // SetContainer relies on it to find trades still in progress.
            get { return GetValue(() => GroupHedgingInfos); }
            set { SetValue(() => GroupHedgingInfos, value); }
        }

        /// <summary>
        /// 正在委托的组对冲交易
        /// </summary>
        [JsonIgnore]
        public List<OTGroupHedgingTradeCode> RunningGroupHedgingInfos { get; set; }

        /// <summary>
        /// 被选中的组对冲交易
        /// </summary>
        [JsonIgnore]
        public OTGroupHedgingTradeCode SelectGroupHedgingInfo
        {
            // Bound to the selected row; the three order commands below act only on this trade and
            // do nothing while it is null.
            get { return GetValue(() => SelectGroupHedgingInfo); }
            set { SetValue(() => SelectGroupHedgingInfo, value); }
        }

        /// <summary>
        /// 事件队列
        /// </summary>
        [JsonIgnore]
        public OEventQueue EventQueue { get; set; }

        /// <summary>
        /// 自动开始
        /// </summary>
        public bool IsAutoStart
        {
            // Persisted, but SetContainer resets it to false on every load, and the
            // selection-change command derives it from the selected trade's group.
            get { return GetValue(() => IsAutoStart); }
            set { SetValue(() => IsAutoStart, value); }
        }

        #endregion


        [JsonIgnore]
        public ICommand ClearCommand
        {
            get
            {
                // The running list, the trade-id counter and each group's frozen hedging amounts
                // are reset inside a queued event, the same queue that delivers order returns to
                // the handlers iterating the running list. GroupHedgingInfos is cleared and saved
                // immediately on the caller's side.
                return new RelayCommand(() =>
                {
                    // HedgingMaxTradeID is set back to 0 and saved, so the next
                    // DoGroupHedgingEntrust call numbers its trade 1 again.
                    this.EventQueue.AddEvent(4, null, (ev) =>
                    {
                        this.RunningGroupHedgingInfos.Clear();

                        ((OptionGroupTrade)this.Container).commonParam.HedgingMaxTradeID = 0;
                        ((OptionGroupTrade)this.Container).commonParam.Save();

                        ((OptionGroupTrade)this.Container).GroupMonitorRegion.GroupManager.GroupsList.ForEach(
                            (group) =>
                            {
                                // Groups without a HedgingCode are skipped by the null-conditional
                                // call.
                                group.HedgingCode?.ClearFrozenHang();
                            });
                    });

                    // Saving right after clearing writes an empty list to the hedging file, so the
                    // cleared trades are not restored on the next load.
                    this.GroupHedgingInfos.Clear();
                    this.Save();
                });
            }
        }

        /// <summary>
        /// 被选中的组对冲交易
        /// </summary>
        [JsonIgnore]
        public ICommand SelectedGroupHedgingChangeCommand
        {
            get
            {
                // Looks up the group by GroupID, cast to int for the comparison. A group with
                // HedgingStatus true gives IsAutoStart false and vice versa, and a trade whose
                // group no longer exists gives false.
                return new RelayCommand(() =>
                {
                    if (this.SelectGroupHedgingInfo == null)
                    {
                        return;
                    }

                    OTGroupItem group = ((OptionGroupTrade)this.Container).GroupMonitorRegion.GroupManager.GroupsList.
                        FirstOrDefault((p) => { return this.SelectGroupHedgingInfo.GroupID == (int)p.GroupID; });

                    if (group != null)
                    {
                        //如果存在则修改选中组对冲交易的自动开始参数
                        this.IsAutoStart = !group.HedgingStatus;
                    }
                    else
                    {
                        this.IsAutoStart = false;
                    }
                });
            }
        }

        /// <summary>
        /// 全部撤单
        /// </summary>
        [JsonIgnore]
        public ICommand GroupHedgingTradeWithDraw
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // AutoReEntrust is cleared on the trade and passed as false to each withdrawn
                    // entrust, so neither the timer nor the return handlers place the order again.
                    if (this.SelectGroupHedgingInfo != null)
                    {
                        this.SelectGroupHedgingInfo.AutoReEntrust = false;
                        this.DoWithDraw(this.SelectGroupHedgingInfo, false, false);

                    }
                });
            }
        }

        /// <summary>
        /// 全部重新委托
        /// </summary>
        [JsonIgnore]
        public ICommand GroupHedgingTradeReEntrust
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Clearing AutoReEntrust first removes the trade from the timed withdraw
                    // cycle; DoReEntrust then places only the first entrust whose
                    // GetReEntrustAmount is above zero.
                    if (this.SelectGroupHedgingInfo != null)
                    {
                        this.SelectGroupHedgingInfo.AutoReEntrust = false;
                        this.DoReEntrust(this.SelectGroupHedgingInfo);
                    }
                });
            }
        }

        /// <summary>
        /// 对冲撤单重报
        /// </summary>
        [JsonIgnore]
        public ICommand GroupHedgingTradeWithDraw_ReEntrust
        {
            get
            {
                return new RelayCommand(() =>
                {
                    if (this.SelectGroupHedgingInfo != null)
                    {
                        // Turns off the timed cycle for this trade, then withdraws and places
                        // again in one step.
                        this.SelectGroupHedgingInfo.AutoReEntrust = false;
                        // autoReEntrust true marks the withdrawn entrusts, and checkTime false
                        // skips the re-entrust delay so the withdrawal is sent at once.
                        this.DoWithDraw(this.SelectGroupHedgingInfo, true, false);
                        // Runs immediately after the withdraw requests, before any withdrawal
                        // return has been handled.
                        this.DoReEntrust(this.SelectGroupHedgingInfo);
                    }
                });
            }
        }

        /// <summary>
        /// 添加日志
        /// </summary>
        /// <param name="message"></param>
        /// <param name="level"></param>
        private void AddShowLog(string message, HSLogLevel level)
        {
            ((QCControl)this.Container).LogRegion.AddLog(message, level);
        }

        /// <summary>
        /// 生成对冲交易
        /// </summary>
        /// <param name="groupItem">组</param>
        /// <param name="hedgingCode">对冲标的</param>
        /// <param name="groupTradeID">组交易Id</param>
        /// <param name="hedgingCode1">标的代码</param>
        /// <param name="exchType">交易所</param>
        /// <param name="futuDirection">合约方向(开平)</param>
        /// <param name="eBS">交易方向(买卖)</param>
        /// <param name="eOC">开平方向(混合对冲用)</param>
        /// <param name="entrustPrice">委托价格</param>
        /// <param name="entrustAmount">委托数量</param>
        /// <param name="hedgingAmount">目标数量</param>
        /// <returns></returns>
        private OTGroupHedgingTradeCode CreateFutuHedgingEntrust(OTGroupItem groupItem, OTHedgingUnderlyingCode hedgingCode,
            int groupTradeID, string hedgingCode1, string exchType, FuturesDirection futuDirection, EntrustBS eBS,
            FuturesDirection eOC, double entrustPrice, int entrustAmount, int hedgingAmount)
        {
            // Returns null when the broker call reports an error. In that case nothing is frozen
            // and no record is created, and DoGroupHedgingEntrust treats the null as a failure
            // that stops the group's auto trading.
            OTGroupHedgingTradeCode hedgingTradeCode = null;

            //期货交易
            FutureEntrustResponse result = this.DoFutuEntrust(hedgingCode1, exchType, eBS, eOC, entrustPrice,
                entrustAmount);

            // Holdings are frozen only after the order is accepted, so a failed order leaves the
            // hedging code's frozen amounts unchanged.
            if (result.HasError)
            {
                this.AddShowLog("下单失败:" + hedgingCode1 + "，ErrorInfo:" + result.ErrorInfo, HSLogLevel.Error);
                return hedgingTradeCode;
            }

            //标的冻结
            hedgingCode.FrozenHold(eBS, futuDirection, entrustAmount);

            //创建新委托
            hedgingTradeCode = new OTGroupHedgingTradeCode()
            {
                GroupTradeID = groupTradeID,
                GroupID = (int)groupItem.GroupID,
                GroupName = groupItem.GroupName,
                HedgingCode = hedgingCode1,
                TargetAmount = hedgingAmount,
                EntrustAmount = entrustAmount,
                BusinessAmount = 0,
                BSDirection = eBS,
                OCDirection = futuDirection,
                HedgingStatus = OptionGroupArbStatus.Doing,
                EntrustTime = DateTime.Now.ToString("yyyyMMdd HH:mm:ss"),
                LastWithDrawTime = (uint)Environment.TickCount,
                AutoReEntrust = true,
                HedgingUnderlyingCode = hedgingCode,
                EntrustStatus = result.EntrustStatus,
            };

            // The trade record holds a list of entrust records. This first one carries the futures
            // order key FrontId, SessionId and OrderRef, which HandleFutuEntrustReturn uses to
            // match returns. Each later re-submission appends another record to the same list.
            OTGroupEntrustInfo groupEntrustInfo = new OTGroupEntrustInfo();
            groupEntrustInfo.GroupTradeID = hedgingTradeCode.GroupTradeID;
            groupEntrustInfo.EntrustCode = hedgingCode1;
            groupEntrustInfo.ExchangeType = exchType;
            // The initial EntrustStatus is taken from the broker response here, while the stock
            // path starts at Await.
            groupEntrustInfo.FrontId = result.FrontId;
            groupEntrustInfo.SessionId = result.SessionId;
            groupEntrustInfo.OrderRef = result.OrderRef;
            groupEntrustInfo.EntrustAmount = entrustAmount;
            groupEntrustInfo.EntrustStatus = result.EntrustStatus;
            groupEntrustInfo.EntrustDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
            groupEntrustInfo.EntrustPrice = entrustPrice;
            groupEntrustInfo.BSDirection = eBS;
            groupEntrustInfo.OCDirection = eOC;
            groupEntrustInfo.AccountType = OptionGroupAccountType.Futures;

            hedgingTradeCode.OTGroupEntrustInfos.Add(groupEntrustInfo);

            return hedgingTradeCode;
        }

        /// <summary>
        /// 生成股票交易
        /// </summary>
        /// <param name="groupItem">组</param>
        /// <param name="hedgingCode">对冲标的</param>
        /// <param name="groupTradeID">组交易Id</param>
        /// <param name="hedgingCode1">标的代码</param>
        /// <param name="exchType">交易所</param>
        /// <param name="futuDirection">合约方向(开平)</param>
        /// <param name="eBS">交易方向(买卖)</param>
        /// <param name="eOC">开平方向(混合对冲用)</param>
        /// <param name="entrustPrice">委托价格</param>
        /// <param name="entrustAmount">委托数量</param>
        /// <param name="hedgingAmount">目标数量</param>
        /// <returns></returns>
        private OTGroupHedgingTradeCode CreateStockHedgingEntrust(OTGroupItem groupItem, OTHedgingUnderlyingCode hedgingCode,
            int groupTradeID, string hedgingCode1, string exchType, FuturesDirection futuDirection, EntrustBS eBS,
            FuturesDirection eOC, double entrustPrice, int entrustAmount, int hedgingAmount)
        {
            // Same flow as CreateFutuHedgingEntrust, but the order goes to the stock account. The
            // open/close direction is stored for bookkeeping only, because DoStockEntrust takes
            // none.
            OTGroupHedgingTradeCode hedgingTradeCode = null;

            StockEntrustResponse result = this.DoStockEntrust(hedgingCode1, exchType, eBS, entrustPrice,
                entrustAmount);

            if (result.HasError)
            {
                this.AddShowLog("下单失败:" + hedgingCode1 + "，ErrorInfo:" + result.ErrorInfo, HSLogLevel.Error);
                return hedgingTradeCode;
            }

            //标的冻结
            hedgingCode.FrozenHold(eBS, futuDirection, entrustAmount);

            //创建新委托
            hedgingTradeCode = new OTGroupHedgingTradeCode()
            {
                GroupTradeID = groupTradeID,
                GroupID = (int)groupItem.GroupID,
                GroupName = groupItem.GroupName,
                HedgingCode = hedgingCode1,
                TargetAmount = hedgingAmount,
                EntrustAmount = entrustAmount,
                BusinessAmount = 0,
                BSDirection = eBS,
                OCDirection = futuDirection,
                HedgingStatus = OptionGroupArbStatus.Doing,
                EntrustTime = DateTime.Now.ToString("yyyyMMdd HH:mm:ss"),
                LastWithDrawTime = (uint)Environment.TickCount,
                AutoReEntrust = true,
                HedgingUnderlyingCode = hedgingCode,
            };

            OTGroupEntrustInfo groupEntrustInfo = new OTGroupEntrustInfo();
            groupEntrustInfo.GroupTradeID = hedgingTradeCode.GroupTradeID;
            groupEntrustInfo.EntrustCode = hedgingCode1;
            groupEntrustInfo.ExchangeType = exchType;
            // Stock returns are matched by this entrust number, stored as a string and compared
            // with the return's number converted by ToString.
            groupEntrustInfo.EntrustNo = result.EntrustNo.ToString();
            groupEntrustInfo.EntrustAmount = entrustAmount;
            groupEntrustInfo.EntrustStatus = EntrustStatus.Await;
            groupEntrustInfo.EntrustDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
            groupEntrustInfo.EntrustPrice = entrustPrice;
            groupEntrustInfo.BSDirection = eBS;
            groupEntrustInfo.OCDirection = eOC;
            groupEntrustInfo.AccountType = OptionGroupAccountType.Stock;

            hedgingTradeCode.OTGroupEntrustInfos.Add(groupEntrustInfo);
            return hedgingTradeCode;
        }

        /// <summary>
        /// 检查实际委托数量 期货按1手取整  股票按100股取整
        /// </summary>
        /// <param name="marketType"></param>
        /// <param name="entrustAmount"></param>
        /// <returns></returns>
        public int CheckEntrustValidAmount(string marketType, int entrustAmount)
        {
            // Rounds a quantity down to a whole lot for the market. Futures exchanges keep the
            // value unchanged, and SSE or SZSE round down to a multiple of 100, so 350 gives 300
            // and 99 gives 0. A null market, a zero quantity or any other market gives 0, which
            // callers read as nothing to send.
            int offset = 0;
            if (marketType == null || entrustAmount == 0)
            {
                return 0;
            }

            switch (marketType)
            {
                case MarketTypeDef.SHFE:
                case MarketTypeDef.DCE:
                case MarketTypeDef.CZCE:
                case MarketTypeDef.CFFEX:
                    offset = entrustAmount / 1 * 1;
                    break;
                case MarketTypeDef.SSE:
                case MarketTypeDef.SZSE:
                    // Integer division truncates toward zero, so a negative amount such as -150
                    // gives -100 rather than -200.
                    offset = entrustAmount / 100 * 100;
                    break;
                // Unlisted markets return 0, so DoGroupHedgingEntrust logs that no hedge is needed
                // and sends nothing for them.
                default:
                    break;
            }
            return offset;
        }

        /// <summary>
        /// 进行组对冲交易
        /// </summary>
        /// <param name="groupItem">组</param>
        /// <param name="hedgingCode">对冲标的</param>
        /// <param name="bsDirection">方向</param>
        /// <param name="isClose">是否允许平仓</param>
        /// <param name="hedgingAmount">委托数量</param>
        /// <param name="nBuyHold">允许持仓量</param>
        /// <param name="nSellHold"></param>
        public bool DoGroupHedgingEntrust(OTGroupItem groupItem, OTHedgingUnderlyingCode hedgingCode, EntrustBS bsDirection, bool isClose,
            int hedgingAmount, int nBuyHold, int nSellHold)
        {
            // The trade id is taken and saved before any check, so a call that later returns early
            // still uses up a number. Both legs created below share this id.
            int groupCombTradeID = ((OptionGroupTrade)this.Container).commonParam.HedgingMaxTradeID + 1;
            ((OptionGroupTrade)this.Container).commonParam.HedgingMaxTradeID = groupCombTradeID;
            ((OptionGroupTrade)this.Container).commonParam.Save();

            OTGroupHedgingTradeCode groupHedgingTrade = null;
            string hedgingInstrument = hedgingCode.SubjectCode;
            string exchType = hedgingCode.UnderlyingCode.MarketType;
            string exchType2 = hedgingCode.UnderlyingCode.MarketCode;

            // From here on hedgingAmount is the rounded total. It is also stored as TargetAmount
            // on each leg's trade record.
            hedgingAmount = this.CheckEntrustValidAmount(exchType, hedgingAmount);
            int entrustAmount = hedgingAmount;


            // Zero after rounding covers a zero request, an amount below one stock lot and an
            // unlisted market.
            if (entrustAmount == 0)
            {
                this.AddShowLog("【标的" + hedgingInstrument + "】当前持仓无需对冲", HSLogLevel.Warning);
                return false;
            }

            QuoteSnapshot subQuote = hedgingCode.UnderlyingCode.SubjectSnap;

            int needEntrustAmount = hedgingAmount;
            int nOpenMax = nSellHold;
            int nCloseMax = nBuyHold;
            // A sell is priced at the snapshot's SellPrice and a buy at its BuyPrice. If that side
            // is zero, the opposite side is used instead. The chosen price applies to both legs.
            double entrustPrice = bsDirection == EntrustBS.Sell ? (double)subQuote.SellPrice : (double)subQuote.BuyPrice;
            if (bsDirection == EntrustBS.Sell && decimal.Zero == subQuote.SellPrice)
            {
                entrustPrice = (double)subQuote.BuyPrice;
            }
            else if (bsDirection == EntrustBS.Buy && decimal.Zero == subQuote.BuyPrice)
            {
                entrustPrice = (double)subQuote.SellPrice;
            }

            // Pass 0 is the close leg and pass 1 the open leg. Example, buying 350 on SSE with
            // nBuyHold 120: the amount rounds to 300 and the close cap to 100, so 100 are closed.
            // That leaves 200, which are opened in the second pass.
            for (int i = 0; i < 2; i++)  //第一次平仓，第二次开仓
            {
                FuturesDirection fOC = FuturesDirection.Open;
                FuturesDirection eOC = FuturesDirection.Open;
                if (i == 0)  //只执行一次
                {
                    if (bsDirection == EntrustBS.Sell)
                    {
                        // For a sell, nSellHold is the holding that can be closed. When closing
                        // isn't allowed or the rounded cap is zero, the close pass is skipped and
                        // needEntrustAmount still holds the full amount for the open pass.
                        nOpenMax = this.CheckEntrustValidAmount(exchType, nSellHold);

                        if (!isClose || nSellHold == 0 || nOpenMax == 0) { continue; }

                        // The close leg takes the smaller of the request and the rounded cap, and
                        // the remainder carries over to the open pass.
                        entrustAmount = (hedgingAmount > nOpenMax) ? nOpenMax : hedgingAmount;
                        needEntrustAmount = hedgingAmount - entrustAmount;
                    }
                    else
                    {
                        // For a buy, nBuyHold is the holding that can be closed, with the same
                        // skip rule as the sell branch.
                        nCloseMax = this.CheckEntrustValidAmount(exchType, nBuyHold);

                        if (!isClose || nBuyHold == 0 || nCloseMax == 0)
                        {
                            continue;
                        }

                        entrustAmount = (hedgingAmount > nCloseMax) ? nCloseMax : hedgingAmount;
                        needEntrustAmount = hedgingAmount - entrustAmount;

                    }
                    // Both direction values are set to Close only for the close pass. Each pass
                    // starts from Open again, so the open pass keeps Open.
                    fOC = FuturesDirection.Close;
                    eOC = FuturesDirection.Close;
                }
                else
                {
                    // Re-rounded even though both parts were already lot multiples; a zero
                    // remainder skips the open pass.
                    entrustAmount = needEntrustAmount;

                    entrustAmount = this.CheckEntrustValidAmount(exchType, entrustAmount);

                    if (entrustAmount <= 0)
                    {
                        continue;
                    }
                }

                // Markets other than the six listed cannot reach this point, since their rounded
                // amount was zero and the method already returned.
                switch (exchType)
                {
                    case MarketTypeDef.SHFE:
                    case MarketTypeDef.DCE:
                    case MarketTypeDef.CZCE:
                    case MarketTypeDef.CFFEX:
                        // eOC fills the futuDirection parameter and fOC the eOC parameter. Both
                        // hold the same value in each pass, so the record's OCDirection and the
                        // order's direction agree.
                        groupHedgingTrade = this.CreateFutuHedgingEntrust(groupItem, hedgingCode, groupCombTradeID, hedgingInstrument, exchType,
                       eOC, bsDirection, fOC, entrustPrice, entrustAmount, hedgingAmount);
                        if (groupHedgingTrade == null)
                        {
                            this.StopAutoTrade(groupItem);

                            return false;
                        }
                        break;
                    case MarketTypeDef.SSE:
                    case MarketTypeDef.SZSE:
                        groupHedgingTrade = this.CreateStockHedgingEntrust(groupItem, hedgingCode, groupCombTradeID, hedgingInstrument, exchType2,
                            eOC, bsDirection, fOC, entrustPrice, entrustAmount, hedgingAmount);
                        if (groupHedgingTrade == null)
                        {
                            this.StopAutoTrade(groupItem);
                            return false;
                        }
                        break;
                }
                // Each leg becomes its own trade record, inserted at the front of both lists so
                // the newest appears first. If the open leg fails after the close leg succeeded,
                // the close leg stays in both lists while the method returns false.
                this.RunningGroupHedgingInfos.Insert(0, groupHedgingTrade);
                // GroupHedgingInfos is changed through the application dispatcher, while the
                // running list is changed directly on the calling thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this.GroupHedgingInfos.Insert(0, groupHedgingTrade);
                }));
            }
            return true;
        }

        /// <summary>
        /// 期货订单撤单
        /// </summary>
        /// <param name="entrust"></param>
        /// <returns></returns>
        public bool DoFutuWithDraw(OTGroupEntrustInfo entrust)
        {
            // Copies all order keys from the stored record: FrontId, SessionId and OrderRef for
            // futures identification, plus EntrustNo, which is filled in later by
            // HandleFutuEntrustReturn.
            FutureWithdrawRequset request = new FutureWithdrawRequset();
            request.FrontId = entrust.FrontId;
            request.SessionId = entrust.SessionId;
            request.OrderRef = entrust.OrderRef;
            request.EntrustNo = entrust.EntrustNo;
            request.ContractCode = entrust.EntrustCode;
            request.ModelID = "QC";
            // The request account and the trigger info both come from the container's current
            // futures account, so the withdrawal goes to whichever futures account is set now.
            request.Account = ((OptionGroupTrade)this.Container).GetAccount(OptionGroupAccountType.Futures).AccountID;

            FutureWithdrawResponse response = SELLAFENContext.EntrustData.FutureWithdraw(
                request, new TriggerInfos(((OptionGroupTrade)this.Container).GetAccount(OptionGroupAccountType.Futures))
                {
                    ModelId = "QC",
                    StrategyID = "HedingWithDraw",
                    TriggerId = "OnFutureWithDraw",
                    TriggerInfo = "QC期货撤单",
                });

            // A failed withdrawal is logged, then the container re-queries futures entrusts. The
            // current futures entrust list is replayed through the return handlers so the stored
            // statuses catch up with the broker's.
            if (response.HasError)
            {
                this.AddShowLog(string.Format("期货撤单失败EntrustNo:{0},ContractCode:{1},Status:{2} Error:{3}",
                    entrust.EntrustNo, request.ContractCode, entrust.EntrustStatus.GetDescription(),
                    response.ErrorInfo), HSLogLevel.Warning);

                //选择期货账户
                ((OptionGroupTrade)this.Container).EntrustMonitorRegion.QueryFutuEntrusts();
                // Each listed entrust is queued as a return event, in the same way as a live
                // return.
                this.ReloadFutuEntrusts();
            }

            return !response.HasError;
        }

        /// <summary>
        /// 股票订单撤单
        /// </summary>
        /// <param name="entrust"></param>
        /// <returns></returns>
        public bool DoStockWithDraw(OTGroupEntrustInfo entrust)
        {
            // Stock withdrawal needs only the numeric entrust number and the code, with no session
            // keys.
            StockWithdrawEntrustRequest request = new StockWithdrawEntrustRequest();
            int ino = 0;
            // If the stored EntrustNo is not a valid integer, TryParse leaves ino at 0 and that
            // value is sent.
            int.TryParse(entrust.EntrustNo, out ino);
            request.EntrustNo = ino;
            request.Code = entrust.EntrustCode;
            request.ModelID = "QC";

            StockWithdrawResponse response = SELLAFENContext.EntrustData.StockWithdraw(
                request, new TriggerInfos(((OptionGroupTrade)this.Container).GetAccount(OptionGroupAccountType.Stock))
                {
                    ModelId = "QC",
                    StrategyID = "HedingWithDraw",
                    TriggerId = "OnStockWithDraw",
                    TriggerInfo = "QC期权股票撤单",
                });

            // As on the futures side, a failed withdrawal triggers a stock entrust re-query and a
            // replay of the current stock list through the handlers.
            if (response.HasError)
            {
                this.AddShowLog(string.Format("期权股票撤单失败EntrustNo:{0},ContractCode:{1},Status:{2} Error:{3}", entrust.EntrustNo,
                    entrust.EntrustCode, entrust.EntrustStatus.GetDescription(), response.ErrorInfo), HSLogLevel.Warning);

                //选择股票账户
                ((OptionGroupTrade)this.Container).EntrustMonitorRegion.QueryStockEntrusts();
                this.ReloadStockEntrusts();
            }

            return !response.HasError;
        }

        /// <summary>
        /// 对冲订单撤单
        /// </summary>
        /// <param name="groupHedgingTrade">组对冲交易</param>
        /// <param name="autoReEntrust">是否自动重报</param>
        /// <param name="checkTime">是否检查时间</param>
        public void DoWithDraw(OTGroupHedgingTradeCode groupHedgingTrade, bool autoReEntrust, bool checkTime)
        {
            // Sends a withdrawal for every entrust record of the trade that CanWithDraw allows.
            // autoReEntrust is stored on each withdrawn record so the return handler knows whether
            // to place the rest again. checkTime makes the call wait until the account type's
            // re-entrust delay has passed since LastWithDrawTime.
            if (groupHedgingTrade == null)
            {
                return;
            }

            foreach (OTGroupEntrustInfo groupEntrust in groupHedgingTrade.OTGroupEntrustInfos)
            {
                // If the underlying's quote on the trade's side is zero (SellPrice for sells,
                // BuyPrice for buys), the whole method returns. That means no later record is
                // withdrawn either, so an order isn't cancelled when no price is available to
                // place it again.
                if (groupEntrust.CanWithDraw())
                {
                    //卖不到价格
                    if (groupHedgingTrade.BSDirection == EntrustBS.Sell
                        && groupHedgingTrade.HedgingUnderlyingCode?.UnderlyingCode?.SellPrice == 0)
                    {
                        return;
                    }
                    if (groupHedgingTrade.BSDirection == EntrustBS.Buy
                    && groupHedgingTrade.HedgingUnderlyingCode?.UnderlyingCode?.BuyPrice == 0)
                    {
                        //买不到价
                        return;
                    }

                    //检查时间
                    if (checkTime)
                    {
                        // TickCount is in milliseconds, so FutuReEntrustTime and
                        // StockReEntrustTime act as millisecond delays.
                        int iTick = Environment.TickCount;
                        int iTickSpan = 0;

                        if (groupEntrust.AccountType == OptionGroupAccountType.Futures)
                        {
                            iTickSpan = ((OptionGroupTrade)this.Container).commonParam.FutuReEntrustTime;
                        }
                        else
                        {
                            iTickSpan = ((OptionGroupTrade)this.Container).commonParam.StockReEntrustTime;
                        }

                        // The unsigned difference stays correct when TickCount wraps. Example:
                        // with LastWithDrawTime 1000, now 4000 and a delay of 5000, the 3000
                        // elapsed is under the delay, so the method returns and nothing is
                        // withdrawn on this tick.
                        if ((uint)(iTick - (int)groupHedgingTrade.LastWithDrawTime) < iTickSpan)
                        {
                            //订单撤单时间未到
                            return;
                        }
                    }

                    // Only after a withdrawal request succeeds are the record's re-entrust flag
                    // and the trade's LastWithDrawTime updated. That restarts the delay from the
                    // moment of withdrawal.
                    switch (groupEntrust.AccountType)
                    {
                        case OptionGroupAccountType.Futures:
                            if (this.DoFutuWithDraw(groupEntrust) == false)
                            {
                                continue;
                            }

                            // The flag is set on the entrust record, not the trade. The return
                            // handlers read it when the cancelled return arrives.
                            groupEntrust.AutoReEntrust = autoReEntrust;
                            groupHedgingTrade.LastWithDrawTime = (uint)Environment.TickCount;

                            break;
                        case OptionGroupAccountType.Stock:
                            // A failed stock withdrawal leaves the flag and time untouched, just
                            // like the futures continue branch.
                            if (this.DoStockWithDraw(groupEntrust) == true)
                            {
                                groupEntrust.AutoReEntrust = autoReEntrust;
                                groupHedgingTrade.LastWithDrawTime = (uint)Environment.TickCount;

                            }

                            break;
                        default:
                            break;
                    }

                }
            }
        }

        /// <summary>
        /// 对冲继续委托
        /// </summary>
        /// <param name="groupHedgingTrade">组对冲交易</param>
        public void DoReEntrust(OTGroupHedgingTradeCode groupHedgingTrade)
        {
            // Places again only the first record whose GetReEntrustAmount is above zero. A trade
            // with no such record is left untouched, and nothing is logged.
            OTGroupEntrustInfo orderEntrust = groupHedgingTrade.OTGroupEntrustInfos.FirstOrDefault((p) => { return p.GetReEntrustAmount() > 0; });
            if (orderEntrust != null)
            {
                OTGroupItem group = ((OptionGroupTrade)this.Container).GroupMonitorRegion.GroupManager.GroupsList.
                    FirstOrDefault((p) => { return groupHedgingTrade.GroupID == (int)p.GroupID; });
                // The group is looked up before the attempt, because the failure branch also needs
                // it to stop auto trading.
                if (DoReEntrust(orderEntrust, out OTGroupEntrustInfo newEntrust))
                {
                    //标的冻结
                    if (group != null)
                    {

                        // The new order's amount is frozen on the group's hedging code with the
                        // trade's own direction and open/close side, matching the freeze made when
                        // the trade was first created.
                        var targetItem = group.GetHedgingUnderlyingCode()?.FirstOrDefault((p) => { return p.SubjectCode == groupHedgingTrade.HedgingCode; });
                        targetItem?.FrozenHold(groupHedgingTrade.BSDirection, groupHedgingTrade.OCDirection, newEntrust.EntrustAmount);
                    }
                    // Appending the new record lets later returns for the new order match this
                    // trade. Resetting LastWithDrawTime delays the next timed withdrawal.
                    groupHedgingTrade.OTGroupEntrustInfos.Add(newEntrust);
                    groupHedgingTrade.LastWithDrawTime = (uint)Environment.TickCount;
                }
                else
                {
                    //重新委托失败  对冲状态变成 失败中
                    groupHedgingTrade.HedgingStatus = OptionGroupArbStatus.Failing;
                    this.StopAutoTrade(group);
                }
            }
        }

        /// <summary>
        /// 期货重新组对冲报单
        /// </summary>
        /// <param name="entrust">对应的组对冲单</param>
        /// <param name="newEntrust">对新组对冲单</param>
        /// <returns></returns>
        public bool DoReFutuEntrust(OTGroupEntrustInfo entrust, out OTGroupEntrustInfo newEntrust)
        {
            // GetReEntrustAmount decides how much to send; zero or less means nothing to place,
            // and the method returns false with newEntrust null.
            int entrustAmount = entrust.GetReEntrustAmount();

            if (entrustAmount <= 0)
            {
                newEntrust = null;
                return false;
            }

            if (((OptionGroupTrade)this.Container) == null)
            {

                newEntrust = null;
                return false;
            }

            // The price comes from the group currently selected in the group manager, matched by
            // entrust code. If that group has no such code or no snapshot, no order is sent and
            // the method returns false.
            QuoteSnapshot subQuote = ((OptionGroupTrade)this.Container).GroupMonitorRegion?.GroupManager.SelectedGroupItem?.
                UnderlyingCodeInfos.Where((p) => { return p.SubjectCode == entrust.EntrustCode; }).FirstOrDefault()?.UnderlyingCode?.SubjectSnap;

            if (subQuote != null)
            {
                // Same price rule as DoGroupHedgingEntrust: the side's price, or the opposite
                // side's price when it is zero.
                double entrustPrice = entrust.BSDirection == EntrustBS.Sell ? (double)subQuote.SellPrice : (double)subQuote.BuyPrice;

                if (entrust.BSDirection == EntrustBS.Sell && decimal.Zero == subQuote.SellPrice)
                {
                    entrustPrice = (double)subQuote.BuyPrice;
                }
                else if (entrust.BSDirection == EntrustBS.Buy && decimal.Zero == subQuote.BuyPrice)
                {
                    entrustPrice = (double)subQuote.SellPrice;
                }

                //期货交易
                FutureEntrustResponse result = this.DoFutuEntrust(entrust.EntrustCode, entrust.ExchangeType, entrust.BSDirection,
                    entrust.OCDirection, entrustPrice, entrustAmount);

                if (result.HasError)
                {
                    this.AddShowLog("下单失败:" + entrust.EntrustCode + "，ErrorInfo:" + result.ErrorInfo, HSLogLevel.Error);

                    newEntrust = null;
                    return false;
                }

                //创建新交易
                entrust.ReEntrusted = true;
                // The old record is marked as re-entrusted and its flag is cleared, so a repeated
                // return for it does not place the order a second time.
                entrust.AutoReEntrust = false;

                newEntrust = new OTGroupEntrustInfo();
                newEntrust.GroupTradeID = entrust.GroupTradeID;
                newEntrust.EntrustCode = entrust.EntrustCode;
                newEntrust.ExchangeType = entrust.ExchangeType;
                newEntrust.FrontId = result.FrontId;
                newEntrust.SessionId = result.SessionId;
                newEntrust.OrderRef = result.OrderRef;
                newEntrust.EntrustAmount = entrustAmount;
                newEntrust.EntrustStatus = result.EntrustStatus;
                newEntrust.EntrustDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
                newEntrust.EntrustPrice = entrustPrice;
                newEntrust.BSDirection = entrust.BSDirection;
                newEntrust.OCDirection = entrust.OCDirection;
                newEntrust.AccountType = entrust.AccountType;

                return true;
            }

            newEntrust = null;
            return false;
        }

        /// <summary>
        /// 股票重新组对冲报单
        /// </summary>
        /// <param name="entrust">对应的组对冲单</param>
        /// <returns></returns>
        public OTGroupEntrustInfo DoReStockEntrust(OTGroupEntrustInfo entrust)
        {
            // Unlike the futures version, the amount is not checked here before sending, and the
            // exchange code comes from the snapshot's MarketCode rather than the stored
            // ExchangeType.
            int entrustAmount = entrust.GetReEntrustAmount();

            if (((OptionGroupTrade)this.Container) == null)
            {
                return null;
            }

            // As with futures, the price comes from the currently selected group's underlying that
            // matches the entrust code; if it isn't found, null is returned and nothing is sent.
            QuoteSnapshot subQuote = ((OptionGroupTrade)this.Container).GroupMonitorRegion?.GroupManager.SelectedGroupItem?.
                UnderlyingCodeInfos.Where((p) => { return p.SubjectCode == entrust.EntrustCode; }).FirstOrDefault()?.UnderlyingCode?.SubjectSnap;

            if (subQuote == null)
            {
                return null;
            }

            double entrustPrice = entrust.BSDirection == EntrustBS.Sell ? (double)subQuote.SellPrice : (double)subQuote.BuyPrice;

            if (entrust.BSDirection == EntrustBS.Sell && decimal.Zero == subQuote.SellPrice)
            {
                entrustPrice = (double)subQuote.BuyPrice;
            }
            else if (entrust.BSDirection == EntrustBS.Buy && decimal.Zero == subQuote.BuyPrice)
            {
                entrustPrice = (double)subQuote.SellPrice;
            }

            //股票交易
            StockEntrustResponse result = this.DoStockEntrust(entrust.EntrustCode, subQuote.MarketCode, entrust.BSDirection,
                entrustPrice, entrustAmount);

            // On error only a log line is written; the caller's null check turns this into a
            // failure.
            if (result.HasError)
            {
                this.AddShowLog("下单失败:" + entrust.EntrustCode + "，ErrorInfo:" + result.ErrorInfo, HSLogLevel.Error);

                return null;
            }

            //创建新交易
            entrust.ReEntrusted = true;
            entrust.AutoReEntrust = false;

            OTGroupEntrustInfo groupEntrustInfo = new OTGroupEntrustInfo();
            // The new record takes the new entrust number and starts at Await, the same as a first
            // stock order.
            groupEntrustInfo.EntrustNo = result.EntrustNo.ToString();
            groupEntrustInfo.GroupTradeID = entrust.GroupTradeID;
            groupEntrustInfo.EntrustCode = entrust.EntrustCode;
            groupEntrustInfo.ExchangeType = entrust.ExchangeType;

            groupEntrustInfo.EntrustAmount = entrustAmount;
            groupEntrustInfo.EntrustStatus = EntrustStatus.Await;
            groupEntrustInfo.EntrustDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
            groupEntrustInfo.EntrustPrice = entrustPrice;
            groupEntrustInfo.BSDirection = entrust.BSDirection;
            groupEntrustInfo.OCDirection = entrust.OCDirection;
            // PriceTick is copied from the old record here, while the futures re-entry does not
            // set it.
            groupEntrustInfo.PriceTick = entrust.PriceTick;
            groupEntrustInfo.AccountType = entrust.AccountType;
            return groupEntrustInfo;
        }

        /// <summary>
        /// 重新委托
        /// </summary>
        /// <param name="entrust"></param>
        /// <param name="newEntrust"></param>
        /// <returns></returns>
        public bool DoReEntrust(OTGroupEntrustInfo entrust, out OTGroupEntrustInfo newEntrust)
        {
            // newEntrust starts as null so an unlisted account type counts as failure. The futures
            // helper's bool result is ignored because its out value is null exactly when it
            // returns false.
            newEntrust = null;

            switch (entrust.AccountType)
            {
                case OptionGroupAccountType.Futures:
                    this.DoReFutuEntrust(entrust, out newEntrust);
                    break;
                case OptionGroupAccountType.Stock:
                    newEntrust = this.DoReStockEntrust(entrust);
                    break;
            }

            if (newEntrust != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 期货委托（参数：合约代码、交易所、方向、开平、价格、数量）
        /// </summary>
        /// <param name="contractCode"></param>
        /// <param name="exchangeType"></param>
        /// <param name="entrustBS"></param>
        /// <param name="futuDirection"></param>
        /// <param name="entrustPrice"></param>
        /// <param name="entrustAmount"></param>
        /// <returns></returns>
        public FutureEntrustResponse DoFutuEntrust(string contractCode, string exchangeType, EntrustBS entrustBS,
            FuturesDirection futuDirection, double entrustPrice, int entrustAmount)
        {
            // Builds a limit order on the futures account; the final true argument is passed to
            // FutuEntrust as given.
            FutureEntrustRequest req = new FutureEntrustRequest();
            req.ContractCode = contractCode;
            req.EntrustAmount = entrustAmount;
            req.ExchangeType = exchangeType;
            req.EntrustBS = entrustBS;
            req.FuturesDirection = futuDirection;
            req.EntrustPrice = entrustPrice;
            req.ModelID = "QC";

            // All futures hedge orders share these trigger details, and the account comes from the
            // container at call time.
            FutureEntrustResponse response = SELLAFENContext.EntrustData.FutuEntrust(req, new TriggerInfos(((OptionGroupTrade)this.Container).GetAccount(OptionGroupAccountType.Futures))
            {
                ModelId = "QC",
                StrategyID = "CombHedging",
                TriggerId = "OnFutuEntrust",
                TriggerInfo = "QC期权组合对冲期货下单",
            }, true);

            return response;
        }

        /// <summary>
        /// 股票委托（参数：股票代码、交易所、方向、价格、数量）
        /// </summary>
        /// <param name="stockCode"></param>
        /// <param name="exchangeType"></param>
        /// <param name="entrustBS"></param>
        /// <param name="entrustPrice"></param>
        /// <param name="entrustAmount"></param>
        /// <returns></returns>
        public StockEntrustResponse DoStockEntrust(string stockCode, string exchangeType, EntrustBS entrustBS,
            double entrustPrice, int entrustAmount)
        {
            // Stock orders carry no open/close side; the exchange code is passed straight through.
            StockEntrustRequest req = new StockEntrustRequest();
            req.StockCode = stockCode;
            req.ExchangeType = exchangeType;
            req.EntrustBS = entrustBS;
            req.EntrustPrice = entrustPrice;
            req.EntrustAmount = entrustAmount;
            req.ModelID = "QC";

            StockEntrustResponse response = SELLAFENContext.EntrustData.StockEntrust(req, new TriggerInfos(((OptionGroupTrade)this.Container).GetAccount(OptionGroupAccountType.Stock))
            {
                ModelId = "QC",
                StrategyID = "CombHedging",
                TriggerId = "OnStockEntrust",
                TriggerInfo = "QC期权组合对冲期权下单",
            }, true);

            return response;
        }

        /// <summary>
        /// 持仓变化
        /// </summary>
        /// <param name="nGroupID"></param>
        /// <param name="strCode"></param>
        /// <param name="eBS"></param>
        /// <param name="eOC"></param>
        /// <param name="nBusAdd"></param>
        /// <param name="nReSend"></param>
        private void UpdateHedgingHold(int nGroupID, string strCode, EntrustBS eBS, FuturesDirection eOC, int nBusAdd, int nReSend)
        {
            // Finds the group and then its hedging code by subject code. If either is missing, the
            // fill is not applied to any holding.
            OTGroupItem group = ((OptionGroupTrade)this.Container).GroupMonitorRegion.GroupManager.GroupsList.
                FirstOrDefault((p) => { return nGroupID == (int)p.GroupID; });
            if (group == null)
            {
                return;
            }

            var targetItem = group.GetHedgingUnderlyingCode()?.FirstOrDefault((p) => { return p.SubjectCode == strCode; });
            if (targetItem == null)
            {
                return;
            }

            // nBusAdd is the newly filled quantity and nReSend the quantity still unplaced after a
            // failed or skipped re-entry. The handlers pass 0 for nReSend when re-entry succeeded.
            targetItem.UpdateHedgingHold(eBS, eOC, nBusAdd, nReSend);
        }

        /// <summary>
        /// 保存持仓监控区文件
        /// </summary>
        public void Save()
        {
            // The file goes under the root path of the current stock account, so switching stock
            // accounts changes which hedging file is read and written.
            string account = ((OptionGroupTrade)this.Container).GetAccount(OptionGroupAccountType.Stock).AccountID;
            string tempfolder = System.IO.Path.Combine(((OptionGroupTrade)this.Container).GetRootPath(account), OTGroupConstant.HEDINGFILE);

            // Properties marked JsonIgnore (running list, selection, queue and commands) are left
            // out of the file.
            JsonHelper.Save(this, tempfolder);
        }

        /// <summary>
        /// 股票订单回报
        /// </summary>
        /// <param name="c"></param>
        private void OnStockEntrustReturn(StockEntrustQueryResponse c)
        {
            if (c == null)
            {
                return;
            }
            // Handling is deferred to the event queue as event 2 with a clone of the response,
            // rather than processed inside the caller's notification.
            StockEntrustQueryResponse req = c.Clone();

            this.EventQueue.AddEvent(2, req, this.HandleStockEntrustReturn);
        }

        /// <summary>
        /// 期货订单回报
        /// </summary>
        /// <param name="c"></param>
        private void OnFutuEntrustReturn(FutureEntrustQueryResponse c)
        {
            if (c == null)
            {
                return;
            }
            // Same deferral as for stock returns, routed to the futures handler.
            FutureEntrustQueryResponse req = c.Clone();

            this.EventQueue.AddEvent(2, req, this.HandleFutuEntrustReturn);
        }

        /// <summary>
        /// 期权订单回报
        /// </summary>
        /// <param name="c"></param>
        private void OnOptionEntrustReturn(OptionEntrustItem c)
        {
            if (c == null)
            {
                return;
            }

            OptionEntrustItem req = c.Clone();

            this.EventQueue.AddEvent(2, req, this.HandleOptionEntrustReturn);
        }

        /// <summary>
        /// Replays every entry of the container's futures entrust list as though it were a fresh
        /// return; used after a failed withdrawal and on load.
        /// </summary>
        private void ReloadFutuEntrusts()
        {
            // ToList takes the entries present at this moment, so the loop works on that list
            // rather than on the container's collection.
            var lst = ((OptionGroupTrade)this.Container).EntrustMonitorRegion.FutuEntrustInfos.ToList();
            if (lst != null)
            {
                foreach (var kv in lst)
                {
                    this.OnFutuEntrustReturn(kv);
                }

            }
        }

        private void ReloadStockEntrusts()
        {
            var lst = ((OptionGroupTrade)this.Container).EntrustMonitorRegion.StockEntrustInfos.ToList();
            if (lst != null)
            {
                foreach (var kv in lst)
                {
                    this.OnStockEntrustReturn(kv);
                }

            }
        }

        /// <summary>
        /// Futures entrusts are replayed first, then stock entrusts. Both only queue events, so the
        /// actual handling happens later on the queue.
        /// </summary>
        private void ReloadEntrusts()
        {
            this.ReloadFutuEntrusts();
            this.ReloadStockEntrusts();
        }

        /// <summary>
        /// The container's hedging settings region stops auto trading for the given group; the
        /// return handlers may pass a null group here if the group is no longer listed.
        /// </summary>
        private void StopAutoTrade(OTGroupItem groupItem)
        {
            ((OptionGroupTrade)this.Container).GroupHedgingSettingRegion.StopAllAutoTrade(groupItem);
        }

        /// <summary>
        /// Runs once the container is attached, and GroupHedgingInfos must already be loaded at
        /// that point. Only trades still Doing whose group still exists go back into the running
        /// list.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);

            // Auto start is always off after a load, whatever value was saved.
            this.IsAutoStart = false;

            foreach (OTGroupHedgingTradeCode groupHedgingTradeCode in this.GroupHedgingInfos)
            {
                if (OptionGroupArbStatus.Doing == groupHedgingTradeCode.HedgingStatus)
                {
                    OTGroupItem group = ((OptionGroupTrade)this.Container).GroupMonitorRegion.GroupManager.GroupsList.
                        FirstOrDefault((p) => { return groupHedgingTradeCode.GroupID == (int)p.GroupID; });

                    if (group != null)
                    {
                        // The hedging code object is looked up again from the group's current
                        // underlying list by subject code, so the running trade refers to the live
                        // object that DoWithDraw reads prices from.
                        groupHedgingTradeCode.HedgingUnderlyingCode = group.UnderlyingCodeInfos?.FirstOrDefault((p) => { return p.SubjectCode == groupHedgingTradeCode.HedgingCode; });
                        this.RunningGroupHedgingInfos.Add(groupHedgingTradeCode);
                    }
                }
            }

            // Replaying the current entrust lists lets the restored running trades catch up with
            // fills and withdrawals that happened while they were not tracked.
            this.ReloadEntrusts();

            // Starts the one-second timer that drives CheckAutoReEntrust; it is scheduled only
            // after the running list has been rebuilt.
            this.EventQueue.AddIntervalEvent(3, null, 1000, this.OnCheckInterval);
        }

        private Account StockAccount { get; set; }

        private Account FuturesAccount { get; set; }

        private Account StockOptionAccount { get; set; }

        /// <summary>
        /// Keeps one subscription per account type. Setting a new account cancels the previous
        /// account's subscription first, so returns from the old account stop arriving. Account
        /// types other than the three listed are ignored.
        /// </summary>
        public void SetAccount(Account account)
        {
            if (account.AccountType == OptionGroupAccountType.Stock)
            {
                // No cancel is needed on the first call for a type, because no account has been
                // stored yet.
                if (this.StockAccount != null)
                {
                    SELLAFENContext.EntrustData.CancelSubscriber(this.StockAccount.AccountID, this, SubscriberLevel.Middle);
                }

                // Subscribes this object at Middle level, matching the level used for cancelling.
                SELLAFENContext.EntrustData.AddSubscriber(account.AccountID, this, SubscriberLevel.Middle);

                this.StockAccount = account;
            }
            else if (account.AccountType == OptionGroupAccountType.Futures)
            {
                if (this.FuturesAccount != null)
                {
                    SELLAFENContext.EntrustData.CancelSubscriber(this.FuturesAccount.AccountID, this, SubscriberLevel.Middle);
                }

                SELLAFENContext.EntrustData.AddSubscriber(account.AccountID, this, SubscriberLevel.Middle);

                this.FuturesAccount = account;
            }
            else if (account.AccountType == OptionGroupAccountType.StockOption)
            {
                if (this.StockOptionAccount != null)
                {
                    SELLAFENContext.EntrustData.CancelSubscriber(this.StockOptionAccount.AccountID, this, SubscriberLevel.Middle);
                }

                SELLAFENContext.EntrustData.AddSubscriber(account.AccountID, this, SubscriberLevel.Middle);

                this.StockOptionAccount = account;
            }
        }

        /// <summary>
        /// Dispatches on the response's runtime type; any other QueryResponse type is ignored.
        /// </summary>
        public void UpdateResponse(QueryResponse response)
        {
            if (response is StockEntrustQueryResponse)
            {
                this.OnStockEntrustReturn((StockEntrustQueryResponse)response);
            }
            else if (response is FutureEntrustQueryResponse)
            {
                this.OnFutuEntrustReturn((FutureEntrustQueryResponse)response);
            }
            else if (response is OptionEntrustItem)
            {
                this.OnOptionEntrustReturn((OptionEntrustItem)response);
            }
        }

        /// <summary>
        /// Finds the first running trade holding a stock record with the returned entrust number,
        /// applies the return, and stops. The return right after each update also keeps Remove on
        /// the running list from disturbing the foreach.
        /// </summary>
        private void HandleStockEntrustReturn(OEventItem eventItem)
        {
            StockEntrustQueryResponse entrustReturn = eventItem.ParamInfo as StockEntrustQueryResponse;

            // A return whose number matches no running trade, such as one from a finished trade,
            // is dropped without a log.
            foreach (OTGroupHedgingTradeCode hedgingTrade in this.RunningGroupHedgingInfos)
            {
                OTGroupEntrustInfo groupEntrust = hedgingTrade.OTGroupEntrustInfos.FirstOrDefault((e) =>
                {
                    if (e.AccountType == OptionGroupAccountType.Stock)
                    {
                        return (e.EntrustNo == entrustReturn.EntrustNo.ToString());
                    }

                    return false;
                });

                if (groupEntrust != null)
                {
                    // The record's status is updated even for a trade already Done, before the
                    // early return.
                    groupEntrust.EntrustStatus = entrustReturn.EntrustStatus;

                    // A finished trade gets no further fill counting or re-entry.
                    if (OptionGroupArbStatus.Done == hedgingTrade.HedgingStatus)
                    {
                        return;
                    }

                    int businessAdd = 0;
                    int reEntrustAmount = 0;
                    // Fills are cumulative per order, so only the increase is added. Example: the
                    // record has 100 and the return reports 300, so 200 is added to the trade and
                    // the record becomes 300. A return with an equal or lower figure adds nothing.
                    if (groupEntrust.BusinessAmount < entrustReturn.BusinessAmount)
                    {
                        businessAdd = (entrustReturn.BusinessAmount - groupEntrust.BusinessAmount);
                        hedgingTrade.BusinessAmount += businessAdd;
                        groupEntrust.BusinessAmount = entrustReturn.BusinessAmount;
                    }

                    groupEntrust.EntrustNo = entrustReturn.EntrustNo.ToString();
                    // The trade is complete when its total fill across all its records reaches the
                    // first order's EntrustAmount. It is then marked Done, stamped and removed
                    // from the running list.
                    if (hedgingTrade.BusinessAmount >= hedgingTrade.EntrustAmount)
                    {
                        hedgingTrade.HedgingStatus = OptionGroupArbStatus.Done;
                        groupEntrust.EntrustStatus = EntrustStatus.Done;
                        hedgingTrade.EntrustStatus = groupEntrust.EntrustStatus;

                        hedgingTrade.FinishTime = DateTime.Now.ToString("yyyyMMdd HH:mm:ss");
                        // Removing during the foreach is allowed here only because the method
                        // returns right after.
                        this.RunningGroupHedgingInfos.Remove(hedgingTrade);
                    }
                    else
                    {
                        hedgingTrade.EntrustStatus = groupEntrust.EntrustStatus;
                        reEntrustAmount = groupEntrust.GetReEntrustAmount();
                        // A withdrawn order is placed again only when its record was flagged by an
                        // auto-re-entrust withdrawal and a remainder is left.
                        if (reEntrustAmount > 0 && groupEntrust.AutoReEntrust == true)
                        {
                            OTGroupEntrustInfo newEntrust = null;
                            if (this.DoReEntrust(groupEntrust, out newEntrust) == true)
                            {
                                hedgingTrade.OTGroupEntrustInfos.Add(newEntrust);
                                // A successful re-entry sets reEntrustAmount back to 0, so only
                                // the fill increase reaches UpdateHedgingHold. On failure the
                                // remainder is passed along, the trade becomes Failing and the
                                // group's auto trading stops.
                                reEntrustAmount = 0;
                            }
                            else
                            {
                                // The group is looked up only in this branch, because
                                // StopAutoTrade needs it only on failure.
                                hedgingTrade.HedgingStatus = OptionGroupArbStatus.Failing;

                                OTGroupItem group = ((OptionGroupTrade)this.Container).GroupMonitorRegion.GroupManager.GroupsList.
                                        FirstOrDefault((p) => { return hedgingTrade.GroupID == (int)p.GroupID; });

                                this.StopAutoTrade(group);
                            }
                        }
                    }

                    // Called for every matched return that did not stop early, including ones with
                    // no new fill, where both amounts can be 0.
                    this.UpdateHedgingHold(hedgingTrade.GroupID, hedgingTrade.HedgingCode, hedgingTrade.BSDirection, hedgingTrade.OCDirection, businessAdd, reEntrustAmount);

                    return;
                }
            }
        }

        /// <summary>
        /// Futures counterpart of HandleStockEntrustReturn, matching records by the FrontId,
        /// SessionId and OrderRef triple instead of an entrust number.
        /// </summary>
        private void HandleFutuEntrustReturn(OEventItem eventItem)
        {
            FutureEntrustQueryResponse entrustReturn = eventItem.ParamInfo as FutureEntrustQueryResponse;

            foreach (OTGroupHedgingTradeCode hedgingTrade in this.RunningGroupHedgingInfos)
            {
                // Any account type can match here. Only futures records store these keys, while
                // stock records leave them unset.
                OTGroupEntrustInfo groupEntrust = hedgingTrade.OTGroupEntrustInfos.FirstOrDefault((e) =>
                {
                    return (e.FrontId == entrustReturn.FrontId && e.SessionId == entrustReturn.SessionId &&
                        e.OrderRef == entrustReturn.OrderRef);
                });

                if (groupEntrust != null)
                {
                    groupEntrust.EntrustStatus = entrustReturn.EntrustStatus;
                    // The trade's status follows every return here, including returns for a trade
                    // already Done, whereas the stock handler updates it only in the unfinished
                    // branch.
                    hedgingTrade.EntrustStatus = entrustReturn.EntrustStatus;

                    if (OptionGroupArbStatus.Done == hedgingTrade.HedgingStatus)
                    {
                        return;
                    }

                    int businessAdd = 0;
                    int reEntrustAmount = 0;

                    if (groupEntrust.BusinessAmount < entrustReturn.BusinessAmount)
                    {
                        businessAdd = (entrustReturn.BusinessAmount - groupEntrust.BusinessAmount);
                        hedgingTrade.BusinessAmount += businessAdd;
                        groupEntrust.BusinessAmount = entrustReturn.BusinessAmount;
                    }

                    // The exchange's entrust number is first learned from returns. Storing it here
                    // lets DoFutuWithDraw include it in later withdrawal requests.
                    groupEntrust.EntrustNo = entrustReturn.EntrustNo;
                    if (hedgingTrade.BusinessAmount >= hedgingTrade.EntrustAmount)
                    {
                        hedgingTrade.HedgingStatus = OptionGroupArbStatus.Done;
                        groupEntrust.EntrustStatus = EntrustStatus.Done;
                        hedgingTrade.EntrustStatus = groupEntrust.EntrustStatus;

                        hedgingTrade.FinishTime = DateTime.Now.ToString("yyyyMMdd HH:mm:ss");
                        this.RunningGroupHedgingInfos.Remove(hedgingTrade);
                    }
                    else
                    {
                        // Re-entry follows the same rule as for stock: only a flagged record with
                        // a remainder, and a failure marks the trade Failing and stops the group.
                        reEntrustAmount = groupEntrust.GetReEntrustAmount();
                        if (reEntrustAmount > 0 && groupEntrust.AutoReEntrust == true)
                        {
                            OTGroupEntrustInfo newEntrust = null;
                            if (this.DoReEntrust(groupEntrust, out newEntrust) == true)
                            {
                                hedgingTrade.OTGroupEntrustInfos.Add(newEntrust);
                                reEntrustAmount = 0;
                            }
                            else
                            {
                                hedgingTrade.HedgingStatus = OptionGroupArbStatus.Failing;

                                OTGroupItem group = ((OptionGroupTrade)this.Container).GroupMonitorRegion.GroupManager.GroupsList.
                                FirstOrDefault((p) => { return hedgingTrade.GroupID == (int)p.GroupID; });

                                this.StopAutoTrade(group);
                            }
                        }
                    }

                    this.UpdateHedgingHold(hedgingTrade.GroupID, hedgingTrade.HedgingCode, hedgingTrade.BSDirection, hedgingTrade.OCDirection, businessAdd, reEntrustAmount);

                    return;
                }
            }
        }

        private void HandleOptionEntrustReturn(OEventItem eventItem)
        {
            // The parameter is cast to StockEntrustQueryResponse even though OnOptionEntrustReturn
            // queues an OptionEntrustItem, so such a return is ignored.
            StockEntrustQueryResponse entrustReturn = eventItem.ParamInfo as StockEntrustQueryResponse;
            if (entrustReturn == null)
            {
                return;
            }

            // Past the type check, matching and fill handling follow HandleStockEntrustReturn step
            // for step, including the return after each update.
            foreach (OTGroupHedgingTradeCode hedgingTrade in this.RunningGroupHedgingInfos)
            {
                OTGroupEntrustInfo groupEntrust = hedgingTrade.OTGroupEntrustInfos.FirstOrDefault((e) =>
                {
                    if (e.AccountType == OptionGroupAccountType.Stock)
                    {
                        return (e.EntrustNo == entrustReturn.EntrustNo.ToString());
                    }

                    return false;
                });

                if (groupEntrust != null)
                {
                    groupEntrust.EntrustStatus = entrustReturn.EntrustStatus;

                    if (OptionGroupArbStatus.Done == hedgingTrade.HedgingStatus)
                    {
                        return;
                    }

                    int businessAdd = 0;
                    int reEntrustAmount = 0;

                    if (groupEntrust.BusinessAmount < entrustReturn.BusinessAmount)
                    {
                        businessAdd = (entrustReturn.BusinessAmount - groupEntrust.BusinessAmount);
                        hedgingTrade.BusinessAmount += businessAdd;
                        groupEntrust.BusinessAmount = entrustReturn.BusinessAmount;
                    }

                    groupEntrust.EntrustNo = entrustReturn.EntrustNo.ToString();
                    if (hedgingTrade.BusinessAmount >= hedgingTrade.EntrustAmount)
                    {
                        hedgingTrade.HedgingStatus = OptionGroupArbStatus.Done;
                        groupEntrust.EntrustStatus = EntrustStatus.Done;
                        hedgingTrade.EntrustStatus = groupEntrust.EntrustStatus;

                        hedgingTrade.FinishTime = DateTime.Now.ToString("yyyyMMdd HH:mm:ss");
                        this.RunningGroupHedgingInfos.Remove(hedgingTrade);
                    }
                    else
                    {
                        // The trade's status takes the record's status only while the trade is
                        // unfinished.
                        hedgingTrade.EntrustStatus = groupEntrust.EntrustStatus;
                        reEntrustAmount = groupEntrust.GetReEntrustAmount();
                        if (reEntrustAmount > 0 && groupEntrust.AutoReEntrust == true)
                        {
                            OTGroupEntrustInfo newEntrust = null;
                            if (this.DoReEntrust(groupEntrust, out newEntrust) == true)
                            {
                                hedgingTrade.OTGroupEntrustInfos.Add(newEntrust);
                                reEntrustAmount = 0;
                            }
                            else
                            {
                                hedgingTrade.HedgingStatus = OptionGroupArbStatus.Failing;

                                OTGroupItem group = ((OptionGroupTrade)this.Container).GroupMonitorRegion.GroupManager.GroupsList.
                                    FirstOrDefault((p) => { return hedgingTrade.GroupID == (int)p.GroupID; });

                                this.StopAutoTrade(group);
                            }
                        }
                    }
                    this.UpdateHedgingHold(hedgingTrade.GroupID, hedgingTrade.HedgingCode, hedgingTrade.BSDirection, hedgingTrade.OCDirection, businessAdd, reEntrustAmount);
                    return;
                }
            }
        }

        /// <summary>
        /// Interval callback scheduled in SetContainer with a 1000 ms period; it ignores its event
        /// argument.
        /// </summary>
        private void OnCheckInterval(OEventItem eventItem)
        {
            this.CheckAutoReEntrust();
        }
    }
}
