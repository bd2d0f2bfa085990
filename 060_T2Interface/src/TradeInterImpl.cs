/*
 * Connects the option trading and quote services to ITradeInterface. It turns order, deal, hold
 * and fund pushes for the current operator into table rows and hands them to filter objects that
 * callers register by id, and it answers snapshot queries for markets, contracts, holds, exercise
 * and login. Each filter list has its own lock object, and a Get...List call registers at most one
 * filter per id, whose EventName the push handlers then invoke. Stop-loss orders go out as trade
 * commands: ReqCreateTradeCmd stores a CmdEntrustRel row under a request id, and the command
 * callbacks, serialized by the static Lock, update that row and turn finished commands into
 * synthetic order and deal reports that adjust strategy records in the database.
 * UpdateStrategyDBList and UpdateStrategyDBListSingle cut the records' chosen hold amounts down to
 * the real holds and then notify every id in EventList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.Business.Core.Services;
using CommonDataInterfaceCenter;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Hq;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Common.Extend;
using Prironor.DataModel.Request;
using Prironor.Business.Cmd.Services;
using Prironor.Common.Public;
using Prironor.DataModel.Common;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services.Detail;
using System.Threading;
using GALRONOR.DBAccess;
using BsModel = Prironor.Common.Utilities.OptionUtility;

namespace T2Interface
{
    /// <summary>
    /// One instance owns all the filter lists, EventList and the market and contract caches, each
    /// held in instance fields. The command-relation Lock and the two trimming locks are static, so
    /// they are shared by every instance.
    /// </summary>
    public class TradeInterImpl : ITradeInterface
    {

        /// <summary>
        /// Each constructed instance adds its own handlers to the ClientService events, and this
        /// class never removes them. Two instances would therefore each receive every push and each
        /// run its own filters.
        /// </summary>
        public TradeInterImpl()
        {
            // The order, deal and hold handlers compare a user key taken from the pushed data with
            // the current operator number and drop pushes that do not match.
            ClientService.GetInstance().OrderNotify += new Action<Prironor.DataModel.Rsponse.RspQryOrder>(HsResearchAdapter_OrderReceieved);
            ClientService.GetInstance().TradeNotify += new Action<Prironor.DataModel.Rsponse.RspQryBusiness>(HsResearchAdapter_BusinessReceieved);
            ClientService.GetInstance().RspQryHoldNotify += new Action<Prironor.DataModel.Rsponse.RspQryHold>(HsResearchAdapter_HoldReceieved);            
            ClientService.GetInstance().RspEntrustNotice += new Action<Prironor.DataModel.Rsponse.RspEntrust>(TradeInterImpl_RspEntrustNotice);
            ClientService.GetInstance().RspWithdrawNotice += new Action<Prironor.DataModel.Rsponse.RspWithdraw>(TradeInterImpl_RspWithdrawNotice);
            ClientService.GetInstance().SoptFundNotify += new Action<Prironor.DataModel.Rsponse.SpeedRspQryTradingAccountField, Prironor.DataModel.Common.UserBase>(TradeInterImpl_SoptFundNotify);
            ClientService.GetInstance().QuoteCommissionReceived += new Action<Prironor.DataModel.Rsponse.RspFutuAccountFares>(TradeInterImpl_QuoteCommissionReceived);
            ClientService.GetInstance().UserChangeNotify += new Action<Prironor.DataModel.Common.UserBase>(TradeInterImple_UserChangeNotify);
            // A zero TradeDate defers the command subscriptions until a login notice with CONFIRM
            // status; only in that case is the login handler hooked. Any other value wires the
            // command callbacks at once.
            if (PBoxContext.TradeDate == 0)
            {
                ClientService.GetInstance().RspLoginNotify += new Action<Prironor.DataModel.Common.UserBase, Prironor.Business.Core.Services.Detail.TaskPoolNotice, Prironor.DataModel.Common.UserStatus>(TradeInterImpl_RspLoginNotify);
            }
            else
            {
                // Each handler is removed before it is added. Delegates built from the same
                // instance and method compare equal, so this pairing leaves at most one
                // subscription per handler for this instance, even when the same wiring also runs
                // from the login handler.
                CMDService.GetInstance().OnRspQryCmdNotify -= new Action<TradeCmd>(this.OnRspQryCmd);
                CMDService.GetInstance().OnRspQryCmdNotify += new Action<TradeCmd>(this.OnRspQryCmd);
                CMDService.GetInstance().RspCreateTradeCmdNotify -= new Action<TradeCmd, int, bool>(this.OnCreateTradeCmdRsp);
                CMDService.GetInstance().RspCreateTradeCmdNotify += new Action<TradeCmd, int, bool>(this.OnCreateTradeCmdRsp);
                CMDService.GetInstance().RspActionTradeCmdNotify -= new Action<RspActionTradeCmdFeild>(this.OnActionTradeCmdRsp);
                CMDService.GetInstance().RspActionTradeCmdNotify += new Action<RspActionTradeCmdFeild>(this.OnActionTradeCmdRsp);
                CMDService.GetInstance().RspCmdRiskNotify -= new Action<TradeCmd, RiskType, string>(this.OnCmdCmdRiskRsp);
                CMDService.GetInstance().RspCmdRiskNotify += new Action<TradeCmd, RiskType, string>(this.OnCmdCmdRiskRsp);
                CMDService.GetInstance().RspCmdRunStautsNotify -= new Action<TradeCmd, int, string>(this.OnCmdRunStatusRsp);
                CMDService.GetInstance().RspCmdRunStautsNotify += new Action<TradeCmd, int, string>(this.OnCmdRunStatusRsp);
            }
        }

        /// <summary>
        /// Runs for every login notice, whatever the user. Only CONFIRM status wires the command
        /// callbacks, and because each pair removes before it adds, repeated CONFIRM notices still
        /// leave one subscription per handler.
        /// </summary>
        void TradeInterImpl_RspLoginNotify(UserBase user, TaskPoolNotice tpn, UserStatus status)
        {
            if (status == UserStatus.CONFIRM)
            {
                CMDService.GetInstance().OnRspQryCmdNotify -= new Action<TradeCmd>(this.OnRspQryCmd);
                CMDService.GetInstance().OnRspQryCmdNotify += new Action<TradeCmd>(this.OnRspQryCmd);
                CMDService.GetInstance().RspCreateTradeCmdNotify -= new Action<TradeCmd, int, bool>(this.OnCreateTradeCmdRsp);
                CMDService.GetInstance().RspCreateTradeCmdNotify += new Action<TradeCmd, int, bool>(this.OnCreateTradeCmdRsp);
                CMDService.GetInstance().RspActionTradeCmdNotify -= new Action<RspActionTradeCmdFeild>(this.OnActionTradeCmdRsp);
                CMDService.GetInstance().RspActionTradeCmdNotify += new Action<RspActionTradeCmdFeild>(this.OnActionTradeCmdRsp);
                CMDService.GetInstance().RspCmdRiskNotify -= new Action<TradeCmd, RiskType, string>(this.OnCmdCmdRiskRsp);
                CMDService.GetInstance().RspCmdRiskNotify += new Action<TradeCmd, RiskType, string>(this.OnCmdCmdRiskRsp);
                CMDService.GetInstance().RspCmdRunStautsNotify -= new Action<TradeCmd, int, string>(this.OnCmdRunStatusRsp);
                CMDService.GetInstance().RspCmdRunStautsNotify += new Action<TradeCmd, int, string>(this.OnCmdRunStatusRsp);
            }

        }

        #region 接口未实现
        public void SubAllHistoryEtfData()
        {
        }
        #endregion


        private void TradeInterImpl_QuoteCommissionReceived(RspFutuAccountFares obj)
        {
            if (obj.ErrorNo == 0)
            {

            }
        }

        /// <summary>
        /// 撤单回调
        /// </summary>
        /// <param name="obj"></param>
        private void TradeInterImpl_RspWithdrawNotice(Prironor.DataModel.Rsponse.RspWithdraw obj)
        {
            // Only failed withdraws (nonzero ErrorNo) are forwarded, and only to the
            // MainWndForHorizontalMenus target. Successful ones end here without a notice.
            if (obj.ErrorNo != 0)
            {
                UcfContext.EventAggregator.Publish<RspWithdraw>(obj, true, "", new string[] { "MainWndForHorizontalMenus" });
            }
        }

        /// <summary>
        /// 委托回调
        /// </summary>
        /// <param name="obj"></param>
        private void TradeInterImpl_RspEntrustNotice(Prironor.DataModel.Rsponse.RspEntrust obj)
        {
            // As with withdraws, only entrusts that report a nonzero ErrorNo are published to
            // MainWndForHorizontalMenus.
            if (obj.ErrorNo != 0)
            {
                UcfContext.EventAggregator.Publish<RspEntrust>(obj, true, "", new string[] { "MainWndForHorizontalMenus" });
            }
        }

        /// <summary>
        /// 用户改变后的事件
        /// </summary>
        /// <param name="user"></param>
        private void TradeInterImple_UserChangeNotify(UserBase user)
        {
            // Only a user of BusiType.OPTION triggers the notice. The payload is the fixed string
            // "UserBase", not the user object, so the receiver must fetch the user itself.
            if (user.BusiType == BusiType.OPTION)
            {
                UcfContext.EventAggregator.Publish<string>("UserBase", true, "", new string[] { "StrategicManagementViewModel" });
            }
        }

        #region 股指期货接口 -- 未实现
        public List<StockClosePriceInfo> GetStockCloseList(string code, string exchange, int count, int minitueOrDay)
        {
            return new List<StockClosePriceInfo>();
        }
        #endregion

        #region 委托接口回调
        private void HsResearchAdapter_OrderReceieved(Prironor.DataModel.Rsponse.RspQryOrder obj)
        {
            // currentTradeLoginOperator is called twice here. When there is no operator, the
            // comparison name falls back to an empty string instead of throwing.
            var currentUserName = CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo;
            string userName = RspQryOrderEx.GetUserKey(obj);
            if (userName == currentUserName)
            {
                // The EventName callbacks run while _entrustLock is held. A registration through
                // GetOptionTradeEntrustList on another thread waits until every filter has been
                // called for this push.
                lock (_entrustLock)
                {
                    // The conversion runs once per push, so every registered filter receives the
                    // same CommonEntrustTable instance. A filter that changes the row changes it
                    // for the filters after it.
                    CommonEntrustTable newX = ResearchConvert.ConvertToEntrustTable(obj);
                    foreach (var f in _entrustTableFilters)
                    {
                        if (f.EventName != null)
                            f.EventName(newX);
                    }
                }
            }
        }

        /// <summary>
        /// Shared by this push handler and GetOptionTradeEntrustList; both take it before touching
        /// _entrustTableFilters.
        /// </summary>
        private object _entrustLock = new object();//上锁的，操作list要同步
        /// <summary>
        /// Holds one filter per id, added by GetOptionTradeEntrustList. Nothing in this class
        /// removes filters, so a registered id keeps receiving rows for the life of the instance.
        /// </summary>
        private List<CommonOptionEnturstTableFilter> _entrustTableFilters =
        new List<CommonOptionEnturstTableFilter>();//委托列表数据过滤器 

        #endregion


        #region 成交接口回调
        /// <summary>
        /// Same pattern as the order handler: the operator check, then one converted deal row
        /// handed to every deal filter under _dealLock.
        /// </summary>
        private void HsResearchAdapter_BusinessReceieved(Prironor.DataModel.Rsponse.RspQryBusiness obj)
        {
            var currentUserName = CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo;
            string userName = RspQryBusinessEx.GetUserKey(obj);
            if (userName == currentUserName)
            {
                lock (_dealLock)
                {
                    // One conversion is shared by all deal filters, so they all see the same row
                    // object.
                    CommonDealTable newX = ResearchConvert.ConvertToDealTable(obj);
                    foreach (var f in _dealTableFilters)
                    {
                        if (f.EventName != null)
                            f.EventName(newX);
                    }
                }
            }
        }
        /// <summary>
        /// Taken by this handler and by GetOptionTradeDealList, the only places that touch
        /// _dealTableFilters.
        /// </summary>
        private object _dealLock = new object();//上锁的，操作list要同步
        /// <summary>
        /// One filter per id, added by GetOptionTradeDealList and never removed here.
        /// </summary>
        private List<CommonOptionDealTableFilter> _dealTableFilters = new List<CommonOptionDealTableFilter>();//成交列表数据过滤器
        #endregion

        #region 持仓接口回调
        private void HsResearchAdapter_HoldReceieved(Prironor.DataModel.Rsponse.RspQryHold obj)
        {
            var currentUserName = CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo;
            string userName = RspQryHoldEx.GetUserKey(obj);
            // As in the hold lists, only the account's options (product type '7').
            if (userName == currentUserName && obj.ProductType == '7')
            {
                lock (_holdLock)
                {
                    CommonHoldTable newX = ResearchConvert.ConvertToHoldTable(obj);
                    // A hold that converts to null ends the handler before any filter is called or
                    // any strategy is updated. The return inside the lock block still releases
                    // _holdLock.
                    if (newX == null)
                    { 
                        return; 
                    }
                    foreach (var f in _holdTableFilters)
                    {
                        if (f.EventName != null)
                            f.EventName(newX);
                    }

                    // Strategy amounts are re-trimmed only when the whole hold is available, that
                    // is, when EnableAmount equals HoldAmount. This runs inside _holdLock and then
                    // takes signSingle, so the lock order is _holdLock before signSingle.
                    if (newX.EnableAmount == newX.HoldAmount)
                    {
                        UpdateStrategyDBListSingle(newX);
                    }
                }
            }
        }

        /// <summary>
        /// Guards _holdTableFilters between this handler and GetOptionTradeHoldList.
        /// </summary>
        private object _holdLock = new object();//上锁的，操作list要同步
        /// <summary>
        /// One filter per id, registered by GetOptionTradeHoldList. GetOptionRightTradeHoldList
        /// does not register here.
        /// </summary>
        private List<CommonOptionHoldTableFilter> _holdTableFilters = new List<CommonOptionHoldTableFilter>();//持仓列表数据过滤器

        /// <summary>
        /// 单个合约操作后止损策略选中持仓数量动态更新
        /// </summary>
        /// <param name="hold"></param>
        private static object signSingle = new object();
        /// <summary>
        /// Brings the chosen hold amounts of strategy records for one contract back in line with
        /// its real hold. It builds the real hold for one code-and-direction key, groups the
        /// matching records into priority and non-priority lists in strategy order, and cuts
        /// records from the end of each list until the sums fit. It then saves the changed records
        /// in one batch and notifies every id in EventList.
        /// </summary>
        private void UpdateStrategyDBListSingle(CommonHoldTable hold)
        {
            // signSingle is static, so calls on all instances run one at a time.
            // UpdateStrategyDBList uses the separate static sign object, so the two methods can
            // run at the same time.
            lock (signSingle)
            {
                Dictionary<string, int> map = new Dictionary<string, int>();//存储修单合约真实的持仓量optioncode_bs
                // OptholdType '0' produces only the buy key, using this hold's EnableAmount. Any
                // other type produces only the sell key, using the enable amounts of the holds
                // found again with types '1' and '2', added together. Example: holds of 3 and 4
                // for contract X give the sell key of X the value 7.
                if (hold.OptholdType == '0')
                {
                    string key2 = hold.OptionCode + "-" + ((int)EntrustBS.ENTRUST_BS_BUY).ToString();//合约委托方向: 1-买   2- 卖
                    map.Add(key2, hold.EnableAmount);
                }
                else
                {
                    int bsBusHold2 = 0, bsDanggro2 = 0;
                    // A hold that cannot be found counts as 0 in the sum, so with neither found
                    // the sell key maps to 0 and all matching records are cut.
                    CommonHoldTable test2 = GetOptionTradeHoldSingle(hold.OptionCode, '1');
                    if (test2 != null)
                    {
                        bsBusHold2 = test2.EnableAmount;
                    }

                    CommonHoldTable test22 = GetOptionTradeHoldSingle(hold.OptionCode, '2');
                    if (test22 != null)
                    {
                        bsDanggro2 = test22.EnableAmount;
                    }
                    string yumai2 = hold.OptionCode + "-" + ((int)EntrustBS.ENTRUST_BS_SELL).ToString();//合约委托方向: 1-买   2- 卖
                    map.Add(yumai2, bsBusHold2 + bsDanggro2);
                }

                // Records with a nonzero is_priority go into priorityMap and priorityAmountMap;
                // records with zero go into the maps ending in T. Each list keeps the order in
                // which LoadStrategyListByCreateTimeAsc returned the strategies, and every
                // trimming loop walks its list from the end.
                Dictionary<string, List<StrategyRecord>> priorityMap = new Dictionary<string, List<StrategyRecord>>();//做单的列表
                Dictionary<string, int> priorityAmountMap = new Dictionary<string, int>();//做单的数量
                Dictionary<string, List<StrategyRecord>> priorityMapT = new Dictionary<string, List<StrategyRecord>>();//据单的所有数量
                Dictionary<string, int> priorityAmountMapT = new Dictionary<string, int>();//据单的所有数量
                // Only the current operator's strategies are read, and every one is checked for
                // records of this contract.
                List<Strategy> strategys = ClientStrategyCRUD.LoadStrategyListByCreateTimeAsc(CommonFields.currentTradeLoginOperator().OperatorNo);

                foreach (Strategy strategy in strategys)
                {
                    // Records and hedges are read per strategy and per contract, so each strategy
                    // costs two database reads.
                    List<StrategyRecord> records = ClientStrategyCRUD.SelectStrategyRecordsByStrategyIdAndOptionCode(strategy.strategy_id, hold.OptionCode);
                    List<StrategyRecordHedge> recordsHedges = ClientStrategyCRUD.SelectStrategyRecordHedgesByStrategyIdAndOptionCode(strategy.strategy_id, hold.OptionCode);
                    Dictionary<string, StrategyRecordHedge> recordsHedgesMap = new Dictionary<string, StrategyRecordHedge>();//存储状态码optioncode_bs
                    foreach (StrategyRecordHedge record in recordsHedges)
                    {
                        // Dictionary.Add throws ArgumentException if a strategy has two hedges
                        // with the same code and direction, which aborts the whole update before
                        // anything is saved.
                        recordsHedgesMap.Add(record.option_code + "-" + record.entrust_bs, record);
                    }

                    foreach (var data in records)
                    {
                        // The real amount is the chosen amount minus the chosen amount of the
                        // hedge in the opposite direction. Example: a buy record choosing 10 with
                        // a sell hedge choosing 3 gets 7; with no such hedge it stays 10.
                        int realHoldAmount = data.choose_hold_amount;
                        //合约委托方向要和原始委托方向相反
                        int bs = (int)EntrustBS.ENTRUST_BS_BUY;
                        if (data.entrust_bs == (int)EntrustBS.ENTRUST_BS_BUY)
                        {
                            bs = (int)EntrustBS.ENTRUST_BS_SELL;
                        }
                        if (recordsHedgesMap.ContainsKey(data.option_code + "-"+ bs))
                        {
                            realHoldAmount = data.choose_hold_amount - recordsHedgesMap[data.option_code + "-" + bs].choose_hold_amount;
                        }
                        // The value is stored on the record object itself, because the trimming
                        // loops below read it from the record rather than recomputing it.
                        data.real_hold_amount = realHoldAmount;//需要用完后清掉
                        string key = data.option_code + "-" + data.entrust_bs;//合约委托方向: 1-买   2- 卖
                        // Records of the other direction are skipped, because only the hold of
                        // this direction was loaded.
                        if (!map.ContainsKey(key))
                        {
                            continue;
                        }
                        List<StrategyRecord> tStrategyRrecords = new List<StrategyRecord>();
                        int tNewVal = 0;
                        // Both branches do the same accumulation into different map pairs. An
                        // existing key gets the record appended to its list and realHoldAmount
                        // added to its sum; a new key starts with a one-record list and that
                        // record's amount.
                        if (data.is_priority == 0)
                        {
                            if (priorityMapT.ContainsKey(key))
                            {
                                tNewVal = priorityAmountMapT[key];
                                tStrategyRrecords = priorityMapT[key];
                                tStrategyRrecords.Add(data);
                                tNewVal = tNewVal + realHoldAmount;
                                priorityMapT[key] = tStrategyRrecords;
                                priorityAmountMapT[key] = tNewVal;
                            }
                            else
                            {
                                tStrategyRrecords.Add(data);
                                tNewVal = tNewVal + realHoldAmount;
                                priorityMapT.Add(key, tStrategyRrecords);
                                priorityAmountMapT.Add(key, tNewVal);
                            }
                        }
                        else
                        {
                            if (priorityMap.ContainsKey(key))
                            {
                                tNewVal = priorityAmountMap[key];
                                tStrategyRrecords = priorityMap[key];
                                tStrategyRrecords.Add(data);
                                tNewVal = tNewVal + realHoldAmount;
                                priorityMap[key] = tStrategyRrecords;
                                priorityAmountMap[key] = tNewVal;
                            }
                            else
                            {
                                tStrategyRrecords.Add(data);
                                tNewVal = tNewVal + realHoldAmount;
                                priorityMap.Add(key, tStrategyRrecords);
                                priorityAmountMap.Add(key, tNewVal);
                            }
                        }
                    }
                }


                // Collects each record whose choose_hold_amount has been lowered. A record sits in
                // exactly one list under one key, so it is added at most once.
                List<StrategyRecord> tList = new List<StrategyRecord>();//需要更新的
                // Priority records claim the real hold first, and whatever is left goes to
                // non-priority records. Example: hold 10 and a priority sum of 4 leave 6.
                // Non-priority records C 5 and D 7 sum to 12, which is 6 too many, so the walk
                // from the end lowers D by 6 and stops, leaving C 5 plus D 1, which is 6.
                foreach (var key in map)
                {
                    if (priorityAmountMap.ContainsKey(key.Key) || priorityAmountMapT.ContainsKey(key.Key))
                    {
                        int holdAmount = key.Value;
                        if (priorityAmountMap.ContainsKey(key.Key))
                        {
                            int priority = priorityAmountMap[key.Key];
                            // A priority sum equal to the hold counts as fitting and leaves 0 for
                            // the non-priority records.
                            if (priority <= holdAmount)
                            {
                                holdAmount = holdAmount - priority;
                            }
                            else
                            {
                                // When priority records alone exceed the hold, every non-priority
                                // record with a positive real amount first loses all of it. The
                                // priority list is then cut from its end by the excess. Example:
                                // hold 10, priority A 6 and B 8 give an excess of 4, so B loses 4
                                // and A keeps 6, which totals 10.
                                if (priorityAmountMapT.ContainsKey(key.Key))
                                {
                                    if (priorityAmountMapT[key.Key] > 0)
                                    {
                                        List<StrategyRecord> TList = priorityMapT[key.Key];
                                        for (int i = TList.Count - 1; i >= 0; i--)
                                        {
                                            StrategyRecord TTemp = TList[i];
                                            if (TTemp.real_hold_amount > 0)
                                            {
                                                // Subtracting the whole real amount leaves
                                                // choose_hold_amount equal to the opposite-direction
                                                // hedge amount, or 0 when the record had no hedge.
                                                TTemp.choose_hold_amount = TTemp.choose_hold_amount - TTemp.real_hold_amount;//此处是真实的持仓量
                                                tList.Add(TTemp);
                                            }
                                        }
                                    }
                                }

                                int newHoldAmount = priority - holdAmount;
                                List<StrategyRecord> mapList = priorityMap[key.Key];
                                // Walks from the last record, so records from strategies later in
                                // the load order are cut first. A record whose real amount fits
                                // inside the remaining excess loses all of it and the walk goes
                                // on; otherwise it loses only the remaining excess and the walk
                                // ends.
                                for (int i = mapList.Count - 1; i >= 0; i--)
                                {
                                    if (newHoldAmount == 0)
                                    {
                                        break;
                                    }
                                    StrategyRecord temp = mapList[i];
                                    if (temp.real_hold_amount <= newHoldAmount)
                                    {
                                        temp.choose_hold_amount = temp.choose_hold_amount - temp.real_hold_amount;
                                        tList.Add(temp);
                                        newHoldAmount = newHoldAmount - temp.real_hold_amount;
                                    }
                                    else
                                    {
                                        temp.choose_hold_amount = temp.choose_hold_amount - newHoldAmount;
                                        tList.Add(temp);
                                        break;
                                    }
                                }

                                // Skips the non-priority step for this key, because those records
                                // were already cut above.
                                continue;
                            }
                        }

                        // Reached when there is no priority group for the key or its sum fit.
                        // holdAmount is then what remains after the priority records.
                        if (priorityAmountMapT.ContainsKey(key.Key))
                        {
                            int tPriority = priorityAmountMapT[key.Key];
                            // Non-priority records are cut only when their sum exceeds the
                            // remaining hold. An equal or smaller sum leaves every record
                            // unchanged.
                            if (holdAmount < tPriority)
                            {
                                int newHoldAmount = tPriority - holdAmount;
                                List<StrategyRecord> mapList = priorityMapT[key.Key];
                                for (int i = mapList.Count - 1; i >= 0; i--)
                                {
                                    if (newHoldAmount == 0)
                                    {
                                        break;
                                    }
                                    StrategyRecord temp = mapList[i];
                                    if (temp.real_hold_amount <= newHoldAmount)
                                    {
                                        temp.choose_hold_amount = temp.choose_hold_amount - temp.real_hold_amount;
                                        tList.Add(temp);
                                        newHoldAmount = newHoldAmount - temp.real_hold_amount;
                                    }
                                    else
                                    {
                                        temp.choose_hold_amount = temp.choose_hold_amount - newHoldAmount;
                                        tList.Add(temp);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Only changed records are written, in a single batch call. With nothing changed
                // the database is not touched.
                if (tList.Count > 0)
                {
                    ClientStrategyCRUD.updateStrategyRecordsChooseAmount(tList);
                }
                // Every id in EventList gets the needUpdateStrategyHold notice, even when nothing
                // changed. Iterating over a copy lets ids be added or removed while the notices go
                // out.
                List<string> list = new List<string>(this.EventList);
                foreach (var item in list)
                {
                    UcfContext.EventAggregator.Publish<string>("", true, "needUpdateStrategyHold", new string[] { item });
                }
            }
        }

        /// <summary>
        /// 查询后止损策略选中的持仓量动态更新
        /// </summary>
        private static object sign = new object();
        /// <summary>
        /// Performs the same trimming as UpdateStrategyDBListSingle, but over all option holds and
        /// every record of each strategy. In this class its only caller is the first
        /// GetOptionTradeHoldList call of an instance.
        /// </summary>
        private void UpdateStrategyDBList()
        {
            // sign is static and separate from signSingle, so this full pass and a single-contract
            // pass can overlap.
            lock (sign)
            {
                List<CommonHoldInfo> holds = GetOptionHold();
                Dictionary<string, int> map = new Dictionary<string, int>();//存储修单合约真实的持仓量optioncode_bs
                // Holds with OptholdType '0' add HoldAmount, not EnableAmount, under the buy key,
                // and all other types add it under the sell key. Several holds on one key are
                // summed. Example: two sell-side holds of 2 and 5 on contract X give 7.
                foreach (var hold in holds)
                {
                    if (hold.OptholdType == '0')
                    {
                        string key = hold.OptionCode + "-" + ((int)EntrustBS.ENTRUST_BS_BUY).ToString();//合约委托方向: 1-买   2- 卖
                        int mapVal = 0;
                        if (map.ContainsKey(key))
                        {
                            mapVal = map[key];
                            mapVal = mapVal + hold.HoldAmount;
                            map[key] = mapVal;

                        }
                        else
                        {
                            mapVal = mapVal + hold.HoldAmount;
                            map.Add(key, mapVal);
                        }
                    }
                    else
                    {
                        string key = hold.OptionCode + "-" + ((int)EntrustBS.ENTRUST_BS_SELL).ToString();//合约委托方向: 1-买   2- 卖
                        int mapVal = 0;
                        if (map.ContainsKey(key))
                        {
                            mapVal = map[key];
                            mapVal = mapVal + hold.HoldAmount;
                            map[key] = mapVal;

                        }
                        else
                        {
                            mapVal = mapVal + hold.HoldAmount;
                            map.Add(key, mapVal);
                        }
                    }

                }



                Dictionary<string, List<StrategyRecord>> priorityMap = new Dictionary<string, List<StrategyRecord>>();//做单的列表
                Dictionary<string, int> priorityAmountMap = new Dictionary<string, int>();//做单的数量
                Dictionary<string, List<StrategyRecord>> priorityMapT = new Dictionary<string, List<StrategyRecord>>();//据单的所有数量
                Dictionary<string, int> priorityAmountMapT = new Dictionary<string, int>();//据单的所有数量
                List<Strategy> strategys = ClientStrategyCRUD.LoadStrategyListByCreateTimeAsc(CommonFields.currentTradeLoginOperator().OperatorNo);

                // Reads the strategies in the same order as the single-contract pass, so the same
                // records are cut first in both.
                foreach (Strategy strategy in strategys)
                {
                    // Loads every record and hedge of the strategy rather than one contract's, so
                    // records for all contracts enter the maps.
                    List<StrategyRecord> records = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(strategy.strategy_id);
                    List<StrategyRecordHedge> recordsHedges = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(strategy.strategy_id);
                    Dictionary<string, StrategyRecordHedge> recordsHedgesMap = new Dictionary<string, StrategyRecordHedge>();//存储状态码optioncode_bs
                    foreach (StrategyRecordHedge record in recordsHedges)
                    {
                        // As in the single pass, a strategy with two hedges on the same code and
                        // direction makes Dictionary.Add throw.
                        recordsHedgesMap.Add(record.option_code + "-" + record.entrust_bs, record);
                    }

                    foreach (var data in records)
                    {
                        int realHoldAmount = data.choose_hold_amount;
                        //合约委托方向要和原始委托方向相反
                        int bs = (int)EntrustBS.ENTRUST_BS_BUY;
                        if (data.entrust_bs == (int)EntrustBS.ENTRUST_BS_BUY)
                        {
                            bs = (int)EntrustBS.ENTRUST_BS_SELL;
                        }
                        // The real amount is computed exactly as in the single pass: the chosen
                        // amount minus the opposite-direction hedge amount, if there is one.
                        if (recordsHedgesMap.ContainsKey(data.option_code +"-"+bs))
                        {
                            realHoldAmount = data.choose_hold_amount - recordsHedgesMap[data.option_code + "-"+ bs].choose_hold_amount;
                        }
                        data.real_hold_amount = realHoldAmount;//需要用完后清掉
                        string key = data.option_code + "-" + data.entrust_bs;//合约委托方向: 1-买   2- 卖
                        // A record whose code and direction has no hold adds that key with 0, so
                        // the trimming below cuts it. With a hold of 0, each record with a
                        // positive real amount is lowered to its hedge amount.
                        if (!map.ContainsKey(key))
                        {
                            map.Add(key, 0);
                        }
                        List<StrategyRecord> tStrategyRrecords = new List<StrategyRecord>();
                        int tNewVal = 0;
                        if (data.is_priority == 0)
                        {
                            if (priorityMapT.ContainsKey(key))
                            {
                                tNewVal = priorityAmountMapT[key];
                                tStrategyRrecords = priorityMapT[key];
                                tStrategyRrecords.Add(data);
                                tNewVal = tNewVal + realHoldAmount;
                                priorityMapT[key] = tStrategyRrecords;
                                priorityAmountMapT[key] = tNewVal;
                            }
                            else
                            {
                                tStrategyRrecords.Add(data);
                                tNewVal = tNewVal + realHoldAmount;
                                priorityMapT.Add(key, tStrategyRrecords);
                                priorityAmountMapT.Add(key, tNewVal);
                            }
                        }
                        else 
                        {
                            if (priorityMap.ContainsKey(key))
                            {
                                tNewVal = priorityAmountMap[key];
                                tStrategyRrecords = priorityMap[key];
                                tStrategyRrecords.Add(data);
                                tNewVal = tNewVal + realHoldAmount;
                                priorityMap[key] = tStrategyRrecords;
                                priorityAmountMap[key] = tNewVal;
                            }
                            else
                            {
                                tStrategyRrecords.Add(data);
                                tNewVal = tNewVal + realHoldAmount;
                                priorityMap.Add(key, tStrategyRrecords);
                                priorityAmountMap.Add(key, tNewVal);
                            }
                        }
                    }
                }


                // The loop below matches the single-contract version step for step. Here it covers
                // every key in map, including the zero-hold keys added for records without a hold.
                List<StrategyRecord> tList = new List<StrategyRecord>();//需要更新的
                foreach (var key in map)
                {
                    if (priorityAmountMap.ContainsKey(key.Key) || priorityAmountMapT.ContainsKey(key.Key))
                    {
                        int holdAmount = key.Value;
                        if (priorityAmountMap.ContainsKey(key.Key))
                        {
                            int priority = priorityAmountMap[key.Key];
                            if (priority <= holdAmount)
                            {
                                holdAmount = holdAmount - priority;
                            }
                            else
                            {
                                if (priorityAmountMapT.ContainsKey(key.Key))
                                {
                                    if (priorityAmountMapT[key.Key] > 0)
                                    {
                                        List<StrategyRecord> TList = priorityMapT[key.Key];
                                        for (int i = TList.Count - 1; i >= 0; i--)
                                        {
                                            StrategyRecord TTemp = TList[i];
                                            if (TTemp.real_hold_amount > 0)
                                            {
                                                TTemp.choose_hold_amount = TTemp.choose_hold_amount - TTemp.real_hold_amount;//此处是真实的持仓量
                                                tList.Add(TTemp);
                                            }
                                        }
                                    }
                                }

                                int newHoldAmount = priority - holdAmount;
                                List<StrategyRecord> mapList = priorityMap[key.Key];
                                for (int i = mapList.Count - 1; i >= 0; i--)
                                {
                                    if (newHoldAmount == 0)
                                    {
                                        break;
                                    }
                                    StrategyRecord temp = mapList[i];
                                    if (temp.real_hold_amount <= newHoldAmount)
                                    {
                                        temp.choose_hold_amount = temp.choose_hold_amount - temp.real_hold_amount;
                                        tList.Add(temp);
                                        newHoldAmount = newHoldAmount - temp.real_hold_amount;
                                    }
                                    else
                                    {
                                        temp.choose_hold_amount = temp.choose_hold_amount - newHoldAmount;
                                        tList.Add(temp);
                                        break;
                                    }
                                }

                                continue;
                            }
                        }

                        if (priorityAmountMapT.ContainsKey(key.Key))
                        {
                            int tPriority = priorityAmountMapT[key.Key];
                            if (holdAmount < tPriority)
                            {
                                int newHoldAmount = tPriority - holdAmount;
                                List<StrategyRecord> mapList = priorityMapT[key.Key];
                                for (int i = mapList.Count - 1; i >= 0; i--)
                                {
                                    if (newHoldAmount == 0)
                                    {
                                        break;
                                    }
                                    StrategyRecord temp = mapList[i];
                                    if (temp.real_hold_amount <= newHoldAmount)
                                    {
                                        temp.choose_hold_amount = temp.choose_hold_amount - temp.real_hold_amount;
                                        tList.Add(temp);
                                        newHoldAmount = newHoldAmount - temp.real_hold_amount;
                                    }
                                    else
                                    {
                                        temp.choose_hold_amount = temp.choose_hold_amount - newHoldAmount;
                                        tList.Add(temp);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Only lowered records are saved, in one batch.
                if (tList.Count > 0)
                {
                    ClientStrategyCRUD.updateStrategyRecordsChooseAmount(tList);
                }
                // As in the single pass, every registered id is notified even when no record
                // changed.
                List<string> list= new List<string>(this.EventList);
                foreach (var item in list)
                {
                    UcfContext.EventAggregator.Publish<string>("", true, "needUpdateStrategyHold", new string[] { item });
                }
            }
        }
        #endregion

        /// <summary>
        /// 资金回调
        /// </summary>
        /// <param name="fund"></param>
        /// <param name="user"></param>
        private void TradeInterImpl_SoptFundNotify(SpeedRspQryTradingAccountField fund, Prironor.DataModel.Common.UserBase user)
        {
            // Unlike the other push handlers, the current operator number is compared with
            // user.AccountID passed alongside the fund, not with a key read from the fund data.
            var userId = (CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo);
            if (userId == user.AccountID)
            {
                // Filters are called while _assertLock is held, so GetOptionAsset registrations
                // wait until all filters have run.
                lock (_assertLock)
                {
                    foreach (var item in _assertTablefilters)
                    {
                        if (item.EventName != null)
                        {
                            // ConvertToOptionAsset runs once per filter, so each filter gets its
                            // own asset object for the same fund.
                            item.EventName(ResearchConvert.ConvertToOptionAsset(fund));
                        }
                    }
                }
            }
        }



        /// <summary>
        /// 查询结算期货手续费
        /// </summary>
        /// <param name="user"></param>
        public void QryQuoteCommissionByUser(UserBase user)
        {
            // Sends one commission query per underlying, each for the first market code whose
            // UnderlyingCode equals the underlying's SubjectCode.
            var unders = PublicDataService.GetInstance().GetUnderlyingCodes();
            var codes = PublicDataService.GetInstance().GetAllMarketCode();

            foreach (var under in unders)
            {
                var code = codes.Where(c => c.UnderlyingCode == under.SubjectCode).FirstOrDefault();

                var req = new ReqAccountFares
                {
                    FutuCode = code.Code,
                    ExchangeType = code.ExchangeType,
                    FutucodeType = code.HqTypeCode
                };
                ClientService.GetInstance().QryQuoteCommission(req, user);
            }
        }


        /// <summary>
        /// 根据差值，调整止损策略的选中持仓
        /// </summary>
        /// <param name="strategys"></param>
        /// <param name="diffVal"></param>
        /// <param name="optionCode"></param>
        /// <param name="entrustBs"></param>
        /// <returns></returns>
        private int UpdateStrategyChooseHoldMount(List<Strategy> strategys, int diffVal, string optionCode, string entrustBs)
        {
            // A zero or negative difference needs no cut, and with no strategy left there is
            // nothing to cut. Either ends the recursion.
            if (diffVal <= 0 || strategys.Count == 0)
            {
                return 0;
            }
            // Works from the end of the list. The last strategy's record for this contract and
            // direction absorbs as much of diffVal as it can, that strategy is removed from the
            // caller's own list, and the rest recurses. Example: diffVal 5 with a last record
            // choosing 3 sets it to 0 and leaves 2; the next record choosing 4 drops to 2. Every
            // path returns 0.
            int lastIndex = strategys.Count - 1;
            // entrust_bs is matched through its string form against entrustBs, and only the first
            // matching record of the strategy is adjusted.
            StrategyRecord record = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(strategys[lastIndex].strategy_id).Where(item => item.option_code.Equals(optionCode) && item.entrust_bs.ToString().Equals(entrustBs)).FirstOrDefault();

            // When the last strategy has no record for this contract and direction, it is dropped
            // and the earlier strategies are tried.
            if (record != null)
            {
                // The old amount is kept because the record is zeroed before diffVal is reduced by
                // it.
                int tempSourceVal = record.choose_hold_amount;
                if (record.choose_hold_amount >= diffVal)
                {
                    record.choose_hold_amount = record.choose_hold_amount - diffVal;
                    // Each change is saved at once, one update per record, so a partial cut is
                    // already stored if a later step fails.
                    ClientStrategyCRUD.updateStrategyRecordByRecordId(record);
                    return 0;
                }
                else
                {
                    record.choose_hold_amount = 0;
                    ClientStrategyCRUD.updateStrategyRecordByRecordId(record);
                    strategys.RemoveAt(lastIndex);
                    diffVal = diffVal - tempSourceVal;
                    return this.UpdateStrategyChooseHoldMount(strategys, diffVal, optionCode, entrustBs);

                }
            }

            strategys.RemoveAt(lastIndex);
            return this.UpdateStrategyChooseHoldMount(strategys, diffVal, optionCode, entrustBs);
        }

        /// <summary>
        /// Holds one QuoteSubscriber per source id and stays null until the first GetHqSuber call.
        /// </summary>
        public List<QuoteSubscriber> SuberList;
        private AutoResetEvent WaitEvent = new AutoResetEvent(false);
        /// <summary>
        /// GetAllOptionMarketByFilter and GetAllSecMarket queue their subscription work on this
        /// scheduler. In this class GetHqSuber is reached only through those queued actions.
        /// </summary>
        private SingleThreadQueueSchedueller _subThreadQueueSchedueller = new SingleThreadQueueSchedueller();
        /// <summary>
        /// Returns the stored subscriber for source or creates and stores a new one; the first call
        /// also creates the list. Because the same object is returned for a repeated id, a later
        /// call that sets QuoteReceived replaces the earlier callback.
        /// </summary>
        private QuoteSubscriber GetHqSuber(string source)
        {
            if (SuberList == null)
            {
                SuberList = new List<QuoteSubscriber>();
                var suber = new QuoteSubscriber()
                {
                    Subscriber = source,
                };
                SuberList.Add(suber);
                return suber;
            }

            var subers = SuberList.Where(s => s.Subscriber.Equals(source));

            var availableSub = subers == null ? null : subers.FirstOrDefault();

            if (availableSub != null)
                return availableSub;

            var sub = new QuoteSubscriber()
            {
                Subscriber = source,
            };
            SuberList.Add(sub);
            return sub;
        }

        /// <summary>
        /// 两会--2017-3-1新增以下接口函数
        /// </summary>
        public Dictionary<string, CommonSecMarketInfo> MarketSecData = new Dictionary<string, CommonSecMarketInfo>();


        public void GetAllOptionMarketByFilter(CommonOptionMarketFilter filter)
        {
            // The work runs when the scheduler executes it, so this method returns before any
            // snapshot is read or any subscription is sent.
            var _subThreadItem = new Action(() =>
            {
                var underlyings = new List<RspQryHQSnapshot>();
                // Codes without a last snapshot are left out of the subscription.
                foreach (var itemCode in filter.Optionlist)
                {
                    var hq = PublicDataService.GetInstance().GetLastHQ(itemCode, "");
                    if (hq != null)
                    {
                        underlyings.Add(hq);
                    }
                }

                var sub = GetHqSuber(filter.Id);
                // Assigning the callback replaces any callback an earlier call with the same Id
                // set, so one id feeds only the latest filter. Quotes of other product types are
                // dropped here.
                sub.QuoteReceived = (snapshot) =>
                {
                    if (snapshot.ProductType == '7')
                    {
                        var marketInfo = ResearchConvert.ConvertToMarketInfo(snapshot);
                        if (filter.EventName != null)
                            filter.EventName(marketInfo);
                    }

                };

                ClientService.GetInstance().ReqSubHqList(sub, underlyings, true);

            });

            _subThreadQueueSchedueller.AddAction(_subThreadItem);
        }

        public void GetAllSecMarket(CommonSecOptionMarketFilter filter)
        {
            // Subscribes, under filter.Id, every underlying that has a last snapshot. Each pushed
            // quote first refreshes MarketSecData and then reaches filter.EventName.
            var _subThreadItem = new Action(() =>
            {
                var sub = GetHqSuber(filter.Id);
                var underlyings = new List<RspQryHQSnapshot>();
                foreach (var under in PublicDataService.GetInstance().GetUnderlyingCodes())
                {
                    var hq = PublicDataService.GetInstance().GetLastHQ(under.SubjectCode, "");
                    if (hq != null)
                    {
                        underlyings.Add(hq);
                    }
                }
                sub.QuoteReceived = (snapshot) =>
                {
                    var marketInfo = ResearchConvert.ConvertToSecMarketInfo(snapshot);
                    // Updates or inserts, so the latest quote for a stock code replaces the cached
                    // one, which GetSingleSecMarketInfo then returns.
                    if (MarketSecData.ContainsKey(marketInfo.stock_code))
                    {
                        MarketSecData[marketInfo.stock_code] = marketInfo;
                    }
                    else
                    {
                        MarketSecData.Add(marketInfo.stock_code, marketInfo);
                    }
                    if (filter.EventName != null)
                        filter.EventName(marketInfo);

                };

                ClientService.GetInstance().ReqSubHqList(sub, underlyings, true);
            });


            _subThreadQueueSchedueller.AddAction(_subThreadItem);
        }

        /// <summary>
        /// 同步获取合约数据
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, CommonMarketInfo> GetMarketData()
        {
            // Built fresh on each call from all market codes, keeping only product type '7'
            // entries keyed by Code. A repeated Code makes Dictionary.Add throw.
            var result = new Dictionary<string, CommonMarketInfo>();//最终结果集
            var hqs = PublicDataService.GetInstance().GetAllMarketCode().ToList();
            foreach (var hq in hqs)
            {
                if (hq.ProductType != '7') { continue; }
                var marketInfo = ResearchConvert.ConvertToMarketInfo(hq);
                result.Add(hq.Code, marketInfo);
            }

            return result;
        }

        public Dictionary<string, CommonSecMarketInfo> GetMarketSecData()
        {
            // Builds one entry per underlying SubjectCode and then replaces MarketSecData with
            // this result. Quotes cached earlier for codes no longer listed are discarded.
            var result = new Dictionary<string, CommonSecMarketInfo>();//最终结果集
            var underlyings = PublicDataService.GetInstance().GetUnderlyingCodes();
            foreach (var under in underlyings)
            {
                var hq = PublicDataService.GetInstance().GetLastHQ(under.SubjectCode, "");
                // With no last snapshot a placeholder is made: every public field that is still
                // null is set to the string "0", and stock_code is set to the underlying's code.
                if (hq == null)
                {
                    CommonSecMarketInfo marketInfo = new CommonSecMarketInfo();
                    foreach (var v in marketInfo.GetType().GetFields())
                    {
                        if (v.GetValue(marketInfo) == null)
                            v.SetValue(marketInfo, "0");
                    }
                    marketInfo.stock_code = under.SubjectCode;
                    result.Add(under.SubjectCode, marketInfo);
                }
                else
                    result.Add(under.SubjectCode, ResearchConvert.ConvertToSecMarketInfo(hq));
            }

            MarketSecData = result;
            return result;
        }

        /// <summary>
        /// 获取期权合约数据集合
        /// </summary>
        private Dictionary<string, CommonOptionInfo> OptionDatas = new Dictionary<string, CommonOptionInfo>();
        public Dictionary<string, CommonOptionInfo> GetOptionData()
        {
            // Locking the dictionary itself makes concurrent first callers build it once. Every
            // caller receives the same cached instance, returned after the lock is released.
            lock (OptionDatas)
            {
                // An empty cache triggers a build, so if no option is found the cache stays empty
                // and the next call tries again.
                if (OptionDatas.Count < 1)
                {
                    var hqs = PublicDataService.GetInstance().GetAllMarketCode().ToList();
                    foreach (var q in hqs)
                    {
                        if (q.ProductType == '7')
                        {
                            var info = ResearchConvert.ConvertToOptionInfo(q);
                            // Add throws if two snapshots convert to the same option_code.
                            OptionDatas.Add(info.option_code, info);
                        }
                    }
                }
            }

            return OptionDatas;
        }

        public Dictionary<string, List<string>> GetOptionDateDic()
        {
            var result = new Dictionary<string, List<string>>();//根据标的ID返回期权合约成交日期集合：标的ID为键
            var hq = PublicDataService.GetInstance().GetUnderlyingCodes();
            foreach (var value in hq)
            {
                if (!result.ContainsKey(value.TargetCode))
                {
                    var resdd = PublicDataService.GetInstance().GetOptionMonth(value.SubjectCode);

                    List<string> _date = new List<string>();

                    // Each expiry date is collected once, as a string, in the order GetOptionMonth
                    // returns the option months.
                    foreach (var _value in resdd)
                    {
                        if (!_date.Contains(_value.ExeEndDate.ToString()))
                        {
                            _date.Add(_value.ExeEndDate.ToString());
                        }
                    }
                    result.Add(value.SubjectCode, _date);
                }
            }

            return result;
        }

        public UserBase getCurrentOptionOrStockUserBase(BusiType BusiSopt)
        {
            return ResearchConvert.getCurrentOptionOrStockUserBase(BusiSopt);
        }

        /// <summary>
        /// Feeds UpdateStrategyDBList, which reads HoldAmount and OptholdType from the converted
        /// holds.
        /// </summary>
        public List<CommonHoldInfo> GetOptionHold()
        {
            // The option account's positions hold its underlying shares too (for the covered
            // lock); the option lists take the positions of product type '7' only.
            var hols = ClientService.GetInstance().GetHoldByUserBase(ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.OPTION), "").Where(hold => hold.ProductType == '7').ToList();
            return ResearchConvert.ConvertToHoldInfos(hols);
        }

        /// <summary>
        /// Registers the returned filter only when no filter with this id exists yet. A repeated id
        /// still gets a fresh snapshot, but hold pushes keep going to the filter first registered
        /// under that id.
        /// </summary>
        public CommonOptionHoldTableFilter GetOptionTradeHoldList(string id)
        {
            var result = new CommonOptionHoldTableFilter
            {
                Id = id,
                HoldTables = new List<CommonHoldTable>()
            };

            lock (_holdLock)
            {
                if (_holdTableFilters.Count(flt => flt.Id == id) == 0)
                {
                    _holdTableFilters.Add(result);
                }
            }

            var sopHolds = ClientService.GetInstance().GetHoldByUserBase(ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.OPTION), "");
            // Uses the same selection as the hold push handler: product type '7' only, with rows
            // that convert to null dropped.
            var holdList = sopHolds.Where(sopHold => sopHold.ProductType == '7').Select(sopHold => ResearchConvert.ConvertToHoldTable(sopHold)).Where(x => x != null);
            result.HoldTables.AddRange(holdList);

            // The full strategy re-trim runs only on this instance's first call, after the
            // snapshot has been taken.
            if (firstGetOptionTradeHoldList)
            {
                UpdateStrategyDBList();
                this.firstGetOptionTradeHoldList = false;
            }

            return result;
        }

        private bool firstGetOptionTradeHoldList = true;

        /// <summary>
        /// Returns the first hold of the option user for this code and hold type, passing ' ' as
        /// the last argument, or null when there is none.
        /// </summary>
        public CommonHoldTable GetOptionTradeHoldSingle(string optionCode, char OptholdType)
        {
            var hold = ClientService.GetInstance().GetHoldByUserBaseAndCodeBs(ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.OPTION), optionCode, OptholdType, ' ').FirstOrDefault();
            if (hold != null)
            {
                return ResearchConvert.ConvertToHoldTable(hold);
            }
            return null;
        }

        private List<string> ETFTypes = new List<string>();
        /// <summary>
        /// Keeps the SubjectCode of underlyings whose ExchangeType is "1" or "2". The ETFTypes
        /// field is overwritten on each call.
        /// </summary>
        public List<string> GetOptionType()
        {
            var hq = PublicDataService.GetInstance().GetUnderlyingCodes();
            ETFTypes = hq.Where(x=>x.ExchangeType=="1"||x.ExchangeType=="2").Select(u => u.SubjectCode).ToList();
            return ETFTypes;
        }

        Dictionary<string, Dictionary<string, string>> remainingDate = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// Maps each expiry date to its remaining days, both as strings; for a repeated date the
        /// first entry wins. The result also replaces the entry for subCode in remainingDate.
        /// </summary>
        public Dictionary<string, string> GetRemainingDate(string subCode)
        {
            Dictionary<string, string> _temp = new Dictionary<string, string>();
            var hq = PublicDataService.GetInstance().GetOptionMonth(subCode);
            foreach (var _value in hq)
            {
                if (!_temp.ContainsKey(_value.ExeEndDate.ToString()))
                {
                    _temp.Add(_value.ExeEndDate.ToString(), _value.RemainingDays.ToString());
                }
            }

            if (remainingDate.ContainsKey(subCode))
            {
                remainingDate[subCode] = _temp;
            }
            else
            {
                remainingDate.Add(subCode, _temp);
            }
            return _temp;
        }

        public Dictionary<int, CommonWithdrawReturn> OptionWithdraw(List<CommonOptionWithdrawParameter> WithdrawList)
        {
            var ret = new Dictionary<int, CommonWithdrawReturn>();

            // Each withdraw is sent on its own. ErroNo is 0 when ClientService.Withdraw returns
            // true and -1 otherwise. A repeated EntrustNo makes Dictionary.Add throw after the
            // earlier withdraws have already been sent.
            foreach (var entrust in WithdrawList)
            {
                var userBase = ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.OPTION);
                var req = ResearchConvert.ConvertToReqWithdrawField(entrust, userBase);

                int code = (ClientService.GetInstance().Withdraw(req, userBase) ? 0 : -1);

                ret.Add(entrust.EntrustNo, new CommonWithdrawReturn { ErroNo = code });
            }

            return ret;
        }

        /// <summary>
        /// When no trace settings are given, they are read from configuration. int.Parse throws if
        /// a numeric key is missing or not a number. Results are keyed by option code, so for two
        /// entries with the same code the later result is kept.
        /// </summary>
        public Dictionary<string, CommonEntrustReturn> sendEntrust(List<CommonEntrustInfo> entrustInfos, CommonTraceInfo commonTraceInfo, bool enableTrace, string currentHandleIdAndstrategyId)
        {
            var result = new Dictionary<string, CommonEntrustReturn>();

            if (commonTraceInfo == null)
            {
                commonTraceInfo = new CommonTraceInfo();
                commonTraceInfo.Tolerability = int.Parse(CommonFields.ReadConfig("Tolerability"));
                commonTraceInfo.PriceIndex = int.Parse(CommonFields.ReadConfig("PriceIndex"));
                commonTraceInfo.TimeIndex = int.Parse(CommonFields.ReadConfig("TimeIndex"));
                commonTraceInfo.TraceTimes = int.Parse(CommonFields.ReadConfig("TraceTimes"));
                commonTraceInfo.IsEnablePriceIndex = CommonFields.ReadConfig("IsEnablePriceIndex") == "1" ? true : false;
                commonTraceInfo.IsEnableTimeIndex = CommonFields.ReadConfig("IsEnableTimeIndex") == "1" ? true : false;
                commonTraceInfo.TracePriceType = int.Parse(CommonFields.ReadConfig("OrderType"));
            }

            // Both index flags are turned off on the object in use. When the caller passed one in,
            // this is the caller's own object, so the caller sees the change.
            if (enableTrace == false)
            {
                commonTraceInfo.IsEnablePriceIndex = false;
                commonTraceInfo.IsEnableTimeIndex = false;
            }

            foreach (var entrustInfo in entrustInfos)
            {
                // Each entry becomes one trade command. ErroNo is 0 or -1 from ReqCreateTradeCmd
                // and shows only whether the request was handed over, not whether a command was
                // created.
                int code = ReqCreateTradeCmd(entrustInfo.EntrustReference, ResearchConvert.ConvertToTradeCmdPara(entrustInfo, commonTraceInfo), currentHandleIdAndstrategyId);
                result[entrustInfo.OptionCode] = new CommonEntrustReturn { ErroNo = code };
            }

            return result;
        }


        private int ReqCreateTradeCmd(string entrustReference, StopLossEntrust entrust, string currentHandleIdAndstrategyId)
        {
            // The request id links this request to its relation row; OnCreateTradeCmdRsp later
            // finds the row by this id and stores the command id in it.
            int requestId = ResearchConvert.ReqID;
            // The row is written with UNDEAL status before the request is sent, so it already
            // exists when the create response is looked up. If sending fails, the row stays as
            // written.
            CmdEntrustRelCRUD.saveCmdEntrustRel(new CmdEntrustRel()
            {
                request_id = requestId,
                client_id = CommonFields.currentTradeLoginOperator().OperatorNo,
                entrust_reference = entrustReference,
                entrust_code = entrust.EntrustCode,
                entrust_kp = entrust.KpFlag,
                entrust_bs = entrust.EntrustBS,
                entrust_amount = entrust.EntrustAmount,
                src_page_id = currentHandleIdAndstrategyId,
                request_status = (int)RequestStatusEnum.REQUEST_STATUS_UNDEAL,
                create_time = DateTime.Now.ToString("yyyyMMddHHmmss"),
                update_time = DateTime.Now.ToString("yyyyMMddHHmmss"),
            });

            int code = 0;
            // code becomes -1 only when EntrustStopLossStrategy returns false.
            if (CMDClientService.GetInstance().EntrustStopLossStrategy(entrust, true, requestId) == false)
            {
                code = -1;
            }

            return code;
        }

        private bool WithdrawCmd(string cmdId)
        {
            // Withdraws a stop-loss command by its id and reports true only when the result is
            // ERROR_SUCCEED.
            int ret = CMDService.GetInstance().Withdraw(TradeCmdFrameType.TC_OPTION_STOP_LOSS, "", cmdId, 0);
            if (ret != ErrorCode.ERROR_SUCCEED)
            {
                return false;
            }
            return true;
        }


        public CommonErrorInfo Login(string account, string password, string serverKey)
        {
            System.Collections.Generic.List<Prironor.DataModel.Common.UserBase> loginUserList = Prironor.Business.Core.Services.ClientService.GetInstance().GetAllLoginUser();

            // An account already logged in with SUCCEED or DataInited status is answered at once:
            // 0 when the decrypted stored password equals the one given, -1 otherwise.
            if (loginUserList.Count > 0)
            {
                foreach (Prironor.DataModel.Common.UserBase loginUser in loginUserList)
                {
                    if (loginUser.Stauts == Prironor.DataModel.Common.UserStatus.SUCCEED || loginUser.Stauts == Prironor.DataModel.Common.UserStatus.DataInited)
                    {
                        if (loginUser.AccountID == account && Prironor.Common.Extend.Util.Decrypt(loginUser.Password) == password)
                        {
                            return new CommonErrorInfo { ErrorNo = 0, ErrorInfo = "登录成功" };
                        }
                        else if (loginUser.AccountID == account && Prironor.Common.Extend.Util.Decrypt(loginUser.Password) != password)
                        {
                            return new CommonErrorInfo { ErrorNo = -1, ErrorInfo = "登陆失败，密码错误！" };
                        }
                    }
                }
            }

            // Otherwise a login request is sent and null is returned, because this method does not
            // wait for the reply; callers must treat null as "request sent".
            var req = new ReqLoginField()
            {
                AccountContent = account,
                Password = password,
                InputContent = '1',
                PasswordType = '2'
            };
            req.ServerKey = serverKey;
            ClientService.GetInstance().Login(req);

            return null;
        }

        public string GetOptionLoginPass(string account)
        {
            string password = "";

            // Checks users in SUCCEED or CONFIRM status, a different set from Login's. The last
            // matching user's decrypted password wins, and an empty string is returned when none
            // matches.
            System.Collections.Generic.List<Prironor.DataModel.Common.UserBase> loginUserList = Prironor.Business.Core.Services.ClientService.GetInstance().GetAllLoginUser();

            if (loginUserList.Count > 0)
            {
                foreach (Prironor.DataModel.Common.UserBase loginUser in loginUserList)
                {
                    if (loginUser.Stauts == Prironor.DataModel.Common.UserStatus.SUCCEED || loginUser.Stauts == Prironor.DataModel.Common.UserStatus.CONFIRM)
                    {
                        if (loginUser.AccountID == account)
                        {
                            password = Prironor.Common.Extend.Util.Decrypt(loginUser.Password);
                        }
                    }
                }
            }

            return password;
        }

        public Dictionary<string, CommonExeciseEntrustReturn> sendExeciseEntrust(List<CommonExeciseEntrustInfo> entrustInfos)
        {
            var result = new Dictionary<string, CommonExeciseEntrustReturn>();
            var userBase = ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.OPTION);
            // The same option user is used for every entry.
            foreach (var entrustInfo in entrustInfos)
            {
                // A combined exercise names both legs joined with '&'.
                var req = new ReqExecOrderInsert
                {
                    Code = string.IsNullOrEmpty(entrustInfo.SecondOptionCode) ? entrustInfo.FirstOptionCode : entrustInfo.FirstOptionCode + "&" + entrustInfo.SecondOptionCode,
                    ApplyFlag = '1',
                    ApplyAmount = entrustInfo.EntrustAmount,
                    ExchangeType = entrustInfo.ExchangeType,
                    ExerciseReference = entrustInfo.EntrustReference,
                    RequestID = PublicDataService.GetInstance().Scaler.RequestID
                };
                // ErroNo is 0 only when ReqExerciseOrderInsert returns 0. Results are keyed by the
                // first leg's code, so a later entry with the same first leg overwrites the
                // earlier result.
                int code = ClientService.GetInstance().ReqExerciseOrderInsert(req, userBase) == 0 ? 0 : -1;
                result[entrustInfo.FirstOptionCode] = new CommonExeciseEntrustReturn { ErroNo = code };
            }
            return result;
        }

        /// <summary>
        /// Removes id from EventList, so strategy and deal notices stop being published to it. An
        /// unknown id is ignored.
        /// </summary>
        public void T2Uint(string id)
        {
            if (this.EventList.Exists(x => x == id))
            {
                this.EventList.Remove(id);
            }
        }

        public Dictionary<string, List<CommonOptionInfo>> GetOption(string subCode)
        {
            var result = new Dictionary<string, List<CommonOptionInfo>>();
            //按月份存放合约集合
            var options = new List<RspQryHQSnapshot>();
            // First throws InvalidOperationException when subCode is not among the underlying
            // codes. The exchange type is mapped by Util.ExchangeIdToLocal to a key of
            // PublicDataService's Market.
            var Market = PublicDataService.GetInstance().GetUnderlyingCodes().First(under => under.SubjectCode == subCode)?.ExchangeType;
            var targetMarket = Util.ExchangeIdToLocal(Market);
            // A market missing from Market leaves options empty, so the result is an empty
            // dictionary.
            if (PublicDataService.GetInstance().Market.ContainsKey(targetMarket))
            {
                options = PublicDataService.GetInstance().Market[targetMarket].ToList();
            }

            foreach (var hq in options)
            {
                // Keeps only contracts of this underlying, grouped by expiry-date string in the
                // order the market list holds them.
                if (hq.UnderlyingCode != subCode) { continue; }

                var monthkey = hq.ExeEndDate.ToString();
                if (!result.ContainsKey(monthkey))
                {
                    result.Add(monthkey, new List<CommonOptionInfo>());
                }
                var info = ResearchConvert.ConvertToOptionInfo(hq);
                result[monthkey].Add(info);
            }

            return result;
        }

        public CommonMarketInfo GetSingleMarketInfo(string optionCode)
        {
            // Without a last snapshot a bare info carrying only the option code is returned, so
            // the result is never null.
            var hq = PublicDataService.GetInstance().GetLastHQ(optionCode, "");
            if (hq != null)
            {
                return ResearchConvert.ConvertToMarketInfo(hq);
            }

            return new CommonMarketInfo() { OptionCode = optionCode };
        }

        public CommonSecMarketInfo GetSingleSecMarketInfo(string stockCode)
        {
            // Answers from the cache only, so the result depends on GetMarketSecData or
            // GetAllSecMarket having filled it; an unknown code gives null.
            if (!MarketSecData.ContainsKey(stockCode))
            {
                return null;
            }

            CommonSecMarketInfo result = null;
            // The key and value arrays are copied from the same dictionary and matched by position
            // to find the entry.
            string[] codes = MarketSecData.Keys.ToArray();
            CommonSecMarketInfo[] cs = MarketSecData.Values.ToArray();
            for (int i = 0; i < codes.Length; i++)
            {
                if (codes[i].Equals(stockCode))
                {
                    result = cs[i];
                    break;
                }
            }
            return result;
        }

        #region 股票期权pbf  BsModel.dll里
        /// <summary>
        /// Each method in this region passes its arguments unchanged, in the same order, to the
        /// same-named OptionUtility method under the BsModel alias.
        /// </summary>
        public double CalcDeltaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility,
         double dExpirationTime, double dDividend)
        {
            return BsModel.CalcDeltaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double CalcDeltaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility,
         double dExpirationTime, double dDividend)
        {
            return BsModel.CalcDeltaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double CalcGamMaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility,
         double dExpirationTime, double dDividend)
        {
            return BsModel.CalcGamMaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double CalcGamMaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility,
         double dExpirationTime, double dDividend)
        {
            return BsModel.CalcGamMaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double CalcThetaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility,
         double dExpirationTime, double dDividend)
        {
            return BsModel.CalcThetaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double CalcThetaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility,
         double dExpirationTime, double dDividend)
        {
            return BsModel.CalcThetaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double CalcVegaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility,
         double dExpirationTime, double dDividend)
        {
            return BsModel.CalcVegaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double CalcVegaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility,
         double dExpirationTime, double dDividend)
        {
            return BsModel.CalcVegaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double CalcRhoCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility,
         double dExpirationTime, double dDividend)
        {
            return BsModel.CalcRhoCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double CalcRhoPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility,
         double dExpirationTime, double dDividend)
        {
            return BsModel.CalcRhoPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double OptionPriceCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility,
         double dExpirationTime, double dDividend)
        {
            return BsModel.OptionPriceCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double OptionPricePut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility,
         double dExpirationTime, double dDividend)
        {
            return BsModel.OptionPricePut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        /// <summary>
        /// The inverse methods take no volatility argument. They take the option price together
        /// with dFloatTop and dFloatFloor, with the expiration time placed before the option price.
        /// </summary>
        public double InverseVolCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dExpirationTime,
         double dOptionPrice, double dFloatTop, double dFloatFloor, double dDividend)
        {
            return BsModel.InverseVolCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dExpirationTime, dOptionPrice, dFloatTop, dFloatFloor,
                dDividend);
        }

        public double InverseVolPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dExpirationTime,
         double dOptionPrice, double dFloatTop, double dFloatFloor, double dDividend)
        {
            return BsModel.InverseVolPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dExpirationTime, dOptionPrice, dFloatTop, dFloatFloor,
                dDividend);
        }


        #endregion

        /// <summary>
        /// Not registered in _entrustTableFilters, so this filter receives no pushed rows.
        /// </summary>
        public CommonOptionEnturstTableFilter GetOptionRightTradeEntrustList(string id)
        {
            var result = new CommonOptionEnturstTableFilter
            {
                Id = id,
                EntrustTables = new List<CommonEntrustTable>()
            };

            var _temp = result.EntrustTables;
            List<CommonEntrustTable> _newdata = new List<CommonEntrustTable>();//因业务改变设置新变量
            foreach (var _val in _temp)
            {
                if (!((_val.EntrustOc.ToString().Equals("O")) || (_val.EntrustOc.ToString().Equals("C"))))
                { _newdata.Add(_val); }
            }

            result.EntrustTables = _newdata;
            return result;
        }

        public CommonMergeExerciseEnturstTableFilter GetMergeExerciseEntrustList(string id)
        {
            var result = new CommonMergeExerciseEnturstTableFilter
            {
                Id = id,
                EntrustTables = new List<CommonMergeExerciseEntrustTable>()
            };

            return result;
        }

        /// <summary>
        /// Lists only holds with OptholdType '0', adds RemainDate taken from the expiry date, and
        /// is not registered for pushes.
        /// </summary>
        public CommonOptionHoldTableFilter GetOptionRightTradeHoldList(string id)
        {
            var result = new CommonOptionHoldTableFilter
            {
                Id = id,
                HoldTables = new List<CommonHoldTable>()
            };

            var sopHolds = ClientService.GetInstance().GetHoldByUserBase(ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.OPTION), "");
            foreach (var sopHold in sopHolds)
            {
                var _val = ResearchConvert.ConvertToHoldTable(sopHold);
                if ((_val != null) && (_val.OptholdType.ToString().Equals("0")))
                {
                    //用到的地方是行权时判是否平仓
                    //取到间隔天数
                    Dictionary<string, string> _remainingDate = GetRemainingDate(_val.StockCode);
                    // RemainDate stays unset when the expiry date is not among the underlying's
                    // option months. GetRemainingDate runs once per hold, reloading the months
                    // each time.
                    if (_remainingDate.ContainsKey(_val.ExerciseDate.ToString()))
                    {
                        _val.RemainDate = int.Parse(_remainingDate[_val.ExerciseDate.ToString()]);
                    }

                    result.HoldTables.Add(_val);
                }
            }

            return result;
        }

        public CommonOptionDealTableFilter GetOptionTradeDealList(string id)
        {
            var result = new CommonOptionDealTableFilter
            {
                Id = id,
                DealTables = new List<CommonDealTable>()
            };

            // Registers once per id, as the hold list does. A later call with the same id returns
            // a new snapshot whose filter is not registered.
            lock (_dealLock)
            {
                if (_dealTableFilters.Count(flt => flt.Id == id) == 0)
                {
                    _dealTableFilters.Add(result);
                }
            }

            // The snapshot takes every deal of the option user, with no product-type filter and no
            // null check on the converted row.
            var opDeals = ClientService.GetInstance().GetBusByUserBase(ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.OPTION), "");

            foreach (var opDeal in opDeals)
            {
                var val = ResearchConvert.ConvertToDealTable(opDeal);
                result.DealTables.Add(val);
            }

            return result;
        }


        /// <summary>
        /// 获取期权委托列表，将开仓与平仓的过滤
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CommonOptionEnturstTableFilter GetOptionTradeEntrustList(string id)
        {
            var result = new CommonOptionEnturstTableFilter
            {
                Id = id,
                EntrustTables = new List<CommonEntrustTable>()
            };

            // The filter is registered before the snapshot is read, so an order pushed in between
            // can reach this filter and also appear in the snapshot.
            lock (_entrustLock)
            {
                if (_entrustTableFilters.Count(flt => flt.Id == id) == 0)
                {
                    _entrustTableFilters.Add(result);
                }
            }

            var sopEntrusts = ClientService.GetInstance().GetOrderByUserBase(ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.OPTION), "");

            foreach (var order in sopEntrusts)
            {

                // Every order is converted, but only those whose EntrustOc is "O" or "C" are
                // returned.
                var sopEntrust = ResearchConvert.ConvertToEntrustTable(order);
                //只返回开仓与平仓的委托
                if ((sopEntrust.EntrustOc.ToString().Equals("O")) || (sopEntrust.EntrustOc.ToString().Equals("C")))
                { result.EntrustTables.Add(sopEntrust); }
            }

            return result;
        }

        /// <summary>
        /// 获取期权资产
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CommonOptionAssetFilter GetOptionAsset(string id)
        {
            // The snapshot is built before registration. Later fund pushes for the current
            // operator reach the registered filter through TradeInterImpl_SoptFundNotify.
            var userBase = ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.OPTION);
            var fund = ClientService.GetInstance().GetSoptFundInfoByUserBase(userBase);
            var result = new CommonOptionAssetFilter
            {
                Id = id,
                optionAsset = ResearchConvert.ConvertToOptionAsset(fund)
            };

            lock (_assertLock)
            {
                // Only the first filter for an id is kept, as with the other lists.
                if (_assertTablefilters.Count(flt => flt.Id == id) == 0)
                {
                    _assertTablefilters.Add(result);
                }
            }

            return result;
        }

        //资产存储数组
        private object _assertLock = new object();//上锁的，操作list要同步
        private List<CommonOptionAssetFilter> _assertTablefilters = new List<CommonOptionAssetFilter>();//资产列表数据过滤器                  



        /// <summary>
        /// Ids that receive strategy and deal notices. GetEvent adds an id once and T2Uint removes
        /// it, and publishers iterate over a copy.
        /// </summary>
        List<string> EventList = new List<string>();
        public void GetEvent(string id)
        {
            if (!this.EventList.Exists(x => x == id))
            {
                this.EventList.Add(id);
            }
        }

        public CommonOptionInfo GetSingleOptionInfo(string optionCode)
        {
            // Falls back to an info carrying only the option code, so callers never get null.
            var hq = PublicDataService.GetInstance().GetLastHQ(optionCode, "");
            if (hq != null)
            {
                return ResearchConvert.ConvertToOptionInfo(hq);
            }

            return new CommonOptionInfo() { option_code = optionCode };
        }

        private bool LoadConfigFlag = false;

        public void OperrateAfterLogin()
        {
            if (LoadConfigFlag)
            {
            }
        }

        /// <summary>
        /// 根据pageid取消指令追踪策略
        /// </summary>
        /// <param name="pageId">pageid=error表示取消当前账户下的所有未成交指令</param>
        public void CloseUnDealCmdByPageId(string pageId)
        {
            // Under the shared static Lock, each row returned for the page, UNDEAL status and
            // current operator is marked CANCEL if it is still UNDEAL and saved, and then its
            // command is withdrawn. The withdraw result is not used.
            lock (Lock)
            {
                List<CmdEntrustRel> cmdEntrustRelList = CmdEntrustRelCRUD.SelectUnDealCmdEntrustRelListByPageId(pageId, (int)RequestStatusEnum.REQUEST_STATUS_UNDEAL, CommonFields.currentTradeLoginOperator().OperatorNo);

                // A null list ends the method; an empty list simply does nothing.
                if (cmdEntrustRelList == null)
                {
                    return;
                }

                foreach (CmdEntrustRel cmdEntrustRel in cmdEntrustRelList)
                {
                    if (cmdEntrustRel.request_status == (int)RequestStatusEnum.REQUEST_STATUS_UNDEAL)
                    {
                        cmdEntrustRel.request_status = (int)RequestStatusEnum.REQUEST_STATUS_CANCEL;
                    }
                    cmdEntrustRel.update_time = DateTime.Now.ToString("yyyyMMddHHmmss");
                    CmdEntrustRelCRUD.updateCmdEntrustRel(cmdEntrustRel);

                    WithdrawCmd(cmdEntrustRel.cmd_id);
                }
            }
        }

        /// <summary>
        /// OnRspQryCmd 查询策略通知
        /// </summary>
        /// <param name="rsp">策略对象</param>
        public void OnRspQryCmd(TradeCmd rsp)
        {

        }

        /// <summary>
        /// OnCreateTradeCmdRsp 创建交易指令通知
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="requestId">返回消息你的请求id</param>
        /// <param name="bIsLast"></param>
        public void OnCreateTradeCmdRsp(TradeCmd cmd, int requestId, bool bIsLast)
        {
            // Holding Lock keeps this row update from interleaving with CloseUnDealCmdByPageId or
            // the run-status handler.
            lock (Lock)
            {
                CmdEntrustRel cmdEntrustRel = CmdEntrustRelCRUD.SelectCmdEntrustRelByRequestId(requestId, CommonFields.currentTradeLoginOperator().OperatorNo);

                // Responses whose request id has no row for the current operator are ignored.
                if (cmdEntrustRel == null)
                {
                    return;
                }

                // The command id is stored in both cases, so a later cancel by page can withdraw
                // the command. An error response marks the row CANCEL.
                cmdEntrustRel.cmd_id = cmd.CmdId;
                if (cmd.ErrorNo == ErrorCode.ERROR_SUCCEED)
                {
                    cmdEntrustRel.request_status = (int)RequestStatusEnum.REQUEST_STATUS_UNDEAL;
                }
                else
                {
                    cmdEntrustRel.request_status = (int)RequestStatusEnum.REQUEST_STATUS_CANCEL;
                }
                cmdEntrustRel.update_time = DateTime.Now.ToString("yyyyMMddHHmmss");
                CmdEntrustRelCRUD.updateCmdEntrustRel(cmdEntrustRel);
            }
        }

        /// <summary>
        /// OnActionTradeCmdRsp 操作交易指令通知
        /// </summary>
        /// <param name="rsp"></param>
        public void OnActionTradeCmdRsp(RspActionTradeCmdFeild rsp)
        {

        }

        /// <summary>
        /// OnCmdCmdRiskRsp 风控信息通知
        /// </summary>
        /// <param name="rsp"></param>
        public void OnCmdCmdRiskRsp(TradeCmd rsp, RiskType riskType, string riskContent)
        {

        }

        /// <summary>
        /// OnCmdRunStatusRsp 策略运行通知
        /// </summary>
        /// <param name="cmd"></param>
        public void OnCmdRunStatusRsp(TradeCmd cmd, int errorNo, string message)
        {
            lock (Lock)
            {
                // StrategyStatus '9' is tested first, so a command with that status never reaches
                // the RunStatus branch.
                if (cmd.StrategyStatus == '9')
                {
                    Dictionary<string, object> data = new Dictionary<string, object>();
                    data.Add("message", message);
                    CmdEntrustRel cmdEntrustRel = CmdEntrustRelCRUD.SelectCmdEntrustRelByCmdId(cmd.CmdId, CommonFields.currentTradeLoginOperator().OperatorNo);
                    if (cmdEntrustRel != null)
                    {
                        data.Add("cmdEntrustRel", cmdEntrustRel);
                        // src_page_id is split only when it contains '_'. One containing
                        // "DeltaHedge" is passed whole, and the others are split into page and
                        // strategy id. Example: "Page1_42" gives src_page_id "Page1" and
                        // strategy_id "42". Without '_', neither key is added.
                        if (cmdEntrustRel.src_page_id.Contains('_'))
                        {
                            if (cmdEntrustRel.src_page_id.Contains("DeltaHedge"))
                            {
                                data.Add("src_page_id", cmdEntrustRel.src_page_id);
                            }
                            else
                            {
                                string[] s = cmdEntrustRel.src_page_id.Split('_');
                                data.Add("src_page_id", s[0]);
                                data.Add("strategy_id", s[1]);
                            }
                        }
                        // Published without a target id, and only when a relation row was found.
                        UcfContext.EventAggregator.Publish(data, true);
                    }
                }
                else if (cmd.RunStatus == '2')
                {
                    CmdEntrustRel cmdEntrustRel = CmdEntrustRelCRUD.SelectCmdEntrustRelByCmdId(cmd.CmdId, CommonFields.currentTradeLoginOperator().OperatorNo);

                    if (cmdEntrustRel == null)
                    {
                        return;
                    }

                    string entrustRef = cmdEntrustRel.entrust_reference;
                    // References containing "_apart" are cut at the first underscore. Example:
                    // "R1_apart_2" becomes "R1".
                    if (cmdEntrustRel.entrust_reference.Contains("_apart"))
                    {
                        entrustRef = cmdEntrustRel.entrust_reference.Split('_')[0];
                    }

                    //委托回报
                    if (cmd.CancelAmount > 0)
                    {
                        // A cancelled amount becomes a synthetic order with status '6', carrying
                        // the cancelled amount and the trade price, which entrustUIAndDBData
                        // handles as a cancel.
                        RspQryOrder entrust = new RspQryOrder();
                        entrust.EntrustStatus = '6';
                        entrust.EntrustKp = cmdEntrustRel.entrust_kp;
                        entrust.EntrustReference = entrustRef;
                        entrust.BusinessAmount = cmd.CancelAmount;
                        entrust.BusinessPrice = cmd.TradePrice;
                        entrustUIAndDBData(entrust);
                    }

                    //成交回报
                    if (cmd.TradeAmount > 0)
                    {
                        // A traded amount becomes a synthetic deal built from the stored row's
                        // code, direction and open/close flag and the command's price and amount.
                        // A command with both amounts produces both reports, the cancel first.
                        RspQryBusiness deal = new RspQryBusiness();
                        deal.EntrustReference = entrustRef;
                        deal.EntrustKp = cmdEntrustRel.entrust_kp;
                        deal.EntrustBs = cmdEntrustRel.entrust_bs;
                        deal.EntrustCode = cmdEntrustRel.entrust_code;
                        deal.BusinessPrice = cmd.TradePrice;
                        deal.BusinessAmount = cmd.TradeAmount;
                        dealUIAndDBData(deal);
                    }

                    // After both reports are handled, the row is saved by command id with
                    // request_status 1 and a new update time.
                    cmdEntrustRel.request_status = 1;
                    cmdEntrustRel.update_time = DateTime.Now.ToString("yyyyMMddHHmmss");
                    CmdEntrustRelCRUD.updateCmdEntrustRelByCmdId(cmdEntrustRel);
                }
            }
        }


        private void entrustUIAndDBData(RspQryOrder entrustCallBack)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            if (entrustCallBack.EntrustStatus.ToString().Equals("5") || entrustCallBack.EntrustStatus.ToString().Equals("6"))//全部撤部分成撤单
            {
                if (entrustCallBack.EntrustKp.ToString().Equals("1"))//开仓
                {
                    // An open whose reference has no strategy record is dropped without a notice.
                    StrategyRecord strategyRecord = ClientStrategyCRUD.SelectStrategyRecordsByEntrustToken(entrustCallBack.EntrustReference);
                    if (strategyRecord != null)
                    {
                        //通知
                        foreach (var item in new List<string>(this.EventList))
                        {
                            // One dictionary is cleared and refilled for each id, with putModel
                            // always null.
                            data.Clear();
                            data.Add("statuNo", (int)NotifyStatus.NOTIFYSTATUS_DOEntrust);
                            data.Add("entrustReference", entrustCallBack.EntrustReference);
                            data.Add("callModel", strategyRecord);
                            data.Add("putModel", null);
                            UcfContext.EventAggregator.Publish<Dictionary<string, object>>(data, true, "T2InterFace", new string[] { item });
                        }
                    }
                }
                else//平仓
                {
                    StrategyRecordHedge strategyRecordHedge = new StrategyRecordHedge();
                    strategyRecordHedge.entrust_token = entrustCallBack.EntrustReference;
                    // BusinessAmount goes through double to int; Convert.ToInt32 rounds to the
                    // nearest integer, with ties going to the even value.
                    strategyRecordHedge.choose_hold_amount = Convert.ToInt32(Convert.ToDouble(entrustCallBack.BusinessAmount));
                    strategyRecordHedge.OptBusinessPrice = entrustCallBack.BusinessPrice.ToString();
                    // Both CRUD calls receive the same hedge object, in this order.
                    ClientStrategyCRUD.UpdateChooseHoldAmountHedgeByEntrustToken(strategyRecordHedge);
                    ClientStrategyCRUD.UpdateAndDeleteChooseHoldAmountHedgeByEntrustToken(strategyRecordHedge);
                }
            }
        }

        private void dealUIAndDBData(RspQryBusiness dealCallBack)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();

            // References containing "single" are handled as single-contract trades, and all others
            // as strategy trades. Only non-open single trades change anything.
            if (dealCallBack.EntrustReference.Contains("single"))
            {
                //先进先出
                if (!dealCallBack.EntrustKp.ToString().Equals("1"))//非开仓
                {
                    int strategyAmount = 0;
                    int bsBusHold = 0;//本身持仓或者单向持仓总量
                    string entrustBs = "";
                    string entrustBsHedge = "";//持仓方向
                    //遍历所有策略，还原历史或者当前没持仓
                    List<Strategy> strategys = ClientStrategyCRUD.LoadStrategyList(CommonFields.currentTradeLoginOperator().OperatorNo);

                    // EntrustBs "1" is compared with holds of type "1", records of direction "2"
                    // and hedges of "1". EntrustBs "2" is compared with holds of type "0", records
                    // of "1" and hedges of "2". Any other value leaves entrustBs empty, so no
                    // record matches and nothing changes.
                    switch (dealCallBack.EntrustBs.ToString())
                    {
                        case "1":
                            entrustBs = "2";
                            entrustBsHedge = "1";
                            // A missing hold counts as 0, which makes any positive strategy amount
                            // exceed it.
                            bsBusHold = TradeUtility.getInstance().GetOptionHold().Where(item => item.OptionCode.Equals(dealCallBack.EntrustCode) && item.OptholdType.ToString().Equals("1")).FirstOrDefault() == null ? 0 : TradeUtility.getInstance().GetOptionHold().Where(item => item.OptionCode.Equals(dealCallBack.EntrustCode) && item.OptholdType.ToString().Equals("1")).FirstOrDefault().EnableAmount;
                            break;
                        case "2":
                            entrustBs = "1";
                            entrustBsHedge = "2";
                            bsBusHold = TradeUtility.getInstance().GetOptionHold().Where(item => item.OptionCode.Equals(dealCallBack.EntrustCode) && item.OptholdType.ToString().Equals("0")).FirstOrDefault() == null ? 0 : TradeUtility.getInstance().GetOptionHold().Where(item => item.OptionCode.Equals(dealCallBack.EntrustCode) && item.OptholdType.ToString().Equals("0")).FirstOrDefault().EnableAmount;
                            break;
                        default:
                            break;
                    }
                    //本身持仓+当前策略选中未成交量+当前策略平仓完成但未持久化量
                    strategys.ForEach(item =>
                    {
                        List<StrategyRecord> records = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(item.strategy_id);
                        List<StrategyRecordHedge> hedges = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(item.strategy_id);
                        var recordChooseHoldAmount = records.Where(item_ => item_.option_code.Equals(dealCallBack.EntrustCode) && item_.entrust_bs.ToString().Equals(entrustBs)).Sum(item__ => item__.choose_hold_amount);
                        var recordHedgeChooseHoldAmount = hedges.Where(item_ => item_.option_code.Equals(dealCallBack.EntrustCode) && item_.entrust_bs.ToString().Equals(entrustBsHedge)).Sum(item__ => item__.choose_hold_amount);
                        strategyAmount = strategyAmount + (recordChooseHoldAmount - recordHedgeChooseHoldAmount);
                    });

                    if (strategyAmount > 0)
                    {
                        // Only the part of the strategies' amount above the available hold is cut.
                        // Example: records 8 and hedges 2 give 6; with a hold of 4, diffVal 2 is
                        // taken from the last strategies in the list.
                        int diffVal = strategyAmount - bsBusHold;
                        if (diffVal > 0)
                        {
                            // The call removes strategies from strategys as it goes; the list is
                            // not used again afterwards.
                            this.UpdateStrategyChooseHoldMount(strategys, diffVal, dealCallBack.EntrustCode, entrustBs);

                            foreach (var item in new List<string>(this.EventList))
                            {
                                // The payload is the entrust reference string, sent to each id in
                                // EventList.
                                UcfContext.EventAggregator.Publish<string>(dealCallBack.EntrustReference, true, "T2InterFace", new string[] { item });
                            }
                        }
                    }
                }
            }
            //平仓策略的成交分为平仓和平仓对其处理方式
            else if (!dealCallBack.EntrustReference.Contains("single"))
            {
                //先处理普通平仓对冲
                if (dealCallBack.EntrustKp.ToString().Equals("1"))//开仓
                {
                    // A strategy open without a matching record is ignored, and no notice is sent.
                    StrategyRecord strategyRecord = ClientStrategyCRUD.SelectStrategyRecordsByEntrustToken(dealCallBack.EntrustReference);
                    if (strategyRecord == null)
                    {
                        return;
                    }

                    //针对合ker的成交回报，平仓止损的持仓和成交如下处理：
                    //1、持仓数量相加，计算成本价格
                    //2、把处理后的持仓数量和成本价格更新到数据
                    strategyRecord.opt_cost_price = (strategyRecord.opt_cost_price * strategyRecord.choose_hold_amount + dealCallBack.BusinessPrice * dealCallBack.BusinessAmount) / (strategyRecord.choose_hold_amount + dealCallBack.BusinessAmount);
                    // The cost price above must be computed before the amount is raised, because
                    // it uses the old amount. Example: 10 held at 1.00 plus a deal of 5 at 1.30
                    // gives (10 + 6.5) / 15 = 1.10, and the amount becomes 15.
                    strategyRecord.choose_hold_amount = strategyRecord.choose_hold_amount + dealCallBack.BusinessAmount;
                    ClientStrategyCRUD.updateStrategyRecordByRecordId(strategyRecord);

                    //通知
                    foreach (var item in new List<string>(this.EventList))
                    {
                        // Each id receives the deal amount, code, direction and strategy id
                        // together with the DOBusiness status.
                        data.Clear();
                        data.Add("statuNo", (int)NotifyStatus.NOTIFYSTATUS_DOBusiness);
                        data.Add("entrustReference", dealCallBack.EntrustReference);
                        data.Add("BusinessAmount", dealCallBack.BusinessAmount);
                        data.Add("option_code", strategyRecord.option_code);
                        data.Add("buy_sale", strategyRecord.entrust_bs);
                        data.Add("strategy_no", strategyRecord.strategy_id);
                        UcfContext.EventAggregator.Publish<Dictionary<string, object>>(data, true, "T2InterFace", new string[] { item });
                    }
                }
                else//非开仓-----平对冲
                {
                    // A hedge deal is added into its hedge row in the same way; a deal without a
                    // hedge row is ignored.
                    StrategyRecordHedge strategyRecordHedge = ClientStrategyCRUD.SelectStrategyRecordHedgesByEntrustToken(dealCallBack.EntrustReference);
                    if (strategyRecordHedge != null)
                    {
                        //针对对冲的持仓对冲，对冲后的持仓如下处理：
                        //1、持仓数量相加，计算成本价格
                        //2、把处理后的持仓数量和成本价格更新到数据
                        strategyRecordHedge.opt_cost_price = (strategyRecordHedge.opt_cost_price * strategyRecordHedge.choose_hold_amount + dealCallBack.BusinessPrice * dealCallBack.BusinessAmount) / (strategyRecordHedge.choose_hold_amount + dealCallBack.BusinessAmount);
                        // As with records, the hedge's cost price is averaged using the old amount
                        // before the amount is raised.
                        strategyRecordHedge.choose_hold_amount = strategyRecordHedge.choose_hold_amount + dealCallBack.BusinessAmount;
                        ClientStrategyCRUD.updateStrategyRecordHedgeByRecordId(strategyRecordHedge);

                        //通知
                        foreach (var item in new List<string>(this.EventList))
                        {
                            data.Clear();
                            data.Add("statuNo", (int)NotifyStatus.NOTIFYSTATUS_DOBusinessHedge);
                            data.Add("entrustReference", dealCallBack.EntrustReference);
                            data.Add("BusinessAmount", dealCallBack.BusinessAmount);
                            data.Add("option_code", strategyRecordHedge.option_code);
                            data.Add("buy_sale", strategyRecordHedge.entrust_bs);
                            data.Add("strategy_no", strategyRecordHedge.strategy_id);
                            UcfContext.EventAggregator.Publish<Dictionary<string, object>>(data, true, "T2InterFace", new string[] { item });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Static, so command-relation updates are serialized across all instances. It is taken by
        /// CloseUnDealCmdByPageId, OnCreateTradeCmdRsp and OnCmdRunStatusRsp.
        /// </summary>
        private static readonly object Lock = new object();
    }
}
