/*
 * Connects client-side account data to the trade calculation engine. A single process-wide
 * instance subscribes, when it is constructed, to TradeCalcService's market-data,
 * pre-freeze-rejection and account-risk events and to ClientService's data-initialized event.
 * InitCalc primes the engine with the operator, the first user, the trading date and every market
 * code. It then replays each user's account, fund, positions, combined positions, position
 * details, orders and trades into the engine before asking it to compute. Results come back
 * through the private handlers, which refresh ClientService's quote cache, cache rejected entrusts
 * and re-raise rejection and risk events to this class's own subscribers.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using Prironor.Log;
using System;
using System.Linq;
using Prironor.Business.Calc.Services;

namespace Prironor.Business.Core.Services
{
    public class CoreCalcService
    {
        /// <summary>
        /// 触发下单可用资金不足的通知 
        /// </summary>
        public event Action<RspEntrust> OnRtnOrderPreFrozenErrorNotify;

        public event Action<CalcTradingAccountRisk> OnRtnTradingAccountRiskNotify;
        /// <summary>
        /// Returns the one instance built by the static initializer; its constructor has already
        /// wired the event subscriptions, so calling this is enough to start receiving engine
        /// notifications.
        /// </summary>
        public static CoreCalcService GetInstance()
        {
            return _CoreCalcService;
        }

        #region

        /// <summary>
        /// Created when the type is first used, which runs the private constructor exactly once.
        /// </summary>
        private static CoreCalcService _CoreCalcService = new CoreCalcService();

        #endregion

        #region ctor

        /// <summary>
        /// Because this runs from the static field initializer, touching CoreCalcService also calls
        /// GetInstance on TradeCalcService and ClientService and attaches the handlers below.
        /// </summary>
        private CoreCalcService()
        {
            // 行情数据更新时,将行情数据回传到公共数集和合约考报价
            Prironor.Business.Calc.Services.TradeCalcService.GetInstance().OnRtnCalcDepthMarketDataNotify -= CalcDepthMarketDataNotify;
            // Each handler is removed before it is added, so the same method is never attached
            // twice to one event.
            Prironor.Business.Calc.Services.TradeCalcService.GetInstance().OnRtnCalcDepthMarketDataNotify += CalcDepthMarketDataNotify;

            // 风险度预冻结资金不足通知
            Prironor.Business.Calc.Services.TradeCalcService.GetInstance().OnRtnOrderPreFrozenErrorNotify -= OrderPreFrozenErrorNotify;
            Prironor.Business.Calc.Services.TradeCalcService.GetInstance().OnRtnOrderPreFrozenErrorNotify += OrderPreFrozenErrorNotify;

            // 风险通知
            Prironor.Business.Calc.Services.TradeCalcService.GetInstance().OnRtnTradingAccountRiskNotify -= TradingAccountRiskNotify;
            Prironor.Business.Calc.Services.TradeCalcService.GetInstance().OnRtnTradingAccountRiskNotify += TradingAccountRiskNotify;

            // 数据初始化进度通知
            ClientService.GetInstance().DataInitedNotify -= DataInitedNotify;
            // DataInitedNotify re-checks pre-frozen funds for the user's operator once
            // ClientService reports that user's data as loaded.
            ClientService.GetInstance().DataInitedNotify += DataInitedNotify;
        }

        #endregion

        /// <summary>
        /// 初始化交易风控 
        /// </summary>
        /// <param name="initDate"></param>
        public void InitCalc(int initDate)
        {
            var opr = ClientService.GetInstance().GetOprUsers();
            // Only the first user, or null when there are none, goes to Init; every user, the
            // first included, is still loaded one by one below.
            var users = ClientService.GetInstance().GetAllUsers();
            //将所有客户放到一个账户中
            TradeCalcService.GetInstance().Init(opr, users.FirstOrDefault(), initDate);
            // 设置合约信息
            foreach (var item in PublicDataService.GetInstance().GetAllMarketCode())
            {
                // Every market code is pushed before the per-user loop, so instruments are set in
                // the engine before any position, order or trade that refers to them.
                TradeCalcService.GetInstance().OnRtnInstrument(item);
            }
            NLogger.LogSysInfo("OnRtnInstrument", "InitCalc");
            //遍历 依次将客户信息，委托，成分，交易，资金初始化
            foreach (var user in users)
            {
                // Each user is loaded with the same operator record fetched above; users are
                // processed in the order GetAllUsers returns them.
                InitCalcByUser(opr, user);
            }
        }

        /// <summary>
        /// Reloads engine state for every user whose OperatorNo equals the given operator's,
        /// passing opr itself as the operator; if no user matches, nothing happens.
        /// </summary>
        public void InitCalcByUser(UserBase opr)
        {
            foreach (var user in ClientService.GetInstance().GetAllUsers())
            {
                // Matching is on OperatorNo only, so several accounts under one operator are all
                // reloaded.
                if (user.OperatorNo == opr.OperatorNo)
                {
                    InitCalcByUser(opr, user);
                }
            }
        }
        /// <summary>
        /// 初始化指定账户风控
        /// </summary>
        /// <param name="opr"></param>
        /// <param name="user"></param>
        private void InitCalcByUser(UserBase opr, UserBase user)
        {
            // 清空该用户风控信息 
            TradeCalcService.GetInstance().ClearCalc(user.OperatorNo, user.AccountID);

            //设置客户基本资料
            TradeCalcService.GetInstance().OnRtnQryAccount(opr, user);

            // 设置资金账户信息
            var rspFutuQryFund = ClientService.GetInstance().GetFutuFundInfoByUserBase(user, "0");
            // With no fund record the trading-account step is skipped, and loading carries on with
            // positions.
            if (rspFutuQryFund != null)
            {
                TradeCalcService.GetInstance().OnRtnTradingAccount(opr, user, rspFutuQryFund);
                NLogger.LogSysInfo("OnRtnTradingAccount", "InitCalc");
            }
            //设置持仓
            var coreHolds = ClientService.GetInstance().GetCoreHoldByUserBase(user);
            foreach (var item in coreHolds)
            {
                TradeCalcService.GetInstance().OnRtnInvestorPosition(opr, user, item);
            }
            NLogger.LogSysInfo("OnRtnInvestorPosition", "InitCalc");
            //设置组合持仓
            var comHolds = ClientService.GetInstance().GetCombHoldByUserBase(user, "");
            foreach (var item in comHolds)
            {
                TradeCalcService.GetInstance().OnRtnInvestorPositionCombine(opr, user, item);
            }
            NLogger.LogSysInfo("OnRtnInvestorPositionCombine", "InitCalc");
            //设置持仓明细
            var holdDetails = ClientService.GetInstance().GetHoldDetailByUserBase(user, "");
            foreach (var item in holdDetails)
            {
                TradeCalcService.GetInstance().OnRtnInvestorPositionDetail(opr, user, item);
            }
            NLogger.LogSysInfo("OnRtnInvestorPositionDetail", "InitCalc");
            //设置委托
            PushOrderRtn pushOrder = new PushOrderRtn();
            var orders = ClientService.GetInstance().GetOrderByUserBase(user, "");
            // One PushOrderRtn instance is reused for all orders. Broker, branch and operator come
            // from the user rather than the order, and every listed field is overwritten before
            // each OnRtnOrder call.
            foreach (var item in orders)
            {
                pushOrder.BrokerId = user.BrokerID;
                pushOrder.BranchNo = user.BranchNo;
                pushOrder.OperatorNo = user.OperatorNo;

                pushOrder.FundAccount = item.FundAccount;
                pushOrder.EntrustNo = item.EntrustNo;
                pushOrder.ExchangeType = item.ExchangeType;
                // Fields whose names differ map as EntrustCode to Code, EntrustKp to
                // FuturesDirection, Hedge to HedgeType and ForcecloseReason to ForcedropReason.
                pushOrder.Code = item.EntrustCode;
                pushOrder.EntrustBs = item.EntrustBs;
                pushOrder.FuturesDirection = item.EntrustKp;
                pushOrder.HedgeType = item.Hedge;
                pushOrder.EntrustAmount = item.EntrustAmount;
                pushOrder.BusinessAmount = item.BusinessAmount;
                pushOrder.WithdrawAmount = item.WithdrawAmount;
                pushOrder.EntrustPrice = item.EntrustPrice;
                pushOrder.EntrustStatus = item.EntrustStatus;
                pushOrder.ForcedropReason = item.ForcecloseReason;
                pushOrder.EntrustTime = item.EntrustTime;

                pushOrder.ConfirmId = item.ConfirmId;
                pushOrder.EntrustProp = item.EntrustProp;
                pushOrder.EntrustReference = item.EntrustReference;
                pushOrder.SessionNo = item.SessionNo;
                pushOrder.ErrorMessage = item.ErrorMessage;
                pushOrder.OrderCommand = item.OrderCommand;
                pushOrder.FexMinVolume = item.FexMinVolume;
                pushOrder.SpringPrice = item.SpringPrice;
                pushOrder.WeaveType = item.WeaveType;
                TradeCalcService.GetInstance().OnRtnOrder(opr, user, pushOrder);
            }
            NLogger.LogSysInfo("OnRtnOrder", "InitCalc");
            //设置成交
            PushTradeRtn pushTrade = new PushTradeRtn();
            var buss = ClientService.GetInstance().GetBusByUserBase(user, "");
            // Trades reuse one PushTradeRtn in the same way; here the hedge value comes from the
            // trade's HedgeType and the direction from EntrustKp.
            foreach (var item in buss)
            {
                pushTrade.BrokerId = user.BrokerID;
                pushTrade.BranchNo = user.BranchNo;
                pushTrade.OperatorNo = user.OperatorNo;

                pushTrade.FundAccount = item.FundAccount;
                pushTrade.EntrustNo = item.EntrustNo;
                pushTrade.BusinessId = item.BusinessId;
                pushTrade.ExchangeType = item.ExchangeType;
                pushTrade.Code = item.EntrustCode;
                pushTrade.EntrustBs = item.EntrustBs;
                pushTrade.FuturesDirection = item.EntrustKp;
                pushTrade.HedgeType = item.HedgeType;
                pushTrade.EntrustAmount = item.EntrustAmount;
                pushTrade.EntrustPrice = item.EntrustPrice;
                pushTrade.EntrustStatus = item.EntrustStatus;
                pushTrade.BusinessPrice = item.BusinessPrice;
                pushTrade.BusinessAmount = item.BusinessAmount;
                pushTrade.BusinessTime = item.BusinessTime;

                pushTrade.EntrustReference = item.EntrustReference;
                pushTrade.SessionNo = item.SessionNo;
                TradeCalcService.GetInstance().OnRtnTrade(opr, user, pushTrade);
            }
            NLogger.LogSysInfo("OnRtnTrade", "InitCalc");
            // Runs only after fund, positions, orders and trades have been replayed, so the engine
            // computes over everything loaded for this OperatorNo and AccountID.
            TradeCalcService.GetInstance().InitCalc(user.OperatorNo, user.AccountID);
            NLogger.LogSysInfo("InitCalc", "InitCalc");

            //自动平仓单初始化
            CalcAutoPositionInfo autoPosition = new CalcAutoPositionInfo();
            // Auto-close positions and the order pre-freeze are the last two steps for each user
            // and come after the engine's InitCalc.
            ClientService.GetInstance().GetAutoClosePosition(ref autoPosition, user);

            //预冻结可用资金
            CalcOrderFrozen orderFrozen = new CalcOrderFrozen();
            ClientService.GetInstance().OrderPreFrozen(orderFrozen, user);

        }

        /// <summary>
        /// 手动初始化风险
        /// </summary>
        public void InitCalcTradingRisk()
        {
            var opr = ClientService.GetInstance().GetOprUsers();
            foreach (var user in ClientService.GetInstance().GetAllUsers())
            {
                // Unlike InitCalc, this only calls SetTradingRisk per user; nothing is cleared or
                // replayed.
                TradeCalcService.GetInstance().SetTradingRisk(opr, user);
            }
        }

        /// <summary>
        /// 重算报价
        /// </summary>
        public void SetOnRtnDepthMarketData(RspQryHQSnapshot value, bool isPush)
        {
            // Passes the snapshot to the engine. When the engine raises
            // OnRtnCalcDepthMarketDataNotify, CalcDepthMarketDataNotify writes the recalculated
            // data back into ClientService.
            TradeCalcService.GetInstance().OnRtnDepthMarketData(value, isPush);
        }

        /// <summary>
        /// 行情更新后将重算数据缓存到公共数据及品种
        /// </summary>
        /// <param name="marketdata"></param>
        private void CalcDepthMarketDataNotify(Prironor.DataModel.TradeCalc.CalcDepthMarketData marketdata)
        {
            //更新公共缓存数据
            ClientService.GetInstance().SetFastRspQryHQSnapshot(marketdata);
        }

        /// <summary>
        /// 委托因预冻结资金不足被拒绝通知
        /// </summary>
        /// <param name="rsp"></param>
        private void OrderPreFrozenErrorNotify(RspEntrust rsp)
        {
            // A null response is ignored: subscribers are not told and nothing is cached.
            if (rsp != null)
            {
                if (OnRtnOrderPreFrozenErrorNotify != null)
                {
                    // Subscribers are notified before the response is cached through
                    // SetNoticeRspEntrust.
                    OnRtnOrderPreFrozenErrorNotify(rsp);
                }
                //缓存读取异步报单结果。
                ClientService.GetInstance().SetNoticeRspEntrust(rsp);
            }
        }

        /// <summary>
        /// 风险实时更新
        /// </summary>
        /// <param name="risk"></param>
        public void TradingAccountRiskNotify(CalcTradingAccountRisk risk)
        {
            // Null risk snapshots are dropped; others go to subscribers as the same object the
            // engine raised.
            if (risk != null)
            {
                if (OnRtnTradingAccountRiskNotify != null)
                {
                    OnRtnTradingAccountRiskNotify(risk);
                }
            }
        }

        /// <summary>
        /// 数据初始化完成事件
        /// </summary>
        private void DataInitedNotify(UserBase user)
        {
            //先检查额度是否已经足够平仓单,资金额度从客户通知回报下来后更新
            TradeCalcService.GetInstance().CheckOrderPreFrozen(user.OperatorNo);
        }


    }
}
