/*
 * Singleton facade that passes trading calculation requests and incoming market, account,
 * position, order and trade data to one ITradeEventHandler gateway, and republishes calculated
 * results to subscribers through events. Callers reach it through GetInstance. The int-returning
 * methods hand back the gateway's return code unchanged. It also keeps, per user, the action-order
 * warning risk settings last sent to the gateway, so SetTradingRisk can send the current ones and
 * withdraw any that are no longer configured. The Set...Notify methods raise the events and drop
 * null payloads.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using TradeCalc.Adapter;

namespace Prironor.Business.Calc.Services
{
    public class TradeCalcService
    {
        /// <summary>
        /// Built eagerly by the static initializer; the private constructor keeps this the only
        /// instance.
        /// </summary>
        private static TradeCalcService instance = new TradeCalcService();

        /// <summary>
        /// Per-user map from a composite key (risk ID, exchange, product, instrument, formatted by
        /// SetTradingRisk) to the risk record last sent for it; only SetTradingRisk writes it, but
        /// it is public for reading.
        /// </summary>
        public ConcurrentDictionary<UserBase, ConcurrentDictionary<string, CalcSetTradingAccountRisk>> AllRiskConfig;

        /// <summary>
        /// Every request and callback method delegates here; it is assigned once in the
        /// constructor.
        /// </summary>
        private TradeCallbacks.ITradeEventHandler handler;

        /// <summary>
        /// Raised only through the matching Set...Notify method; raising with no subscriber does
        /// nothing.
        /// </summary>
        public event Action<CalcDepthMarketData> OnRtnCalcDepthMarketDataNotify;

        public event Action<CalcTradingAccount> OnRtnCalcTradingAccountNotify;

        public event Action<CalcInvestorPosition> OnRtnCalcInvestorPositionNotify;

        public event Action<RspEntrust> OnRtnOrderPreFrozenErrorNotify;

        public event Action<CalcOrder> OnRtnOrderNotify;

        public event Action<CalcTrade> OnRtnTradeNotify;

        public event Action<CalcTradingAccountRisk> OnRtnTradingAccountRiskNotify;

        public static TradeCalcService GetInstance()
        {
            return instance;
        }

        private TradeCalcService()
        {
            AllRiskConfig = new ConcurrentDictionary<UserBase, ConcurrentDictionary<string, CalcSetTradingAccountRisk>>();
            handler = new TradeCalcGateway();
        }

        /// <summary>
        /// Returns QueryPositionLimit's code as is, with no checks of its own.
        /// </summary>
        public int Init(UserBase opr, UserBase info, int initDate)
        {
            return handler.QueryPositionLimit(opr, info, initDate);
        }

        /// <summary>
        /// Result code comes straight from QueryInstrumentMargin.
        /// </summary>
        public int ClearCalc(string pszOperatorNo, string pszFundAccount)
        {
            return handler.QueryInstrumentMargin(pszOperatorNo, pszFundAccount);
        }

        public int InitCalc(string pszOperatorNo, string pszFundAccount)
        {
            return handler.QueryInstrumentCommission(pszOperatorNo, pszFundAccount);
        }

        public int CheckOrderPreFrozen(string pszOperatorNo)
        {
            return handler.QueryInstrument(pszOperatorNo);
        }

        public int SetTradingAccountRisk(UserBase opr, UserBase info, CalcSetTradingAccountRisk value)
        {
            return handler.SetTradingAccountRisk(opr, info, value);
        }

        public int OrderPreFrozen(UserBase info, CalcOrderFrozen value)
        {
            return handler.FreezeOrderFunds(info, value);
        }

        /// <summary>
        /// This overload lets the handler fill the single value by ref; the next one fills the
        /// caller-supplied list instead.
        /// </summary>
        public int GetAutoClosePosition(UserBase info, ref CalcAutoPositionInfo value)
        {
            return handler.QueryAutoPosition(info, ref value);
        }

        public int GetAutoClosePosition(UserBase info, CalcAutoPositionInfo value, List<CalcAutoPositionInfo> autoPositionList)
        {
            return handler.QueryAutoPosition(info, value, autoPositionList);
        }

        public int GetCalcInvestorPosition(string pszOperatorNo, string pszFundAccount, List<CalcInvestorPosition> calcInvestorPositionList)
        {
            return handler.LoadInvestorPositions(pszOperatorNo, pszFundAccount, calcInvestorPositionList);
        }

        public int GetActionCount(UserBase info, ref CalcActionOrderCount value)
        {
            return handler.CountActionOrders(info, ref value);
        }

        /// <summary>
        /// Returns whatever GetConnectionState yields.
        /// </summary>
        public int GetTradingDay()
        {
            return handler.GetConnectionState();
        }

        /// <summary>
        /// isPush is passed through unchanged for the handler to act on.
        /// </summary>
        public void OnRtnDepthMarketData(RspQryHQSnapshot value, bool isPush)
        {
            handler.OnRtnDepthMarketData(value, isPush);
        }

        public void OnRtnInstrument(RspQryHQSnapshot value)
        {
            handler.HandleMarketSnapshot(value);
        }

        public void OnRtnQryAccount(UserBase opr, UserBase info)
        {
            handler.HandleAccountUpdate(opr, info);
        }

        public void OnRtnTradingAccount(UserBase opr, UserBase info, RspFutuQryFund value)
        {
            handler.OnRtnTradingAccount(opr, info, value);
        }

        public void OnRtnInvestorPosition(UserBase opr, UserBase info, RspQryHold value)
        {
            handler.OnRtnInvestorPosition(opr, info, value);
        }

        public void OnRtnInvestorPositionCombine(UserBase opr, UserBase info, RspCombHold value)
        {
            handler.HandleCombinedHolding(opr, info, value);
        }

        public void OnRtnInvestorPositionDetail(UserBase opr, UserBase info, RspFutuQryHoldDetail value)
        {
            handler.HandleHoldingDetail(opr, info, value);
        }

        public void OnRspOrderInsert(UserBase opr, UserBase info, RspEntrust value)
        {
            handler.HandleEntrustReply(opr, info, value);
        }

        public void OnRtnOrder(UserBase opr, UserBase info, PushOrderRtn value)
        {
            handler.OnRtnOrder(opr, info, value);
        }

        public void OnRtnTrade(UserBase opr, UserBase info, PushTradeRtn value)
        {
            handler.OnRtnTrade(opr, info, value);
        }

        public void OnRtnExercise(UserBase opr, UserBase info, RspExpireSerialQry value)
        {
            handler.HandleExpireSerialReply(opr, info, value);
        }

        /// <summary>
        /// Rebuilds the user's warning risks from config and reconciles them with the previous set.
        /// Example: previously stored keys A and B, config now yields B and C; B and C are sent as
        /// set, B is struck from the old map, so only A is resent as withdrawn, and the stored map
        /// becomes {B, C}.
        /// </summary>
        public int SetTradingRisk(UserBase opr, UserBase info)
        {
            ConcurrentDictionary<string, CalcSetTradingAccountRisk> previousRisks = null;
            ConcurrentDictionary<string, CalcSetTradingAccountRisk> currentRisks = new ConcurrentDictionary<string, CalcSetTradingAccountRisk>();
            // On a user's first call there is no entry, previousRisks stays null and nothing is
            // withdrawn.
            AllRiskConfig.TryGetValue(info, out previousRisks);

            foreach (ActionOrderWarningInfo warningInfo in ConfigManager.GetInstance().ActionOrderWarningConfig.ActionOrderWarningConfigInfos)
            {
                CalcSetTradingAccountRisk risk = new CalcSetTradingAccountRisk();
                // A blank ID, or one equal to the string from GetDefaultChars(46), becomes the
                // string from GetDefaultChars(54), so unset fields share one value in both the
                // record and its key.
                risk.ExchangeID = warningInfo.ExchangeID == TradeErrors.CalcStrings.GetDefaultChars(46) || string.IsNullOrWhiteSpace(warningInfo.ExchangeID) ? TradeErrors.CalcStrings.GetDefaultChars(54) : warningInfo.ExchangeID;
                risk.ProductID = warningInfo.ProductID == TradeErrors.CalcStrings.GetDefaultChars(46) || string.IsNullOrWhiteSpace(warningInfo.ProductID) ? TradeErrors.CalcStrings.GetDefaultChars(54) : warningInfo.ProductID;
                risk.InstrumentID = warningInfo.InstrumentID == TradeErrors.CalcStrings.GetDefaultChars(46) || string.IsNullOrWhiteSpace(warningInfo.InstrumentID) ? TradeErrors.CalcStrings.GetDefaultChars(54) : warningInfo.InstrumentID;
                // '0' is used for entries being set, as against '1' used below for entries being
                // withdrawn.
                risk.ActionFlagType = '0';
                risk.TradingRiskID = TradeErrors.CalcStrings.GetDefaultChars(60);
                risk.TradingRiskType = '1';
                risk.Threshold = warningInfo.MaxCount;
                // The handler's return code is ignored; the method returns 0 whatever it reports.
                handler.SetTradingAccountRisk(opr, info, risk);
                string key = string.Format(TradeErrors.CalcStrings.GetDefaultChars(74), risk.TradingRiskID, risk.ExchangeID, risk.ProductID, risk.InstrumentID);
                // If two config entries give the same key, TryAdd keeps the first record, although
                // the handler was called for both.
                currentRisks.TryAdd(key, risk);
                if (previousRisks != null)
                {
                    CalcSetTradingAccountRisk removedRisk;
                    // Striking each still-configured key leaves previousRisks holding only entries
                    // that dropped out of config.
                    previousRisks.TryRemove(key, out removedRisk);
                }
            }
            if (previousRisks != null)
            {
                foreach (KeyValuePair<string, CalcSetTradingAccountRisk> pair in previousRisks)
                {
                    // The stored record object itself is flagged and resent.
                    pair.Value.ActionFlagType = '1';
                    handler.SetTradingAccountRisk(opr, info, pair.Value);
                }
            }
            // Replaces the user's stored map with the set just sent; the removed value is
            // discarded.
            AllRiskConfig.TryRemove(info, out previousRisks);
            AllRiskConfig.TryAdd(info, currentRisks);
            return 0;
        }

        public void SetRtnCalcDepthMarketDataNotify(CalcDepthMarketData marketdata)
        {
            // A null payload is dropped silently, so subscribers never receive null.
            if (marketdata == null)
            {
                return;
            }
            OnRtnCalcDepthMarketDataNotify?.Invoke(marketdata);
        }

        public void SetOnRtnCalcTradingAccountNotify(CalcTradingAccount account)
        {
            if (account == null)
            {
                return;
            }
            OnRtnCalcTradingAccountNotify?.Invoke(account);
        }

        public void SetOnRtnCalcInvestorPositionNotify(CalcInvestorPosition position)
        {
            if (position == null)
            {
                return;
            }
            OnRtnCalcInvestorPositionNotify?.Invoke(position);
        }

        public void SetOnRtnOrderPreFrozenErrorNotify(RspEntrust rsp)
        {
            if (rsp == null)
            {
                return;
            }
            OnRtnOrderPreFrozenErrorNotify?.Invoke(rsp);
        }

        public void SetOnRtnOrderNotify(CalcOrder order)
        {
            if (order == null)
            {
                return;
            }
            OnRtnOrderNotify?.Invoke(order);
        }

        public void SetOnRtnTradeNotify(CalcTrade trade)
        {
            if (trade == null)
            {
                return;
            }
            OnRtnTradeNotify?.Invoke(trade);
        }

        public void SetOnRtnTradingAccountRiskNotify(CalcTradingAccountRisk risk)
        {
            if (risk == null)
            {
                return;
            }
            OnRtnTradingAccountRiskNotify?.Invoke(risk);
        }
    }
}
