// The managed half of the bridge that the decompile lost: requests go to the engine stand-in, its answers come back through CSCMDSpi and the adapters' SPI classes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using NativeEngines.TradeCmd;

namespace CMDBridge
{
    public partial class CSCMDApi
    {
        /// <summary>
        /// tradeCmdFrame holds the address of a GCHandle to the engine; each read turns it back
        /// into that handle and casts its target. It is only usable while tradeCmdFrame is non-null
        /// and its handle has not been freed.
        /// </summary>
        private unsafe TradeCmdEngine Engine => (TradeCmdEngine)GCHandle.FromIntPtr((IntPtr)tradeCmdFrame).Target;

        /// <summary>
        /// Freeing the handle lets the engine object be collected. The null check and the reset to
        /// null make a second call a no-op instead of freeing the same handle twice.
        /// </summary>
        private unsafe void ReleaseResources()
        {
            if (tradeCmdFrame == null) return;
            GCHandle.FromIntPtr((IntPtr)tradeCmdFrame).Free();
            tradeCmdFrame = null;
            isActive = false;
        }

        /// <summary>
        /// Seeds the engine with the trading day, exchange time and highest serial already used.
        /// isActive is set only if Engine.Init returns without throwing, and this method itself
        /// returns 0 whenever it returns.
        /// </summary>
        public int Init(CSHSInitCmdField pInitCmd)
        {
            Engine.Init(pInitCmd.TradingDay, pInitCmd.ExchangeTime, pInitCmd.MaxSerialID);
            isActive = true;
            return 0;
        }

        /// <summary>
        /// Registers without persistence, so the engine receives a null store.
        /// </summary>
        public void RegisterSpi(CSCMDSpi pSpi) { RegisterSpi(pSpi, null); }

        /// <summary>
        /// The caller's SPI is wrapped so the engine's answers arrive as the bridge's field
        /// classes; a null DB adapter reaches the engine as a null store, not as a wrapper.
        /// </summary>
        public void RegisterSpi(CSCMDSpi pSpi, CSDBAdapter pDBAdapter)
        {
            Engine.RegisterSpi(new CmdSpiBridge(pSpi), pDBAdapter == null ? null : new CmdStoreBridge(pDBAdapter));
        }

        /// <summary>
        /// Wires both directions. The bridges let the engine send orders and subscriptions to the
        /// adapters, and the two SPI objects carry the adapters' callbacks back. The engine is read
        /// once so both sides share the same instance.
        /// </summary>
        public void RegisterAdapter(CCLRTradeAdapterApi pTradeAdapter, CCLRMdAdapterApi pMdAdapter)
        {
            var engine = Engine;
            engine.RegisterAdapter(new CmdTradeAdapterBridge(pTradeAdapter), new CmdMdAdapterBridge(pMdAdapter));
            unsafe
            {
                pTradeAdapter.RegisterSpi(new CCLRTradeAdapterSpi(null) { engine = engine });
                pMdAdapter.RegisterSpi(new CCLRMdAdapterSpi(null) { engine = engine });
            }
        }

        /// <summary>
        /// Copies the request into an engine Cmd field by field; no CmdID is set. ExtraParam and
        /// TriggerExtraParam pass as addresses only, so the request's buffers must stay valid for
        /// as long as the engine may read them.
        /// </summary>
        public unsafe int ReqCmdInsert(CSSTReqCmdInsertField pReqCmdInsert, bool bRun, int nRequestID)
        {
            var r = pReqCmdInsert;
            return Engine.ReqCmdInsert(new Cmd
            {
                UserID = r.UserID, StrategyID = r.StrategyID, TradeAddress = r.TradeAddress, OperatorID = r.OperatorID, AccountID = r.AccountID,
                ExchangeID = r.ExchangeID, InstrumentID = r.InstrumentID, Direction = r.Direction, OrderPrice = r.OrderPrice, OrderVolume = r.OrderVolume,
                Remarks = r.Remarks, ExtraParamLen = r.ExtraParamLen, ExtraParam = (IntPtr)r.ExtraParam, TraderId = r.TraderId,
                ProdAccount = r.ProdAccount, CombiNo = r.CombiNo, MTSystemID = r.MTSystemID, MTBrokerID = r.MTBrokerID, Password = r.Password,
                ProductID = r.ProductID, OffsetFlag = r.OffsetFlag, HedgeType = r.HedgeType, ExecuteID = r.ExecuteID, TriggerID = r.TriggerID,
                StrategyKey = r.StrategyKey, StrategyInfo = r.StrategyInfo, TriggerExtraParamLen = r.TriggerExtraParamLen, TriggerExtraParam = (IntPtr)r.TriggerExtraParam
            }, bRun, nRequestID);
        }

        /// <summary>
        /// The stored command, with its status, trade totals and message, goes through
        /// CmdConvert.ToEngine, which requires pCmd to be non-null.
        /// </summary>
        public unsafe int ReqCmdRestore(CSSTCmdField pCmd, bool bRun, int nRequestID)
        {
            return Engine.ReqCmdRestore(CmdConvert.ToEngine(pCmd), bRun, nRequestID);
        }

        /// <summary>
        /// An action carries identity, CmdID and the changeable price, volume, remarks and
        /// parameters; exchange, instrument and direction are left unset.
        /// </summary>
        public unsafe int ReqCmdAction(CSSTReqCmdActionField pReqCmdAction, int nRequestID)
        {
            var r = pReqCmdAction;
            return Engine.ReqCmdAction(new Cmd
            {
                UserID = r.UserID, TradeAddress = r.TradeAddress, OperatorID = r.OperatorID, AccountID = r.AccountID, CmdID = r.CmdID,
                StrategyID = r.StrategyID, OrderPrice = r.OrderPrice, OrderVolume = r.OrderVolume, Remarks = r.Remarks,
                ExtraParamLen = r.ExtraParamLen, ExtraParam = (IntPtr)r.ExtraParam, MTSystemID = r.MTSystemID, MTBrokerID = r.MTBrokerID,
                ExecuteID = r.ExecuteID, TriggerID = r.TriggerID, StrategyKey = r.StrategyKey, StrategyInfo = r.StrategyInfo,
                TriggerExtraParamLen = r.TriggerExtraParamLen, TriggerExtraParam = (IntPtr)r.TriggerExtraParam
            }, nRequestID);
        }

        /// <summary>
        /// Only the command id, the new run status and the request id reach the engine; its return
        /// code is passed back.
        /// </summary>
        public int ReqCmdStatusAction(CSSTReqCmdStatusActionField pReqCmdStatusAction, int nRequestID)
        {
            return Engine.ReqCmdStatusAction(pReqCmdStatusAction.CmdID, pReqCmdStatusAction.CmdRunStatus, nRequestID);
        }

        /// <summary>
        /// Of the query field, only the user id and command id are used.
        /// </summary>
        public int ReqQryCmd(CSSTReqQryCmdField pReqQryCmd, int nRequestID)
        {
            return Engine.ReqQryCmd(pReqQryCmd.UserID, pReqQryCmd.CmdID, nRequestID);
        }

        public int ReqQryCmdOrder(CSSTReqQryCmdOrderField pReqQryCmdOrder, int nRequestID)
        {
            return Engine.ReqQryCmdOrder(pReqQryCmdOrder.CmdID, nRequestID);
        }

        /// <summary>Appends the command's fills to the list and returns how many there were.</summary>
        public int QryFills(string userId, string cmdId, List<CSHSFill> fills)
        {
            // Each engine fill is mapped with InstrumentID as Code and Direction as EntrustBs.
            // With 2 fills already in the list and 3 found, the list holds 5 and the method
            // returns 3.
            var found = Engine.QryFills(userId, cmdId);
            fills.AddRange(found.Select(f => new CSHSFill
            {
                FundAccount = f.FundAccount, Code = f.InstrumentID, EntrustBs = f.Direction, BusinessPrice = f.Price, BusinessAmount = f.Amount, BusinessTime = f.Time
            }));
            return found.Count;
        }

        /// <summary>
        /// The order is named by command id, child command id, session number and entrust
        /// reference, followed by the new price and amount.
        /// </summary>
        public int ModifyOrderPrice(string userId, CSHSModifyOrderPrice pModify)
        {
            return Engine.ModifyOrderPrice(pModify.CmdId, pModify.ChildCmdId, pModify.SessionNo, pModify.EntrustRef, pModify.Price, pModify.Amount);
        }

        public int SetTradingTime(List<CSSTSetTradingTimeField> tradingTimes)
        {
            // Each field becomes a (BeginTime, EndTime) pair in list order; the pairs are built
            // lazily as the engine enumerates them.
            return Engine.SetTradingTime(tradingTimes.Select(t => new KeyValuePair<int, int>(t.BeginTime, t.EndTime)));
        }
    }

    public partial class CCLRMdAdapterSpi
    {
        /// <summary>
        /// Set by CSCMDApi.RegisterAdapter. Until then it is null and every callback below does
        /// nothing.
        /// </summary>
        internal TradeCmdEngine engine;

        public void OnCmdMdConnected() { engine?.OnMdConnected(true); }
        public void OnCmdMdDisConnected() { engine?.OnMdConnected(false); }

        public void OnRtnInstrumentStatus(CSHSInstrumentStatusField pStatus)
        {
            // Tradable only when TradingFlag is the character '1'; any other value reports not
            // tradable.
            engine?.OnRtnInstrumentStatus(pStatus.ExchangeID, pStatus.InstrumentID, pStatus.TradingFlag == (sbyte)'1');
        }

        public void OnRtnMarketData(CSHSMarketSnapshot pMarketData)
        {
            // Only the last price and the upper and lower limit prices reach the engine.
            engine?.OnRtnMarketData(pMarketData.ExchangeID, pMarketData.InstrumentID, pMarketData.LastPrice, pMarketData.UpperLimitPrice, pMarketData.LowerLimitPrice);
        }

        public void OnRtnTradingAccountRisk(CSHSRtnTradingAccountRiskField pRisk)
        {
            engine?.OnRtnTradingAccountRisk(pRisk.AccountID, pRisk.InstrumentID, pRisk.TradingRiskType, pRisk.RiskContent);
        }
    }

    public partial class CCLRTradeAdapterSpi
    {
        internal TradeCmdEngine engine;

        /// <summary>
        /// Only the SessionID of the user info is passed on, to the SessionID overloads.
        /// </summary>
        public void OnUserConnected(CSHSUserInfoField pUserInfo) { OnUserConnected(pUserInfo.SessionID); }
        public void OnUserDisConnected(CSHSUserInfoField pUserInfo) { OnUserDisConnected(pUserInfo.SessionID); }

        public void OnRspOrderInsert(CSHSEntrustAns pEntrustAns, CSHSAnsInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // A null answer becomes entrust number 0, session 0 and a null order reference.
            // pRspInfo is read without a null check and must be present, and bIsLast is not
            // forwarded.
            engine?.OnRspOrderInsert(nRequestID, pEntrustAns?.EntrustNo ?? 0, pEntrustAns?.SessionID ?? 0, pEntrustAns?.OrderRef, pRspInfo.ErrorID, pRspInfo.ErrorMsg);
        }

        public void OnRspOrderAction(CSHSWithdrawAns pWithdrawAns, CSHSAnsInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // The engine receives account, entrust number and reference but no request id.
            // pRspInfo must be present here too.
            engine?.OnRspOrderAction(pWithdrawAns?.FundAccount, pWithdrawAns?.EntrustNo ?? 0, pWithdrawAns?.EntrustReference, pRspInfo.ErrorID, pRspInfo.ErrorMsg);
        }

        public void OnRtnOrder(CSHSEntrustRsp pOrder)
        {
            engine?.OnRtnOrder(pOrder.FundAccount, pOrder.EntrustNo, pOrder.EntrustReference, pOrder.EntrustStatus, pOrder.TotalBusinessAmount, pOrder.WithdrawAmount, pOrder.ConfirmId);
        }

        public void OnRtnTrade(CSHSFillRsp pTrade)
        {
            // The trade price handed to the engine is FutuBusinessPrice.
            engine?.OnRtnTrade(pTrade.FundAccount, pTrade.EntrustNo, pTrade.EntrustReference, pTrade.FutuBusinessPrice, pTrade.BusinessAmount, pTrade.BusinessTime);
        }
    }

    /// <summary>
    /// Field-by-field converters between the bridge's field classes and the engine's Cmd and
    /// CmdOrder. Renamed members pair up here, e.g. CmdRunStatus with RunStatus and CmdMessage with
    /// Message.
    /// </summary>
    internal static class CmdConvert
    {
        /// <summary>
        /// No null check, so c must be non-null. The three extra-parameter pointers are copied as
        /// addresses, so the engine and the field share the same buffers.
        /// </summary>
        public static unsafe Cmd ToEngine(CSSTCmdField c) => new Cmd
        {
            UserID = c.UserID, TradeAddress = c.TradeAddress, OperatorID = c.OperatorID, AccountID = c.AccountID, StrategyID = c.StrategyID,
            CmdID = c.CmdID, ExchangeID = c.ExchangeID, InstrumentID = c.InstrumentID, Direction = c.Direction, OrderPrice = c.OrderPrice,
            OrderVolume = c.OrderVolume, TraderId = c.TraderId, ProdAccount = c.ProdAccount, CombiNo = c.CombiNo, Remarks = c.Remarks,
            RunStatus = c.CmdRunStatus, StrategyStatus = c.StrategyStatus, Message = c.CmdMessage, OrderDate = c.OrderDate, OrderTime = c.OrderTime,
            TradingDay = c.TradingDay, TradeAmount = c.TradeAmount, CancelAmount = c.CancelAmount, TradePrice = c.TradePrice,
            UpdateTime = c.UpdateTime, ExtraParamLen = c.ExtraParamLen, ExtraParam = (IntPtr)c.ExtraParam,
            MTSystemID = c.MTSystemID, MTBrokerID = c.MTBrokerID, Password = c.Password, ProductID = c.ProductID, OffsetFlag = c.OffsetFlag,
            HedgeType = c.HedgeType, ExecuteID = c.ExecuteID, TriggerID = c.TriggerID, StrategyKey = c.StrategyKey, StrategyInfo = c.StrategyInfo,
            TriggerExtraParamLen = c.TriggerExtraParamLen, TriggerExtraParam = (IntPtr)c.TriggerExtraParam,
            MessageExtraParamLen = c.MessageExtraParamLen, MessageExtraParam = (IntPtr)c.MessageExtraParam
        };

        /// <summary>
        /// Reverse of ToEngine: a null Cmd gives null, and the IntPtr addresses become void* again
        /// without any bytes being copied.
        /// </summary>
        public static unsafe CSSTCmdField ToField(Cmd c) => c == null ? null : new CSSTCmdField
        {
            UserID = c.UserID, TradeAddress = c.TradeAddress, OperatorID = c.OperatorID, AccountID = c.AccountID, StrategyID = c.StrategyID,
            CmdID = c.CmdID, ExchangeID = c.ExchangeID, InstrumentID = c.InstrumentID, Direction = c.Direction, OrderPrice = c.OrderPrice,
            OrderVolume = c.OrderVolume, TraderId = c.TraderId, ProdAccount = c.ProdAccount, CombiNo = c.CombiNo, Remarks = c.Remarks,
            CmdRunStatus = c.RunStatus, StrategyStatus = c.StrategyStatus, CmdMessage = c.Message, OrderDate = c.OrderDate, OrderTime = c.OrderTime,
            TradingDay = c.TradingDay, TradeAmount = c.TradeAmount, CancelAmount = c.CancelAmount, TradePrice = c.TradePrice,
            UpdateTime = c.UpdateTime, ExtraParamLen = c.ExtraParamLen, ExtraParam = (void*)c.ExtraParam,
            MTSystemID = c.MTSystemID, MTBrokerID = c.MTBrokerID, Password = c.Password, ProductID = c.ProductID, OffsetFlag = c.OffsetFlag,
            HedgeType = c.HedgeType, ExecuteID = c.ExecuteID, TriggerID = c.TriggerID, StrategyKey = c.StrategyKey, StrategyInfo = c.StrategyInfo,
            TriggerExtraParamLen = c.TriggerExtraParamLen, TriggerExtraParam = (void*)c.TriggerExtraParam,
            MessageExtraParamLen = c.MessageExtraParamLen, MessageExtraParam = (void*)c.MessageExtraParam
        };

        /// <summary>
        /// A null order gives null. ExchangeID maps to ExchangeType, InstrumentID to Code,
        /// Direction to EntrustBs and TradingDay to InitDate.
        /// </summary>
        public static CSSTCmdOrderField ToField(CmdOrder o) => o == null ? null : new CSSTCmdOrderField
        {
            CmdId = o.CmdID, ChildCmdId = o.ChildCmdID, EntrustNo = o.EntrustNo, SessionNo = o.SessionNo, EntrustReference = o.EntrustReference,
            ConfirmNo = o.ConfirmNo, FundAccount = o.FundAccount, ExchangeType = o.ExchangeID, Code = o.InstrumentID, EntrustBs = o.Direction,
            EntrustPrice = o.Price, EntrustAmount = o.Amount, BusinessAmount = o.BusinessAmount, WithdrawAmount = o.WithdrawAmount,
            EntrustStatus = o.Status, InitDate = o.TradingDay, EntrustTime = o.EntrustTime, ErrorMsg = o.ErrorMsg
        };

        /// <summary>
        /// Builds the answer info that every callback sends; a null message becomes an empty
        /// string, so the SPI never sees null there.
        /// </summary>
        public static CSHSAnsInfoField Ans(int requestId, int errorId, string errorMsg) =>
            new CSHSAnsInfoField { RequestID = requestId, ErrorID = errorId, ErrorMsg = errorMsg ?? "" };
    }

    /// <summary>The engine's answers, turned into the bridge's field classes for the caller's CSCMDSpi.</summary>
    internal class CmdSpiBridge : ICmdSpi
    {
        private readonly CSCMDSpi _spi;
        public CmdSpiBridge(CSCMDSpi spi) { _spi = spi; }

        /// <summary>
        /// c is dereferenced without a check, so the engine must pass a command even with an error.
        /// Password, trade totals and message are not copied into the answer.
        /// </summary>
        public unsafe void OnRspCmdInsert(Cmd c, int errorId, string errorMsg, int requestId, bool isLast) =>
            _spi.OnRspCmdInsert(new CSSTRspCmdInsertField
            {
                UserID = c.UserID, CmdID = c.CmdID, StrategyID = c.StrategyID, TradeAddress = c.TradeAddress, OperatorID = c.OperatorID,
                AccountID = c.AccountID, ExchangeID = c.ExchangeID, InstrumentID = c.InstrumentID, Direction = c.Direction, OrderPrice = c.OrderPrice,
                OrderVolume = c.OrderVolume, ExtraParamLen = c.ExtraParamLen, ExtraParam = (void*)c.ExtraParam, TraderId = c.TraderId,
                ProdAccount = c.ProdAccount, CombiNo = c.CombiNo, Remarks = c.Remarks, CmdRunStatus = c.RunStatus, StrategyStatus = c.StrategyStatus,
                OrderDate = c.OrderDate, OrderTime = c.OrderTime, TradingDay = c.TradingDay, MTSystemID = c.MTSystemID, MTBrokerID = c.MTBrokerID,
                ProductID = c.ProductID, OffsetFlag = c.OffsetFlag, HedgeType = c.HedgeType, ExecuteID = c.ExecuteID, TriggerID = c.TriggerID,
                StrategyKey = c.StrategyKey, StrategyInfo = c.StrategyInfo, TriggerExtraParamLen = c.TriggerExtraParamLen, TriggerExtraParam = (void*)c.TriggerExtraParam
            }, CmdConvert.Ans(requestId, errorId, errorMsg), requestId, isLast);

        public unsafe void OnRspCmdAction(Cmd c, int errorId, string errorMsg, int requestId, bool isLast) =>
            _spi.OnRspCmdAction(new CSSTRspCmdActionField
            {
                UserID = c.UserID, TradeAddress = c.TradeAddress, OperatorID = c.OperatorID, AccountID = c.AccountID, CmdID = c.CmdID,
                StrategyID = c.StrategyID, ExchangeID = c.ExchangeID, InstrumentID = c.InstrumentID, OrderPrice = c.OrderPrice,
                OrderVolume = c.OrderVolume, ExtraParamLen = c.ExtraParamLen, ExtraParam = (void*)c.ExtraParam, CmdRunStatus = c.RunStatus,
                StrategyStatus = c.StrategyStatus, MTSystemID = c.MTSystemID, MTBrokerID = c.MTBrokerID, ExecuteID = c.ExecuteID, TriggerID = c.TriggerID,
                StrategyKey = c.StrategyKey, StrategyInfo = c.StrategyInfo, TriggerExtraParamLen = c.TriggerExtraParamLen, TriggerExtraParam = (void*)c.TriggerExtraParam
            }, CmdConvert.Ans(requestId, errorId, errorMsg), requestId, isLast);

        /// <summary>
        /// Status answers carry only identity and the two statuses.
        /// </summary>
        public void OnRspCmdStatusAction(Cmd c, int errorId, string errorMsg, int requestId, bool isLast) =>
            _spi.OnRspCmdStatusAction(new CSSTCmdStatusField
            {
                UserID = c.UserID, TradeAddress = c.TradeAddress, OperatorID = c.OperatorID, AccountID = c.AccountID, CmdID = c.CmdID,
                StrategyID = c.StrategyID, CmdRunStatus = c.RunStatus, StrategyStatus = c.StrategyStatus
            }, CmdConvert.Ans(requestId, errorId, errorMsg), requestId, isLast);

        /// <summary>
        /// Unlike insert and action answers, query answers go through ToField, so a null command or
        /// order reaches the SPI as null instead of failing.
        /// </summary>
        public void OnRspQryCmd(Cmd c, int errorId, string errorMsg, int requestId, bool isLast) =>
            _spi.OnRspQryCmd(CmdConvert.ToField(c), CmdConvert.Ans(requestId, errorId, errorMsg), requestId, isLast);

        public void OnRspQryCmdOrder(CmdOrder o, int errorId, string errorMsg, int requestId, bool isLast) =>
            _spi.OnRspQryCmdOrder(CmdConvert.ToField(o), CmdConvert.Ans(requestId, errorId, errorMsg), requestId, isLast);

        /// <summary>
        /// Pushes answer no request, so their answer info uses request id 0.
        /// </summary>
        public void OnRtnCmd(Cmd c, int errorId, string errorMsg) => _spi.OnRtnCmd(CmdConvert.ToField(c), CmdConvert.Ans(0, errorId, errorMsg));

        /// <summary>
        /// The risk type and content travel in a separate field beside the converted command.
        /// </summary>
        public void OnRtnTradeCmdRisk(Cmd c, sbyte riskType, string riskContent) =>
            _spi.OnRtnTradeCmdRisk(CmdConvert.ToField(c), new CSHSCmdRiskField { RiskType = riskType, RiskContent = riskContent });

        public void OnRtnCmdOrder(CmdOrder o) => _spi.OnRtnCmdOrder(CmdConvert.ToField(o));
    }

    /// <summary>The engine's orders, passed on to the caller's trade adapter.</summary>
    internal class CmdTradeAdapterBridge : ICmdTradeAdapter
    {
        private readonly CCLRTradeAdapterApi _adapter;
        public CmdTradeAdapterBridge(CCLRTradeAdapterApi adapter) { _adapter = adapter; }

        /// <summary>
        /// Account-level fields come from the parent command, and instrument, side, offset, hedge,
        /// price and amount come from the child order. A negative price also counts as unpriced
        /// here.
        /// </summary>
        public int ReqOrderInsert(Cmd c, CmdOrder o, int requestId) => _adapter.ReqOrderInsert(new CSHSReqEntrustField
        {
            TradeAddress = c.TradeAddress, OperatorNo = c.OperatorID, FundAccount = c.AccountID, ExchangeType = o.ExchangeID,
            EntrustCode = o.InstrumentID, EntrustBs = o.Direction, EntrustKp = o.OffsetFlag, Hedge = o.HedgeType, EntrustAmount = o.Amount, EntrustPrice = o.Price,
            TraderId = c.TraderId, ProdAccount = c.ProdAccount, CombiNo = c.CombiNo,
            // An order without a price goes at the market (6, the program's OrderCommand.Market).
            OrderCommand = o.Price > 0 ? 0 : 6
        }, requestId);

        /// <summary>
        /// The withdrawal is built from the order alone, including its confirm, session and
        /// reference numbers, and ActionFlag is always afDelete.
        /// </summary>
        public int ReqOrderAction(CmdOrder o, int requestId) => _adapter.ReqOrderAction(new CSHSReqWithdrawField
        {
            FundAccount = o.FundAccount, EntrustNo = o.EntrustNo, ExchangeType = o.ExchangeID, EntrustCode = o.InstrumentID,
            ConfirmId = o.ConfirmNo, SessionNo = o.SessionNo, EntrustReference = o.EntrustReference, EntrustAmount = o.Amount,
            EntrustPrice = o.Price, InitDate = o.TradingDay, ActionFlag = (sbyte)CSHSActionFlag.afDelete
        }, requestId);
    }

    internal class CmdMdAdapterBridge : ICmdMdAdapter
    {
        private readonly CCLRMdAdapterApi _adapter;
        public CmdMdAdapterBridge(CCLRMdAdapterApi adapter) { _adapter = adapter; }

        /// <summary>
        /// Wraps one exchange and instrument in the one-element list that the adapter's subscribe
        /// calls take.
        /// </summary>
        private static List<CSHSSubscribeMarketField> One(string exchangeId, string instrumentId) =>
            new List<CSHSSubscribeMarketField> { new CSHSSubscribeMarketField { ExchangeID = exchangeId, InstrumentID = instrumentId } };

        public int SubscribeQuote(string exchangeId, string instrumentId) => _adapter.SubscribeQuote(One(exchangeId, instrumentId));
        public int UnSubscribeQuote(string exchangeId, string instrumentId) => _adapter.UnSubscribeQuote(One(exchangeId, instrumentId));
    }

    /// <summary>The engine's persistence, through the caller's CSDBAdapter.</summary>
    internal class CmdStoreBridge : ICmdStore
    {
        private readonly CSDBAdapter _db;
        public CmdStoreBridge(CSDBAdapter db) { _db = db; }

        /// <summary>
        /// Key record passed beside each row: user, strategy and command ids.
        /// </summary>
        private static CSSTCmdDBField Key(string userId, string strategyId, string cmdId) =>
            new CSSTCmdDBField { UserID = userId, StrategyID = strategyId, CmdID = cmdId };

        public int TradeCmdInsert(Cmd c) => _db.TradeCmdInsert(Key(c.UserID, c.StrategyID, c.CmdID), CmdConvert.ToField(c));
        public int TradeCmdUpdate(Cmd c) => _db.TradeCmdUpdate(Key(c.UserID, c.StrategyID, c.CmdID), CmdConvert.ToField(c));
        /// <summary>
        /// Order rows are keyed by command id alone, with user and strategy left null.
        /// </summary>
        public int TradeCmdOrderInsert(CmdOrder o) => _db.TradeCmdOrderInsert(Key(null, null, o.CmdID), CmdConvert.ToField(o));
    }
}
