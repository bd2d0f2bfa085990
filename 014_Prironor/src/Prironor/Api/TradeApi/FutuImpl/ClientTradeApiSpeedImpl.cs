/*
 * Adapts the application's trade interface to a CSHSTradeApi session. Each request method turns a
 * Prironor request model into the matching CSHS request field, registers the caller's callback in
 * a DelegateContainer under a fresh numeric id, and sends the request tagged with that id. The
 * same container is handed to SpeedTradeSpi, which is registered as the session's spi; its
 * connection events and push events are routed back into this class. Connection state is kept in
 * IsFrontConnected and an AutoResetEvent, which authentication and login wait on for up to five
 * seconds. Init must run before the synchronous request methods, because they dereference tradeApi
 * directly, and Subscribe and SubscribeEx decide where pushed data goes.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Hq.Rsponse;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using OBVITIX;
using Prironor.Log;
using Prironor.Common;
using Prironor.Api.TradeApi.Extend;
using Prironor.Common.Extend;
using Prironor.DataModel;

namespace Prironor.Api.TradeApi.FutuImpl
{
    /// <summary>
    /// Holds one user's session. The constructor wires the spi events once, while Init may replace
    /// the underlying tradeApi any number of times, reusing the same spi and the same callback
    /// container.
    /// </summary>
    public class ClientTradeApiSpeedImpl : Api.ClientTradeApi
    {
        /// <summary>
        /// Null before Init and after Release. The synchronous request methods call this.tradeApi
        /// without a null check, so they throw NullReferenceException outside that window, whereas
        /// ReqAuthenticate and ReqLogin use ?. and get a null result instead.
        /// </summary>
        CSHSTradeApi tradeApi;
        /// <summary>
        /// Shared with tradespi. It maps the string form of each dlgId to the DelegateInfo, which
        /// holds the callback and request id registered by a request method.
        /// </summary>
        private DelegateContainer _Delegate_;
        /// <summary>
        /// Signalled by OnTradeFrontConnected. As an AutoResetEvent, each Set releases one waiting
        /// thread and then resets. If nobody is waiting, the next WaitOne returns at once and
        /// consumes the signal.
        /// </summary>
        private AutoResetEvent m_eventAccessReady;
        /// <summary>
        /// Set true on connect and false on disconnect and in Release. ReqAuthenticate and ReqLogin
        /// read it from pool threads without a lock.
        /// </summary>
        internal bool IsFrontConnected;
        /// <summary>
        /// Supplies the front address, the license file, the key parameters, AppID and AuthCode
        /// used by Init and ReqAuthenticate.
        /// </summary>
        private ServerConfig m_ServerConfig;
        /// <summary>
        /// Created once in the constructor and registered with every new tradeApi in Init, so the
        /// event subscriptions made in the constructor carry over across re-initialisation.
        /// </summary>
        SpeedTradeSpi tradespi;

        /// <summary>
        /// Push targets filled by Subscribe and SubscribeEx. Each stays null until set, and the
        /// tradespi_ handlers drop a push while its target is null.
        /// </summary>
        private Action<PushOrderRtn> RtnOrder;
        private Action<PushTradeRtn> RtnTrade;
        private Action<RspExchangeStatus> RtnExchangeStatus;
        private Action<RspExpireSerialQry> RtnExercise;
        private Action<RspCombActionField> RtnComb;
        private Action<RspQryLockField> RtnLock;
        private Action<RspClientNotice> RtnClientNotice;

        /// <summary>
        /// Maps order types to the OrderCommand code string that ReqEntrust sends; for example
        /// OrderCommand.FOK goes out as "12" and Limit as "1". A type with no entry here is sent as
        /// null, so a new order type needs a row here before ReqEntrust can send it.
        /// </summary>
        static Dictionary<OrderCommand, string> command2string = new Dictionary<OrderCommand, string>() {
            { OrderCommand.Limit, "1" },
            { OrderCommand.IOC , "7"},
            { OrderCommand.FOK , "12"},
            { OrderCommand.ForQuote, "25" },
            { OrderCommand.MarketPrice , "23"},
            { OrderCommand.Incomplete , "99"},
            { OrderCommand.AnyPrice , "6"},
            { OrderCommand.Cancel, "0"},
            { OrderCommand.OptUncoverOpen , "13"},
            { OrderCommand.BestPrice , "11"},
            { OrderCommand.FiveToCancel, "10" },
            { OrderCommand.FiveCancelBack , "9"},
            { OrderCommand.DelayLimit , "4"},
            { OrderCommand.SelfBestPrice, "15"},
            { OrderCommand.ForQuotePrice , "14"},
            { OrderCommand.SpringPrice , "16"},
            { OrderCommand.StrategyOrder , "17"},
            { OrderCommand.LimitProfit, "18" },
            { OrderCommand.ForStockInlinetrading , "20"}
        };

        /// <summary>
        /// Only wires objects together; no connection is opened until Init is called.
        /// </summary>
        public ClientTradeApiSpeedImpl(UserBase user, ServerConfig config)
        {
            _Delegate_ = new DelegateContainer();
            User = user;
            m_ServerConfig = config;

            // The spi gets the container that every request method registers its callbacks in,
            // together with the user.
            this.tradespi = new SpeedTradeSpi(this._Delegate_, this.User);
            tradespi.OnTradeFrontConnected += OnTradeFrontConnected;
            tradespi.OnTradeFrontDisconnected += OnTradeFrontDisconnected;

            // The six push events are bridged through private handlers so that the targets chosen
            // later by Subscribe and SubscribeEx can change without re-subscribing to the spi.
            tradespi.OrderRtn += tradespi_OrderRtn;
            tradespi.TradeRtn += tradespi_TradeRtn;
            tradespi.ExerciseRtn += tradespi_ExerciseRtn;
            tradespi.LockRtn += tradespi_LockRtn;
            tradespi.CombRtn += tradespi_CombRtn;
            tradespi.NoticeRtn += tradespi_NoticeRtn;
            // Starts unsignalled, so the first waiter blocks until a connect event or its timeout.
            m_eventAccessReady = new AutoResetEvent(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Init(string sPincode, bool IsGmInit)
        {
            // Calling Init again releases the previous session first. The spi stays wired because
            // the same spi object is registered with the new instance.
            if (tradeApi != null)
            {
                tradeApi.ReleaseApi();
                tradeApi = null;
            }
            // The string passed here is the instance's label and is fixed for every session.
            tradeApi = new CSHSTradeApi("Speed交易接口");
            tradeApi.RegisterSpi(this.tradespi);
            tradeApi.RegisterFront("tcp://" + m_ServerConfig.IP);
            // Key parameters that are missing from the configuration are passed as empty strings
            // rather than null.
            int iRet = tradeApi.Init(m_ServerConfig.LicenseFile,
                m_ServerConfig.GetParams("ProtectKey1") ?? "",
                m_ServerConfig.GetParams("EncryptKey1") ?? "",
                m_ServerConfig.GetParams("ProtectKey2") ?? "",
                m_ServerConfig.GetParams("EncryptKey2") ?? "");

            // A non-zero iRet is written to the system log together with the text GetApiErrorMsg
            // returns for it.
            if (iRet != 0)
            {
                string msg = string.Format("Init错误:{0} {1}", iRet, tradeApi.GetApiErrorMsg(iRet));
                Prironor.Log.NLogger.LogSysInfo("初始化API接口" + msg, "SpeedApi");
            }
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Release()
        {
            // Because tradeApi is nulled after release, a second Release call only resets the
            // flag.
            if (tradeApi != null)
            {
                tradeApi.ReleaseApi();
                tradeApi = null;
            }

            // The flag is cleared here directly. OnDisconnected is not raised, so listeners only
            // hear about disconnects that the spi reports.
            IsFrontConnected = false;
            return 0;
        }

        public override event Action<ConnectStatus> OnConnected;
        public override event Action<ConnectStatus> OnDisconnected;

        /// <summary>
        /// Runs on whatever thread the spi raises its event from. The flag is set before the event
        /// is signalled, so a ReqAuthenticate woken by the signal sees IsFrontConnected as true
        /// when it checks again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTradeFrontConnected()
        {
            Prironor.Log.NLogger.LogSysInfo("Speed交易服务器网络连接成功", "SpeedApi");
            IsFrontConnected = true;
            m_eventAccessReady.Set();

            this.OnConnected?.Invoke(new ConnectStatus
            {
                api = this,
                User = User,
                ApiStatus = ApiStatus.Connected,
                SysEffect = ConstDefine.SystemEffect.SPEED_CONNECT_EFFECT
            });
        }

        /// <summary>
        /// Hold the last disconnect reason and its text so that ReqAuthenticate can report them
        /// when the front is down. Until the first disconnect they keep their defaults, 0 and null.
        /// </summary>
        int ErrorID;
        string ErrorMsg;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTradeFrontDisconnected(int nReason)
        {
            ErrorID = nReason;
            // The text is looked up through the current tradeApi, so this handler relies on
            // tradeApi still being set when the spi reports the disconnect.
            ErrorMsg = tradeApi.GetApiErrorMsg(nReason);

            string msg = string.Format("Speed交易服务器连接断开：错误号={0}，描述={1}",
                ErrorID, ErrorMsg);
            Prironor.Log.NLogger.LogSysInfo(msg, "SpeedApi");
            // Clearing the flag makes a later ReqAuthenticate wait for the next connect signal
            // before it decides.
            IsFrontConnected = false;
            // Message carries the same text that was logged, that is the reason code followed by
            // its description.
            this.OnDisconnected?.Invoke(new ConnectStatus
            {
                api = this,
                User = User,
                ApiStatus = ApiStatus.Disconnected,
                SysEffect = ConstDefine.SystemEffect.SPEED_CONNECT_EFFECT,
                Message = msg
            });
        }

        /// <summary>
        /// Returns 0 at once and does the work on a pool task, so the return value says nothing
        /// about the outcome. Any result arrives through callback: a local failure reply built
        /// here, or the server's reply through the registered handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqAuthenticate(ReqAuthenticateField req, System.Action<RspAuthenticateField, bool> callback)
        {
            Task.Factory.StartNew(() =>
            {
                // Waits at most five seconds for a connect signal. A timeout is not an error in
                // itself; the flag is checked again below.
                if (!IsFrontConnected)
                    m_eventAccessReady.WaitOne(5000);

                // p is the reply used only on the local failure paths. It echoes the request id
                // and fills in the account and configured identity fields.
                var p = new RspAuthenticateField();
                p.RequestID = req.RequestID;
                p.AccountID = User.AccountID;
                p.AppID = m_ServerConfig.AppID;
                p.AuthCode = m_ServerConfig.AuthCode;

                // Still disconnected after the wait, so the reply is ErrorNo -2 and nothing is
                // sent. A positive ErrorID gives a fixed message; otherwise ErrorID and ErrorMsg
                // are formatted, so with no disconnect seen yet, 0 and null, the text is "0:".
                if (!IsFrontConnected)
                {
                    p.ErrorNo = -2;
                    if (ErrorID > 0)
                    {
                        p.ErrorInfo = "API断开连接";
                    }
                    else
                    {
                        p.ErrorInfo = string.Format("{0}:{1}", ErrorID, ErrorMsg);
                    }
                    callback?.Invoke(p, true);
                }
                else
                {
                    // The handler is registered before sending, so a reply that arrives quickly
                    // still finds it. The key is the id's decimal string; for example, id 42 is
                    // stored under "42".
                    int dlgId = _Delegate_.GetDlgID();
                    _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

                    CSHSReqAuthenticateField p1 = new CSHSReqAuthenticateField();
                    p1.AccountID = User.AccountID;
                    // The stored password is decrypted only at the moment the request is built.
                    p1.Password = User.Password.Decrypt();
                    // These values come from GetParams, while the local reply above reads the
                    // AppID and AuthCode properties of the configuration.
                    p1.AppID = m_ServerConfig.GetParams("AppID");
                    p1.AuthCode = m_ServerConfig.GetParams("AuthCode");

                    // ret is null when tradeApi is null at this point, for example after Release
                    // during the wait. In that case only a debug line is logged and callback is
                    // not invoked here.
                    var ret = tradeApi?.ReqAuthenticate(p1, dlgId);
                    if (ret == null)
                    {
                        NLogger.LogSysDebug("重连可能失败了，可以调用Release做最后一次尝试", "");
                    }
                    else if (ret != 0)
                    {
                        // A send that fails at once is reported through callback with ErrorNo -2
                        // and the API's text. On 0 the reply comes later through the registered
                        // handler.
                        string msg = tradeApi?.GetApiErrorMsg(ret.Value);
                        p.ErrorNo = -2;
                        p.ErrorInfo = msg;
                        callback?.Invoke(p, true);
                    }
                }
            });
            return 0;
        }

        /// <summary>
        /// Follows the ReqAuthenticate pattern but skips the local disconnected check. After the
        /// wait it registers and sends whether or not the front is up.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqLogin(ReqLoginField req, Action<RspLogin, bool> callback)
        {
            Task.Factory.StartNew(() =>
            {
                if (!IsFrontConnected)
                    m_eventAccessReady.WaitOne(5000);

                int dlgId = _Delegate_.GetDlgID();
                _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

                CSHSReqUserLoginField p1 = new CSHSReqUserLoginField();
                p1.AccountID = User.AccountID;
                p1.Password = User.Password.Decrypt();
                // The application type comes from the user's OpEntrustWay, and the application
                // info is a fixed string.
                p1.UserApplicationType = User.OpEntrustWay;
                p1.UserApplicationInfo = "SPEED_BSS";
                // A null ret means tradeApi was null, and the task ends without calling callback.
                // A non-zero ret is passed through as ErrorNo, whereas ReqAuthenticate reports -2.
                var ret = tradeApi?.ReqUserLogin(p1, dlgId);
                if (ret == null)
                {
                    return;
                }
                else if (ret != 0)
                {
                    string msg = tradeApi?.GetApiErrorMsg(ret.Value);
                    var j = new RspLogin();
                    j.RequestID = req.RequestID;
                    j.ErrorNo = ret.Value;
                    j.ErrorInfo = msg;
                    callback?.Invoke(j, true);
                }
            });

            return 0;
        }

        /// <summary>
        /// Not part of the overridden interface. Like all the request methods below, it sends on
        /// the caller's thread and returns the API's immediate send code, while the bank reply
        /// arrives through callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QryBankBalance(ReqamtQry req, Action<object, bool> callback)
        {
            // Every synchronous request takes the same steps: take a fresh id, register the
            // callback under it, build the fields, then send with that id.
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQueryBankBalanceField p1 = new CSHSReqQueryBankBalanceField();
            p1.BankID = req.BankNo;
            // Both passwords are forwarded as given, with no Decrypt step, unlike ClientPwdMod.
            p1.BankPassword = req.BankPassword;
            p1.FundPassword = req.FundPassword;
            return this.tradeApi.ReqQueryBankBalance(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqBankTransfer(ReqBankTransfer req, Action<RspBankTransfer, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqTransferField p1 = new CSHSReqTransferField();
            p1.BankID = req.BankNo;
            // TransferDirection is forwarded unchanged as the API's TransferType.
            p1.TransferType = req.TransferDirection;
            p1.OccurBalance = req.OccurBalance;
            p1.FundPassword = req.FundPassword;
            p1.BankPassword = req.BankPassword;
            return this.tradeApi.ReqTransfer(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqBanktransferQry(ReqBanktransferQry req, Action<RspBanktransferQry, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQryTransferField p1 = new CSHSReqQryTransferField();
            p1.BankID = req.BankNo;
            // EntrustNo is forwarded as the transfer serial id that selects which transfer to
            // query.
            p1.TransferSerialID = req.EntrustNo;
            return this.tradeApi.ReqQryTransfer(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqCheckAmount(ReqCheckAmountField req, Action<RspCheckAmount, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, 0));

            // Asks for the maximum volume that can be ordered for this instrument, price,
            // direction and offset.
            CSHSReqQueryMaxOrderVolumeField p1 = new CSHSReqQueryMaxOrderVolumeField();
            p1.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            p1.InstrumentID = req.EntrustCode;
            p1.OrderPrice = req.EntrustPrice;
            p1.Direction = req.EntrustBs;
            p1.OffsetFlag = req.EntrustKp;

            // Only three order types are translated here, using the same codes as command2string.
            // Any other type leaves OrderCommand at the field's default. The three ifs are
            // independent, but at most one can match a given value.
            if (req.OrderCommand == OrderCommand.Limit)
            {
                p1.OrderCommand = "1";
            }
            if (req.OrderCommand == OrderCommand.OptUncoverOpen)
            {
                p1.OrderCommand = "13";
            }
            if (req.OrderCommand == OrderCommand.BestPrice)
            {
                p1.OrderCommand = "11";
            }

            return this.tradeApi.ReqQueryMaxOrderVolume(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ClientPwdMod(ReqClientPwdMod req, Action<RspClientPwdMod, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqUserPasswordUpdateField p1 = new CSHSReqUserPasswordUpdateField();

            // Each password is run through Decrypt. If the result is null, empty or whitespace,
            // the string from req is sent unchanged; for example, a Decrypt result of "" sends
            // req.Password as it is.
            string old = Prironor.Common.Extend.Util.Decrypt(req.Password);
            if (!string.IsNullOrWhiteSpace(old))
            {
                p1.Password = old;
            }
            else
            {
                p1.Password = req.Password;
            }

            p1.PasswordType = req.PasswordType;

            string newp = Prironor.Common.Extend.Util.Decrypt(req.NewPassword);
            if (!string.IsNullOrWhiteSpace(newp))
            {
                p1.NewPassword = newp;
            }
            else
            {
                p1.NewPassword = req.NewPassword;
            }

            return this.tradeApi.ReqUserPasswordUpdate(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqEntrust(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqOrderInsertField p1 = new CSHSReqOrderInsertField();
            p1.InstrumentID = req.EntrustCode;
            p1.Direction = req.EntrustBs;
            p1.OffsetFlag = req.EntrustKp;
            p1.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            p1.HedgeType = req.Hedge;
            p1.OrderRef = req.EntrustReference;
            p1.OrderPrice = req.EntrustPrice;
            p1.OrderVolume = req.EntrustAmount;
            // Unlike ReqOrderInsert, this path also sends the minimum volume and the spring price,
            // and it takes the command from req.OrderCommand.
            p1.MinVolume = req.Fex_min_volume;
            p1.SpringPrice = req.SpringPrice;

            // TryGetValue leaves cmd null when the type has no entry, so an unmapped command is
            // sent with a null OrderCommand instead of throwing.
            command2string.TryGetValue(req.OrderCommand, out var cmd);
            p1.OrderCommand = cmd;
            return this.tradeApi.ReqOrderInsert(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqClientBankAccountQry(ReqClientBankacctQry req, Action<RspClientBankacctQry, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQueryBankAccountField p1 = new CSHSReqQueryBankAccountField();
            p1.BankID = req.BankNo;
            return this.tradeApi.ReqQueryBankAccount(p1, dlgId);
        }

        /// <summary>
        /// A simpler order path that ignores req.OrderCommand and picks the command code from the
        /// price alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqOrderInsert(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqOrderInsertField p1 = new CSHSReqOrderInsertField();
            p1.InstrumentID = req.EntrustCode;
            p1.Direction = req.EntrustBs;
            p1.OffsetFlag = req.EntrustKp;
            p1.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            p1.HedgeType = req.Hedge;
            p1.OrderRef = req.EntrustReference;
            p1.OrderPrice = req.EntrustPrice;
            p1.OrderVolume = req.EntrustAmount;

            // Any price within 0.000001 of zero counts as no price. A price of 0 gives "6", the
            // AnyPrice code in command2string, while 3.5 gives "1", the Limit code. The tolerance
            // also treats float noise such as 1e-9 as zero.
            if (Math.Abs(p1.OrderPrice) > 0.000001f)
            {
                p1.OrderCommand = "1";
            }
            else
            {
                p1.OrderCommand = "6";
            }
            return this.tradeApi.ReqOrderInsert(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryBusiness(ReqQryField req, Action<RspQryBusiness, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQryTradeField p1 = new CSHSReqQryTradeField();
            p1.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            p1.InstrumentID = req.Code;
            return this.tradeApi.ReqQryTrade(p1, dlgId);
        }

        /// <summary>
        /// This overload and the next differ only in their callback type. Both send an empty
        /// trading-account field, so req supplies only the request id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQryTradingAccountField p1 = new CSHSReqQryTradingAccountField();
            return this.tradeApi.ReqQryTradingAccount(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryFund(ReqQryField req, Action<SpeedRspQryTradingAccountField, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQryTradingAccountField p1 = new CSHSReqQryTradingAccountField();
            return this.tradeApi.ReqQryTradingAccount(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryFutuAccountFares(ReqAccountFares req, Action<RspFutuAccountFares, bool> callback)
        {
            // The callback's reply type decides which QryFund overload applies; the query itself
            // is identical.
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQryCommissionField p1 = new CSHSReqQryCommissionField();
            // FutuCode and FutuProductType become the instrument and product filters of the
            // commission query.
            p1.InstrumentID = req.FutuCode;
            p1.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            p1.ProductType = req.FutuProductType;

            return this.tradeApi.ReqQryCommission(p1, dlgId);
        }

        /// <summary>
        /// Sends an instrument query, although the registered callback expects an RspQryHQSnapshot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryCodeInfo(ReqCodeInfoField req, Action<RspQryHQSnapshot, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQryInstrumentField p1 = new CSHSReqQryInstrumentField();
            p1.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            p1.InstrumentID = req.Code;
            return this.tradeApi.ReqQryInstrument(p1, dlgId);
        }

        /// <summary>
        /// Never contacts the server. A new task calls callback with ErrorNo 0 and empty exchange
        /// and code types, so the reply arrives asynchronously, as it does for the real requests.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqExchangeStatusQry(ReqExchangeStatusQry req, Action<RspFutuExchangeStatusQry, bool> callback)
        {
            var callback1 = callback;
            new Task(() =>
            {
                callback1.Invoke(new RspFutuExchangeStatusQry()
                {
                    ErrorNo = 0,
                    FutuExchType = string.Empty,
                    FutuCodeType = string.Empty
                }, true);
            }).Start();

            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryFutuMarginInfo(ReqQryMarginInfo req, Action<RspFutuQryMarginInfo, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQryMarginField p1 = new CSHSReqQryMarginField();
            p1.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            p1.InstrumentID = req.Code;
            p1.HedgeType = req.HedgeType;
            return this.tradeApi.ReqQryMargin(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryHold(ReqQryField req, Action<RspQryHold, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQryPositionField p1 = new CSHSReqQryPositionField();
            p1.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            p1.InstrumentID = req.Code;
            return this.tradeApi.ReqQryPosition(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryHoldDetail(ReqQryHoldDetail req, Action<RspFutuQryHoldDetail, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            // Sends an empty filter, so every position detail is requested and req contributes
            // only its request id.
            CSHSReqQryPositionDetailField p1 = new CSHSReqQryPositionDetailField();
            return this.tradeApi.ReqQryPositionDetail(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryOrder(ReqQryField req, Action<RspQryOrder, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQryOrderField p1 = new CSHSReqQryOrderField();
            p1.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            p1.InstrumentID = req.Code;
            return this.tradeApi.ReqQryOrder(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqBillInfoConfirm(ReqBillInfoConfirm req, Action<RspBillInfoConfirm, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            // The confirm field is sent empty; req contributes only its request id.
            CSHSReqBillConfirmField p1 = new CSHSReqBillConfirmField();
            return this.tradeApi.ReqBillConfirm(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqBillInfoQry(ReqBillInfoQry req, Action<RspBillInfoQry, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQueryBillContentField p1 = new CSHSReqQueryBillContentField();
            // The date range is copied as given, with no format conversion here.
            p1.BeginDate = req.BeginDate;
            p1.EndDate = req.EndDate;
            return this.tradeApi.ReqQueryBillContent(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqSysConfigQry(ReqSysConfigQry req, Action<RspFutuSysConfigQry, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQrySysConfigField p1 = new CSHSReqQrySysConfigField();
            return this.tradeApi.ReqQrySysConfig(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqWithdraw(ReqWithdrawField req, Action<RspWithdraw, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            // Here the whole req object, not its RequestID, is stored with the callback.
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req));

            CSHSReqOrderActionField p1 = new CSHSReqOrderActionField();
            // The order to cancel is identified by exchange, order reference, system id and
            // session, all copied from req.
            p1.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            p1.OrderRef = req.EntrustReference;
            p1.OrderSysID = req.ConfirmId;
            p1.SessionID = req.SessionNo;

            return this.tradeApi.ReqOrderAction(p1, dlgId);
        }        

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            // Reads depth market data through the trade session rather than through a quote feed.
            CSHSReqQryDepthMarketDataField p1 = new CSHSReqQryDepthMarketDataField();
            p1.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            p1.InstrumentID = req.Code;
            return this.tradeApi.ReqQryDepthMarketData(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqLockInsert(ReqLockInsertField req, Action<RspLockInsertField, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqLockInsertField p1 = new CSHSReqLockInsertField();
            //必填参数
            p1.ExchangeID = req.ExchangeID.ExchangeIdToServer();                        //交易所
            p1.LockType = req.LockType;                      //备兑品种类型
            p1.OrderVolume = req.OrderVolume;                                 //锁定量
            p1.UnderlyingInstrID = req.UnderlyingInstrID;                            //可用证券代码

            return this.tradeApi.ReqLockInsert(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryLockVolume(ReqQryLockVolumeField req, Action<RspQryLockVolumeField, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQryLockVolumeField p1 = new CSHSReqQryLockVolumeField();
            // The lock type and underlying narrow the lockable-volume query; the volume itself is
            // not sent.
            p1.ExchangeID = req.ExchangeID.ExchangeIdToServer();
            p1.LockType = req.LockType;
            p1.UnderlyingInstrID = req.UnderlyingInstrID;
            return this.tradeApi.ReqQryLockVolume(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryLock(ReqQryLockField req, Action<RspQryLockField, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQryLockField p1 = new CSHSReqQryLockField();
            // Either the lock system id or the underlying narrows the query result.
            p1.ExchangeID = req.ExchangeID.ExchangeIdToServer();
            p1.LockOrderSysID = req.LockOrderSysID;
            p1.UnderlyingInstrID = req.UnderlyingInstrID;
            return this.tradeApi.ReqQryLock(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryClientNotice(ReqClientNotice req, Action<RspClientNotice, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQryClientNoticeField p1 = new CSHSReqQryClientNoticeField();
            // Sends an empty notice field; req contributes only its request id.
            return this.tradeApi.ReqQryClientNotice(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqExecOrderAction(ReqExerciseOrderActionField req, Action<RspExerciseOrderActionField, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqExerciseOrderActionField p1 = new CSHSReqExerciseOrderActionField();
            p1.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            // The exercise number is right-aligned in a 12-character field padded with spaces; for
            // example, 123 becomes nine spaces followed by "123". A value longer than 12
            // characters is not truncated.
            p1.ExerciseOrderSysID = string.Format("{0,12}", req.ExerciseNo);
            p1.ExerciseRef = req.ExerciseReference;
            p1.SessionID = req.SessionNo;
            return this.tradeApi.ReqExerciseOrderAction(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqExecOrderInsert(ReqExecOrderInsert req, Action<RspExerciseOrderInsertField, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqExerciseOrderInsertField p1 = new CSHSReqExerciseOrderInsertField();
            p1.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            p1.InstrumentID = req.Code;
            p1.OrderVolume = req.ApplyAmount;                           //行权手数
            p1.HedgeType = req.HedgeType;                                //套保标记
            p1.ExerciseType = req.ApplyFlag;                             //指定放弃标记 
            return this.tradeApi.ReqExerciseOrderInsert(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryExercise(ReqExpireSerialQry req, Action<RspExpireSerialQry, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));
            CSHSReqQryExerciseField p1 = new CSHSReqQryExerciseField();
            // Only the exchange narrows this query; other fields of req are not sent.
            p1.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            return this.tradeApi.ReqQryExercise(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQueryExerciseVolume(ReqQueryExerciseVolumeField req, Action<RspQueryExerciseVolumeField, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQueryExerciseVolumeField p1 = new CSHSReqQueryExerciseVolumeField();
            // Exchange and instrument select whose exercisable volume is returned.
            p1.ExchangeID = req.ExchangeID.ExchangeIdToServer();
            p1.InstrumentID = req.InstrumentID;
            return this.tradeApi.ReqQueryExerciseVolume(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryCoveredShort(ReqQryCoveredShortField req, Action<RspQryCoveredShortField, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQryCoveredShortField p1 = new CSHSReqQryCoveredShortField();
            // Only the exchange narrows this query.
            p1.ExchangeID = req.ExchangeID.ExchangeIdToServer();
            return this.tradeApi.ReqQryCoveredShort(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryExerciseAssign(ReqQryExerciseAssignField req, Action<RspQryExerciseAssignField, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQryExerciseAssignField p1 = new CSHSReqQryExerciseAssignField();
            // PositionType is forwarded together with exchange and instrument to select assignment
            // records.
            p1.ExchangeID = req.ExchangeID.ExchangeIdToServer();
            p1.InstrumentID = req.InstrumentID;
            p1.PositionType = req.PositionType;
            return this.tradeApi.ReqQryExerciseAssign(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqCombActionInsert(ReqCombActionInsertField req, Action<RspCombActionInsertField, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqCombActionInsertField p1 = new CSHSReqCombActionInsertField();
            //加载下列必填参数
            p1.ExchangeID = req.ExchangeID.ExchangeIdToServer();    //交易所
            p1.InstrumentID = req.InstrumentID;  //合约
            p1.CombStrategyID = req.CombStrategyID;       //组合策略
            p1.CombPositionID = req.CombPositionID;       //持仓组合类型 
            p1.CombDirection = req.CombDirection;         //组合方向
            p1.OrderVolume = req.OrderVolume;             //组合数量
            p1.HedgeType = req.HedgeType;            //套保标志
            p1.Direction = req.Direction;            //方向标志 
            return this.tradeApi.ReqCombActionInsert(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryCombAction(ReqQryCombActionField req, Action<RspQryCombActionField, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQryCombActionField p1 = new CSHSReqQryCombActionField();
            p1.ExchangeID = req.ExchangeID.ExchangeIdToServer();
            // Instrument and combination system id narrow the combination query.
            p1.InstrumentID = req.InstrumentID;
            p1.CombOrderSysID = req.CombOrderSysID;
            return this.tradeApi.ReqQryCombAction(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryCombVolume(ReqQryCombVolumeField req, Action<RspQryCombVolumeField, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQryCombVolumeField p1 = new CSHSReqQryCombVolumeField();

            //填写必填条件
            p1.ExchangeID = req.ExchangeID.ExchangeIdToServer();
            p1.InstrumentID = req.InstrumentID;
            p1.CombStrategyID = req.CombStrategyID;
            p1.CombPositionID = req.CombPositionID;
            p1.CombDirection = req.CombDirection;

            return this.tradeApi.ReqQryCombVolume(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryPositionCombineDetail(ReqQryPositionCombineDetailField req, Action<RspQryPositionCombineDetailField, bool> callback)
        {
            int dlgId = _Delegate_.GetDlgID();
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));

            CSHSReqQryPositionCombineDetailField p1 = new CSHSReqQryPositionCombineDetailField();
            // Sends an empty filter, so only the request id is taken from req.
            return this.tradeApi.ReqQryPositionCombineDetail(p1, dlgId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqMultiCenterFundTrans(ReqMultiCenterFundTransField req, Action<RspMultiCenterFundTransField, bool> callback)
        {
            // Unlike the other methods, this one builds the fields before registering, but
            // registration still happens before the send, which is all the handler needs.
            int dlgId = _Delegate_.GetDlgID();
            CSHSReqFundTransferField p1 = new CSHSReqFundTransferField();
            // Currency and direction are narrowed to SByte before being sent.
            p1.CurrencyID = (SByte)req.CurrencyID;
            p1.TransDirection = (SByte)req.TransDirection;
            p1.OccurBalance = req.OccurBalance;
            _Delegate_.AddOnReceivedCallbackHandler("" + dlgId, new DelegateInfo(callback, req.RequestID));
            return this.tradeApi.ReqFundTransfer(p1, dlgId);
        }

        /// <summary>
        /// Each call replaces the previous handlers, and passing null stops that kind of push.
        /// Orders, trades and notices reach these targets through the tradespi_ handlers below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Subscribe(System.Action<PushOrderRtn> orderRtn,
            System.Action<PushTradeRtn> tradeRtn,
            System.Action<RspExchangeStatus> exchStatusRtn,
            System.Action<RspClientNotice> noticeRtn)
        {
            RtnOrder = orderRtn; //推送委托通知

            RtnTrade = tradeRtn;

            RtnExchangeStatus = exchStatusRtn; //推送交易所状态消息

            RtnClientNotice = noticeRtn;//客户通知

            return 0;
        }

        /// <summary>
        /// Sets the three option-related push targets independently of Subscribe, so either method
        /// can be called first or on its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int SubscribeEx(Action<RspCombActionField> RtnCombActionField, 
            Action<RspExpireSerialQry> RtnExerciseField, 
            Action<RspQryLockField> RtnLockField, Action<PushQuoteField> QryQuoteRtn = null)
        {
            RtnComb = RtnCombActionField;//推送普通组合合约
            RtnExercise = RtnExerciseField;//推送 期权行权主动申请
            RtnLock = RtnLockField;//推送 备兑证券锁定与解锁

            return 0;
        }

        /// <summary>
        /// Each tradespi_ handler forwards one kind of push to its stored delegate on the spi's
        /// thread. A push that arrives before Subscribe or SubscribeEx has set the delegate is
        /// dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void tradespi_OrderRtn(Prironor.DataModel.Rsponse.PushOrderRtn o)
        {
            RtnOrder?.Invoke(o);
        }

        /// <summary>
        /// Trade pushes go to the target set by Subscribe.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void tradespi_TradeRtn(Prironor.DataModel.Rsponse.PushTradeRtn o)
        {
            RtnTrade?.Invoke(o);
        }

        /// <summary>
        /// Exercise pushes go to the target set by SubscribeEx.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void tradespi_ExerciseRtn(Prironor.DataModel.Rsponse.RspExpireSerialQry o)
        {
            RtnExercise?.Invoke(o);
        }


        /// <summary>
        /// Lock pushes go to the target set by SubscribeEx.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void tradespi_LockRtn(Prironor.DataModel.Rsponse.RspQryLockField o)
        {
            RtnLock?.Invoke(o);
        }

        /// <summary>
        /// Combination pushes go to the target set by SubscribeEx.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void tradespi_CombRtn(Prironor.DataModel.Rsponse.RspCombActionField o)
        {
            RtnComb?.Invoke(o);
        }

        /// <summary>
        /// Notice pushes go to the target set by Subscribe.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void tradespi_NoticeRtn(Prironor.DataModel.Rsponse.RspClientNotice o)
        {
            RtnClientNotice?.Invoke(o);
        }
    }
}
