/*
 * Wraps one named T2 connection. The constructor builds a handler from a UfxServerConfig and
 * connects at once, and the handler's callbacks are relayed as this class's events. A 3-second
 * timer, started on disconnect, keeps calling ReConnect until the registration callback stops it.
 * Requests go out through SyncSend, which packs, sends, waits and parses into a response type, or
 * through AsyncSendEx, which packs and hands a callback to the handler. Packers, unpackers and
 * messages are borrowed from the handler and released back after each send. Public members check
 * for a null handler, the state after a failed connect or a Release.
 */
namespace Prironor.Api.Ufx.T2Conn
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.Response;
    using System;
    using System.Threading.Tasks;
    using System.Timers;

    public class CommunicationHelper
    {
        /// <summary>
        /// A plain delegate field rather than an event, so outside code can replace or clear it by
        /// assignment; OnPublished forwards each published message to it with this helper as
        /// sender.
        /// </summary>
        public Action<CommunicationHelper, IT2ESBMessage> OnT2Publish;
        /// <summary>
        /// T2连接成功委托
        /// </summary>
        public event Action OnT2Connect;
        /// <summary>
        /// T2断开连接
        /// </summary>
        public event Action<int> OnT2Disconnected;
        /// <summary>
        /// T2心跳委托
        /// </summary>
        public event Action OnT2HeartCalled;
        /// <summary>
        /// T2工具类
        /// </summary>
        private IT2DataHandler t2DataHandler;

        /// <summary>
        /// T2连接名称
        /// </summary>
        private string t2Name;

        /// <summary>
        /// 服务器参数
        /// </summary>
        private UfxServerConfig _server;

        /// <summary>
        /// Last connect error, recorded only when ConnectT2 catches a T2Exception, and exposed
        /// through LastErrorNo and LastErrorInfo.
        /// </summary>
        private int _ErrorNo;

        private string _ErrorInfo;

        /// <summary>
        /// Reconnect timer: disabled at construction, started by OnClose and stopped by OnRegister.
        /// </summary>
        private Timer timer;

        /// <summary>
        /// Reconnect guard: 1 while a ReConnect call is running, 0 otherwise. It is changed only
        /// through Interlocked, so two overlapping ticks cannot both enter.
        /// </summary>
        private int reconnecting;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="server"></param>
        public CommunicationHelper(string name, UfxServerConfig server)
        {
            t2Name = name;
            _server = server;
            // The timer starts disabled and runs only after a disconnect; its 3000 ms interval is
            // the spacing between retries.
            timer = new Timer();
            timer.Enabled = false;
            timer.Interval = 3000;
            timer.Elapsed += (sender, e) =>
            {
                // Each tick runs on a new task, so further ticks can fire while a ReConnect is
                // still waiting on its timeout of 10000.
                Task.Factory.StartNew(() =>
                {
                    // CompareExchange flips the guard from 0 to 1, and only the caller that sees
                    // the old 0 reconnects; a tick that arrives while an attempt is still running
                    // skips. A null handler, left after a failed first connect, means the timer
                    // never reconnects.
                    if (t2DataHandler != null && !t2DataHandler.IsConnected && System.Threading.Interlocked.CompareExchange(ref reconnecting, 1, 0) == 0)
                    {
                        Prironor.Log.NLogger.LogSysInfo(string.Format("T2断线重连中...{0}", t2Name));
                        try
                        {
                            t2DataHandler?.ReConnect(10000);
                        }
                        catch (T2Exception T2)
                        {
                            string error = string.Format("ReConnect ", t2Name);
                            Prironor.Log.NLogger.LogSysError(T2, error);
                        }
                        finally
                        {
                            // Resetting in finally frees the guard for the next tick even when
                            // ReConnect throws.
                            System.Threading.Interlocked.Exchange(ref reconnecting, 0);
                        }
                    }
                });
            };
            // Because of this call, a new helper either holds a handler or, after a T2Exception, a
            // null handler with the error in LastErrorNo. T2Factory checks IsConnected right after
            // construction.
            ConnectT2();
        }

        ~CommunicationHelper()
        {
            timer?.Stop();
            timer = null;
        }

        /// <summary>
        /// Creates a fresh handler, wires its callbacks, builds the configuration from the server
        /// parameters and connects with a timeout of 10000. On a T2Exception the handler is
        /// disconnected and dropped.
        /// </summary>
        private void ConnectT2()
        {
            try
            {
                t2DataHandler = new T2DataHandler();
                //订阅事件
                t2DataHandler.OnRegister -= OnRegister;
                // Removing before adding keeps at most one copy of each callback on the event,
                // even if this wiring runs again on the same handler.
                t2DataHandler.OnRegister += OnRegister;
                t2DataHandler.OnClose -= OnClose;
                t2DataHandler.OnClose += OnClose;
                t2DataHandler.OnHeartCalled -= OnHeartCalled;
                t2DataHandler.OnHeartCalled += OnHeartCalled;
                // OnPublish is assigned rather than added, so it holds exactly this one callback.
                t2DataHandler.OnPublish = OnPublished;

                Prironor.Log.NLogger.LogSysInfo("正在建立T2连接..." + t2Name);
                T2Configuration config = new T2Configuration();
                // Missing keys come back from GetParams as null and from GetCharParam as '\0';
                // those values go into the configuration unchanged.
                config.SafeLevel = _server.GetParams("SafeLevel");
                config.CertFile = _server.GetParams("CertFile");
                config.CertPwd = _server.GetParams("CertPwd");
                config.ErrorLog = _server.GetCharParam("ErrorLog"); ;
                // Reconnection in this class is driven by the timer started in OnClose, with
                // AutoReconnect set to 0 here.
                config.AutoReconnect = 0;
                config.Servers = _server.IP;
                config.LicenseFile = _server.LicenseFile;
                // The connection name also serves as the login name, so each named helper logs in
                // under its own name.
                config.LoginName = t2Name;
                config.CommPwd = _server.GetParams("CommPwd");
                t2DataHandler.Init(config, "");
                t2DataHandler.Connect(10000);
            }
            catch (T2Exception T2)
            {
                // Only T2Exception is caught; any other exception propagates out of the
                // constructor and no helper is returned.
                _ErrorNo = T2.ErrorNo;
                _ErrorInfo = T2.ErrorInfo;
                t2DataHandler.Disconnect();
                t2DataHandler = null;
                Prironor.Log.NLogger.LogSysError(T2, "CommunicationHelper");
            }
        }
        /// <summary>
        /// 连接成功回调方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRegister(object sender, EventArgs e)
        {
            Prironor.Log.NLogger.LogSysInfo(string.Format("T2连接成功！ {0}", t2Name));

            // Registration raises OnT2Connect first and then stops the reconnect timer, so a
            // reconnect that succeeds ends the retry loop.
            if (OnT2Connect != null)
            {
                OnT2Connect();
            }
            if (timer?.Enabled == true)
            {
                timer?.Stop();
            }
        }
        /// <summary>
        /// 连接断开回调方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClose(object sender, EventArgs e)
        {
            Prironor.Log.NLogger.LogSysInfo(string.Format("T2断开连接！ {0}", t2Name));

            if (OnT2Disconnected != null)
            {
                // The handler's ConnectStatus is passed to subscribers as the event argument.
                OnT2Disconnected(t2DataHandler.ConnectStatus);
            }
            // Each close starts the retry timer if it is not already running; OnRegister stops it
            // again.
            if (timer?.Enabled == false)
            {
                timer?.Start();
            }

        }
        /// <summary>
        /// 心跳回调方法
        /// </summary>
        /// <param name="sender"></param>
        private void OnHeartCalled(object sender)
        {
            if (OnT2HeartCalled != null)
            {
                OnT2HeartCalled();
            }
        }

        public void OnPublished(object obj, IT2ESBMessage esb)
        {
            if (OnT2Publish != null)
            {
                OnT2Publish(this, esb);
            }
        }

        /// <summary>
        /// T2连接状态
        /// </summary>
        /// <returns></returns>
        public bool IsConnected()
        {
            // A null handler, after a failed connect or a Release, counts as disconnected.
            if (t2DataHandler == null)
            {
                return false;
            }
            return t2DataHandler.IsConnected;
        }
        /// <summary>
        /// 断开T2
        /// </summary>
        public void Release()
        {
            // Only a connected handler is disconnected and dropped. When the link is already down
            // the handler is kept, so the reconnect timer may still bring it back.
            if (t2DataHandler?.IsConnected == true)
            {
                t2DataHandler?.Disconnect();
                t2DataHandler = null;
            }
        }
        /// <summary>
        /// 获取T2连接对象
        /// </summary>
        /// <returns></returns>
        public IT2DataHandler GetT2()
        {
            // Returns the raw handler only while connected and null otherwise, so callers must
            // check before use.
            if (IsConnected())
            {
                return t2DataHandler;
            }
            return null;
        }

        public string GetT2Name()
        {
            return t2Name;
        }

        /// <summary>
        /// 获取工作站地址
        /// </summary>
        /// <returns></returns>
        public string RealAddress
        {
            get
            {
                // The address properties return an empty string when there is no handler instead
                // of throwing.
                if (t2DataHandler == null)
                {
                    return string.Empty;
                }
                return t2DataHandler.RealAddress;
            }

        }
        /// <summary>
        /// 获取服务器返回的本机IP
        /// </summary>
        /// <returns></returns>
        public string SelfAddress
        {
            get
            {
                if (t2DataHandler == null)
                {
                    return string.Empty;
                }
                return t2DataHandler.SelfAddress;
            }

        }

        /// <summary>
        /// 获取已经登陆的账户的MAC
        /// </summary>
        /// <returns></returns>
        public string SelfMac
        {
            get
            {
                if (t2DataHandler == null)
                {
                    return string.Empty;
                }
                return t2DataHandler.SelfMac;
            }

        }

        /// <summary>
        /// 获取最后一次发生的错误
        /// </summary>
        /// <returns></returns>
        public int LastErrorNo
        {
            get
            {
                // Keeps the value from the last failed connect; a later successful reconnect does
                // not clear it.
                return _ErrorNo;
            }

        }

        /// <summary>
        /// 获取最后一次发生的错误
        /// </summary>
        /// <returns></returns>
        public string LastErrorInfo
        {
            get
            {
                return _ErrorInfo;
            }

        }

        /// <summary>
        /// 获取T2打包对象
        /// </summary>
        /// <returns></returns>
        public IT2Packer GetT2Packer(int packerVersion = 2)
        {
            // The packer and unpacker getters return null when there is no handler. Objects
            // obtained here go back through the matching Release methods.
            return t2DataHandler?.GetT2Packer(packerVersion);
          
           
        }

        public IT2UnPacker GetT2UnPacker(int packerVersion = 2)
        {
            return t2DataHandler?.GetT2UnPacker(packerVersion);  
        }

        /// <summary>
        /// Builds an unpacker over received bytes, as SyncSend does with the reply content.
        /// </summary>
        public IT2UnPacker GetT2UnPacker(byte[] data)
        {
            return t2DataHandler?.GetT2UnPacker(data);
        }
 

        /// <summary>
        /// 获取T2消息对象
        /// </summary>
        /// <returns></returns>
        public IT2ESBMessage GetT2Esbmsg()
        {
            return t2DataHandler?.GetT2Esbmsg();
        }
        /// <summary>
        /// 释放T2消息对象
        /// </summary>
        /// <param name="esbmsg"></param>
        public void ReleaseT2Esbmsg(IT2ESBMessage esbmsg)
        {
            t2DataHandler?.ReleaseT2Esbmsg(esbmsg);
        }

        /// <summary>
        /// 释放T2打包对象
        /// </summary>
        /// <param name="packer"></param>
        public void ReleaseT2Packer(IT2Packer packer)
        {
            t2DataHandler?.ReleaseT2Packer(packer);
        }
        /// <summary>
        /// 释放T2解包包对象
        /// </summary>
        /// <param name="unpacker"></param>
        public void ReleaseT2UnPacker(IT2UnPacker unpacker)
        {
            t2DataHandler?.ReleaseT2UnPacker(unpacker);
        }
        /// <summary>
        /// 同步请求 
        /// </summary>
        /// <typeparam name="Rsp"></typeparam>
        /// <param name="req"></param>
        /// <param name="timeout"></param>
        /// <param name="systemNo"></param>
        /// <param name="subSystemNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="companyNo"></param>
        /// <returns></returns>
        public Rsp SyncSend<Rsp>(IApiReq req, uint timeout, int systemNo = -1, int subSystemNo = -1, int branchNo = -1, int companyNo = -1) where Rsp : IApiRsp, new()
        {
            // A disconnected send returns default(Rsp), which is null for a class type. Once
            // connected, a new Rsp is returned even if the call failed.
            if (t2DataHandler == null || !t2DataHandler.IsConnected)
            {
                return default(Rsp);
            }
            IT2ESBMessage esbmsg = t2DataHandler.GetT2Esbmsg();
            // The routing numbers default to -1 and are copied onto the message as given.
            esbmsg.SystemNo = systemNo;
            esbmsg.SubSystemNo = subSystemNo;
            esbmsg.BranchNo = branchNo;
            esbmsg.CompanyNo = companyNo;
            esbmsg.FunctionID = req.FunctionID;

            // The request packs its own parameters into a version-2 packer between BeginPack and
            // EndPack, and the packed buffer becomes the message content.
            IT2Packer packer = GetT2Packer(2);
            packer.BeginPack();
            req.InitParams(packer, t2DataHandler);
            packer.EndPack();
            esbmsg.SetContent(packer.PackerBuffer);
            // Blocks until the reply arrives or the timeout expires. The message is passed by ref,
            // so the handler may replace it with the reply that is read below.
            t2DataHandler.SyncSend(ref esbmsg, timeout);
            Rsp data = new Rsp();
            IT2UnPacker un = GetT2UnPacker(esbmsg.GetContent());
    
            // Parser runs only for a zero ReturnCode and a non-empty reply. Otherwise the returned
            // Rsp keeps its defaults, so a failure looks like an empty response to the caller.
            if (un != null && esbmsg.ReturnCode == 0 && un.IsEOF == false)
            {
                data.Parser(un, t2DataHandler);
            }
            // All three pooled objects are released before returning, so parsed values must
            // already have been copied into the Rsp.
            ReleaseT2Esbmsg(esbmsg);
            ReleaseT2UnPacker(un);
            ReleaseT2Packer(packer);
            return data;
        }
        /// <summary>
        /// 异步请求 不推荐使用
        /// </summary>
        /// <param name="esbmsg"></param>
        /// <param name="callback"></param>
        public void AsyncSend(IT2ESBMessage esbmsg, OnT2ReceivedEventHandler callback)
        {
            // Unlike AsyncSendEx, here the caller builds and keeps the message, and it is not
            // released. A disconnected call returns without invoking the callback.
            if (t2DataHandler == null || !t2DataHandler.IsConnected)
            {
                return;
            }
            try
            {
                // Wraps the handler's callback so the response is reported with this helper as
                // sender.
                t2DataHandler.AsyncSend(esbmsg, (sender, esb) =>
                {
                    if (callback != null)
                    {
                        callback(this, esb);
                    }
                });

            }
            catch (Exception e)
            {
                // Any exception from the send is only logged; the callback is not told.
                Prironor.Log.NLogger.LogSysError(e, "AsyncSend1");
            }
        }
        /// <summary>
        ///主要用于发送T2到中台请求 调用需谨慎！！
        /// </summary>
        /// <param name="req"></param>
        /// <param name="cb"></param>
        /// <param name="systemNo"></param>
        /// <param name="subSystemNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="companyNo"></param>
        /// <returns></returns>
        public int AsyncSendEx(IApiReq req, OnT2ReceivedEventHandler cb, int systemNo = -1, int subSystemNo = -1, int branchNo = -1, int companyNo = -1)
        {
            // Returns -1 when disconnected, -2 when no packer is available, the T2 error number if
            // the send throws, and 0 otherwise.
            if (t2DataHandler == null || !t2DataHandler.IsConnected)
            {
                return -1;
            }

            IT2ESBMessage esbmsg = GetT2Esbmsg();
            esbmsg.SystemNo = systemNo;
            esbmsg.SubSystemNo = subSystemNo;
            esbmsg.BranchNo = branchNo;
            esbmsg.CompanyNo = companyNo;
            esbmsg.SenderID = req.RequestID;
            esbmsg.FunctionID = req.FunctionID;

            IT2Packer packer = GetT2Packer(2);
            if (packer == null)
            {
                // A missing packer is reported twice: through the callback, with -123 as both
                // error number and return code, and through the -2 return value.
                esbmsg.ErrorNo = -123;
                esbmsg.ReturnCode = -123;
                esbmsg.ErrorInfo = "获取T2Packer失败，检查T2连接断开是否断开";
                Prironor.Log.NLogger.LogSysError(esbmsg.ErrorInfo);
                cb(this, esbmsg);
                return -2;
            }
            int iRet = 0;
            packer.BeginPack();
            req.InitParams(packer, t2DataHandler);
            packer.EndPack();
            esbmsg.SetContent(packer.PackerBuffer);

            try
            {
                // Only the send is started here; cb runs later, with the message the handler
                // supplies.
                t2DataHandler.AsyncSend(esbmsg, (sender, esb) =>
                {
                    if (cb != null)
                    {
                        cb(this, esb);
                    }
                });
            }
            catch (T2Exception T2)
            {
                // A send failure is returned as the T2 error number and also passed to cb on
                // esbmsg, so in this case cb runs synchronously inside this method.
                iRet = T2.ErrorNo;
                Prironor.Log.NLogger.LogSysFatal(T2, "T2AsyncSendEx");
                esbmsg.ErrorNo = T2.ErrorNo;
                esbmsg.ErrorInfo = T2.ErrorInfo;
                cb(this, esbmsg);
            }
            finally
            {
                // 归还esbmsg消息对象到T2DataHandler的缓存对象池
                ReleaseT2Esbmsg(esbmsg);
                // 归还packet对象到T2DataHandler的缓存对象池
                ReleaseT2Packer(packer);
            }
            return iRet;
        }
        /// <summary>
        /// 发送异步请求
        /// </summary>
        /// <param name="req"></param>
        /// <param name="cb"></param>
        /// <param name="systemNo"></param>
        /// <param name="subSystemNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="companyNo"></param>
        /// <returns></returns>
        public int AsyncSendEx(IApiMcReq req, OnT2ReceivedEventHandler cb, int systemNo = -1, int subSystemNo = -1, int branchNo = -1, int companyNo = -1)
        {
            // Follows the IApiReq overload up to the send, but a caught send failure is reported
            // only through cb, and the method still returns 0.
            if (t2DataHandler == null || !t2DataHandler.IsConnected)
            {
                return -1;
            }
            IT2ESBMessage esbmsg = t2DataHandler.GetT2Esbmsg();
            esbmsg.SystemNo = systemNo;
            esbmsg.SubSystemNo = subSystemNo;
            esbmsg.BranchNo = branchNo;
            esbmsg.CompanyNo = companyNo;
            esbmsg.SenderID = req.RequestID;
            esbmsg.IssueType = req.IssueType;
            esbmsg.FunctionID = req.FunctionID;
            IT2Packer packer = GetT2Packer(2);
            if (packer == null)
            {
                esbmsg.ErrorNo = -123;
                esbmsg.ReturnCode = -123;
                esbmsg.ErrorInfo = "获取T2Packer失败，检查T2连接断开是否断开";
                Prironor.Log.NLogger.LogSysError(esbmsg.ErrorInfo);
                cb(this, esbmsg);
                return -2;
            }
            packer.BeginPack();
            req.InitParams(packer, t2DataHandler);
            packer.EndPack();
            // The packed parameters are stored as key info rather than as content, unlike the
            // other send paths.
            esbmsg.SetKeyInfo(packer.PackerBuffer);
            try
            {
                t2DataHandler.AsyncSend(esbmsg, (sender, esb) =>
                {
                    if (cb != null)
                    {
                        cb(this, esb);
                    }
                });
            }
            catch (T2Exception e)
            {
                Prironor.Log.NLogger.LogSysError(e, "CommunicationHelper");
                esbmsg.ErrorNo = e.ErrorNo;
                esbmsg.ErrorInfo = e.ErrorInfo;
                cb(this, esbmsg);

            }
            // 归还esbmsg消息对象到T2DataHandler的缓存对象池
            ReleaseT2Esbmsg(esbmsg);
            // 归还packet对象到T2DataHandler的缓存对象池
            ReleaseT2Packer(packer);

            return 0;
        }

        /// <summary>
        /// 获取1917实例对象
        /// </summary>
        /// <param name="name"></param>
        /// <param name="timeout"></param>
        /// <param name="initRecvQLen"></param>
        /// <param name="stepRecvQLen"></param>
        /// <returns></returns>
        public IMC2Subscriber GetSubscriber(string name, int timeout = 5000, int initRecvQLen = 256, int stepRecvQLen = 512)
        {
            // Returns null when disconnected, or when the handler throws a T2Exception, which is
            // logged.
            if (t2DataHandler == null || !t2DataHandler.IsConnected)
            {
                return null;
            }

            IMC2Subscriber subscriber = null;
            try
            {
                subscriber = t2DataHandler.GetSubscriber(name, timeout, initRecvQLen, stepRecvQLen);

            }
            catch (T2Exception e)
            {
                Prironor.Log.NLogger.LogSysError(e, "CommunicationHelper");
            }
            return subscriber;
        }
        /// <summary>
        /// 获取UFX错误信息
        /// </summary>
        /// <param name="RetCode"></param>
        /// <returns></returns>
        public string GetErrorMsg(int RetCode)
        {
            // Both error-message lookups return an empty string when there is no handler.
            if (t2DataHandler != null)
            {
                return t2DataHandler.GetErrorMsg(RetCode);
            }
            return string.Empty;        
        }
        
        /// <summary>
        /// 获取中台消息转发的返回码和消息
        /// </summary>
        /// <returns></returns>
        public string GetMCLastErrorMsg()
        {
            if (t2DataHandler != null)
            {
                return t2DataHandler.GetMCLastError();
            }
            return string.Empty;
        }
    }
}
