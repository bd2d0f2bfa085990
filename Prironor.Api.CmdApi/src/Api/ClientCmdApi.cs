/*
 * Wraps one T2 connection to the command server. Init asks T2Factory for the connection named by
 * CmdServerName and hooks its connect and disconnect events. On each connect a new subscriber is
 * built and the login request is sent; when the login answer has error 0, the command push is
 * subscribed. The login result and each disconnect are reported to the single onConnected handler.
 * The request methods map the client models to the numbered request messages, send them only while
 * connected, and map each answer row back, passing isEnd through. The push handlers and the
 * logged-in and subscribed flags are shared between the caller and the login callback, so they are
 * touched only under _pushLock.
 */
using System;
using System.Collections.Generic;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Request.Cmd;
using Prironor.Api.Ufx.Response.Cmd;
using Prironor.Api.Ufx.T2Conn;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;

namespace Prironor.Api.CmdApi.Api
{
    /// <summary>
    /// Client of the command (strategy) server over T2: login 338510, create/restore/query 338511,
    /// command control 338512, run-status action 338513, command orders 338514 and the
    /// "stg.cmd" push (33333).
    /// </summary>
    public class ClientCmdApi
    {
        private readonly UserBase User;
        private readonly ServerConfig _server;
        /// <summary>
        /// Set by Init and cleared by Release. While it is null, IsConnected is false and Send
        /// returns -1 without sending.
        /// </summary>
        private CommunicationHelper T2Comm;
        /// <summary>
        /// Replaced on every connect, so each connection gets its own subscriber and its own
        /// subscription.
        /// </summary>
        private SubscriberHelper T2Suber;
        private Action<ConnectStatus> _onConnected;

        private Action<TradeCmd> _cmdRtn;
        private Action<TradeCmdOrder> _cmdOrderRtn;
        private Action<TradeCmd, char, string> _cmdRiskRtn;
        // Guards the push subscription: made once per connection, after the login answer.
        private readonly object _pushLock = new object();
        /// <summary>
        /// _loggedIn turns true only after a login answer with error 0. _subscribed stops a second
        /// subscription within one connection. OnT2Connect clears both.
        /// </summary>
        private bool _loggedIn, _subscribed;

        public ClientCmdApi(UserBase user, ServerConfig server)
        {
            this.User = user;
            this._server = server;
        }

        public string CmdServerName
        {
            // The user's ServerMapKey is used first and the server key only when it is null; for
            // example, ServerMapKey "A" gives "CmdA". Init gets the connection by this name and
            // Release removes it by the same name.
            get { return "Cmd" + (User?.ServerMapKey ?? _server?.ServerKey); }
        }

        /// <summary>
        /// Connects to the command server; onConnected hears the login result and every later
        /// connect or disconnect.
        /// </summary>
        public int Init(Action<ConnectStatus> onConnected)
        {
            _onConnected = onConnected;
            UfxServerConfig cfg = new UfxServerConfig();
            // Every server parameter is copied into the T2 configuration. With no server or no
            // parameters, the configuration stays as constructed.
            if (_server?.Params != null)
            {
                foreach (var item in _server.Params)
                {
                    cfg.AddParams(item.Key, item.Value);
                }
            }
            T2Comm = T2Factory.Instance().GetT2Comm(CmdServerName, cfg);
            if (T2Comm == null)
            {
                // No handlers are hooked on this path, so onConnected is never called for a failed
                // lookup.
                return -1;
            }
            // Removing each handler before adding it leaves exactly one of this object's handlers
            // on the connection if Init runs again.
            T2Comm.OnT2Connect -= OnT2Connect;
            T2Comm.OnT2Connect += OnT2Connect;
            T2Comm.OnT2Disconnected -= OnT2Disconnected;
            T2Comm.OnT2Disconnected += OnT2Disconnected;
            // If the connection is already up when it is returned, login starts here rather than
            // waiting for a connect event.
            if (T2Comm.IsConnected())
            {
                OnT2Connect();
            }
            return 0;
        }

        public void Release()
        {
            // The factory entry is removed before the connection is released. Nulling both helpers
            // makes IsConnected false, so later requests return -1 and SubscribePush returns -1.
            T2Factory.Instance().Remove(CmdServerName);
            T2Comm?.Release();
            T2Comm = null;
            T2Suber = null;
        }

        public bool IsConnected()
        {
            return T2Comm?.IsConnected() == true;
        }

        private void OnT2Connect()
        {
            lock (_pushLock)
            {
                // Resetting the flags under the lock means a Subscribe call during a reconnect
                // sees "not logged in". It keeps its handlers and leaves the subscription to the
                // coming login answer.
                _loggedIn = _subscribed = false;
                T2Suber = new SubscriberHelper(T2Comm);
            }
            // The subscriber is initialised before login, so it is ready when the login callback
            // calls SubscribePush.
            T2Suber.InitSubscriber(T2Comm.GetT2Name());
            // The user's password goes through Tool.Decrypt before it is put in the login request.
            new RequestHelper<Req338510, Rsp338510>(new Req338510() { UserID = User?.OperatorNo, Password = Prironor.Api.Ufx.Extend.Tool.Decrypt(User?.Password) }, (obj, isEnd) =>
            {
                Rsp338510 rsp = obj as Rsp338510;
                // A missing or differently typed answer counts as error -1, so it is reported as
                // Failed.
                int errorNo = rsp?.ErrorNo ?? -1;
                if (errorNo == 0)
                {
                    // If Subscribe has already stored a command handler, the push is subscribed
                    // now. If not, SubscribePush returns -1, and the later Subscribe call
                    // subscribes because _loggedIn is then true.
                    lock (_pushLock)
                    {
                        _loggedIn = true;
                        SubscribePush();
                    }
                }
                else
                {
                    NLogger.LogSysError("cmd login: " + rsp?.ErrorInfo, "ClientCmdApi.OnT2Connect");
                }
                // Called on success and on failure alike. For example, error 5 gives ApiStatus
                // Failed with ErrorNo 5 and the answer's ErrorInfo; only error 0 gives Online.
                _onConnected?.Invoke(new ConnectStatus()
                {
                    api = this,
                    User = User,
                    SysEffect = ConstDefine.SystemEffect.Cmd,
                    ApiStatus = errorNo == 0 ? ApiStatus.Online : ApiStatus.Failed,
                    ErrorNo = errorNo,
                    Message = rsp?.ErrorInfo
                });
            }).Execute(T2Comm);
        }

        private void OnT2Disconnected(int status)
        {
            // The T2 status code is passed as ErrorNo. The login and subscription flags are left
            // as they are until the next connect resets them.
            _onConnected?.Invoke(new ConnectStatus()
            {
                api = this,
                User = User,
                SysEffect = ConstDefine.SystemEffect.Cmd,
                ApiStatus = ApiStatus.Offline,
                ErrorNo = status
            });
        }

        /// <summary>
        /// Keeps the push handlers; the "stg.cmd" topic is subscribed now if logged in, else after
        /// the next login.
        /// </summary>
        public int Subscribe(Action<TradeCmd> cmdRtn, Action<TradeCmdOrder> cmdOrderRtn, Action<TradeCmd, char, string> cmdRiskRtn)
        {
            lock (_pushLock)
            {
                _cmdRtn = cmdRtn;
                _cmdOrderRtn = cmdOrderRtn;
                _cmdRiskRtn = cmdRiskRtn;
                // Before login this returns 0 and only stores the handlers. After login it returns
                // the result of SubscribePush, which is 0 if this connection is already
                // subscribed.
                return _loggedIn ? SubscribePush() : 0;
            }
        }

        /// <summary>Subscribes "stg.cmd" once per connection; called with _pushLock held.</summary>
        private int SubscribePush()
        {
            // Returns -1 before the first connect, after Release, or when no command handler is
            // given. The risk handler may be null.
            if (T2Suber == null || _cmdRtn == null)
            {
                return -1;
            }
            if (_subscribed)
            {
                return 0;
            }
            // The flag is set before Subscriber is called, so any later call on this connection
            // returns 0 whatever this call returned.
            _subscribed = true;
            Sub33333 sub = new Sub33333()
            {
                OperatorNo = User?.OperatorNo,
                FundAccount = User?.AccountID,
                Password = User?.Password,
                UserToken = User?.UserToken,
                BranchNo = User?.BranchNo ?? 0,
                OpBranchNo = User?.OpBranchNo ?? 0,
                OpEntrustWay = User?.OpEntrustWay ?? '\0'
            };
            // The callback reads the handler fields when each push arrives, so handlers replaced
            // by a later Subscribe take effect without subscribing again.
            return T2Suber.Subscriber<Push33333>(sub, rsp =>
            {
                Push33333 push = rsp as Push33333;
                if (push == null) return;
                TradeCmd cmd = ToTradeCmd(push);
                // A push that carries an error is the server's risk signal for the command.
                if (push.ErrorNo != 0)
                {
                    _cmdRiskRtn?.Invoke(cmd, cmd.RunStatus, push.ErrorInfo);
                }
                else
                {
                    _cmdRtn?.Invoke(cmd);
                }
            }, true);
        }

        /// <summary>
        /// The callback is handed to RequestHelper and gets each answer row with its isEnd flag.
        /// When not connected, -1 is returned and nothing is sent.
        /// </summary>
        private int Send<TReq, TRsp>(TReq req, Action<object, bool> callback) where TReq : IApiReq where TRsp : IApiRsp, new()
        {
            if (!IsConnected())
            {
                return -1;
            }
            return new RequestHelper<TReq, TRsp>(req, callback).Execute(T2Comm);
        }

        private Req338511 ToReq338511(TradeCmdParam req)
        {
            return new Req338511()
            {
                UserID = string.IsNullOrEmpty(req.UserID) ? User?.OperatorNo : req.UserID,
                StrategyType = req.StrategyKey,
                ProdAccount = req.ProdAccount,
                CombiNo = req.CombiNo,
                TraderId = req.TraderId,
                ExchangeType = req.ExchangeType,
                EntrustCode = req.EntrustCode,
                EntrustBs = req.EntrustBs,
                EntrustAmount = req.EntrustAmount,
                EntrustPrice = req.EntrustPrice,
                ExtraParamLen = req.ExtraParam?.Length ?? 0,
                ExtraParam = req.ExtraParam
            };
        }

        public int ReqCreateTradeCmd(TradeCmdParam req, Action<TradeCmd, bool> callback)
        {
            // Each answer row is mapped by ToTradeCmd and passed on straight away with its isEnd
            // flag.
            return Send<Req338511, Rsp338511>(ToReq338511(req), (obj, isEnd) => callback?.Invoke(ToTradeCmd(obj as Rsp338511), isEnd));
        }

        /// <summary>
        /// Sends a command the client already holds back to the server (same message as create).
        /// </summary>
        public int ReqRestoreTradeCmd(TradeCmd req, Action<TradeCmd, bool> callback)
        {
            return ReqCreateTradeCmd(req, callback);
        }

        public int ReqQryTradeCmd(ReqQryTradeCmdFeild req, Action<TradeCmd, bool> callback)
        {
            // 338511 with no instrument is the query form: every command of the user comes back.
            Req338511 qry = new Req338511() { UserID = string.IsNullOrEmpty(req.UserID) ? User?.OperatorNo : req.UserID };
            // A new list for each call, captured by the callback, so rows build up across the
            // answer's callbacks.
            var rows = new List<TradeCmd>();
            return Send<Req338511, Rsp338511>(qry, (obj, isEnd) =>
            {
                TradeCmd cmd = ToTradeCmd(obj as Rsp338511);
                // An answer with no commands comes as one blank row: it is no command.
                if ((!string.IsNullOrEmpty(cmd.CmdId) && (string.IsNullOrEmpty(req.CmdID) || cmd.CmdId == req.CmdID)) || cmd.ErrorNo != 0)
                {
                    rows.Add(cmd);
                }
                // Rows of other commands are dropped, so the kept ones go out once the answer ends.
                if (isEnd)
                {
                    // Kept rows go out in order, and only the last has isEnd true. If no row was
                    // kept, the callback is never called.
                    for (int i = 0; i < rows.Count; i++)
                    {
                        callback?.Invoke(rows[i], i == rows.Count - 1);
                    }
                }
            });
        }

        public int ReqActionTradeCmd(ReqActionTradeCmdFeild req, Action<RspActionTradeCmdFeild, bool> callback)
        {
            Req338512 ureq = new Req338512()
            {
                UserID = string.IsNullOrEmpty(req.UserID) ? User?.OperatorNo : req.UserID,
                StrategyType = req.StrategyKey,
                CmdID = req.CmdID,
                OrderVolume = req.OrderVolume,
                OrderPrice = req.OrderPrice,
                ExtraParamLen = req.ExtraParam?.Length ?? 0,
                ExtraParam = req.ExtraParam
            };
            // An answer row that carries no CmdId takes the CmdID from the request, so the caller
            // can always match the answer.
            return Send<Req338512, Rsp338512>(ureq, (obj, isEnd) =>
            {
                Rsp338512 rsp = obj as Rsp338512;
                callback?.Invoke(new RspActionTradeCmdFeild()
                {
                    RequestID = rsp.RequestID,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    UserID = rsp.UserID,
                    OperatorID = rsp.OperatorID,
                    AccountID = rsp.AccountID,
                    CmdID = string.IsNullOrEmpty(rsp.CmdId) ? req.CmdID : rsp.CmdId,
                    OrderVolume = rsp.OrderVolume,
                    OrderPrice = rsp.OrderPrice,
                    ExtraParamLen = rsp.ExtraParamLen,
                    ExtraParam = rsp.ExtraParam,
                    CmdRunStatus = rsp.CmdRunStatus,
                    StrategyKey = rsp.StrategyType
                }, isEnd);
            });
        }

        public int ReqCmdStatusAction(ReqCmdStatusActionField req, Action<RspCmdStatusActionField, bool> callback)
        {
            Req338513 ureq = new Req338513()
            {
                UserID = string.IsNullOrEmpty(req.UserID) ? User?.OperatorNo : req.UserID,
                AccountID = req.FundAccount,
                CmdID = req.CmdID,
                CmdRunStatus = req.CmdRunStatus
            };
            return Send<Req338513, Rsp338513>(ureq, (obj, isEnd) =>
            {
                Rsp338513 rsp = obj as Rsp338513;
                // StrategyStatus is copied from the request because the answer does not carry it.
                // CmdID falls back to the request's when the answer has none.
                callback?.Invoke(new RspCmdStatusActionField()
                {
                    UserID = rsp.UserID,
                    Operator = rsp.OperatorID,
                    FundAccount = rsp.AccountID,
                    CmdID = string.IsNullOrEmpty(rsp.CmdId) ? req.CmdID : rsp.CmdId,
                    CmdRunStatus = rsp.CmdStatus,
                    StrategyStatus = req.StrategyStatus,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo
                }, isEnd);
            });
        }

        public int ReqQryTradeCmdOrder(ReqQryTradeCmdOrderFeild req, Action<TradeCmdOrder, bool> callback)
        {
            Req338514 ureq = new Req338514()
            {
                UserID = string.IsNullOrEmpty(req.UserID) ? User?.OperatorNo : req.UserID,
                CmdID = req.CmdID,
                ReqNum = req.ReqNum,
                PositionStr = req.PositionStr
            };
            return Send<Req338514, Rsp338514>(ureq, (obj, isEnd) =>
            {
                Rsp338514 rsp = obj as Rsp338514;
                // Answer fields are renamed into the order model: TradeAmount becomes TradeVolume,
                // CancelAmount becomes CancelVolume, and OrderDate and OrderTime become InsertDate
                // and InsertTime.
                callback?.Invoke(new TradeCmdOrder()
                {
                    RequestID = rsp.RequestID,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    CmdID = rsp.CmdID,
                    ExchangeID = rsp.ExchangeID,
                    InstrumentID = rsp.InstrumentID,
                    Direction = rsp.Direction,
                    OrderVolume = rsp.OrderVolume,
                    OrderPrice = rsp.OrderPrice,
                    TradeVolume = rsp.TradeAmount,
                    TradePrice = rsp.TradePrice,
                    CancelVolume = rsp.CancelAmount,
                    InsertDate = rsp.OrderDate,
                    InsertTime = rsp.OrderTime
                }, isEnd);
            });
        }

        /// <summary>
        /// Copies an answer row field by field. IsServer is set true on every command built here
        /// and in the push mapping.
        /// </summary>
        private static TradeCmd ToTradeCmd(Rsp338511 rsp)
        {
            return new TradeCmd()
            {
                RequestID = rsp.RequestID,
                ErrorNo = rsp.ErrorNo,
                ErrorInfo = rsp.ErrorInfo,
                CmdId = rsp.CmdId,
                StrategyKey = rsp.StrategyType,
                ProdAccount = rsp.ProdAccount,
                CombiNo = rsp.CombiNo,
                TraderId = rsp.TraderId,
                ExchangeType = rsp.ExchangeType,
                EntrustCode = rsp.EntrustCode,
                EntrustBs = rsp.EntrustBs,
                EntrustAmount = rsp.EntrustAmount,
                EntrustPrice = rsp.EntrustPrice,
                ExtraParamLen = rsp.ExtraParamLen,
                ExtraParam = rsp.ExtraParam,
                RunStatus = rsp.CmdStatus,
                Message = rsp.Message,
                InitDate = rsp.InitDate,
                Sequence = rsp.Sequence,
                OrderDate = rsp.OrderDate,
                OrderTime = rsp.OrderTime,
                TradeAmount = rsp.TradeAmount,
                TradePrice = rsp.TradePrice,
                CancelAmount = rsp.CancelAmount,
                IsServer = true
            };
        }

        /// <summary>
        /// Push field names differ from the answer's: ExchangeID becomes ExchangeType, InstrumentID
        /// becomes EntrustCode, Direction becomes EntrustBs, and OrderVolume and OrderPrice become
        /// EntrustAmount and EntrustPrice. RequestID, ExtraParam, Message, InitDate and Sequence
        /// are not set from a push.
        /// </summary>
        private static TradeCmd ToTradeCmd(Push33333 push)
        {
            return new TradeCmd()
            {
                ErrorNo = push.ErrorNo,
                ErrorInfo = push.ErrorInfo,
                CmdId = push.CmdID,
                UserID = push.UserID,
                StrategyKey = push.StrategyID,
                ProdAccount = push.ProdAccount,
                CombiNo = push.CombiNo,
                TraderId = push.TraderId,
                ExchangeType = push.ExchangeID,
                EntrustCode = push.InstrumentID,
                EntrustBs = push.Direction,
                EntrustAmount = push.OrderVolume,
                EntrustPrice = push.OrderPrice,
                RunStatus = push.CmdRunStatus,
                OrderDate = push.OrderDate,
                OrderTime = push.OrderTime,
                TradeAmount = push.TradeAmount,
                TradePrice = push.TradePrice,
                CancelAmount = push.CancelAmount,
                IsServer = true
            };
        }
    }
}
