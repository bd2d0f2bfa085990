/*
 * Connects a strategy engine's trade adapter interface to ClientService, TradeCalcService and
 * CoreCalcService. Outgoing calls such as login, quote queries, order inserts, withdrawals and
 * changes are copied field by field from strategy-frame structs into request objects and passed to
 * ClientService, which returns a success flag that becomes 0 or 1. Incoming service events go the
 * other way: they are copied into strategy-frame answer or return structs and pushed to the single
 * registered Spi. Every event handler reads Spi without a null check, so RegisterSpi has to run
 * before any subscribed event fires, or the handler throws NullReferenceException.
 */
namespace Trading.Adapters {
    internal class StrategyTradeAdapter : CLRStrategyFrame.CCLRTradeAdapterApi {
        /// <summary>
        /// Receives every translated callback. RegisterSpi sets it, and all private handlers read
        /// it; it stays null from construction until RegisterSpi runs.
        /// </summary>
        public CLRStrategyFrame.CCLRTradeAdapterSpi Spi;

        private System.Diagnostics.Stopwatch stopwatch;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SubscribeNotifications() {
            // Each event is removed before it is added, so calling this method several times still
            // leaves one handler per event. Adding without removing would stack handlers, and
            // every callback would then reach the Spi once per call. Removing a delegate that is
            // not attached does nothing in .NET, so the first call is also fine.
            Prironor.Business.Core.Services.ClientService.GetInstance().CmdConnectStatusNotify -= this.OnConnectStatusChanged;
            Prironor.Business.Core.Services.ClientService.GetInstance().CmdConnectStatusNotify += this.OnConnectStatusChanged;
            Prironor.Business.Core.Services.ClientService.GetInstance().UserStatusChangedNotify -= this.OnUserStatusChanged;
            Prironor.Business.Core.Services.ClientService.GetInstance().UserStatusChangedNotify += this.OnUserStatusChanged;
            Prironor.Business.Core.Services.ClientService.GetInstance().RspEntrustNotice -= this.OnEntrustResponse;
            Prironor.Business.Core.Services.ClientService.GetInstance().RspEntrustNotice += this.OnEntrustResponse;
            Prironor.Business.Core.Services.ClientService.GetInstance().RspWithdrawNotice -= this.OnWithdrawResponse;
            Prironor.Business.Core.Services.ClientService.GetInstance().RspWithdrawNotice += this.OnWithdrawResponse;
            Prironor.Business.Core.Services.ClientService.GetInstance().RspEntrustChangeNotice -= this.OnEntrustChangeResponse;
            Prironor.Business.Core.Services.ClientService.GetInstance().RspEntrustChangeNotice += this.OnEntrustChangeResponse;
            // Order and trade returns come from TradeCalcService and pre-freeze errors from
            // CoreCalcService, not from ClientService. All seven subscriptions still end in the
            // same Spi.
            Prironor.Business.Calc.Services.TradeCalcService.GetInstance().OnRtnOrderNotify -= this.OnCalcOrder;
            Prironor.Business.Calc.Services.TradeCalcService.GetInstance().OnRtnOrderNotify += this.OnCalcOrder;
            Prironor.Business.Calc.Services.TradeCalcService.GetInstance().OnRtnTradeNotify -= this.OnCalcTrade;
            Prironor.Business.Calc.Services.TradeCalcService.GetInstance().OnRtnTradeNotify += this.OnCalcTrade;
            Prironor.Business.Core.Services.CoreCalcService.GetInstance().OnRtnOrderPreFrozenErrorNotify -= this.OnPreFrozenError;
            Prironor.Business.Core.Services.CoreCalcService.GetInstance().OnRtnOrderPreFrozenErrorNotify += this.OnPreFrozenError;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RegisterSpi(CLRStrategyFrame.CCLRTradeAdapterSpi spi) {
            // Replaces any earlier Spi outright. Handlers read the field on each event, so events
            // after this line go to the new receiver.
            this.Spi = spi;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int UserConnection(CLRStrategyFrame.CSHSUserInfoField userInfo) {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetUserConnectionSessionID(CLRStrategyFrame.CSHSUserInfoField userInfo) {
            // The operator user from GetOprUsers takes precedence, and userInfo.OperatorID is read
            // only when that lookup returns null. Whichever user is found, its SessionID is
            // returned only when Stauts is LogonSuccess; any other status, or finding no user at
            // all, gives -1. For example, an operator user that exists but is still logging in
            // gives -1 even if OperatorID matches a logged-on user.
            Prironor.DataModel.Common.UserBase user = Prironor.Business.Core.Services.ClientService.GetInstance().GetOprUsers();
            if (null != user) {
                if (Prironor.DataModel.Common.UserStatus.LogonSuccess == user.Stauts)
                    return user.SessionID;
                return -1;
            }

            Prironor.DataModel.Common.UserBase operatorUser = Prironor.Business.Core.Services.ClientService.GetInstance().GetUserBaseByStrAcount(userInfo.OperatorID, "", '\0');
            if (null != operatorUser) {
                if (Prironor.DataModel.Common.UserStatus.LogonSuccess == operatorUser.Stauts)
                    return operatorUser.SessionID;
                return -1;
            }
            return -1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int UserLogin(CLRStrategyFrame.CSHSReqUserLoginField loginField, int requestId) {
            Prironor.DataModel.Request.ReqLoginField req = new Prironor.DataModel.Request.ReqLoginField();
            Prironor.Business.Core.Services.ClientService.GetInstance().Login(req);
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int ReqQryMarketData(CLRStrategyFrame.CSHSReqMarketSnapshotField snapshotField) {
            // Only the instrument and exchange identifiers are forwarded, and the method returns 0
            // for every call.
            Prironor.Business.Core.Services.ClientService.GetInstance().ReqQuoteQry(snapshotField.InstrumentID, snapshotField.ExchangeID);
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int ReqOrderInsert(CLRStrategyFrame.CSHSReqEntrustField entrustField, int requestId) {
            // Fields are copied one to one into a new request. The numeric flag fields are cast to
            // char for the request, and EntrustAmount is narrowed by an (int) cast.
            Prironor.DataModel.Request.ReqEntrustField req = new Prironor.DataModel.Request.ReqEntrustField();
            // The caller's requestId is stored in the request. OnEntrustResponse later passes
            // rsp.RequestID back to the Spi as the request number.
            req.RequestID = requestId;
            req.OperatorNo = entrustField.OperatorNo;
            req.FundAccount = entrustField.FundAccount;
            req.ExchangeType = entrustField.ExchangeType;
            req.EntrustCode = entrustField.EntrustCode;
            req.EntrustBs = (char)entrustField.EntrustBs;
            req.EntrustKp = (char)entrustField.EntrustKp;
            req.Hedge = (char)entrustField.Hedge;
            req.EntrustAmount = (int)entrustField.EntrustAmount;
            req.EntrustPrice = entrustField.EntrustPrice;
            req.StpOrderRef = entrustField.StpOrderRef;
            req.OrderCommand = (Prironor.DataModel.Common.OrderCommand)entrustField.OrderCommand;
            req.TraderId = entrustField.TraderId;
            req.ProdAccount = entrustField.ProdAccount;
            req.CombiNo = entrustField.CombiNo;

            // Weave_type is set to '6' only when SwapOrderFlag equals 49; for any other value the
            // request keeps its default.
            if (49 == entrustField.SwapOrderFlag) {
                req.Weave_type = '6';
            }

            // 兼容lme j06下单
            if (entrustField.ExchangeType == "J06") {
                // The exchange-type test uses C# string equality, which is ordinal and
                // case-sensitive, so only the exact text "J06" gets these three fixed indicator
                // values.
                req.ManualOrderIndicator = Prironor.DataModel.Common.LMEManualOrderIndicator.AlgorithmicOrder;
                req.MifidAlgorithmId = Prironor.DataModel.Common.LMEStrategyId.MarketSpread;
                req.MifidAlgorithmIdType = Prironor.DataModel.Common.LMEMifidAlgorithmIdType.OrganisationalSelection;
            }
            // The account holder is looked up by FundAccount only, with an empty broker and a '\0'
            // platform. ReqOrderAction, by contrast, passes BrokerId and AccessPlatType from its
            // request. A null result is passed on unchanged to Entrust or EntrustSplit.
            Prironor.DataModel.Common.UserBase user = Prironor.Business.Core.Services.ClientService.GetInstance().GetUserBaseByStrAcount(req.FundAccount, "", '\0');
            bool flag = false;
            // A SplitType of 49 sends the request through EntrustSplit, and any other value
            // through Entrust. Both calls mark the order reference as SelfConstruction.
            if (49 == entrustField.SplitType) {
                flag =
                    Prironor.Business.Core.Services.ClientService.GetInstance().EntrustSplit(
                        req,
                        user,
                        Prironor.DataModel.Common.OrderRefSource.SelfConstruction);
            } else {
                flag =
                    Prironor.Business.Core.Services.ClientService.GetInstance().Entrust(
                        req,
                        user,
                        Prironor.DataModel.Common.OrderRefSource.SelfConstruction);
            }
            // A false result from either service becomes 1 and a true result becomes 0. So 0 only
            // means the service call returned true.
            if (!flag) {
                return 1;
            }

            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int ReqOrderAction(CLRStrategyFrame.CSHSReqWithdrawField withdrawField, int requestId) {
            // ActionFlag chooses the operation: 49 withdraws an order and 50 changes one. Any
            // other value falls through to the final return 1 without calling ClientService.
            if (49
                == withdrawField.ActionFlag) {
                // A withdraw request carries only the identifiers of the existing order
                // (EntrustNo, ConfirmId, SessionNo, EntrustReference, InitDate) plus product,
                // exchange and code. It has no amount or price.
                Prironor.DataModel.Request.ReqWithdrawField req = new Prironor.DataModel.Request.ReqWithdrawField();
                req.RequestID = requestId;
                req.EntrustNo = withdrawField.EntrustNo;
                req.ProdAccount = withdrawField.ProdAccount;
                req.ExchangeType = withdrawField.ExchangeType;
                req.EntrustCode = withdrawField.EntrustCode;
                req.ConfirmId = withdrawField.ConfirmId;
                req.SessionNo = withdrawField.SessionNo;
                req.EntrustReference = withdrawField.EntrustReference;
                req.InitDate = withdrawField.InitDate;
                // 兼容lme j06
                if (withdrawField.ExchangeType == "J06") {
                    ((Prironor.DataModel.Request.ReqLMEStrategyVerify)req).ManualOrderIndicator = Prironor.DataModel.Common.LMEManualOrderIndicator.AlgorithmicOrder;
                    ((Prironor.DataModel.Request.ReqLMEStrategyVerify)req).MifidAlgorithmId = Prironor.DataModel.Common.LMEStrategyId.MarketSpread;
                    ((Prironor.DataModel.Request.ReqLMEStrategyVerify)req).MifidAlgorithmIdType = Prironor.DataModel.Common.LMEMifidAlgorithmIdType.OrganisationalSelection;
                }
                // Unlike ReqOrderInsert, this lookup narrows the match with the request's BrokerId
                // and with AccessPlatType cast to char.
                Prironor.DataModel.Common.UserBase user =
                    Prironor.Business.Core.Services.ClientService.GetInstance().GetUserBaseByStrAcount(
                        withdrawField.FundAccount,
                        withdrawField.BrokerId,
                        (char)withdrawField.AccessPlatType);
                // Withdraw's boolean result is mapped to the same 0/1 convention used for order
                // inserts.
                if (Prironor.Business.Core.Services.ClientService.GetInstance().Withdraw(req, user)) {
                    return 0;
                }
                return 1;
            }

            if (50
                == withdrawField.ActionFlag) {
                // A change reuses the insert request type, not the withdraw type. It carries the
                // same order identifiers as a withdrawal plus the new EntrustAmount and
                // EntrustPrice, and it goes through EntrustChange.
                Prironor.DataModel.Request.ReqEntrustField req = new Prironor.DataModel.Request.ReqEntrustField();
                req.RequestID = requestId;
                req.EntrustNo = withdrawField.EntrustNo;
                req.ProdAccount = withdrawField.ProdAccount;
                req.ExchangeType = withdrawField.ExchangeType;
                req.EntrustCode = withdrawField.EntrustCode;
                req.ConfirmId = withdrawField.ConfirmId;
                req.SessionNo = withdrawField.SessionNo;
                req.EntrustReference = withdrawField.EntrustReference;
                // EntrustAmount is narrowed to int here in the same way as in ReqOrderInsert.
                req.EntrustAmount = (int)withdrawField.EntrustAmount;
                req.EntrustPrice = withdrawField.EntrustPrice;
                req.InitDate = withdrawField.InitDate;
                // 兼容lme j06
                if (withdrawField.ExchangeType == "J06") {
                    req.ManualOrderIndicator = Prironor.DataModel.Common.LMEManualOrderIndicator.AlgorithmicOrder;
                    req.MifidAlgorithmId = Prironor.DataModel.Common.LMEStrategyId.MarketSpread;
                    req.MifidAlgorithmIdType = Prironor.DataModel.Common.LMEMifidAlgorithmIdType.OrganisationalSelection;
                }
                Prironor.DataModel.Common.UserBase user =
                    Prironor.Business.Core.Services.ClientService.GetInstance().GetUserBaseByStrAcount(
                        withdrawField.FundAccount,
                        withdrawField.BrokerId,
                        (char)withdrawField.AccessPlatType);
                if (Prironor.Business.Core.Services.ClientService.GetInstance().EntrustChange(req, user)) {
                    return 0;
                }
                return 1;
            }
            // Reached only when ActionFlag is neither 49 nor 50.
            return 1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnConnectStatusChanged(Prironor.DataModel.Common.ConnectStatus status) {
            // Only connection events whose SysEffect is QuoteSource are handled; all other sources
            // are ignored. status.User is read right away in this branch, so it has to be non-null
            // for quote-source events.
            if (Prironor.DataModel.Common.ConstDefine.SystemEffect.QuoteSource == status.SysEffect) {
                CLRStrategyFrame.CSHSUserInfoField userInfo = new CLRStrategyFrame.CSHSUserInfoField();
                userInfo.MTBrokerID = "";
                userInfo.MTSystemID = "";
                userInfo.OperatorID = status.User.OperatorNo;
                userInfo.Password = status.User.Password;
                userInfo.SessionID = status.User.SessionID;
                userInfo.MaxOrderRef = status.User.MaxOrderRef;

                // 策略引擎 断线消息只在行情断开时发送
                if (Prironor.DataModel.Common.ApiStatus.Quoting != status.ApiStatus) {
                    // Any ApiStatus other than Quoting counts as a disconnect. This path never
                    // sends a connected callback; OnUserConnected comes only from
                    // OnUserStatusChanged.
                    this.Spi.OnUserDisConnected(userInfo);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnUserStatusChanged(Prironor.DataModel.Common.UserBase user, Prironor.DataModel.Common.UserStatus userStatus) {
            // userInfo is built for every status change, but only LogonSuccess and Disconnection
            // reach the Spi. Every other UserStatus is dropped after the copy.
            CLRStrategyFrame.CSHSUserInfoField userInfo = new CLRStrategyFrame.CSHSUserInfoField();
            userInfo.MTBrokerID = "";
            userInfo.MTSystemID = "";
            userInfo.OperatorID = user.OperatorNo;
            userInfo.Password = user.Password;
            userInfo.SessionID = user.SessionID;
            userInfo.MaxOrderRef = user.MaxOrderRef;

            if (Prironor.DataModel.Common.UserStatus.LogonSuccess == userStatus) {
                this.Spi.OnUserConnected(userInfo);
            } else if (Prironor.DataModel.Common.UserStatus.Disconnection == userStatus) {
                this.Spi.OnUserDisConnected(userInfo);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnEntrustResponse(Prironor.DataModel.Rsponse.RspEntrust rsp) {
            // The error details go into a separate answer struct. Its RequestID is also passed as
            // the request-number argument of OnRspOrderInsert.
            CLRStrategyFrame.CSHSAnsInfoField ansInfo = new CLRStrategyFrame.CSHSAnsInfoField();
            ansInfo.RequestID = rsp.RequestID;
            ansInfo.ErrorID = rsp.ErrorNo;
            ansInfo.ErrorMsg = rsp.ErrorInfo;

            CLRStrategyFrame.CSHSEntrustAns entrustAns = new CLRStrategyFrame.CSHSEntrustAns();
            entrustAns.Bs = (sbyte)rsp.EntrustBs;
            entrustAns.EntrustCode = rsp.EntrustCode;
            entrustAns.EntrustNo = rsp.EntrustNo;
            entrustAns.ExchangeID = rsp.ExchangeType;
            entrustAns.FundAccount = rsp.FundAccount;
            entrustAns.Hedge = (sbyte)rsp.HedgeType;
            entrustAns.InsertTime = rsp.EntrustTime;
            entrustAns.OffsetFlag = (sbyte)rsp.EntrustKp;
            entrustAns.OrderRef = rsp.EntrustReference;
            // StpOrderRef is copied from the response as it stands. OnCalcOrder, OnCalcTrade and
            // OnPreFrozenError instead look it up through OrderRefMgr.MatchStpOrderRef.
            entrustAns.StpOrderRef = rsp.StpOrderRef;
            entrustAns.OrderStatus = (sbyte)rsp.EntrustStatus;
            entrustAns.Price = rsp.EntrustPrice;
            entrustAns.Volume = rsp.EntrustAmount;
            entrustAns.SessionID = rsp.SessionNo;

            // A nonzero ErrorNo gives OrderErrorType 49 and zero gives 48. OnPreFrozenError uses
            // 50, so the strategy can tell the three kinds of insert answer apart by this field
            // alone.
            if (0 != ansInfo.ErrorID) {
                entrustAns.OrderErrorType = 49;
            } else {
                entrustAns.OrderErrorType = 48;
            }
            // The last argument is true on every OnRspOrderInsert call in this adapter.
            this.Spi.OnRspOrderInsert(entrustAns, ansInfo, ansInfo.RequestID, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnWithdrawResponse(Prironor.DataModel.Rsponse.RspWithdraw rsp) {
            // Withdraw answers leave FundAccount, FuturesAccount and WithdrawReference empty.
            // Their identifiers come only from the response's EntrustNo, EntrustReference,
            // SessionNo and ConfirmId.
            CLRStrategyFrame.CSHSAnsInfoField ansInfo = new CLRStrategyFrame.CSHSAnsInfoField();
            ansInfo.RequestID = rsp.RequestID;
            ansInfo.ErrorID = rsp.ErrorNo;
            ansInfo.ErrorMsg = rsp.ErrorInfo;

            CLRStrategyFrame.CSHSWithdrawAns withdrawAns = new CLRStrategyFrame.CSHSWithdrawAns();
            withdrawAns.FundAccount = string.Empty;
            withdrawAns.FuturesAccount = string.Empty;
            withdrawAns.EntrustNo = rsp.EntrustNo;
            withdrawAns.EntrustReference = rsp.EntrustReference;
            withdrawAns.WithdrawReference = string.Empty;
            withdrawAns.SessionNo = rsp.SessionNo;
            withdrawAns.FutuExchType = rsp.ExchangeType;
            withdrawAns.ConfirmId = rsp.ConfirmId;
            withdrawAns.FutuCode = rsp.EntrustCode;
            // 49 matches the ActionFlag value that ReqOrderAction treats as a withdrawal. This
            // lets the strategy tell this answer apart from a change answer, because both arrive
            // through OnRspOrderAction.
            withdrawAns.ActionFlag = 49;
            withdrawAns.WithdrawAmount = rsp.WithdrawAmount;
            withdrawAns.EntrustStatus = (sbyte)rsp.EntrustStatus;
            withdrawAns.EntrustTime = rsp.EntrustTime;
            this.Spi.OnRspOrderAction(withdrawAns, ansInfo, ansInfo.RequestID, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnEntrustChangeResponse(Prironor.DataModel.Rsponse.RspEntrust rsp) {
            // Change answers reuse the withdraw answer struct and the same OnRspOrderAction
            // callback as withdrawals.
            CLRStrategyFrame.CSHSAnsInfoField ansInfo = new CLRStrategyFrame.CSHSAnsInfoField();
            ansInfo.RequestID = rsp.RequestID;
            ansInfo.ErrorID = rsp.ErrorNo;
            ansInfo.ErrorMsg = rsp.ErrorInfo;

            CLRStrategyFrame.CSHSWithdrawAns withdrawAns = new CLRStrategyFrame.CSHSWithdrawAns();
            withdrawAns.FundAccount = string.Empty;
            withdrawAns.FuturesAccount = string.Empty;
            withdrawAns.EntrustNo = rsp.EntrustNo;
            withdrawAns.EntrustReference = rsp.EntrustReference;
            withdrawAns.WithdrawReference = string.Empty;
            withdrawAns.SessionNo = rsp.SessionNo;
            withdrawAns.FutuExchType = rsp.ExchangeType;
            withdrawAns.FutuCode = rsp.EntrustCode;
            // 50 matches the change branch of ReqOrderAction. WithdrawAmount is forced to 0, and
            // the new EntrustAmount and EntrustPrice are carried instead.
            withdrawAns.ActionFlag = 50;
            withdrawAns.EntrustAmount = rsp.EntrustAmount;
            withdrawAns.EntrustPrice = rsp.EntrustPrice;
            withdrawAns.WithdrawAmount = 0;
            withdrawAns.EntrustStatus = (sbyte)rsp.EntrustStatus;
            withdrawAns.EntrustTime = rsp.EntrustTime;
            this.Spi.OnRspOrderAction(withdrawAns, ansInfo, ansInfo.RequestID, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnCalcOrder(Prironor.DataModel.TradeCalc.CalcOrder order) {
            // Copies every order update raised by TradeCalcService into the strategy's
            // order-return struct; no status is filtered out.
            CLRStrategyFrame.CSHSEntrustRsp entrustRsp = new CLRStrategyFrame.CSHSEntrustRsp();
            entrustRsp.EntrustNo = order.EntrustNo;
            entrustRsp.BrokerId = order.BrokerID;
            entrustRsp.BranchNo = order.BranchNo;
            entrustRsp.OperatorNo = order.OperatorNo;
            entrustRsp.FundAccount = order.FundAccount;
            // FuturesAccount is filled from order.FundAccount, so both account fields carry the
            // same value.
            entrustRsp.FuturesAccount = order.FundAccount;
            entrustRsp.FutuExchType = order.ExchangeID;
            entrustRsp.FutuCode = order.InstrumentID;
            // The direction, offset, hedge, status and force-close codes are cast to sbyte. In
            // C#'s default unchecked context, a code outside -128..127 would wrap.
            entrustRsp.EntrustBs = (sbyte)order.Direction;
            entrustRsp.FuturesDirection = (sbyte)order.OffsetFlag;
            entrustRsp.HedgeType = (sbyte)order.HedgeType;
            entrustRsp.EntrustAmount = order.OrderVolume;
            entrustRsp.TotalBusinessAmount = order.TotalTradeVolume;
            entrustRsp.BusinessPrice = order.TradePrice;
            entrustRsp.WithdrawAmount = order.CancelVolume;
            entrustRsp.FutuEntrustPrice = order.OrderPrice;
            entrustRsp.EntrustStatus = (sbyte)order.OrderStatus;
            entrustRsp.ForcedropReason = (sbyte)order.ForceCloseReason;
            entrustRsp.InitDate = order.TradingDay;
            entrustRsp.EntrustTime = order.InsertTime;
            entrustRsp.ConfirmId = order.ConfirmId;
            entrustRsp.SessionID = order.SessionID;
            // OrderRef is stored as EntrustReference and is also one part of the StpOrderRef
            // lookup. The lookup key is OperatorNo, or FundAccount when OperatorNo is null or
            // empty, together with SessionID and OrderRef. For example, OperatorNo "" with
            // FundAccount "A1" looks up under "A1".
            entrustRsp.EntrustReference = order.OrderRef;
            entrustRsp.ErrorMessage = order.ErrorMsg;
            entrustRsp.OrderCommand = order.OrderCommand;

            // mini需求，转回原始stpordref
            entrustRsp.StpOrderRef = Prironor.Common.Utilities.OrderRefMgr.GetInstance().MatchStpOrderRef(
                string.IsNullOrEmpty(order.OperatorNo) ? order.FundAccount : order.OperatorNo,
                order.SessionID,
                order.OrderRef);

            // Called synchronously on whatever thread raised OnRtnOrderNotify.
            this.Spi.OnRtnOrder(entrustRsp);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnCalcTrade(Prironor.DataModel.TradeCalc.CalcTrade trade) {
            // Copies each fill raised by TradeCalcService into the strategy's trade-return struct,
            // using the same field mapping as OnCalcOrder.
            CLRStrategyFrame.CSHSFillRsp fillRsp = new CLRStrategyFrame.CSHSFillRsp();
            fillRsp.BrokerId = trade.BrokerID;
            fillRsp.BranchNo = trade.BranchNo;
            fillRsp.OperatorNo = trade.OperatorNo;
            fillRsp.FundAccount = trade.FundAccount;
            fillRsp.EntrustNo = trade.EntrustNo;
            fillRsp.BusinessId = trade.TradeID;
            fillRsp.FutuExchType = trade.ExchangeID;
            fillRsp.FutuCode = trade.InstrumentID;
            fillRsp.EntrustBs = (sbyte)trade.Direction;
            fillRsp.FuturesDirection = (sbyte)trade.OffsetFlag;
            fillRsp.HedgeType = (sbyte)trade.HedgeType;
            fillRsp.FutuBusinessPrice = trade.TradePrice;
            // BusinessAmount takes the TradeVolume of this single fill, while TotalBusinessAmount
            // takes the order's TotalTradeVolume.
            fillRsp.BusinessAmount = trade.TradeVolume;
            fillRsp.EntrustAmount = trade.OrderVolume;
            fillRsp.TotalBusinessAmount = trade.TotalTradeVolume;
            fillRsp.EntrustStatus = (sbyte)trade.OrderStatus;
            fillRsp.InitDate = trade.TradingDay;
            fillRsp.BusinessTime = trade.TradeTime;
            fillRsp.ConfirmId = trade.ConfirmId;
            fillRsp.SessionID = trade.SessionID;
            // StpOrderRef is then resolved with the same key rule as OnCalcOrder: OperatorNo or
            // FundAccount, SessionID and OrderRef.
            fillRsp.EntrustReference = trade.OrderRef;
            // mini需求，转回原始stpordref
            fillRsp.StpOrderRef = Prironor.Common.Utilities.OrderRefMgr.GetInstance().MatchStpOrderRef(
                string.IsNullOrEmpty(trade.OperatorNo) ? trade.FundAccount : trade.OperatorNo,
                trade.SessionID,
                trade.OrderRef);

            // Called synchronously on whatever thread raised OnRtnTradeNotify.
            this.Spi.OnRtnTrade(fillRsp);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPreFrozenError(Prironor.DataModel.Rsponse.RspEntrust rsp) {
            // A pre-freeze error from CoreCalcService reaches the strategy as an ordinary insert
            // answer. The two cases differ only in OrderErrorType and in how StpOrderRef is
            // obtained.
            CLRStrategyFrame.CSHSAnsInfoField ansInfo = new CLRStrategyFrame.CSHSAnsInfoField();
            ansInfo.RequestID = rsp.RequestID;
            ansInfo.ErrorID = rsp.ErrorNo;
            ansInfo.ErrorMsg = rsp.ErrorInfo;

            CLRStrategyFrame.CSHSEntrustAns entrustAns = new CLRStrategyFrame.CSHSEntrustAns();
            entrustAns.Bs = (sbyte)rsp.EntrustBs;
            entrustAns.EntrustCode = rsp.EntrustCode;
            entrustAns.EntrustNo = rsp.EntrustNo;
            entrustAns.ExchangeID = rsp.ExchangeType;
            entrustAns.FundAccount = rsp.FundAccount;
            entrustAns.Hedge = (sbyte)rsp.HedgeType;
            entrustAns.InsertTime = rsp.EntrustTime;
            entrustAns.OffsetFlag = (sbyte)rsp.EntrustKp;
            entrustAns.OrderStatus = (sbyte)rsp.EntrustStatus;
            entrustAns.Price = rsp.EntrustPrice;
            entrustAns.Volume = rsp.EntrustAmount;
            entrustAns.SessionID = rsp.SessionNo;
            entrustAns.OrderRef = rsp.EntrustReference;
            // This uses the same OrderRefMgr key rule as the calc handlers, built from the
            // response's OperatorNo or FundAccount, SessionNo and EntrustReference.
            entrustAns.StpOrderRef = Prironor.Common.Utilities.OrderRefMgr.GetInstance().MatchStpOrderRef(
                string.IsNullOrEmpty(rsp.OperatorNo) ? rsp.FundAccount : rsp.OperatorNo,
                rsp.SessionNo,
                rsp.EntrustReference);
            // 50 is set unconditionally, even when ErrorNo is 0. It sets these answers apart from
            // OnEntrustResponse's 48 and 49.
            entrustAns.OrderErrorType = 50;

            this.Spi.OnRspOrderInsert(entrustAns, ansInfo, ansInfo.RequestID, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StrategyTradeAdapter() {
            // Only the stopwatch is created here. Spi stays null until RegisterSpi, and no events
            // are received until SubscribeNotifications runs.
            stopwatch = new System.Diagnostics.Stopwatch();
        }
    }
}
