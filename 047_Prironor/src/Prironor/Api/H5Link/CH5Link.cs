/*
 * Wraps one H5 SDK session behind typed request methods for codes, files, quotes, subscriptions,
 * rankings and K-line data. A constructor reads the server address and login settings from a
 * ServerConfig or an XML file, builds session options, connects, and starts a background thread
 * that resends one fixed function-1003 message every five seconds. Most RequestNNNN methods create
 * a message for their function number, register an RSP wrapper under a unique key written into the
 * message header, fill the body from the request object and send it asynchronously. Replies and
 * pushes return through the session's received event into the shared Answer object. Login settings
 * and the address are static, so all instances and the static event handlers share them.
 */
using Hundsun.H5.SDK;

#region

using System;
using System.IO;
using System.Threading;
using System.Xml;
using Prironor.DataModel.Common;
using Prironor.Log;

#endregion

namespace Prironor.Api.H5Link
{
    public class CH5Link : IDisposable
    {
        #region 数据定义

        /// <summary>
        /// Factory for session options and sessions. Each constructor creates it, and
        /// setSessionOptions and Start cannot work until it exists.
        /// </summary>
        private IH5SdkAdapter _adapter;

        /// <summary>
        /// Options object rebuilt on every setSessionOptions call. AddConnect writes the server
        /// address into whichever object is current, and Start builds the session from it.
        /// </summary>
        private ISessionOptions _clientOptions;

        /// <summary>
        /// Null until Start runs. The request methods, SwitchConnect, SendMsg and the background
        /// loop all dereference it, so calling them before Start ends in a NullReferenceException
        /// that their catch blocks log.
        /// </summary>
        private ISession _clientSession;

        /// <summary>
        /// Shared hub for incoming data. BindCallback registers RSP handlers in it by session key,
        /// the received event passes each non-null message to its dealList, and the subscription
        /// methods overwrite its respon300x push handlers.
        /// </summary>
        private Answer _Msg_Model;

        /// <summary>
        /// Background loop. Each constructor creates it, but Start launches it only after
        /// _clientSession exists, because Timer_Run builds its message from that session. A Thread
        /// can be started only once, so a second Start call throws ThreadStateException.
        /// </summary>
        private Thread _thread_Msg;

        /// <summary>
        /// Pause in milliseconds between two sends in Timer_Run. At 5000 the fixed message goes out
        /// roughly every five seconds, plus the time the send itself takes.
        /// </summary>
        private readonly int _timerOut = 5000;

        /// <summary>
        /// Loop condition for Timer_Run. Dispose clears it, and the loop exits at its next check,
        /// up to one 5000 ms sleep later.
        /// </summary>
        private bool _is_run = true;

        /// <summary>
        /// Supplies the 1..98 suffixes that BindCallback appends while a candidate session key is
        /// rejected.
        /// </summary>
        private System.Random _random;

        /// <summary>
        /// Login name shared by every instance and by the static core-event handler, which logs in
        /// again with it. Only the path-based constructor writes it. The ServerConfig constructor
        /// just reads it, so it passes either the empty default or whatever an earlier path-based
        /// instance loaded.
        /// </summary>
        private static string user = "";

        /// <summary>
        /// Password paired with user under the same static sharing. The path-based constructor
        /// writes it; both constructors pass it to setSessionOptions, and the core-event handler
        /// passes it to LoginByUser.
        /// </summary>
        private static string pwd = "";

        /// <summary>
        /// Heartbeat timeout passed to the session options. It starts at 30 and changes only when
        /// the path-based constructor reads a HeartbeatTimeout element.
        /// </summary>
        private static int TimeOut = 30;

        /// <summary>
        /// Server host stored by whichever constructor ran last. Because it is static, every
        /// instance reads the most recent value.
        /// </summary>
        private static string _ip = "";

        /// <summary>
        /// Server port stored as UInt16. It stays 0 until a constructor parses one.
        /// </summary>
        private static ushort _port = 0;

        /// <summary>
        ///     连接建立成功回调
        /// </summary>
        public static OnH5Error ErrorCallBack { get; set; }

        /// <summary>
        ///     连接关闭回调
        /// </summary>
        public static OnH5Error CloseCallBack { get; set; }

        #endregion

        #region 构造函数

        /// <summary>
        ///     类初始化构造函数有IP
        /// </summary>
        /// <param name="appKey"></param>
        /// <param name="appSecret"></param>
        /// <param name="conf"></param>
        public CH5Link(string appKey, string appSecret, ServerConfig conf)
        {
            // Random source for BindCallback key suffixes, one per instance.
            _random = new System.Random();
            // Any failure in this block is only logged, including SDK creation, an address without
            // a port, or session setup. The constructor still returns, and fields assigned after
            // the failing step stay null.
            try
            {
                // Creates the adapter from the app key and secret. The remaining arguments are
                // fixed empty strings and false.
                _adapter = H5SDK.CreateH5SdkAdapter(appKey, appSecret, "", "", false);
                _adapter.SetH5SdkParamPath("DapSdk.Param.config");
                // The reply hub must exist before Start subscribes the received handler, because
                // that handler forwards every message into it.
                _Msg_Model = new Answer();
                // The thread is only created here. Start launches it once the session exists.
                _thread_Msg = new Thread(Timer_Run);
                // Marked background so the endless Timer_Run loop does not keep the process alive
                // after the foreground threads end.
                _thread_Msg.IsBackground = true;

                // Uses the static user, pwd and TimeOut. Nothing in this constructor sets them, so
                // they hold the defaults (empty strings and 30) or values left by an earlier
                // path-based construction.
                setSessionOptions(user, pwd, TimeOut);
                var ipstr = conf.IP;
                if (string.IsNullOrWhiteSpace(conf.IP))
                {
                    ipstr = "127.0.0.1:7710";
                }
                var ip = ipstr.Split(':');
                _ip = ip[0];
                // The text is parsed as UInt16, so the port must lie within 0..65535. For example,
                // "7710" gives 7710.
                _port = Convert.ToUInt16(ip[1]);
                // Writes host and port into index 0 of the options created by setSessionOptions
                // just above. This must follow setSessionOptions, because that call replaces the
                // options object.
                AddConnect(_ip, _port);
                // Creates the session, starts all sessions and launches the background loop. It
                // comes last because it needs the fully configured options.
                Start();
            }
            catch (Exception ex)
            {
                // Only the exception message is logged and nothing is rethrown, so the caller
                // cannot tell from construction whether the link started.
                Log(ex.Message);
            }
        }

        /// <summary>
        ///     类初始化
        /// </summary>
        /// <param name="appKey"></param>
        /// <param name="appSecret"></param>
        /// <param name="path"></param>
        public CH5Link(string appKey, string appSecret, string path)
        {
            // Random source for BindCallback suffixes, as in the ServerConfig constructor.
            _random = new System.Random();
            var xml = new XmlDocument();
            // A missing file is not an error. Parsing is skipped, and the static user, pwd,
            // TimeOut, _ip and _port keep their current values (at first empty, 30, empty and 0),
            // which then go to the SDK.
            if (File.Exists(path))
            {
                // Runs outside the try block, so malformed XML or an unreadable file throws out of
                // the constructor instead of being logged.
                xml.Load(path);
                // Visits each ConnectConfig element anywhere under the root, in document order.
                // Every visit overwrites the static settings, so with several elements the last
                // one wins.
                foreach (XmlNode node in xml.DocumentElement.GetElementsByTagName("ConnectConfig"))
                {
                    // GetElementsByTagName searches all descendants, not just direct children.
                    // Only the first match, index 0, is used below.
                    XmlNodeList nl_UserName = ((XmlElement) node).GetElementsByTagName("UserName");
                    XmlNodeList nl_Password = ((XmlElement) node).GetElementsByTagName("Password");
                    XmlNodeList nl_HeartbeatTimeout = ((XmlElement) node).GetElementsByTagName("HeartbeatTimeout");
                    XmlNodeList nl_Ip = ((XmlElement) node).GetElementsByTagName("Ip");
                    XmlNodeList nl_Port = ((XmlElement) node).GetElementsByTagName("Port");
                    // A missing UserName becomes an empty string; an earlier value is not kept.
                    if (nl_UserName == null || nl_UserName.Count == 0)
                    {
                        user = "";
                    }
                    else
                    {
                        user = nl_UserName[0].InnerText;
                    }
                    // Same rule for Password: absent means empty.
                    if (nl_Password == null || nl_Password.Count == 0)
                    {
                        pwd = "";
                    }
                    else
                    {
                        pwd = nl_Password[0].InnerText;
                    }
                    // HeartbeatTimeout, Ip and Port have no absence check. If one is missing, the
                    // XmlNodeList indexer returns null for index 0 and InnerText throws
                    // NullReferenceException. Non-numeric HeartbeatTimeout text throws
                    // FormatException. Neither is caught here.
                    TimeOut = Convert.ToInt32(nl_HeartbeatTimeout[0].InnerText);
                    // Host text is taken as written. Unlike the ServerConfig constructor, there is
                    // no host:port split and no fallback for blank text.
                    _ip = nl_Ip[0].InnerText;
                    // Same UInt16 range rule as the other constructor: the port text must lie
                    // within 0..65535.
                    _port = Convert.ToUInt16(nl_Port[0].InnerText);
                }
            }
            // From here the flow matches the ServerConfig constructor: adapter, hub, thread,
            // options, address and start, with any failure only logged.
            try
            {
                _adapter = H5SDK.CreateH5SdkAdapter(appKey, appSecret, "", "", false);
                _adapter.SetH5SdkParamPath("DapSdk.Param.config");
                _Msg_Model = new Answer();
                _thread_Msg = new Thread(Timer_Run);
                _thread_Msg.IsBackground = true;

                // Passes the settings just read, or the shared static values if the file was
                // absent.
                setSessionOptions(user, pwd, TimeOut);
                // With no file, _ip holds whatever was stored before (empty at first) and _port
                // holds 0, and both go to the SDK unchanged.
                AddConnect(_ip, _port);
                Start();
            }
            catch (Exception ex)
            {
                // Logs only the message. Setup failures here leave later fields null, just as in
                // the other constructor.
                Log(ex.Message);
            }
        }


        /// <summary>
        ///     析构函数
        /// </summary>
        ~CH5Link()
        {
            // Runs only the flag-clearing Dispose; no SDK object is released here.
            Dispose();
        }

        #endregion

        #region 自检

        /// <summary>
        ///     自检
        /// </summary>
        private void Timer_Run()
        {
            // Builds the function-1003 message once, from the session that Start created before
            // launching this thread, and resends that same object every cycle.
            var msg = _clientSession.CreateMessage(3, 1003, 0);
            // Checked once per cycle, so after Dispose one more sleep of up to _timerOut passes
            // before the thread ends.
            while (_is_run)
            {
                // No RSP is bound, so no header key is written. Any reply arrives through the
                // received event like every other incoming message.
                SendRequest_2(msg);
                Thread.Sleep(_timerOut);
            }
        }

        #endregion

        #region 连接socket

        /// <summary>
        ///     设置客户端环境参数
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="PassWord"></param>
        /// <param name="TimeOut"></param>
        /// <returns></returns>
        public bool setSessionOptions(string UserName, string PassWord, int TimeOut)
        {
            // Each call builds a fresh options object, which drops any address set on the previous
            // one, so AddConnect must follow it. Returns false only when the SDK throws; both
            // constructors ignore the result and call AddConnect anyway.
            try
            {
                _clientOptions = _adapter.CreateSessionOptions();
                _clientOptions.UserName = UserName;
                _clientOptions.Password = PassWord;
                // The parameter TimeOut shadows the static field of the same name inside this
                // method.
                _clientOptions.HeartbeatTimeout = TimeOut;
            }
            catch (Exception exc)
            {
                NLogger.LogSysError(exc, "");
                return false;
            }
            return true;
        }

        /// <summary>
        ///     添加地址
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        public void AddConnect(string ip, ushort port)
        {
            // Both calls pass index 0, so repeated calls write the same index each time. Both use
            // _clientOptions, so setSessionOptions must have run first.
            _clientOptions.SetServerIp(ip, 0);
            _clientOptions.SetServerPort(port, 0);
        }

        /// <summary>
        ///     启动连接
        /// </summary>
        public void Start()
        {
            // Builds the session from the current options. setSessionOptions and AddConnect
            // therefore have to run before this method.
            _clientSession = _adapter.CreateSession(_clientOptions);
            // Handlers are attached before StartAllSessions so they are in place for the first
            // close, start, error and core events. All of them except the received handler are
            // static and use the static login settings.
            _clientSession.OnCloseEvent += _clientSession_OnCloseEvent;
            _clientSession.OnStartEvent += _clientSession_OnStartEvent;
            _clientSession.OnErrorEvent += _clientSession_OnErrorEvent;
            _clientSession.OnCoreEvent += _clientSession_OnCoreEvent;
            _clientSession.OnReceivedEvent += _clientSession_OnReceivedEvent;
            // Starts every session the adapter holds, not only the one created above; false is
            // passed as given.
            _adapter.StartAllSessions(false);
            // Launched last, after _clientSession is assigned, because Timer_Run reads it
            // immediately.
            _thread_Msg.Start();
        }

        /// <summary>
        ///     设置路由index
        /// </summary>
        /// <param name="index"></param>
        public void SwitchConnect(int index)
        {
            // Failures, including a null session before Start, are logged with the stack trace
            // under the debug type and not rethrown.
            try
            {
                _clientSession.SwitchConnectIndex(index);
            }
            catch (Exception exc)
            {
                NLogger.LogSysError(string.Format("设置路由异常:{0}", exc.StackTrace), StdEnum.DebugType);
            }
        }

        #endregion

        #region 请求数据

        /// <summary>
        ///     发送报文
        /// </summary>
        /// <param name="msg"></param>
        public void SendMsg(IHsCommMessage msg)
        {
            // Central send path for every request method and the background loop. Any exception
            // from AsyncSend is logged with its message and swallowed, so the callers' own catch
            // blocks never see send failures.
            try
            {
                _clientSession.AsyncSend(msg);
            }
            catch (Exception exc)
            {
                NLogger.LogSysError(string.Format("发送报文异常:{0}", exc.Message), StdEnum.DebugType);
            }
        }

        #endregion

        #region 事件

        /// <summary>
        ///     连接建立时触发
        /// </summary>
        /// <param name="session"></param>
        private static void _clientSession_OnStartEvent(ISession session)
        {
            // Success needs both a connection and a completed logon, and only then is
            // ErrorCallBack invoked. A session that is connected but not logged on is logged as a
            // failed start, with no callback.
            if (session.Connected && session.Logon)
            {
                NLogger.LogSysInfo("连接建立成功", StdEnum.DebugType);
                // 回调 成功！
                ErrorCallBack?.Invoke();
            }
            else
            {
                NLogger.LogSysError("连接建立失败", StdEnum.DebugType);
            }
        }

        /// <summary>
        ///     连接会话产生Core事件时触发
        /// </summary>
        /// <param name="session"></param>
        private static void _clientSession_OnCoreEvent(ISession session)
        {
            // Logs an error on every core event, then recovers by state. A connected session logs
            // in again with the static user and pwd; a disconnected one starts an asynchronous
            // reconnect.
            NLogger.LogSysError("连接会话产生Core事件", StdEnum.DebugType);
            if (session.Connected)
                session.LoginByUser(user, pwd, null);
            else
                session.AsyncConnect();
        }

        /// <summary>
        ///     连接会话产生错误事件时触发
        /// </summary>
        /// <param name="session"></param>
        /// <param name="error"></param>
        private static void _clientSession_OnErrorEvent(ISession session, H5SDK.ErrorCode error)
        {
            // Only logs the error code. No callback is raised and no recovery is attempted here.
            NLogger.LogSysError("连接会话产生错误,错误码为:" + error, StdEnum.DebugType);
        }

        /// <summary>
        ///     连接关闭时触发
        /// </summary>
        /// <param name="session"></param>
        /// <param name="reason"></param>
        private static void _clientSession_OnCloseEvent(ISession session, H5SDK.ErrorCode reason)
        {
            // Logs the reason code, then invokes CloseCallBack if one is set. Nothing here
            // reconnects.
            NLogger.LogSysError("连接关闭时触发;原因代码=" + reason.ToString(), StdEnum.DebugType);
            CloseCallBack?.Invoke();
        }


        /// <summary>
        ///     接收推送回调
        /// </summary>
        /// <param name="session"></param>
        /// <param name="hsMessage"></param>
        private void _clientSession_OnReceivedEvent(ISession session, IHsCommMessage hsMessage)
        {
            // Null messages are dropped. Everything else goes to the shared hub, where
            // BindCallback registers RSP handlers and the subscription methods set push handlers.
            if (hsMessage != null)
                _Msg_Model.dealList(hsMessage);
        }

        #endregion

        #region 请求api

        #region 通讯接口

        /// <summary>
        ///     获取本地代码表信息请求
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request0(Prironor.DataModel.Hq.Req0 ptr, Action<object> obj = null)
        {
            // Sends function 0 with error number, error text and user key. No handler is bound, so
            // no header key is set. Returns true whether or not building the message threw.
            try
            {
                var message = _clientSession.CreateMessage(3, 0, 0);
                message.GetItem(19).SetInt32(ptr.error_no, 0);
                message.GetItem(20).SetString(ptr.error_info, 0);
                message.GetItem(7).SetString(ptr.user_key, 0);
                SendMsg(message);
                // Disposed as soon as AsyncSend returns. If a step above throws, the catch does
                // not dispose the message.
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     登录请求
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request1001(Prironor.DataModel.Hq.Req1001 ptr, Action<Prironor.DataModel.Hq.Rsp1001, bool> obj = null)
        {
            // Adapts the typed callback to the Action<object, bool> that RSP takes. The as-cast
            // gives null when the reply object is not an Rsp1001, and obj then receives null with
            // isEnd passed through unchanged.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp1001;
                obj(result, isEnd);
            };


            try
            {
                // A null callback returns false before any message is built, so nothing is sent.
                // This is the only false result; later failures are logged and still return true.
                if (obj == null)
                {
                    return false;
                }
                // Every bound request follows this order: create the message, register the RSP
                // under a fresh key (which also writes the header), fill the body, send, then
                // dispose.
                var message1001 = _clientSession.CreateMessage(3, 1001, 0);
                var respon = new RSP(callback);
                BindCallback(message1001, respon);

                // Same three body items as Request1005 and Request1007: user info, SDK version and
                // app key.
                message1001.GetItem(20123).SetString(ptr.user_info, 0);
                message1001.GetItem(20005).SetInt32(ptr.sdk_version, 0);
                message1001.GetItem(20124).SetString(ptr.app_key, 0);
                SendMsg(message1001);
                message1001.Dispose();
                message1001 = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     退出登陆
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request1002(Prironor.DataModel.Hq.Req1002 ptr, Action<object, bool> obj = null)
        {
            try
            {
                // Logout sends only the quit reason. No handler or header key is registered, and
                // the callback parameter plays no part in what is sent.
                var message = _clientSession.CreateMessage(3, 1002, 0);
                message.GetItem(20053).SetString(ptr.quit_reason, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     发送报文
        /// </summary>
        /// <param name="o"></param>
        /// <param name="as"></param>
        private bool SendRequest_2(IHsCommMessage o, Action<object> @as = null)
        {
            // Used only by Timer_Run. It wraps SendMsg in a second try/catch, but SendMsg already
            // logs and swallows its own exceptions.
            try
            {
                SendMsg(o);
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     退出应用
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request1004(Action<Prironor.DataModel.Hq.Rsp1004, bool> obj = null)
        {
            // Typed adapter as in Request1001. The cast yields null for any reply that is not an
            // Rsp1004.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp1004;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                // Takes no request object. The message carries only the header key written by
                // BindCallback, and the body stays empty.
                var message1004 = _clientSession.CreateMessage(3, 1004, 0);
                var respon = new RSP(callback);
                BindCallback(message1004, respon);
                SendMsg(message1004);
                message1004.Dispose();
                message1004 = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     获取验证码
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request1005(Prironor.DataModel.Hq.Req1005 ptr, Action<Prironor.DataModel.Hq.Rsp1005, bool> obj = null)
        {
            // Adapter for Rsp1005 replies, built the same way as the other bound requests.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp1005;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                // Same body as Request1001 and Request1007; only the function number differs. The
                // reply reaches the Rsp1005 adapter through its own key.
                var message = _clientSession.CreateMessage(3, 1005, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                message.GetItem(20123).SetString(ptr.user_info, 0);
                message.GetItem(20005).SetInt32(ptr.sdk_version, 0);
                message.GetItem(20124).SetString(ptr.app_key, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求批量主站信息
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request1006(Prironor.DataModel.Hq.Req1006 ptr, Action<Prironor.DataModel.Hq.Rsp1006, bool> obj = null)
        {
            // Adapter for Rsp1006 replies. It is created even when obj is null, but in that case
            // it is never bound.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp1006;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 1006, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);

                // Each batch_grp entry becomes one record of group 20055 holding its sub_packet
                // string. An empty list still creates the group with zero records. A null list
                // throws at Count, which is logged, and true is returned without sending.
                var batch_grp_list = message.SetGroup(20055);
                for (var i = 0; i < ptr.batch_grp.Count; i++)
                {
                    var batch_grp_item = batch_grp_list.AddRecord();
                    batch_grp_item.GetItem(20056).SetString(ptr.batch_grp[i].sub_packet, 0);
                }

                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     获取切换设置IP
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request1007(Prironor.DataModel.Hq.Req1007 ptr, Action<Prironor.DataModel.Hq.Rsp1007, bool> obj = null)
        {
            // Adapter for Rsp1007 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp1007;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                // Carries the same three scalar items as Request1001 and Request1005, under
                // function 1007.
                var message = _clientSession.CreateMessage(3, 1007, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                message.GetItem(20123).SetString(ptr.user_info, 0);
                message.GetItem(20005).SetInt32(ptr.sdk_version, 0);
                message.GetItem(20124).SetString(ptr.app_key, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     反馈客户端登录状态
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request1008(Prironor.DataModel.Hq.Req1008 ptr, Action<object> obj = null)
        {
            try
            {
                // Reports an error number and text with no handler bound. It works like Request0
                // but uses items 20016 and 20017.
                var message = _clientSession.CreateMessage(3, 1008, 0);
                message.GetItem(20016).SetInt32(ptr.error_no, 0);
                message.GetItem(20017).SetString(ptr.error_info, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求静态口令
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request1009(Prironor.DataModel.Hq.Req1009 ptr, Action<object, bool> obj = null)
        {
            try
            {
                // No handler is bound. Each finance_mic entry becomes one record of group 30065,
                // and the auth string is set after the group; Request2002 uses the same group
                // layout.
                var message = _clientSession.CreateMessage(3, 1009, 0);
                var pub_finance_mic = message.SetGroup(30065);
                for (var i = 0; i < ptr.finance_mic_grp.Count; i++)
                {
                    var dict_code_no_item = pub_finance_mic.AddRecord();
                    dict_code_no_item.GetItem(20018).SetString(ptr.finance_mic_grp[i].finance_mic, 0);
                }
                message.GetItem(1095).SetString(ptr.auth_string, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求支持的动态口令列表
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request1010(int ptr, Action<Prironor.DataModel.Hq.Rsp1010, bool> obj = null)
        {
            // Adapter for Rsp1010 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp1010;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                // Apart from the header key written by BindCallback, nothing is added to the body;
                // the int argument does not appear in the message.
                var message = _clientSession.CreateMessage(3, 1010, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        #endregion

        #region 客户端下载服务接口

        /// <summary>
        ///     请求文件info
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request2001(Prironor.DataModel.Hq.Req2001 ptr, Action<Prironor.DataModel.Hq.Rsp2001, bool> obj = null)
        {
            // Adapter for Rsp2001 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp2001;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 2001, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                // Five scalar items from the request: file type, name, CRC, offset and length. The
                // offset is the only one written as Int64.
                message.GetItem(20011).SetInt32(ptr.hq_file_type, 0);
                message.GetItem(16001).SetString(ptr.hq_file_name, 0);
                message.GetItem(20015).SetInt32(ptr.crc, 0);
                message.GetItem(20012).SetInt64(ptr.file_offset, 0);
                message.GetItem(20013).SetInt32(ptr.file_length, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求系统代码表
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request2002(Prironor.DataModel.Hq.Req2002 ptr, Action<Prironor.DataModel.Hq.Rsp2002, bool> obj = null)
        {
            // Adapter for Rsp2002 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp2002;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 2002, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                // One record of group 30065 per finance_mic entry, each with a single string item.
                // An empty list still sends the empty group.
                var dict_code_no_list = message.SetGroup(30065);
                for (var i = 0; i < ptr.finance_mic_grp.Count; i++)
                {
                    var dict_code_no_item = dict_code_no_list.AddRecord();
                    dict_code_no_item.GetItem(20018).SetString(ptr.finance_mic_grp[i].finance_mic, 0);
                }

                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     获取品种行情类型
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request2003(Prironor.DataModel.Hq.Req2003 ptr, Action<Prironor.DataModel.Hq.Rsp2003, bool> obj = null)
        {
            // Adapter for Rsp2003 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp2003;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 2003, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                // The body is a single item: the hq type code.
                message.GetItem(167).SetString(ptr.hq_type_code, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求文件内容
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request2004(Prironor.DataModel.Hq.Req2004 ptr, Action<Prironor.DataModel.Hq.Rsp2004, bool> obj = null)
        {
            // Adapter for Rsp2004 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp2004;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 2004, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);

                // One record per prod_grp entry, each holding product code and type code.
                // Request2005 and Request2008 build the identical group and differ only in
                // function number and reply type.
                var prod_code_list = message.SetGroup(20030);
                for (var i = 0; i < ptr.prod_grp.Count; i++)
                {
                    var prod_code_item = prod_code_list.AddRecord();
                    prod_code_item.GetItem(48).SetString(ptr.prod_grp[i].prod_code, 0);
                    prod_code_item.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code, 0);
                }

                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求文件内容(压缩)
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request2005(Prironor.DataModel.Hq.Req2005 ptr, Action<Prironor.DataModel.Hq.Rsp2005, bool> obj = null)
        {
            // Adapter for Rsp2005 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp2005;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                // Same body as Request2004, sent under function 2005.
                var message = _clientSession.CreateMessage(3, 2005, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);

                var prod_code_list = message.SetGroup(20030);
                for (var i = 0; i < ptr.prod_grp.Count; i++)
                {
                    var prod_code_item = prod_code_list.AddRecord();
                    prod_code_item.GetItem(48).SetString(ptr.prod_grp[i].prod_code, 0);
                    prod_code_item.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code, 0);
                }

                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求证券附属信息文件
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request2006(Prironor.DataModel.Hq.Req2006 ptr, Action<Prironor.DataModel.Hq.Rsp2006, bool> obj = null)
        {
            // Adapter for Rsp2006 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp2006;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 2006, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                // Four scalar items: product code, type code, F10 type and CRC. No group is used.
                message.GetItem(48).SetString(ptr.prod_code, 0);
                message.GetItem(167).SetString(ptr.hq_type_code, 0);
                message.GetItem(20149).SetInt32(ptr.f10_type, 0);
                message.GetItem(20015).SetInt32(ptr.crc, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求证券几张财务附属信息文件
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request2007(Prironor.DataModel.Hq.Req2007 ptr, Action<Prironor.DataModel.Hq.Rsp2007, bool> obj = null)
        {
            // Adapter for Rsp2007 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp2007;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 2007, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                message.GetItem(48).SetString(ptr.prod_code, 0);
                message.GetItem(167).SetString(ptr.hq_type_code, 0);
                message.GetItem(20149).SetInt32(ptr.f10_type, 0);
                // After the scalar product, type and F10 type items, each f10_filepk value becomes
                // one record of group 20147.
                var f10_filepk_list = message.SetGroup(20147);
                for (var i = 0; i < ptr.f10_filepk_grp.Count; i++)
                {
                    var f10_filepk_item = f10_filepk_list.AddRecord();
                    // Written with SetDouble, so the request list supplies each key as a double.
                    f10_filepk_item.GetItem(20145).SetDouble(ptr.f10_filepk_grp[i].f10_filepk, 0);
                }
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求公用附属信息
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request2008(Prironor.DataModel.Hq.Req2008 ptr, Action<Prironor.DataModel.Hq.Rsp2008, bool> obj = null)
        {
            // Adapter for Rsp2008 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp2008;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 2008, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                // Product group laid out as in Request2004, sent under function 2008.
                var prod_code_list = message.SetGroup(20030);
                for (var i = 0; i < ptr.prod_grp.Count; i++)
                {
                    var prod_code_item = prod_code_list.AddRecord();
                    prod_code_item.GetItem(48).SetString(ptr.prod_grp[i].prod_code, 0);
                    prod_code_item.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code, 0);
                }
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        #endregion

        #region 行情查询服务接口

        /// <summary>
        ///     请求静态行情
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request3001(Prironor.DataModel.Hq.Req3001 ptr, Action<Prironor.DataModel.Hq.Rsp3001, bool> obj = null)
        {
            // Adapter for Rsp3001 replies. These are the same type that Request4001 pushes
            // deliver.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp3001;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 3001, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);

                // hq_level is written with SetInt8 before either group.
                message.GetItem(61).SetInt8(ptr.hq_level, 0);

                // Products go in group 20030. Each record is filled code first, then type.
                var prod_list = message.SetGroup(20030);
                for (var i = 0; i < ptr.prod_grp.Count; i++)
                {
                    var prod_item = prod_list.AddRecord();
                    prod_item.GetItem(48).SetString(ptr.prod_grp[i].prod_code, 0);
                    prod_item.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code, 0);
                }

                // The requested fields go in group 20057 as id and name pairs; Request5001 and
                // Request8001 use the same layout. An empty list still sends the empty group.
                var field_id_list = message.SetGroup(20057);
                for (var i = 0; i < ptr.field_grp.Count; i++)
                {
                    var field_id_grp_item = field_id_list.AddRecord();
                    field_id_grp_item.GetItem(20069).SetInt32(ptr.field_grp[i].field_id, 0);
                    field_id_grp_item.GetItem(20058).SetString(ptr.field_grp[i].field_name, 0);
                }
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求动态行情
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request3002(Prironor.DataModel.Hq.Req3002 ptr, Action<Prironor.DataModel.Hq.Rsp3002, bool> obj = null)
        {
            // Adapter for Rsp3002 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp3002;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 3002, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);

                // A single product code and maxvalue are scalars here, unlike most queries, which
                // take product groups.
                message.GetItem(48).SetString(ptr.prod_code, 0);
                message.GetItem(20062).SetInt32(ptr.maxvalue, 0);

                // One record of group 20022 per type_grp entry, holding only a type code.
                var query_grp_list = message.SetGroup(20022);
                for (var i = 0; i < ptr.type_grp.Count; i++)
                {
                    var query_grp_item = query_grp_list.AddRecord();
                    query_grp_item.GetItem(167).SetString(ptr.type_grp[i].hq_type_code, 0);
                }
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求快照历史行情
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request3003(Prironor.DataModel.Hq.Req3003 ptr, Action<Prironor.DataModel.Hq.Rsp3003, bool> obj = null)
        {
            // Adapter for Rsp3003 replies, the type that Request4002 pushes deliver.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp3003;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 3003, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);

                // Each prod_grp record carries six items: type, code, date, start position, search
                // direction (Int8) and count. Request3004 builds the same six-item record.
                var prod_grp_list = message.SetGroup(20030);
                for (var i = 0; i < ptr.prod_grp.Count; i++)
                {
                    var prod_grp_item = prod_grp_list.AddRecord();
                    prod_grp_item.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code, 0);
                    prod_grp_item.GetItem(48).SetString(ptr.prod_grp[i].prod_code, 0);
                    prod_grp_item.GetItem(20041).SetInt32(ptr.prod_grp[i].date, 0);
                    prod_grp_item.GetItem(50002).SetInt32(ptr.prod_grp[i].start_pos, 0);
                    prod_grp_item.GetItem(20046).SetInt8(ptr.prod_grp[i].search_direction, 0);
                    prod_grp_item.GetItem(20047).SetInt32(ptr.prod_grp[i].data_count, 0);
                }
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求分时明细历史行情
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request3004(Prironor.DataModel.Hq.Req3004 ptr, Action<Prironor.DataModel.Hq.Rsp3004, bool> obj = null)
        {
            // Adapter for Rsp3004 replies, the type that Request4003 pushes deliver.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp3004;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 3004, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);

                // Same six-item product record as Request3003, under function 3004.
                var prod_grp_list = message.SetGroup(20030);
                for (var i = 0; i < ptr.prod_grp.Count; i++)
                {
                    var prod_grp_item = prod_grp_list.AddRecord();
                    prod_grp_item.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code, 0);
                    prod_grp_item.GetItem(48).SetString(ptr.prod_grp[i].prod_code, 0);
                    prod_grp_item.GetItem(20041).SetInt32(ptr.prod_grp[i].date, 0);
                    prod_grp_item.GetItem(50002).SetInt32(ptr.prod_grp[i].start_pos, 0);
                    prod_grp_item.GetItem(20046).SetInt8(ptr.prod_grp[i].search_direction, 0);
                    prod_grp_item.GetItem(20047).SetInt32(ptr.prod_grp[i].data_count, 0);
                }
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求分笔明细历史行情（股票）
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request3005(Prironor.DataModel.Hq.Req3005 ptr, Action<Prironor.DataModel.Hq.Rsp3005, bool> obj = null)
        {
            // Adapter for Rsp3005 replies, the type that Request4004 pushes deliver.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp3005;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 3005, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);

                // Records carry type, code and a data_timestamp integer, with no paging items.
                var prod_grp_list = message.SetGroup(20030);
                for (var i = 0; i < ptr.prod_grp.Count; i++)
                {
                    var prod_grp_item = prod_grp_list.AddRecord();
                    prod_grp_item.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code, 0);
                    prod_grp_item.GetItem(48).SetString(ptr.prod_grp[i].prod_code, 0);
                    prod_grp_item.GetItem(10178).SetInt32(ptr.prod_grp[i].data_timestamp, 0);
                }
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求逐笔成交历史行情（指数、基金）
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request3006(Prironor.DataModel.Hq.Req3006 ptr, Action<Prironor.DataModel.Hq.Rsp3006, bool> obj = null)
        {
            // Adapter for Rsp3006 replies, the type that Request4005 pushes deliver.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp3006;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 3006, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);

                // Records carry only type and code.
                var prod_grp_list = message.SetGroup(20030);
                for (var i = 0; i < ptr.prod_grp.Count; i++)
                {
                    var prod_grp_item = prod_grp_list.AddRecord();
                    prod_grp_item.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code, 0);
                    prod_grp_item.GetItem(48).SetString(ptr.prod_grp[i].prod_code, 0);
                }
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        #endregion

        #region 行情订阅服务接口

        /// <summary>
        ///     订阅或取消订阅静态行情
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request4001(Prironor.DataModel.Hq.Req4001 ptr, Action<Prironor.DataModel.Hq.Rsp4001, bool> obj = null,
            Action<Prironor.DataModel.Hq.Rsp3001, bool> pushobj = null)
        {
            // Adapter for the subscription reply. It is bound only when obj is non-null, so the
            // null obj inside it is never invoked.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp4001;
                obj(result, isEnd);
            };


            try
            {
                // A non-null pushobj replaces the single respon3001 handler on the shared hub. A
                // null pushobj leaves any earlier handler in place, so later calls can keep or
                // swap it.
                if (pushobj != null)
                {
                    _Msg_Model.respon3001 = pushobj;
                }
                var message = _clientSession.CreateMessage(3, 4001, 0);
                // Unlike the query methods, a null obj does not stop the request. It is still
                // sent, only without a header key or reply handler.
                if (obj != null)
                {
                    var respon = new RSP(callback);
                    BindCallback(message, respon);
                }
                // hq_level is written as Int8. This is the only subscription method that sends it.
                message.GetItem(61).SetInt8(ptr.hq_level, 0);
                var prod_list = message.SetGroup(20030);
                for (var i = 0; i < ptr.prod_grp.Count; i++)
                {
                    var prod_item = prod_list.AddRecord();
                    prod_item.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code, 0);
                    prod_item.GetItem(48).SetString(ptr.prod_grp[i].prod_code, 0);
                }
                // sub_type goes in item 13 after the product group; Request4002 to Request4005
                // write it the same way.
                message.GetItem(13).SetInt32(ptr.sub_type, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     订阅或取消订阅动态行情
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request4002(Prironor.DataModel.Hq.Req4002 ptr, Action<Prironor.DataModel.Hq.Rsp4002, bool> obj = null,
            Action<Prironor.DataModel.Hq.Rsp3003, bool> pushobj = null)
        {
            // Adapter for Rsp4002 replies, bound only when obj is non-null.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp4002;
                obj(result, isEnd);
            };


            try
            {
                // Pushes for this subscription are typed Rsp3003, so the handler goes into
                // respon3003, overwriting any earlier one.
                if (pushobj != null)
                {
                    _Msg_Model.respon3003 = pushobj;
                }
                var message = _clientSession.CreateMessage(3, 4002, 0);
                // A null obj still sends the subscription, without a key.
                if (obj != null)
                {
                    var respon = new RSP(callback);
                    BindCallback(message, respon);
                }
                // Product group only; unlike Request4001 no hq_level item is written.
                var prod_list = message.SetGroup(20030);
                for (var i = 0; i < ptr.prod_grp.Count; i++)
                {
                    var prod_item = prod_list.AddRecord();
                    prod_item.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code, 0);
                    prod_item.GetItem(48).SetString(ptr.prod_grp[i].prod_code, 0);
                }
                message.GetItem(13).SetInt32(ptr.sub_type, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     订阅或取消订阅分时明细行情（市场、主力合约
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request4003(Prironor.DataModel.Hq.Req4003 ptr, Action<Prironor.DataModel.Hq.Rsp4003, bool> obj = null,
            Action<Prironor.DataModel.Hq.Rsp3004, bool> pushobj = null)
        {
            // Adapter for Rsp4003 replies, bound only when obj is non-null.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp4003;
                obj(result, isEnd);
            };


            try
            {
                // Stores the Rsp3004 push handler in respon3004, replacing the previous one when
                // non-null.
                if (pushobj != null)
                {
                    _Msg_Model.respon3004 = pushobj;
                }
                var message = _clientSession.CreateMessage(3, 4003, 0);
                if (obj != null)
                {
                    var respon = new RSP(callback);
                    BindCallback(message, respon);
                }

                var prod_list = message.SetGroup(20030);
                for (var i = 0; i < ptr.prod_grp.Count; i++)
                {
                    var prod_item = prod_list.AddRecord();
                    prod_item.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code, 0);
                    prod_item.GetItem(48).SetString(ptr.prod_grp[i].prod_code, 0);
                }
                message.GetItem(13).SetInt32(ptr.sub_type, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     订阅或取消订阅分笔行情（主力合约）
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request4004(Prironor.DataModel.Hq.Req4004 ptr, Action<Prironor.DataModel.Hq.Rsp4004, bool> obj = null,
            Action<Prironor.DataModel.Hq.Rsp3005, bool> pushobj = null)
        {
            // Adapter for Rsp4004 replies, bound only when obj is non-null.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp4004;
                obj(result, isEnd);
            };


            try
            {
                // Stores the Rsp3005 push handler in respon3005, replacing the previous one when
                // non-null.
                if (pushobj != null)
                {
                    _Msg_Model.respon3005 = pushobj;
                }
                var message = _clientSession.CreateMessage(3, 4004, 0);
                if (obj != null)
                {
                    var respon = new RSP(callback);
                    BindCallback(message, respon);
                }
                var prod_list = message.SetGroup(20030);
                for (var i = 0; i < ptr.prod_grp.Count; i++)
                {
                    var prod_item = prod_list.AddRecord();
                    prod_item.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code, 0);
                    prod_item.GetItem(48).SetString(ptr.prod_grp[i].prod_code, 0);
                }
                message.GetItem(13).SetInt32(ptr.sub_type, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     订阅或取消订阅逐笔行情（市场、指数、基金）
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request4005(Prironor.DataModel.Hq.Req4005 ptr, Action<Prironor.DataModel.Hq.Rsp4005, bool> obj = null,
            Action<Prironor.DataModel.Hq.Rsp3006, bool> pushobj = null)
        {
            // Adapter for Rsp4005 replies, bound only when obj is non-null.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp4005;
                obj(result, isEnd);
            };


            try
            {
                // Stores the Rsp3006 push handler in respon3006, replacing the previous one when
                // non-null.
                if (pushobj != null)
                {
                    _Msg_Model.respon3006 = pushobj;
                }
                var message = _clientSession.CreateMessage(3, 4005, 0);
                if (obj != null)
                {
                    var respon = new RSP(callback);
                    BindCallback(message, respon);
                }
                var prod_list = message.SetGroup(20030);
                for (var i = 0; i < ptr.prod_grp.Count; i++)
                {
                    var prod_item = prod_list.AddRecord();
                    prod_item.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code, 0);
                    prod_item.GetItem(48).SetString(ptr.prod_grp[i].prod_code, 0);
                }
                message.GetItem(13).SetInt32(ptr.sub_type, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        #endregion

        #region 排行服务接口

        /// <summary>
        ///     查询行情排序信息请求
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request5001(Prironor.DataModel.Hq.Req5001 ptr, Action<Prironor.DataModel.Hq.Rsp5001, bool> obj = null)
        {
            // Adapter for Rsp5001 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp5001;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 5001, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);

                // The sort products go in group 20070 as code and type pairs.
                var sort_prod_grp_list = message.SetGroup(20070);
                for (var i = 0; i < ptr.sort_prod_grp.Count; i++)
                {
                    var sort_prod_grp_item = sort_prod_grp_list.AddRecord();
                    sort_prod_grp_item.GetItem(48).SetString(ptr.sort_prod_grp[i].prod_code, 0);
                    sort_prod_grp_item.GetItem(167).SetString(ptr.sort_prod_grp[i].hq_type_code, 0);
                }

                // Group 20071 holds only type codes, one record per sort_type_grp entry.
                var sort_type_grp_list = message.SetGroup(20071);
                for (var i = 0; i < ptr.sort_type_grp.Count; i++)
                {
                    var sort_type_grp_item = sort_type_grp_list.AddRecord();
                    sort_type_grp_item.GetItem(167).SetString(ptr.sort_type_grp[i].hq_type_code, 0);
                }

                // Sort field id, sort field name and the special marker (written as a double) sit
                // between the type group and the field group.
                message.GetItem(20068).SetInt32(ptr.sort_field_id, 0);
                message.GetItem(20066).SetString(ptr.sort_field_name, 0);
                message.GetItem(20100).SetDouble(ptr.special_marker, 0);

                var field_id_list = message.SetGroup(20057);
                for (var i = 0; i < ptr.field_grp.Count; i++)
                {
                    var field_id_grp_item = field_id_list.AddRecord();
                    field_id_grp_item.GetItem(20069).SetInt32(ptr.field_grp[i].field_id, 0);
                    field_id_grp_item.GetItem(20058).SetString(ptr.field_grp[i].field_name, 0);
                }

                // Paging by start position and count, with sort_type written as Int8. Request8001
                // ends with the same three items.
                message.GetItem(50002).SetInt32(ptr.start_pos, 0);
                message.GetItem(20047).SetInt32(ptr.data_count, 0);
                message.GetItem(102).SetInt8(ptr.sort_type, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        #endregion

        #region 实时k线服务

        /// <summary>
        ///     请求流水分钟K线
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request6001(Prironor.DataModel.Hq.Req6001 ptr, Action<Prironor.DataModel.Hq.Rsp6001, bool> obj = null)
        {
            // Adapter for Rsp6001 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp6001;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 6001, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                // Six scalar items. date_offset is written as a double and the rest as string or
                // Int32.
                message.GetItem(48).SetString(ptr.prod_code, 0);
                message.GetItem(167).SetString(ptr.hq_type_code, 0);
                message.GetItem(20041).SetInt32(ptr.date, 0);
                message.GetItem(20042).SetDouble(ptr.date_offset, 0);
                message.GetItem(20015).SetInt32(ptr.crc, 0);
                message.GetItem(10014).SetInt32(ptr.min_time, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求流水蜡烛图分钟K线
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request6002(Prironor.DataModel.Hq.Req6002 ptr, Action<Prironor.DataModel.Hq.Rsp6002, bool> obj = null)
        {
            // Adapter for Rsp6002 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp6002;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 6002, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                message.GetItem(48).SetString(ptr.prod_code, 0);
                message.GetItem(167).SetString(ptr.hq_type_code, 0);
                // Candle period is Int32, while candle mode and search direction are Int8, around
                // the date, minute and count items.
                message.GetItem(20044).SetInt32(ptr.candle_period, 0);
                message.GetItem(20061).SetInt8(ptr.candle_mode, 0);
                message.GetItem(20041).SetInt32(ptr.date, 0);
                message.GetItem(10014).SetInt32(ptr.min_time, 0);
                message.GetItem(20046).SetInt8(ptr.search_direction, 0);
                message.GetItem(20047).SetInt32(ptr.data_count, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求流水蜡烛图历史K线数据
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request6003(Prironor.DataModel.Hq.Req6003 ptr, Action<Prironor.DataModel.Hq.Rsp6003, bool> obj = null)
        {
            // Adapter for Rsp6003 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp6003;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 6003, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                message.GetItem(48).SetString(ptr.prod_code, 0);
                message.GetItem(167).SetString(ptr.hq_type_code, 0);
                message.GetItem(20044).SetInt32(ptr.candle_period, 0);
                message.GetItem(20061).SetInt8(ptr.candle_mode, 0);
                // A start and end date bound the range. Request6006 sends the identical six items
                // under function 6006.
                message.GetItem(20048).SetInt32(ptr.start_date, 0);
                message.GetItem(20049).SetInt32(ptr.end_date, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求当日分钟分时图分时线
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request6004(Prironor.DataModel.Hq.Req6004 ptr, Action<Prironor.DataModel.Hq.Rsp6004, bool> obj = null)
        {
            // Adapter for Rsp6004 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp6004;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 6004, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                message.GetItem(48).SetString(ptr.prod_code, 0);
                message.GetItem(167).SetString(ptr.hq_type_code, 0);
                message.GetItem(20041).SetInt32(ptr.date, 0);
                // A minute range and count follow the date. Request6008 sends the same items
                // without the count.
                message.GetItem(104).SetInt32(ptr.start_min, 0);
                message.GetItem(105).SetInt32(ptr.end_min, 0);
                message.GetItem(20047).SetInt32(ptr.data_count, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求当日分钟分时图明细(只支持股票),1002微秒，1003毫秒，1004秒
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request6005(Prironor.DataModel.Hq.Req6005 ptr, Action<Prironor.DataModel.Hq.Rsp6005, bool> obj = null)
        {
            // Adapter for Rsp6005 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp6005;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 6005, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                message.GetItem(48).SetString(ptr.prod_code, 0);
                message.GetItem(167).SetString(ptr.hq_type_code, 0);
                message.GetItem(20041).SetInt32(ptr.date, 0);
                // Paging by start position, Int8 search direction and count, as in the Request3003
                // records but as top-level items.
                message.GetItem(50002).SetInt32(ptr.start_pos, 0);
                message.GetItem(20046).SetInt8(ptr.search_direction, 0);
                message.GetItem(20047).SetInt32(ptr.data_count, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     实时K线—HTTP请求实时天日线
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request6006(Prironor.DataModel.Hq.Req6006 ptr, Action<Prironor.DataModel.Hq.Rsp6006, bool> obj = null)
        {
            // Adapter for Rsp6006 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp6006;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 6006, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                // Same item set as Request6003: product, type, candle period and mode, start and
                // end date.
                message.GetItem(48).SetString(ptr.prod_code, 0);
                message.GetItem(167).SetString(ptr.hq_type_code, 0);
                message.GetItem(20044).SetInt32(ptr.candle_period, 0);
                message.GetItem(20061).SetInt8(ptr.candle_mode, 0);
                message.GetItem(20048).SetInt32(ptr.start_date, 0);
                message.GetItem(20049).SetInt32(ptr.end_date, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求流水K线——历史流水分时图
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request6007(Prironor.DataModel.Hq.Req6007 ptr, Action<Prironor.DataModel.Hq.Rsp6007, bool> obj = null)
        {
            // Adapter for Rsp6007 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp6007;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 6007, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                // Only product and type code are sent.
                message.GetItem(48).SetString(ptr.prod_code, 0);
                message.GetItem(167).SetString(ptr.hq_type_code, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求历史流水K线——历史分时图
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request6008(Prironor.DataModel.Hq.Req6008 ptr, Action<Prironor.DataModel.Hq.Rsp6008, bool> obj = null)
        {
            // Adapter for Rsp6008 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp6008;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 6008, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                message.GetItem(48).SetString(ptr.prod_code, 0);
                message.GetItem(167).SetString(ptr.hq_type_code, 0);
                // Date plus minute range, without the count that Request6004 adds.
                message.GetItem(20041).SetInt32(ptr.date, 0);
                message.GetItem(104).SetInt32(ptr.start_min, 0);
                message.GetItem(105).SetInt32(ptr.end_min, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     请求持仓变化数据(只支持期货)
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request6009(Prironor.DataModel.Hq.Req6009 ptr, Action<Prironor.DataModel.Hq.Rsp6009, bool> obj = null)
        {
            // Adapter for Rsp6009 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp6009;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 6009, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                message.GetItem(48).SetString(ptr.prod_code, 0);
                message.GetItem(167).SetString(ptr.hq_type_code, 0);
                // The start and end date-time values are the only Int64 items here, followed by
                // start position and count.
                message.GetItem(20286).SetInt64(ptr.start_date_time, 0);
                message.GetItem(20287).SetInt64(ptr.end_date_time, 0);
                message.GetItem(50002).SetInt32(ptr.start_pos, 0);
                message.GetItem(20047).SetInt32(ptr.data_count, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        #endregion

        #region 悬赏接口

        /// <summary>
        ///     发布悬赏接口
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request7001(Prironor.DataModel.Hq.Req7001 ptr, Action<object> obj = null)
        {
            // No handler is bound, so no header key is set, and true is returned even if building
            // fails.
            try
            {
                var message = _clientSession.CreateMessage(3, 7001, 0);
                // SubKind is written as Int16 and MaintainReturnValue as a double, before the
                // product group.
                message.GetItem(676).SetInt16(ptr.SubKind, 0);
                message.GetItem(767).SetDouble(ptr.MaintainReturnValue, 0);

                // Product group with code and type per record, as in the queries.
                var Prod_list_7001 = message.SetGroup(20030);
                for (var i = 0; i < ptr.prod_grp.Count; i++)
                {
                    var prod_item = Prod_list_7001.AddRecord();
                    prod_item.GetItem(48).SetString(ptr.prod_grp[i].prod_code, 0);
                    prod_item.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code, 0);
                }

                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        #endregion

        #region 数据堂接口

        /// <summary>
        ///     请求偏好设置列表接口:由数据部统一提供品种和市场的偏好设置列表接口
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request8001(Prironor.DataModel.Hq.Req8001 ptr, Action<Prironor.DataModel.Hq.Rsp8001, bool> obj = null)
        {
            // Adapter for Rsp8001 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp8001;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 8001, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                // Uses the same sort and paging items as Request5001, but with a single product
                // code and type code as scalars instead of two groups.
                message.GetItem(48).SetString(ptr.prod_code, 0);
                message.GetItem(167).SetString(ptr.hq_type_code, 0);
                message.GetItem(20068).SetInt32(ptr.sort_field_id, 0);
                message.GetItem(20066).SetString(ptr.sort_field_name, 0);
                message.GetItem(20100).SetDouble(ptr.special_marker, 0);
                // Field list in group 20057, laid out as in Request3001 and Request5001.
                var field_id_list_8001 = message.SetGroup(20057);
                for (var i = 0; i < ptr.field_grp.Count; i++)
                {
                    var field_id_grp_item = field_id_list_8001.AddRecord();
                    field_id_grp_item.GetItem(20069).SetInt32(ptr.field_grp[i].field_id, 0);
                    field_id_grp_item.GetItem(20058).SetString(ptr.field_grp[i].field_name, 0);
                }
                message.GetItem(50002).SetInt32(ptr.start_pos, 0);
                message.GetItem(20047).SetInt32(ptr.data_count, 0);
                message.GetItem(102).SetInt8(ptr.sort_type, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        /// <summary>
        ///     主站评分接口
        /// </summary>
        /// <param name="req">请求入参</param>
        /// <param name="callback">回掉</param>
        public bool Request8002(Prironor.DataModel.Hq.Req8002 ptr, Action<Prironor.DataModel.Hq.Rsp8002, bool> obj = null)
        {
            // Adapter for Rsp8002 replies.
            Action<object, bool> callback = (input, isEnd) =>
            {
                var result = input as Prironor.DataModel.Hq.Rsp8002;
                obj(result, isEnd);
            };


            try
            {
                if (obj == null)
                {
                    return false;
                }
                var message = _clientSession.CreateMessage(3, 8002, 0);
                var respon = new RSP(callback);
                BindCallback(message, respon);
                // Only product and type code are sent.
                message.GetItem(48).SetString(ptr.prod_code, 0);
                message.GetItem(167).SetString(ptr.hq_type_code, 0);
                SendMsg(message);
                message.Dispose();
                message = null;
            }
            catch (Exception exc)
            {
                Log(exc.StackTrace);
            }

            return true;
        }

        #endregion

        #region 字段过滤

        /// <summary>
        ///     控制request是否带callback
        /// </summary>
        /// <param name="o"></param>
        /// <param name="as"></param>
        private void BindCallback(IHsCommMessage o, RSP @as)
        {
            // The candidate key is the local time in yyyyMMddhhmmss form. hh is the 12-hour clock,
            // so 14:30:05 and 02:30:05 on the same day give the same text.
            var sessionStr = DateTime.Now.ToString("yyyyMMddhhmmss");
            // Repeats while AddAction returns false. A key ending 023005 might become ...02300542,
            // then gain another suffix if rejected again, so keys only grow.
            while (!_Msg_Model.AddAction(sessionStr, @as))
            {
                // Random.Next(1, 99) excludes the upper bound, so each suffix is one or two digits
                // from 1 to 98.
                sessionStr += _random.Next(1, 99).ToString();
            }
            // The accepted key goes into header item 7, so the hub entry and the outgoing message
            // share one string. Every caller runs this before SendMsg, so the key is present when
            // the message leaves.
            o.GetHead().GetItem(7).SetString(sessionStr, 0);
        }

        /// <summary>
        ///     1打印日志
        /// </summary>
        /// <param name="o"></param>
        private void Log(string o)
        {
            // The request methods pass only the exception stack trace here, not its message, and
            // log under the debug type.
            NLogger.LogSysError(o, StdEnum.DebugType);
        }

        #endregion

        #endregion

        #region IDisposable 成员

        /// <summary>
        ///     清理内存
        /// </summary>
        public void Dispose()
        {
            // Only stops the Timer_Run loop, and calling it again does the same. The session,
            // adapter and options are not touched here.
            _is_run = false;
        }

        #endregion
    }
}
