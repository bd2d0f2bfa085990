/*
 * Bridges the CMDBridge trade adapter interface to in-process services. Outbound calls (login,
 * quote query, order insert, cancel and modify) are converted from CSHS fields into internal
 * request types and handed to ClientService, usually returning a synchronous accept/reject code.
 * Results arrive later through events from ClientService, TradeCalcService and CoreCalcService,
 * which Init subscribes to. Each handler converts the internal record back into a CSHS struct and
 * forwards it to the SPI stored by RegisterSpi. Every handler uses tradeAdptSpi directly, so
 * RegisterSpi must run before any subscribed event can fire.
 */
using CMDBridge;
using Prironor.Business.Calc.Services;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using Prironor.DataModel.TradeCmd;
using System.Diagnostics;

namespace Prironor.Business.Cmd.Services
{
    class LocalOverAdptTraderApiImpl : CCLRTradeAdapterApi
    {
        private Stopwatch sw = new Stopwatch();

        /// <summary>
        /// Receiver of every callback below, shared by all event handlers; it is only assigned in
        /// RegisterSpi.
        /// </summary>
        public CCLRTradeAdapterSpi tradeAdptSpi;

        #region 类初始化

        /// <summary>
        /// Each handler is removed before it is added, so calling Init more than once still leaves
        /// exactly one subscription per event instead of delivering every notification several
        /// times (removing a handler that is not subscribed does nothing).
        /// </summary>
        public void Init()
        {
            ClientService.GetInstance().CmdConnectStatusNotify -= OnRtnCmdConnectStatus;
            ClientService.GetInstance().CmdConnectStatusNotify += OnRtnCmdConnectStatus;
            ClientService.GetInstance().UserStatusChangedNotify -= OnRspLogin;
            ClientService.GetInstance().UserStatusChangedNotify += OnRspLogin;
            ClientService.GetInstance().RspEntrustNotice -= NtfEntrustAns;
            ClientService.GetInstance().RspEntrustNotice += NtfEntrustAns;
            ClientService.GetInstance().RspWithdrawNotice -= NtfWithdrawAns;
            ClientService.GetInstance().RspWithdrawNotice += NtfWithdrawAns;
            ClientService.GetInstance().RspEntrustChangeNotice -= NtfEntrustChangeAns;
            ClientService.GetInstance().RspEntrustChangeNotice += NtfEntrustChangeAns;
            TradeCalcService.GetInstance().OnRtnOrderNotify -= NtfEntrustRsp;
            TradeCalcService.GetInstance().OnRtnOrderNotify += NtfEntrustRsp;
            TradeCalcService.GetInstance().OnRtnTradeNotify -= NtfFillRsp;
            TradeCalcService.GetInstance().OnRtnTradeNotify += NtfFillRsp;
            CoreCalcService.GetInstance().OnRtnOrderPreFrozenErrorNotify -= OrderPreFrozenErrorNotify;
            CoreCalcService.GetInstance().OnRtnOrderPreFrozenErrorNotify += OrderPreFrozenErrorNotify;
        }

        #endregion

        #region CCLRTradeAdapterApi 类成员
        #region CCLRTradeAdapterApi 方法 实现

        public void RegisterSpi(CCLRTradeAdapterSpi pSpi)
        {
            tradeAdptSpi = pSpi;
        }

        /// <summary>
        /// Reports success without contacting any service; user connect and disconnect reach the
        /// SPI only through the subscribed status events.
        /// </summary>
        public int UserConnection(CSHSUserInfoField pUser)
        {
            return 0;
        }

        /// <summary>
        /// Checks the operator user from GetOprUsers first: if one exists, its status alone decides
        /// the result and the account lookup below is skipped even if its operator differs from
        /// pUser. The session ID is returned only for ConnectSuccess; every other case gives -1.
        /// </summary>
        public int GetUserConnectionSessionID(CSHSUserInfoField pUser)
        {
            string userId = pUser.OperatorID;

            UserBase userBase = ClientService.GetInstance().GetOprUsers();
            if (userBase != null)
            {
                if (userBase.Stauts == UserStatus.ConnectSuccess)
                {
                    return userBase.SessionID;
                }
                else
                {
                    return -1;
                }
            }

            // Falls back to treating pUser.OperatorID as an account string, with empty broker and
            // '\0' platform as the other lookup keys.
            userBase = ClientService.GetInstance().GetUserBaseByStrAcount(userId, "", '\0');
            if (userBase != null)
            {
                if (userBase.Stauts == UserStatus.ConnectSuccess)
                {
                    return userBase.SessionID;
                }
                else
                {
                    return -1;
                }
            }

            return -1;
        }

        /// <summary>
        /// Neither argument is read: Login receives a freshly constructed ReqLoginField, and the
        /// outcome is reported asynchronously through OnRspLogin, so the return value is always 0.
        /// </summary>
        public int ReqUserLogin(CSHSReqUserLoginField mpReqUserLogin, int nRequestID)
        {
            ReqLoginField reqLoginField = new ReqLoginField();
            ClientService.GetInstance().Login(reqLoginField);
            return 0;
        }

        /// <summary>
        /// Only the instrument and exchange are forwarded; the quote itself is not returned here,
        /// and the result is always 0.
        /// </summary>
        public int ReqQryMarketData(CSHSReqMarketSnapshotField reqMarket)
        {
            ClientService.GetInstance().ReqQuoteQry(reqMarket.InstrumentID, reqMarket.ExchangeID);
            return 0;
        }

        /// <summary>
        /// Copies the CSHS order into a ReqEntrustField tagged with nRequestID, so that later
        /// answers carry the same RequestID back to the SPI. Returns 0 when ClientService accepts
        /// the order and 1 when it rejects it.
        /// </summary>
        public int ReqOrderInsert(CSHSReqEntrustField csReqEntrust, int nRequestID)
        {
            ReqEntrustField reqField = new ReqEntrustField();
            reqField.RequestID = nRequestID;
            reqField.OperatorNo = csReqEntrust.OperatorNo;
            reqField.FundAccount = csReqEntrust.FundAccount;
            reqField.ExchangeType = csReqEntrust.ExchangeType;
            reqField.EntrustCode = csReqEntrust.EntrustCode;
            // The side, open/close and hedge flags arrive as sbyte codes and are cast straight to
            // char, so both sides must use the same character codes.
            reqField.EntrustBs = (char)csReqEntrust.EntrustBs;
            reqField.EntrustKp = (char)csReqEntrust.EntrustKp;
            reqField.Hedge = (char) csReqEntrust.Hedge;
            reqField.EntrustAmount = (int)csReqEntrust.EntrustAmount;
            reqField.EntrustPrice = csReqEntrust.EntrustPrice;
            reqField.StpOrderRef = csReqEntrust.StpOrderRef;
            reqField.OrderCommand = (OrderCommand)csReqEntrust.OrderCommand;
            reqField.TraderId = csReqEntrust.TraderId;
            reqField.ProdAccount = csReqEntrust.ProdAccount;
            reqField.CombiNo = csReqEntrust.CombiNo;
            // Only the swap flag YES sets a weave type (Combination); for any other value
            // Weave_type keeps its default.
            if (csReqEntrust.SwapOrderFlag == (sbyte)SwapEnum.YES)
            {
                reqField.Weave_type = (char)LMEWeaveType.Combination;
            }
            // For exchange type "FE" the three LME order tags are always filled with fixed values;
            // the same block is repeated in both branches of ReqOrderAction.
            if (csReqEntrust.ExchangeType == "FE")
            {
                reqField.ManualOrderIndicator = LMEManualOrderIndicator.AUTO;
                reqField.MifidAlgorithmId = LMEStrategyId.MarketSpread;
                reqField.MifidAlgorithmIdType = LMEMifidAlgorithmIdType.INTERNAL;
            }
            // The user is found by fund account alone, with empty broker and '\0' platform, unlike
            // ReqOrderAction, which also passes broker and platform; the result is passed on even
            // if null.
            UserBase userBase = ClientService.GetInstance().GetUserBaseByStrAcount(reqField.FundAccount, "", '\0');
            bool bRet = false;
            // PRESPLIT orders go through EntrustSplit and every other split type through Entrust;
            // both carry OrderRefSource.InternalApi as their reference source.
            if (csReqEntrust.SplitType == (sbyte)SplitType.PRESPLIT)
            {
            bRet = ClientService.GetInstance().EntrustSplit(reqField, userBase, OrderRefSource.InternalApi);
            }
            else
            {
                bRet = ClientService.GetInstance().Entrust(reqField, userBase, OrderRefSource.InternalApi);
            }

            if (!bRet)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// One entry point serves both cancel and modify, chosen by ActionFlag: Delete calls
        /// Withdraw, Modify calls EntrustChange, and any other flag falls through to the return of
        /// 1.
        /// </summary>
        public int ReqOrderAction(CSHSReqWithdrawField csReqWithdraw, int nRequestID)
        {
            if ((byte)PortAction.Delete == csReqWithdraw.ActionFlag)
            {
                
                // A cancel identifies the existing order by entrust number, confirm id, session,
                // reference and date; no amount or price is copied.
                ReqWithdrawField reqField = new ReqWithdrawField()
                {
                    RequestID = nRequestID,
                    EntrustNo = csReqWithdraw.EntrustNo,
                    ProdAccount = csReqWithdraw.ProdAccount,
                    ExchangeType = csReqWithdraw.ExchangeType,
                    EntrustCode = csReqWithdraw.EntrustCode,
                    ConfirmId = csReqWithdraw.ConfirmId,
                    SessionNo = csReqWithdraw.SessionNo,
                    EntrustReference = csReqWithdraw.EntrustReference,
                    InitDate = csReqWithdraw.InitDate
                };

                if (csReqWithdraw.ExchangeType == "FE")
                {
                    reqField.ManualOrderIndicator = LMEManualOrderIndicator.AUTO;
                    reqField.MifidAlgorithmId = LMEStrategyId.MarketSpread;
                    reqField.MifidAlgorithmIdType = LMEMifidAlgorithmIdType.INTERNAL;
                }
                // Here the user is located with the request's BrokerId and AccessPlatType as well
                // as the fund account.
                UserBase userBase = ClientService.GetInstance().GetUserBaseByStrAcount(csReqWithdraw.FundAccount, csReqWithdraw.BrokerId, (char)csReqWithdraw.AccessPlatType);

                // Returns 0 only when Withdraw reports true; false falls through to the final
                // return of 1.
                if (ClientService.GetInstance().Withdraw(reqField, userBase))
                    return 0;
                
            }
            else if ((byte)PortAction.Modify == csReqWithdraw.ActionFlag)
            {
                // A modify reuses ReqEntrustField with the same identifying fields as a cancel,
                // plus the new amount (cast to int) and price.
                ReqEntrustField reqField = new ReqEntrustField()
                {
                    RequestID = nRequestID,
                    EntrustNo = csReqWithdraw.EntrustNo,
                    ProdAccount = csReqWithdraw.ProdAccount,
                    ExchangeType = csReqWithdraw.ExchangeType,
                    EntrustCode = csReqWithdraw.EntrustCode,
                    ConfirmId = csReqWithdraw.ConfirmId,
                    SessionNo = csReqWithdraw.SessionNo,
                    EntrustReference = csReqWithdraw.EntrustReference,
                    EntrustAmount = (int)csReqWithdraw.EntrustAmount,
                    EntrustPrice = csReqWithdraw.EntrustPrice,
                    InitDate = csReqWithdraw.InitDate,
                };

                if (csReqWithdraw.ExchangeType == "FE")
                {
                    reqField.ManualOrderIndicator = LMEManualOrderIndicator.AUTO;
                    reqField.MifidAlgorithmId = LMEStrategyId.MarketSpread;
                    reqField.MifidAlgorithmIdType = LMEMifidAlgorithmIdType.INTERNAL;
                }
                UserBase userBase = ClientService.GetInstance().GetUserBaseByStrAcount(csReqWithdraw.FundAccount, csReqWithdraw.BrokerId, (char)csReqWithdraw.AccessPlatType);
                // As with cancel, 0 is returned only on acceptance; a rejected change also ends at
                // the final return of 1.
                if (ClientService.GetInstance().EntrustChange(reqField, userBase))
                    return 0;
            }

            // Reached for an unrecognised ActionFlag or when the chosen ClientService call returns
            // false.
            return 1;
        }


        #endregion

        #region API 回调通知
        /// <summary>
        /// Only statuses whose SysEffect is SINGEL are handled. Any ApiStatus other than Connected
        /// is reported as a user disconnect; reconnection is not reported here and reaches the SPI
        /// through OnRspLogin.
        /// </summary>
        private void OnRtnCmdConnectStatus(ConnectStatus status)
        {
            if (ConstDefine.SystemEffect.SINGEL == status.SysEffect)
            {
                CSHSUserInfoField field = new CSHSUserInfoField()
                {
                    MTBrokerID = "",
                    MTSystemID = "",
                    OperatorID = status.User.OperatorNo,
                    Password = status.User.Password,
                    SessionID = status.User.SessionID,
                    MaxOrderRef = status.User.MaxOrderRef,
                };

                if (ApiStatus.Connected != status.ApiStatus)
                {
                    tradeAdptSpi.OnUserDisConnected(field);
                }
            }
        }

        /// <summary>
        /// Maps user status changes to the SPI: ConnectSuccess calls OnUserConnected and
        /// Disconnected calls OnUserDisConnected. Any other status builds the field but sends
        /// nothing. MTBrokerID and MTSystemID are always sent empty.
        /// </summary>
        private void OnRspLogin(UserBase user, UserStatus status)
        {
            CSHSUserInfoField field = new CSHSUserInfoField()
            {
                MTBrokerID = "",
                MTSystemID = "",
                OperatorID = user.OperatorNo,
                Password = user.Password,
                SessionID = user.SessionID,
                MaxOrderRef = user.MaxOrderRef,
            };

            if (UserStatus.ConnectSuccess == status)
            {
                tradeAdptSpi.OnUserConnected(field);
            }
            else if (UserStatus.Disconnected == status)
            {
                tradeAdptSpi.OnUserDisConnected(field);
            }
        }

        /// <summary>
        /// Forwards the answer to an order insert, keeping the original RequestID so the SPI can
        /// match it to its ReqOrderInsert call.
        /// </summary>
        private void NtfEntrustAns(RspEntrust value)
        {
            CSHSAnsInfoField csAnsInfo = new CSHSAnsInfoField();
            csAnsInfo.RequestID = value.RequestID;
            csAnsInfo.ErrorID = value.ErrorNo;
            csAnsInfo.ErrorMsg = value.ErrorInfo;

            CSHSEntrustAns csHsEntrustAns = new CSHSEntrustAns();
            csHsEntrustAns.Bs = (sbyte)value.EntrustBs;
            csHsEntrustAns.EntrustCode = value.EntrustCode;
            csHsEntrustAns.EntrustNo = value.EntrustNo;
            csHsEntrustAns.ExchangeID = value.ExchangeType;
            csHsEntrustAns.FundAccount = value.FundAccount;
            csHsEntrustAns.Hedge = (sbyte)value.HedgeType;
            csHsEntrustAns.InsertTime = value.EntrustTime;
            csHsEntrustAns.OffsetFlag = (sbyte)value.EntrustKp;
            csHsEntrustAns.OrderRef = value.EntrustReference;
            csHsEntrustAns.StpOrderRef = value.StpOrderRef;
            csHsEntrustAns.OrderStatus = (sbyte)value.EntrustStatus;
            csHsEntrustAns.Price = value.EntrustPrice;
            csHsEntrustAns.Volume = value.EntrustAmount;
            csHsEntrustAns.SessionID = value.SessionNo;
            // Any nonzero ErrorNo marks the answer as a Check error; a zero ErrorNo sets Cancel as
            // the error type.
            if (csAnsInfo.ErrorID != 0)
            {
                csHsEntrustAns.OrderErrorType = (byte)OrderErrorType.Check;
            }
            else
            {
                csHsEntrustAns.OrderErrorType = (byte)OrderErrorType.Cancel;
            }

            // true is passed as the final argument of OnRspOrderInsert; NtfWithdrawAns,
            // NtfEntrustChangeAns and OrderPreFrozenErrorNotify pass true to their SPI calls as
            // well.
            tradeAdptSpi.OnRspOrderInsert(csHsEntrustAns, csAnsInfo, csAnsInfo.RequestID, true);
        }

        /// <summary>
        /// Answer to a cancel. FundAccount, FuturesAccount and WithdrawReference are always sent
        /// empty, because this code takes none of them from RspWithdraw.
        /// </summary>
        private void NtfWithdrawAns(RspWithdraw value)
        {
            CSHSAnsInfoField csAnsInfo = new CSHSAnsInfoField();
            csAnsInfo.RequestID = value.RequestID;
            csAnsInfo.ErrorID = value.ErrorNo;
            csAnsInfo.ErrorMsg = value.ErrorInfo;

            CSHSWithdrawAns csHsWithdrawAns = new CSHSWithdrawAns();
            csHsWithdrawAns.FundAccount = string.Empty;
            csHsWithdrawAns.FuturesAccount = string.Empty;
            csHsWithdrawAns.EntrustNo = value.EntrustNo;
            csHsWithdrawAns.EntrustReference = value.EntrustReference;
            csHsWithdrawAns.WithdrawReference = string.Empty;
            csHsWithdrawAns.SessionNo = value.SessionNo;
            csHsWithdrawAns.FutuExchType = value.ExchangeType;
            csHsWithdrawAns.ConfirmId = value.ConfirmId;
            csHsWithdrawAns.FutuCode = value.EntrustCode;
            // Cancel and modify answers share OnRspOrderAction, and ActionFlag (Delete here,
            // Modify in NtfEntrustChangeAns) is what lets the SPI tell them apart.
            csHsWithdrawAns.ActionFlag = (sbyte)PortAction.Delete;
            csHsWithdrawAns.WithdrawAmount = value.WithdrawAmount;
            csHsWithdrawAns.EntrustStatus = (sbyte)value.EntrustStatus;
            csHsWithdrawAns.EntrustTime = value.EntrustTime;

            tradeAdptSpi.OnRspOrderAction(csHsWithdrawAns, csAnsInfo, csAnsInfo.RequestID, true);
        }

        /// <summary>
        /// Answer to a modify, built on the same CSHSWithdrawAns shape as a cancel. ConfirmId is
        /// not set here, and WithdrawAmount is forced to 0, while the amount and price carry the
        /// modified values.
        /// </summary>
        private void NtfEntrustChangeAns(RspEntrust value)
        {
            CSHSAnsInfoField csAnsInfo = new CSHSAnsInfoField();
            csAnsInfo.RequestID = value.RequestID;
            csAnsInfo.ErrorID = value.ErrorNo;
            csAnsInfo.ErrorMsg = value.ErrorInfo;

            CSHSWithdrawAns csHsWithdrawAns = new CSHSWithdrawAns();
            csHsWithdrawAns.FundAccount = string.Empty;
            csHsWithdrawAns.FuturesAccount = string.Empty;
            csHsWithdrawAns.EntrustNo = value.EntrustNo;
            csHsWithdrawAns.EntrustReference = value.EntrustReference;
            csHsWithdrawAns.WithdrawReference = string.Empty;
            csHsWithdrawAns.SessionNo = value.SessionNo;
            csHsWithdrawAns.FutuExchType = value.ExchangeType;
            csHsWithdrawAns.FutuCode = value.EntrustCode;
            csHsWithdrawAns.ActionFlag = (sbyte)PortAction.Modify;
            csHsWithdrawAns.EntrustAmount = value.EntrustAmount;
            csHsWithdrawAns.EntrustPrice = value.EntrustPrice;
            csHsWithdrawAns.WithdrawAmount = 0;
            csHsWithdrawAns.EntrustStatus = (sbyte)value.EntrustStatus;
            csHsWithdrawAns.EntrustTime = value.EntrustTime;

            tradeAdptSpi.OnRspOrderAction(csHsWithdrawAns, csAnsInfo, csAnsInfo.RequestID, true);
        }

        /// <summary>
        /// Forwards an order status push from TradeCalcService as OnRtnOrder; direction, offset,
        /// hedge, status and force-close codes are narrowed to sbyte.
        /// </summary>
        private void NtfEntrustRsp(CalcOrder value)
        {
            CSHSEntrustRsp csEntrustRsp = new CSHSEntrustRsp();
            csEntrustRsp.EntrustNo = value.EntrustNo;
            csEntrustRsp.BrokerId = value.BrokerID;
            csEntrustRsp.BranchNo = value.BranchNo;
            csEntrustRsp.OperatorNo = value.OperatorNo;
            csEntrustRsp.FundAccount = value.FundAccount;
            // FuturesAccount is filled from FundAccount, so both fields always hold the same
            // value.
            csEntrustRsp.FuturesAccount = value.FundAccount;
            csEntrustRsp.FutuExchType = value.ExchangeID;
            csEntrustRsp.FutuCode = value.InstrumentID;
            csEntrustRsp.EntrustBs = (sbyte)value.Direction;
            csEntrustRsp.FuturesDirection = (sbyte)value.OffsetFlag;
            csEntrustRsp.HedgeType = (sbyte)value.HedgeType;
            csEntrustRsp.EntrustAmount = value.OrderVolume;
            csEntrustRsp.TotalBusinessAmount = value.TotalTradeVolume;
            csEntrustRsp.BusinessPrice = value.TradePrice;
            csEntrustRsp.WithdrawAmount = value.CancelVolume;
            csEntrustRsp.FutuEntrustPrice = value.OrderPrice;
            csEntrustRsp.EntrustStatus = (sbyte)value.OrderStatus;
            csEntrustRsp.ForcedropReason = (sbyte)value.ForceCloseReason;
            csEntrustRsp.InitDate = value.TradingDay;
            csEntrustRsp.EntrustTime = value.InsertTime;
            csEntrustRsp.ConfirmId = value.ConfirmId;
            csEntrustRsp.SessionID = value.SessionID;
            csEntrustRsp.EntrustReference = value.OrderRef;
            csEntrustRsp.ErrorMessage = value.ErrorMsg;
            csEntrustRsp.OrderCommand = value.OrderCommand;
            // The StpOrderRef given at insert time is recovered from OrderRefMgr. The key is
            // OperatorNo, or FundAccount when OperatorNo is null or empty, together with SessionID
            // and OrderRef. For example, OperatorNo "" with FundAccount "A1", session 5 and ref
            // "10" looks up ("A1", 5, "10").
            csEntrustRsp.StpOrderRef = OrderRefMgr.GetInstance().MatchStpOrderRef(string.IsNullOrEmpty(value.OperatorNo) ? value.FundAccount : value.OperatorNo, value.SessionID, value.OrderRef);
            tradeAdptSpi.OnRtnOrder(csEntrustRsp);
        }

        /// <summary>
        /// Forwards a fill from TradeCalcService as OnRtnTrade. It carries the single fill's price
        /// and volume (TradePrice, TradeVolume) alongside the order's total and cumulative traded
        /// volume.
        /// </summary>
        private void NtfFillRsp(CalcTrade value)
        {
            CSHSFillRsp csFillRsp = new CSHSFillRsp();
            csFillRsp.BrokerId = value.BrokerID;
            csFillRsp.BranchNo = value.BranchNo;
            csFillRsp.OperatorNo = value.OperatorNo;
            csFillRsp.FundAccount = value.FundAccount;
            csFillRsp.EntrustNo = value.EntrustNo;
            csFillRsp.BusinessId = value.TradeID;
            csFillRsp.FutuExchType = value.ExchangeID;
            csFillRsp.FutuCode = value.InstrumentID;
            csFillRsp.EntrustBs = (sbyte)value.Direction;
            csFillRsp.FuturesDirection = (sbyte)value.OffsetFlag;
            csFillRsp.HedgeType = (sbyte)value.HedgeType;
            csFillRsp.FutuBusinessPrice = value.TradePrice;
            csFillRsp.BusinessAmount = value.TradeVolume;
            csFillRsp.EntrustAmount = value.OrderVolume;
            csFillRsp.TotalBusinessAmount = value.TotalTradeVolume;
            csFillRsp.EntrustStatus = (sbyte)value.OrderStatus;
            csFillRsp.InitDate = value.TradingDay;
            csFillRsp.BusinessTime = value.TradeTime;
            csFillRsp.ConfirmId = value.ConfirmId;
            csFillRsp.SessionID = value.SessionID;
            csFillRsp.EntrustReference = value.OrderRef;
            // Uses the same OperatorNo-or-FundAccount key rule as NtfEntrustRsp, so a fill and its
            // order resolve to the same StpOrderRef.
            csFillRsp.StpOrderRef = OrderRefMgr.GetInstance().MatchStpOrderRef(string.IsNullOrEmpty(value.OperatorNo) ? value.FundAccount : value.OperatorNo, value.SessionID, value.OrderRef);
            tradeAdptSpi.OnRtnTrade(csFillRsp);
        }

        /// <summary>
        /// Reports a pre-freeze failure from CoreCalcService through the same OnRspOrderInsert path
        /// as a normal insert answer. Unlike NtfEntrustAns, StpOrderRef is resolved through
        /// OrderRefMgr with the OperatorNo-or-FundAccount key instead of being copied from the
        /// response.
        /// </summary>
        private void OrderPreFrozenErrorNotify(RspEntrust rsp)
        {
            CSHSAnsInfoField csAnsInfo = new CSHSAnsInfoField();
            csAnsInfo.RequestID = rsp.RequestID;
            csAnsInfo.ErrorID = rsp.ErrorNo;
            csAnsInfo.ErrorMsg = rsp.ErrorInfo;

            CSHSEntrustAns csHsEntrustAns = new CSHSEntrustAns();
            csHsEntrustAns.Bs = (sbyte)rsp.EntrustBs;
            csHsEntrustAns.EntrustCode = rsp.EntrustCode;
            csHsEntrustAns.EntrustNo = rsp.EntrustNo;
            csHsEntrustAns.ExchangeID = rsp.ExchangeType;
            csHsEntrustAns.FundAccount = rsp.FundAccount;
            csHsEntrustAns.Hedge = (sbyte)rsp.HedgeType;
            csHsEntrustAns.InsertTime = rsp.EntrustTime;
            csHsEntrustAns.OffsetFlag = (sbyte)rsp.EntrustKp;
            csHsEntrustAns.OrderStatus = (sbyte)rsp.EntrustStatus;
            csHsEntrustAns.Price = rsp.EntrustPrice;
            csHsEntrustAns.Volume = rsp.EntrustAmount;
            csHsEntrustAns.SessionID = rsp.SessionNo;
            csHsEntrustAns.OrderRef = rsp.EntrustReference;
            csHsEntrustAns.StpOrderRef = OrderRefMgr.GetInstance().MatchStpOrderRef(string.IsNullOrEmpty(rsp.OperatorNo) ? rsp.FundAccount : rsp.OperatorNo, rsp.SessionNo, rsp.EntrustReference);
            // The error type is always Preempt, whatever ErrorNo holds, which separates these
            // answers from the Check and Cancel types set in NtfEntrustAns.
            csHsEntrustAns.OrderErrorType = (byte)OrderErrorType.Preempt;

            tradeAdptSpi.OnRspOrderInsert(csHsEntrustAns, csAnsInfo, csAnsInfo.RequestID, true);
        }

        #endregion
        #endregion
    }
}
