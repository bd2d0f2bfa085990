/*
 * Connects the trading ClientService singleton to the common security-trading interface. It sends
 * logins, entrusts and withdrawals, and answers list, hold and asset queries for the current user.
 * It also relays pushed order, deal, hold and fund updates to registered filters. Successful
 * entrust replies fill _entrustReferenceDic. The order and deal handlers use that map to tag
 * records with a strategy reference. Tagged records update strategy rows through
 * ClientStrategyCRUD and publish a dictionary on the UCF event aggregator to every id collected by
 * GetEvent. The Get* query methods register at most one filter per id, whose EventName the
 * handlers later call with each converted row.
 */
using CommonDataInterfaceCenter;
using CommonDataInterfaceCenter.Interface;
using CommonDataInterfaceCenter.Model;
using GALRONOR.DBAccess;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using System;
using System.Collections.Generic;
using System.Linq;

namespace T2Interface
{
    public class TradeSecInterImpl : ITradeSecInterface
    {
        #region data
        /// <summary>
        /// Maps an entrust number to the strategy reference from its successful entrust reply. Only
        /// TradeSecInterImpl_RspEntrustNotice writes it and the order and deal handlers read it.
        /// Entries are never removed, so the map grows with every referenced order.
        /// </summary>
        private Dictionary<int, string> _entrustReferenceDic = new Dictionary<int, string>();
        private object _entrustLock = new object();
        /// <summary>
        /// Filled by GetStockTradeEntrustList with at most one filter per Id; the order handler
        /// passes every pushed order row to each filter's EventName.
        /// </summary>
        private List<CommonOptionEnturstTableFilter> _entrustTableFilters = new List<CommonOptionEnturstTableFilter>();
        //dealTable 
        private object _dealLock = new object();
        private List<CommonOptionDealTableFilter> _dealTableFilters = new List<CommonOptionDealTableFilter>();

        //holdTable
        private object _holdLock = new object();
        private List<CommonOptionHoldTableFilter> _holdTableFilters = new List<CommonOptionHoldTableFilter>();

        //assertFilter
        private object _assertLock = new object();
        private List<CommonOptionAssetFilter> _assertTablefilters = new List<CommonOptionAssetFilter>();
        #endregion

        /// <summary>
        /// Each new instance adds its own handlers to the ClientService singleton, so two instances
        /// would both process every notification.
        /// </summary>
        public TradeSecInterImpl()
        {
            ClientService.GetInstance().OrderNotify += HsResearchAdapter_OrderReceieved;
            ClientService.GetInstance().TradeNotify += HsResearchAdapter_BusinessReceieved;
            ClientService.GetInstance().RspQryHoldNotify += HsResearchAdapter_HoldReceieved;
            ClientService.GetInstance().RspEntrustNotice += TradeSecInterImpl_RspEntrustNotice;
            ClientService.GetInstance().RspWithdrawNotice += TradeSecInterImpl_RspWithdrawNotice;
            ClientService.GetInstance().RspSecuQryFundNotify += TradeSecInterImpl_RspSecuQryFundNotify;
        }

        private void TradeSecInterImpl_RspWithdrawNotice(RspWithdraw obj)
        {
            var result = obj.ErrorNo;
        }

        /// <summary>
        /// Only successful replies that carry a strategy reference are recorded, so an order sent
        /// without one keeps its own reference; a repeated entrust number keeps the latest reference.
        /// </summary>
        private void TradeSecInterImpl_RspEntrustNotice(RspEntrust obj)
        {
            if (obj.ErrorNo == 0 && !string.IsNullOrEmpty(obj.StpOrderRef))
            {
                _entrustReferenceDic[obj.EntrustNo] = obj.StpOrderRef;
            }
        }

        /// <summary>
        /// Checks for an online user that already has this account, and falls back to sending a
        /// login request when there is none.
        /// </summary>
        public CommonErrorInfo SecLogin(string account = "", string password = "", string serverKey = "")
        {
            var loginUsers = ClientService.GetInstance().GetAllLoginUser();
            if (loginUsers.Count > 0)
            {
                foreach (var userbase in loginUsers)
                {
                    // Only online users are checked. The first online user with a matching account
                    // decides the result by decrypting its stored password and comparing it to the
                    // one given.
                    if (userbase.Stauts == UserStatus.Line)  //在线用户
                    {
                        if (userbase.AccountID == account && userbase.Password.Decrypt() == password)
                        {
                            return new CommonErrorInfo { ErrorNo = 0, ErrorInfo = "登录成功" };
                        }
                        else if (userbase.AccountID == account && userbase.Password.Decrypt() != password)
                        {
                            return new CommonErrorInfo { ErrorNo = -1, ErrorInfo = "登陆失败，密码错误！" };
                        }
                    }
                }
            }

            // Reached when no online user has this account, including when no one is logged in.
            // InputContent and PasswordType are fixed values passed on as they stand.
            ReqLoginField reqtradeVm = new ReqLoginField
            {
                AccountContent = account,
                Password = password,
                InputContent = '1',
                PasswordType = '2',
                ServerKey = serverKey
            };

            ClientService.GetInstance().Login(reqtradeVm);

            // Null, rather than an error info, tells the caller that a login request was sent and
            // no result is known here.
            return null;
        }

        /// <summary>
        /// 发送委托(当前操作员单合约)
        /// </summary>
        /// <param name="entrustInfo"></param>
        /// <returns></returns>
        public Dictionary<string, CommonEntrustReturn> SendEntrust(CommonEntrustInfo entrustInfo)
        {
            var retdic = new Dictionary<string, CommonEntrustReturn>();
            // The converted request gets its fund account from the ZhaiHb user below, overwriting
            // whatever the conversion set.
            var entrustNew = ResearchConvert.ConvertToReqEntrustField(entrustInfo);
            var userbase = ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.ZhaiHb);
            entrustNew.FundAccount = userbase.AccountID;
            // Entrust's boolean result becomes ErroNo 0 when true and -1 when false.
            var errono = ClientService.GetInstance().Entrust(entrustNew, userbase) ? 0 : -1;

            retdic.Add(entrustInfo.OptionCode, new CommonEntrustReturn { ErroNo = errono });
            return retdic;

        }

        /// <summary>
        /// 发送委托(当前操作员多合约)
        /// </summary>
        /// <param name="entrustInfos"></param>
        /// <returns></returns>
        public Dictionary<string, CommonEntrustReturn> SendEntrustByBatch(List<CommonEntrustInfo> entrustInfos)
        {
            // Results are keyed by option code, so for two entries with the same code the later
            // result is kept.
            var retdic = new Dictionary<string, CommonEntrustReturn>();
            foreach (var commonEntrustInfo in entrustInfos)
            {
                var entrustNew = ResearchConvert.ConvertToReqEntrustField(commonEntrustInfo);
                // The user is looked up again for each entry, so every entrust takes whichever
                // user is current at that moment. An empty list returns an empty dictionary
                // without calling the service.
                var userbase = ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.ZhaiHb);
                entrustNew.FundAccount = userbase.AccountID;
                var errono = ClientService.GetInstance().Entrust(entrustNew, userbase) ? 0 : -1;

                retdic[commonEntrustInfo.OptionCode] = new CommonEntrustReturn { ErroNo = errono };
            }
            return retdic;

        }

        /// <summary>
        /// 发送撤单(当前操作员单合约)
        /// </summary>
        /// <param name="WithdrawList"></param>
        /// <returns></returns>
        public Dictionary<int, CommonWithdrawReturn> OptionWithdraw(List<CommonOptionWithdrawParameter> WithdrawList)
        {
            var retdic = new Dictionary<int, CommonWithdrawReturn>();
            // Unlike the batch entrust, the user is looked up once and shared by all withdrawals
            // in the list.
            var userbase = ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.ZhaiHb);
            foreach (var WithdrawParameter in WithdrawList)
            {
                var withdrawnew = ResearchConvert.ConvertToReqWithdrawField(WithdrawParameter, userbase);
                withdrawnew.FundAccount = userbase.AccountID;
                var errono = ClientService.GetInstance().Withdraw(withdrawnew, userbase) ? 0 : -1;
                // Dictionary.Add throws ArgumentException on a repeated EntrustNo. That ends the
                // loop after the earlier withdrawals have already been sent.
                retdic.Add(WithdrawParameter.EntrustNo, new CommonWithdrawReturn { ErroNo = errono });
            }
            return retdic;
        }

        #region 事件监听
        /// <summary>
        /// Only orders whose user key equals the current security operator's OperatorNo go on. When
        /// nobody is logged in, the key compared against is an empty string.
        /// </summary>
        private void HsResearchAdapter_OrderReceieved(RspQryOrder obj)
        {
            var currentUserKey = CommonFields.currentSecTradeLoginOperator() == null ? "" : CommonFields.currentSecTradeLoginOperator().OperatorNo;
            if (obj.GetUserKey() == currentUserKey)
            {

                lock (_entrustLock)
                {
                    CommonEntrustTable _entrustTable = ResearchConvert.ConvertToEntrustTable(obj);
                    // Looks up the reference recorded by TradeSecInterImpl_RspEntrustNotice for
                    // this entrust number and writes it onto the pushed record, replacing any
                    // reference it carried.
                    if (_entrustReferenceDic.ContainsKey(_entrustTable.EntrustNo))
                    {
                        obj.EntrustReference= _entrustReferenceDic[_entrustTable.EntrustNo];
                    }
                    // Only orders with a reference, taken from the map or already on the record,
                    // can change strategy records.
                    if (!string.IsNullOrEmpty(obj.EntrustReference))
                    {
                        entrustUIAndDBData(obj);
                    }
                    // Each registered filter receives the converted row. A filter whose EventName
                    // is null is skipped.
                    foreach (CommonOptionEnturstTableFilter commonOptionEnturstTableFilter in _entrustTableFilters)
                    {
                        var eventname = commonOptionEnturstTableFilter.EventName;
                        if (null != eventname)
                        {
                            eventname(_entrustTable);
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Mirrors the order handler for pushed deals. It applies the same user-key check and the
        /// same reference lookup by entrust number, then updates strategy records and notifies the
        /// deal filters.
        /// </summary>
        private void HsResearchAdapter_BusinessReceieved(RspQryBusiness obj)
        {
            var currentUserKey = CommonFields.currentSecTradeLoginOperator() == null ? "" : CommonFields.currentSecTradeLoginOperator().OperatorNo;
            if (obj.GetUserKey() == currentUserKey)
            {

                lock (_dealTableFilters)
                {
                    CommonDealTable _dealTable = ResearchConvert.ConvertToDealTable(obj);
                    if (_entrustReferenceDic.ContainsKey(_dealTable.EntrustNo))
                    {
                        obj.EntrustReference = _entrustReferenceDic[_dealTable.EntrustNo];
                    }
                    if (!string.IsNullOrEmpty(obj.EntrustReference))
                    {
                        dealUIAndDBData(obj);
                    }
                    foreach (CommonOptionDealTableFilter commonOptionDealTableFilter in _dealTableFilters)
                    {
                        var eventname = commonOptionDealTableFilter.EventName;
                        if (null != eventname)
                        {
                            eventname(_dealTable);
                        }
                    }

                }

            }

        }

        /// <summary>
        /// Accepts holds for either the current trading operator or the current security operator.
        /// A hold row never touches strategy records; it only goes to the hold filters.
        /// </summary>
        private void HsResearchAdapter_HoldReceieved(RspQryHold obj)
        {
            var currentUserKey =
                CommonFields.currentTradeLoginOperator() == null
                    ? ""
                    : CommonFields.currentTradeLoginOperator().OperatorNo;
            var currentSecUserKey =
                CommonFields.currentSecTradeLoginOperator() == null
                    ? ""
                    : CommonFields.currentSecTradeLoginOperator().OperatorNo;
            if (obj.GetUserKey() == currentUserKey || obj.GetUserKey() == currentSecUserKey)
            {
                lock (_holdLock)
                {
                    CommonHoldTable _holdTable = ResearchConvert.ConvertToHoldTable(obj);
                    foreach (CommonOptionHoldTableFilter commonOptionHoldTableFilter in _holdTableFilters)
                    {
                        var eventname = commonOptionHoldTableFilter.EventName;
                        if (null != eventname)
                        {
                            eventname(_holdTable);
                        }

                    }
                }

            }
        }

        private void TradeSecInterImpl_RspSecuQryFundNotify(RspSecuQryFund fund, UserBase user)
        {
            var currentUserId = CommonFields.currentSecTradeLoginOperator() == null ? "" : CommonFields.currentSecTradeLoginOperator().OperatorNo;
            // The current security operator's number is compared with the notifying user's
            // AccountID. When nobody is logged in, the comparison is against an empty string.
            if (currentUserId == user.AccountID)
            {
                lock (_assertLock)
                {
                    foreach (CommonOptionAssetFilter commonOptionAssetFilter in _assertTablefilters)
                    {

                        var eventname = commonOptionAssetFilter.EventName;
                        if (null != eventname)
                        {
                            // The fund is converted again for each filter, so each callback gets
                            // its own asset object from ConvertToStockAsset.
                            eventname(ResearchConvert.ConvertToStockAsset(fund));
                        }
                    }
                }
            }
        }
        #endregion

        #region 接口调用

        /// <summary>
        /// 构造CommonDealTable返回
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CommonOptionDealTableFilter GetStockTradeDealList(string id)
        {
            CommonOptionDealTableFilter dealTableFilter = new CommonOptionDealTableFilter()
            {
                Id = id,
                DealTables = new List<CommonDealTable>()
            };
            lock (_dealLock)
            {

                if (_dealTableFilters.Count(flt => flt.Id == id) == 0)
                {
                    _dealTableFilters.Add(dealTableFilter);

                }
            }
            var _dealTables = ClientService.GetInstance().GetBusByUserBase(ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.STOCK));
            foreach (var _dealTable in _dealTables)
            {
                var cdealtable = ResearchConvert.ConvertToDealTable(_dealTable);
                dealTableFilter.DealTables.Add(cdealtable);
            }
            return dealTableFilter;
        }

        /// <summary>
        /// 委托列表返回
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CommonOptionEnturstTableFilter GetStockTradeEntrustList(string id)
        {
            CommonOptionEnturstTableFilter entrustTableFilter = new CommonOptionEnturstTableFilter()
            {
                Id = id,
                EntrustTables = new List<CommonEntrustTable>()
            };
            lock (_dealLock)
            {

                // The registration check reads _entrustTableFilters while holding _dealLock.
                if (_entrustTableFilters.Count(flt => flt.Id == id) == 0)
                {
                    _entrustTableFilters.Add(entrustTableFilter);

                }
            }
            var _entrustTables = ClientService.GetInstance().GetOrderByUserBase(ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.STOCK));
            foreach (var _entrustTable in _entrustTables)
            {
                var centrustTable = ResearchConvert.ConvertToEntrustTable(_entrustTable);
                // Only entrusts whose EntrustOc reads "O" or "C" are returned; other rows are
                // dropped from the initial list. The push handler applies no such check.
                if (centrustTable.EntrustOc.ToString().Equals("O") ||
                    centrustTable.EntrustOc.ToString().Equals("C"))
                {
                    entrustTableFilter.EntrustTables.Add(centrustTable);
                }
            }
            return entrustTableFilter;
        }

        /// <summary>
        /// 持仓列表返回
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CommonOptionHoldTableFilter GetStockTradeHoldList(string id)
        {
            var holdTablefilter = new CommonOptionHoldTableFilter()
            {
                Id = id,
                HoldTables = new List<CommonHoldTable>()
            };
            lock (_holdLock)
            {
                if (_holdTableFilters.Count(flt => flt.Id == id) == 0)
                {

                    _holdTableFilters.Add(holdTablefilter);

                }
            }
            var _holdTables = ClientService.GetInstance().GetHoldByUserBase(ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.STOCK));
            foreach (var _holdTable in _holdTables)
            {
                var chold = ResearchConvert.ConvertToHoldTable(_holdTable);
                holdTablefilter.HoldTables.Add(chold);
            }
            return holdTablefilter;
        }

        /// <summary>
        /// 资产信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CommonOptionAssetFilter GetStockAsset(string id)
        {
            var basuser = ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.STOCK);
            var fund = ClientService.GetInstance().GetSecuFundInfoByUserBase(basuser);
            var _assertTablefilter = new CommonOptionAssetFilter()
            {
                Id = id,
                optionAsset = ResearchConvert.ConvertToStockAsset(fund)
            };
            lock (_assertLock)
            {
                if (_assertTablefilters.Count(flt => flt.Id == id) == 0)
                {

                    _assertTablefilters.Add(_assertTablefilter);

                }
            }
            return _assertTablefilter;

        }

        public CommonHoldTable GetStockTradeHoldSingle(string stockCode)
        {
            // Takes the first hold for this code in the ConstDefine.BUY direction and returns null
            // when there is none.
            var holdTable = ClientService.GetInstance().GetHoldByUserBaseAndCodeBs(ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.STOCK), stockCode, ConstDefine.BUY).FirstOrDefault();
            if (holdTable != null) return ResearchConvert.ConvertToHoldTable(holdTable);
            return null;
        }

        /// <summary>
        /// Records a subscriber id once. Every id is later used as the target of each strategy
        /// update published by entrustUIAndDBData and dealUIAndDBData.
        /// </summary>
        public void GetEvent(string id)
        {
            if (!EventList.Exists(x => x == id))
            {
                EventList.Add(id);
            }
        }

        private List<string> EventList = new List<string>();

        /// <summary>
        /// Applies an order status push to strategy records. Only statuses "5" and "6" act, split
        /// by whether EntrustBs is "1".
        /// </summary>
        private void entrustUIAndDBData(RspQryOrder entrustCallBack)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            if (entrustCallBack.EntrustStatus.ToString().Equals("5") ||
                entrustCallBack.EntrustStatus.ToString().Equals("6"))
            {
                if (entrustCallBack.EntrustBs.ToString().Equals("1"))
                {
                    StrategyRecord strategyRecordInfo =
                        ClientStrategyCRUD.SelectStrategyRecordsByEntrustToken(entrustCallBack.EntrustReference);
                    if (strategyRecordInfo != null)
                    {
                        // BusinessAmount is turned into a double and then into an int, and
                        // Convert.ToInt32 rounds to the nearest value with halves to even. For
                        // example, 100 gives 100 and 2.5 gives 2; that amount is subtracted from
                        // theory_hold_amount.
                        strategyRecordInfo.theory_hold_amount -=
                            Convert.ToInt32(Convert.ToDouble(entrustCallBack.BusinessAmount));
                        ClientStrategyCRUD.updateStrategyRecordByRecordId(strategyRecordInfo);
                        // Iterating over a copy keeps a GetEvent call made during publishing from
                        // changing the list being enumerated.
                        foreach (string s in new List<string>(EventList))
                        {
                            dic.Clear();
                            // statuNo 1 marks this order case; the deal handler uses 2 for
                            // strategy records and 3 for hedge records.
                            dic.Add("statuNo", 1);
                            dic.Add("entrustReference", entrustCallBack.EntrustReference);
                            dic.Add("callModel", strategyRecordInfo);
                            dic.Add("putModel", null);

                            UcfContext.EventAggregator.Publish(dic, true, "T2InterFace", s);
                        }
                    }
                }
                else
                {
                    // For any other direction, a hedge record keyed by the entrust reference
                    // carries the converted amount and the business price as text.
                    StrategyRecordHedge strategyRecordHedgeInfo = new StrategyRecordHedge()
                    {
                        entrust_token = entrustCallBack.EntrustReference,
                        choose_hold_amount = Convert.ToInt32(Convert.ToDouble(entrustCallBack.BusinessAmount)),
                        OptBusinessPrice = entrustCallBack.BusinessPrice.ToString()
                    };
                    // The two hedge updates run in this order with the same record, and nothing is
                    // published for this branch.
                    ClientStrategyCRUD.UpdateChooseHoldAmountHedgeByEntrustToken(
                        strategyRecordHedgeInfo);
                    ClientStrategyCRUD.UpdateAndDeleteChooseHoldAmountHedgeByEntrustToken(
                        strategyRecordHedgeInfo);
                }
            }
        }



        /// <summary>
        /// Applies a deal to strategy records. Direction "1" updates the StrategyRecord for the
        /// reference; any other direction updates the StrategyRecordHedge.
        /// </summary>
        private void dealUIAndDBData(RspQryBusiness dealCallBack)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            if (dealCallBack.EntrustBs.ToString().Equals("1"))
            {
                StrategyRecord vm =
                    ClientStrategyCRUD.SelectStrategyRecordsByEntrustToken(dealCallBack.EntrustReference);
                if (vm == null)
                {
                    // No strategy record for the reference means nothing is updated or published.
                    return;
                }
                // The cost becomes a weighted average of the old holding and the new deal. For
                // example, cost 2.0 on 100 held plus a deal of 50 at 2.6 gives (200 + 130) / 150 =
                // 2.2.
                vm.opt_cost_price = (vm.opt_cost_price * vm.choose_hold_amount +
                                     dealCallBack.BusinessPrice * dealCallBack.BusinessAmount) /
                                    (vm.choose_hold_amount + dealCallBack.BusinessAmount);
                // The amount is updated only after the cost, because the cost formula needs the
                // amount held before this deal.
                vm.choose_hold_amount = vm.choose_hold_amount + dealCallBack.BusinessAmount;
                ClientStrategyCRUD.updateStrategyRecordByRecordId(vm);
                foreach (string s in new List<string>(EventList))
                {
                    dic.Clear();
                    dic.Add("statuNo", 2);
                    dic.Add("entrustReference", dealCallBack.EntrustReference);
                    dic.Add("BusinessAmount", dealCallBack.BusinessAmount);
                    dic.Add("option_code", vm.option_code);
                    dic.Add("buy_sale", vm.entrust_bs);
                    dic.Add("strategy_no", vm.strategy_id);
                    UcfContext.EventAggregator.Publish(dic, true, "T2InterFace", s);
                }
            }
            else
            {
                StrategyRecordHedge vmHedge = ClientStrategyCRUD.SelectStrategyRecordHedgesByEntrustToken(
                    dealCallBack.EntrustReference);
                if (vmHedge != null)
                {
                    // Uses the same weighted average as the strategy record, and then the amount
                    // update, in that order.
                    vmHedge.opt_cost_price = (vmHedge.opt_cost_price * vmHedge.choose_hold_amount +
                                              dealCallBack.BusinessPrice * dealCallBack.BusinessAmount) /
                                             (vmHedge.choose_hold_amount + dealCallBack.BusinessAmount);
                    vmHedge.choose_hold_amount = vmHedge.choose_hold_amount + dealCallBack.BusinessAmount;
                    ClientStrategyCRUD.updateStrategyRecordHedgeByRecordId(vmHedge);
                    foreach (string s in new List<string>(EventList))
                    {
                        dic.Clear();
                        dic.Add("statuNo", 3);
                        dic.Add("entrustReference", dealCallBack.EntrustReference);
                        dic.Add("BusinessAmount", dealCallBack.BusinessAmount);
                        dic.Add("option_code", vmHedge.option_code);
                        dic.Add("buy_sale", vmHedge.entrust_bs);
                        dic.Add("strategy_no", vmHedge.strategy_id);
                        UcfContext.EventAggregator.Publish(dic, true, "T2InterFace", s);
                    }
                }
            }
        }

        /// <summary>
        /// 策略运行中成交原始的策略占用部分处理
        /// </summary>
        /// <param name="strategys">倒叙list，从最后窗口开始处理</param>
        /// <param name="diffVal">平仓情况和当前合约的矩阵中可操作值差值</param>
        /// <param name="optionCode">合约代码</param>
        /// <param name="entrustBs">方向</param>
        /// <returns>返回值</returns>
        private int UpdateStrategyChooseHoldMount(List<Strategy> strategys, int diffVal, string optionCode,
            string entrustBs)
        {
            if (diffVal <= 0)
            {
                return 0;
            }

            // The caller's list is changed, since each emptied strategy is removed from its end
            // before recursing.
            int count = strategys.Count - 1;
            // Only the first record of the last strategy that matches the code and direction is
            // used.
            StrategyRecord strategyRecord = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(strategys[count].strategy_id).Where(item => item.option_code.Equals(optionCode) && item.entrust_bs.ToString().Equals(entrustBs)).FirstOrDefault();
            if (strategyRecord != null)
            {
                int old = strategyRecord.choose_hold_amount;
                if (strategyRecord.choose_hold_amount >= diffVal)
                {
                    strategyRecord.choose_hold_amount -= diffVal;
                    ClientStrategyCRUD.updateStrategyRecordByRecordId(strategyRecord);
                    return 0;
                }
                else
                {
                    strategyRecord.choose_hold_amount = 0;
                    ClientStrategyCRUD.updateStrategyRecordByRecordId(strategyRecord);
                    strategys.RemoveAt(count);
                    diffVal -= old;
                    return UpdateStrategyChooseHoldMount(strategys, diffVal, optionCode, entrustBs);
                }
            }
            // When the last strategy has no matching record, the remaining diffVal is dropped and
            // earlier strategies are left unchanged.
            return 0;
        }
        #endregion
    }
}
