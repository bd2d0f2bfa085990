/*
 * Wraps one T2 SDK connection and offers synchronous and asynchronous request sending, push
 * delivery, one message-center subscriber and shared object pools. Init loads or takes a
 * configuration, creates the connection and wires up the async processor, the push dispatcher and
 * the SDK callback; Connect must run after that. SyncSend blocks until the reply arrives.
 * AsyncSend files a callback under a generated packet id, and callback_OnReceivedEvents finds it
 * again by that id; function 620003 pushes go to OnPublish on the dispatcher instead. connMutex
 * guards connection setup and teardown, mcMutex guards the subscriber, and t2SendLock serialises
 * sends; the static pools are shared by every instance.
 */
using System;
using hundsun.t2sdk;
using hundsun.mcapi;
using Prironor.Log;

namespace Prironor.Api.Ufx.Comm
{
    public class T2DataHandler : IT2DataHandler, IDisposable
    {
        /// <summary>
        /// Null until Init or CreateConnection runs and again after Disconnect; the address
        /// properties return an empty string then, while Connect, SyncSend and AsyncSend require
        /// Init to have run first.
        /// </summary>
        private hundsun.t2sdk.CT2Connection mgrConnection;
        private T2Callback t2Callback;
        /// <summary>
        /// Created once in CreateCallbackInstance; its OnReceived feeds callback_OnReceivedEvents
        /// and its OnMessageDone returns finished messages to the message pool.
        /// </summary>
        internal AsynProcessor AsynProc;
        private MessageDispatch.MessageDispatcher pushDispatcher;

        /// <summary>
        /// Maps packet id strings to reply callbacks: AsyncSend adds entries and
        /// callback_OnReceivedEvents looks them up.
        /// </summary>
        private DelegateContainer dlgContainer;

        #region   MC Subscribe and Callback

        /// <summary>
        /// Only one subscriber exists per handler; GetSubscriber creates it lazily under mcMutex
        /// and Disconnect disposes it.
        /// </summary>
        private MC2Subscriber MC2Suber;
        #endregion

        #region   Event Handler
        //OnConnectState Events
        public event OnCloseEventHandler OnClose;
        public event OnReceivedEventHandler OnReceived;
        public event OnRegisterEventHandler OnRegister;
        public event OnHeartCallEventHandler OnHeartCalled;
        /// <summary>
        /// A settable property rather than an event; it is invoked on the dispatcher thread with
        /// this handler as sender.
        /// </summary>
        public Action<Object, IT2ESBMessage> OnPublish { get; set; }

        #endregion
        private string _ConfigFile;
        #region   Properties
        public string ConfigFile { get { return _ConfigFile; } }
        public T2Configuration Configuration
        {
            get { return _Configuration; }
        }

        /// <summary>
        /// Public and settable; Configuration reads this same value.
        /// </summary>
        public T2Configuration _Configuration { get; set; }

        public string RealAddress
        {
            get
            {
                if (this.mgrConnection == null)
                    return string.Empty;
                return mgrConnection.GetRealAddress();
            }
        }

        public string SelfAddress
        {
            get
            {
                if (this.mgrConnection == null)
                    return string.Empty;
                return mgrConnection.GetSelfAddress();
            }
        }

        public string SelfMac
        {
            get
            {
                if (this.mgrConnection == null)
                    return string.Empty;
                return mgrConnection.GetSelfMac();
            }

        }

        public bool IsConnected
        {
            // Tests bit value 32 of the status: a status of 48 counts as connected, while 16, or 0
            // when there is no connection, does not.
            get { return ((this.ConnectStatus & 32) != 0); }
        }

        public int ConnectStatus
        {
            get { return this.mgrConnection == null ? 0 : mgrConnection.GetStatus(); }
        }

        private bool _Initialed;
        /// <summary>
        /// Set only by Init(string, bool), and set before loading, so it stays true even if the
        /// load fails.
        /// </summary>
        public bool Initialed {
            get { return _Initialed; }
        }
        #endregion
        #region  Lock equipment
        /// <summary>
        /// Serialises SendBizMsg across threads; the blocking receive in SyncSend runs outside this
        /// lock.
        /// </summary>
        private Object t2SendLock = new Object();
        /// <summary>
        /// Mutex ownership is per thread, so WaitOne and ReleaseMutex must run on the same thread,
        /// as they do in Connect and Disconnect.
        /// </summary>
        private System.Threading.Mutex connMutex = new System.Threading.Mutex();
        private System.Threading.Mutex mcMutex = new System.Threading.Mutex();
        #endregion

        #region   Constructor
        /// <summary>
        /// The first instance creates the static pools, and every later instance reuses them;
        /// packet ids from dlgContainer are capped at int.MaxValue - 1.
        /// </summary>
        public T2DataHandler()
        {
            //Pool init
            if (T2DataHandler.t2ConnPool == null)
                T2DataHandler.t2ConnPool = new T2Pool<T2DataHandler>();
            if (T2DataHandler.t2EsbmsgPool == null)
                T2DataHandler.t2EsbmsgPool = new T2Pool<T2ESBMessage>();
            if (T2DataHandler.t2PackerV2Pool == null)
                T2DataHandler.t2PackerV2Pool = new T2Pool<T2Packer>();
            if (T2DataHandler.t2UnPackerV2Pool == null)
                T2DataHandler.t2UnPackerV2Pool = new T2Pool<T2UnPacker>();

            dlgContainer = new DelegateContainer();
            dlgContainer.MaxDelegateID = int.MaxValue - 1;
        }

        /// <summary>
        /// Runs Disconnect when the handler is collected; the null checks there make a second call
        /// harmless.
        /// </summary>
        ~T2DataHandler()
        {
            this.Dispose();
        }

        #endregion

        #region   Method

        /// <summary>
        /// Create2BizMsg registers t2Callback with the connection, so CreateCallbackInstance must
        /// have run. Any nonzero SDK result becomes a T2Exception carrying the SDK's text, and the
        /// mutex is released in finally even then.
        /// </summary>
        public void Connect(uint timeout = 10000)
        {
            this.connMutex.WaitOne();
            try
            {
                int iResult = this.mgrConnection.Create2BizMsg(t2Callback);
                if (iResult != 0)
                {
                    string ErrorMsg = this.mgrConnection.GetErrorMsg(iResult);
                    throw new T2Exception(iResult, ErrorMsg);
                }
                iResult = this.mgrConnection.Connect(timeout);
                if (iResult != 0)
                {
                    string ErrorMsg = this.mgrConnection.GetErrorMsg(iResult);
                    throw new T2Exception(iResult, ErrorMsg);

                }
            }
            finally
            {
                this.connMutex.ReleaseMutex();
            }

        }

        /// <summary>
        /// Stops the processor first so no more replies are dispatched, then the push dispatcher,
        /// then the subscriber under mcMutex, and last the connection and configuration under
        /// connMutex. After this, Init must run again before Connect; CreateCallbackInstance then
        /// rebuilds the nulled processor and dispatcher.
        /// </summary>
        public void Disconnect()
        {
            if (this.AsynProc != null)
            {
                this.AsynProc.Stop();
                this.AsynProc.Dispose();
                this.AsynProc = null;
            }
            if (this.pushDispatcher != null)
            {
                this.pushDispatcher.Dispose();
                this.pushDispatcher = null;
            }

            this.mcMutex.WaitOne();
            if (this.MC2Suber != null)
            {
                this.MC2Suber.Dispose();
                this.MC2Suber = null;
            }
            this.mcMutex.ReleaseMutex();

            this.connMutex.WaitOne();
            if (this.mgrConnection == null)
            {
                this.connMutex.ReleaseMutex();
                return;
            }

            this.mgrConnection.Dispose();
            // The configuration is disposed here even when the caller supplied it through
            // Init(T2Configuration), so the handler owns it after Init.
            this.Configuration.Dispose();
            this.mgrConnection = null;
            this._Configuration = null;
            this.connMutex.ReleaseMutex();
        }

        public void Dispose()
        {
            this.Disconnect();
        }

        /// <summary>
        /// With an empty or whitespace path, the current Configuration is kept, so one must already
        /// be set; with saveToFile true, the loaded settings are written back to the same path.
        /// </summary>
        public void Init(string configFile = "", bool saveToFile = false)
        {
            this._Initialed = true;
            if (!string.IsNullOrWhiteSpace(configFile))
            {
                this.LoadConfig(configFile);
                if (saveToFile) this.SaveToFile(configFile);
            }

            this.CreateConnection(this.Configuration.mgrConfig);
            this.CreateCallbackInstance();
        }
        /// <summary>
        /// Takes the caller's configuration object as is; unlike the string overload, it sets
        /// neither _Initialed nor _ConfigFile.
        /// </summary>
        public void Init(T2Configuration config, string saveFile = "")
        {
            this._Configuration = config;
            if (!string.IsNullOrWhiteSpace(saveFile))
                this.SaveToFile(saveFile);
            this.CreateConnection(this.Configuration.mgrConfig);
            this.CreateCallbackInstance();
        }
        /// <summary>
        /// Any earlier configuration is disposed first. A failed load is logged, not thrown, so the
        /// new configuration stays in place and _ConfigFile is recorded anyway.
        /// </summary>
        private void LoadConfig(string config)
        {
            string LogInfo = string.Empty;
            if (this.Configuration != null)
            {
                this.Configuration.Dispose();
                this._Configuration = null;
            }

            this._Configuration = new T2Configuration();

            try
            {
                int ret = this.Configuration.Load(config);
                if (ret != 0)
                {
                    LogInfo = "Config Load Failed.";
                    NLogger.LogSysError(string.Format("[{0}] {1}", ret, LogInfo), "T2DataHandler.CreateConfig");
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysFatal(ex, "T2DataHandler.CreateConfig");
            }
            this._ConfigFile = config;
        }
        /// <summary>
        /// A null or empty path writes nothing.
        /// </summary>
        private void SaveToFile(string configFile)
        {
            if (!string.IsNullOrEmpty(configFile))
            {
                this.Configuration.Save(configFile);
            }
        }
        /// <summary>
        /// Closes and disposes any existing connection before replacing it; this method does not
        /// take connMutex.
        /// </summary>
        public void CreateConnection(hundsun.t2sdk.CT2Configinterface config)
        {
            if (this.mgrConnection != null)
            {
                this.mgrConnection.Close();
                this.mgrConnection.Dispose();
                this.mgrConnection = null;
            }

            this.mgrConnection = new CT2Connection(config);
        }

        /// <summary>
        /// Each part is built only while it is null, so calling Init again does not add handlers
        /// twice. Removing a handler before adding it keeps exactly one registration of each
        /// callback.
        /// </summary>
        public void CreateCallbackInstance()
        {
            if (this.AsynProc == null)
            {
                this.AsynProc = new AsynProcessor(this._Configuration.LoginName);
                this.AsynProc.Start();
                this.AsynProc.OnReceived += new OnReceivedEventHandler(callback_OnReceivedEvents);
                this.AsynProc.OnMessageDone += item_OnMessageDone;
            }

            if (this.pushDispatcher == null)
            {
                // Pushes (620003) reach OnPublish on their own thread, so a slow push handler does
                // not hold up the answers to requests; each queued copy goes back to the pool after.
                this.pushDispatcher = new MessageDispatch.MessageDispatcher(this._Configuration.LoginName);
                // OnPublish receives this handler as sender, not the dispatcher.
                this.pushDispatcher.Received += (sender, msg) => this.OnPublish?.Invoke(this, msg);
                // After OnPublish returns, the queued copy goes back to the message pool.
                this.pushDispatcher.Dispatched += (sender, msg) => this.ReleaseT2Esbmsg(msg);
                this.pushDispatcher.Start();
            }

            if (this.t2Callback == null)
            {
                this.t2Callback = new T2Callback();
                t2Callback.Owner = this;

                //订阅相关的回调接口
                t2Callback.OnCloseEvents -= new OnCloseEventHandler(callback_OnCloseEvents);
                t2Callback.OnCloseEvents += new OnCloseEventHandler(callback_OnCloseEvents);

                t2Callback.OnRegisterEvents -= new OnRegisterEventHandler(callback_OnRegisterEvents);
                t2Callback.OnRegisterEvents += new OnRegisterEventHandler(callback_OnRegisterEvents);

                t2Callback.OnReceivedEvents -= new OnReceivedEventHandler(callback_OnReceivedEvents);
                t2Callback.OnReceivedEvents += new OnReceivedEventHandler(callback_OnReceivedEvents);

                t2Callback.OnHeartCallEvents -= new OnHeartCallEventHandler(callback_OnHeartCallEvents);
                t2Callback.OnHeartCallEvents += new OnHeartCallEventHandler(callback_OnHeartCallEvents);
            }

        }
		//Callback Event Proccessing
        private void callback_OnCloseEvents(object sender, EventArgs e)
        {
            if (OnClose != null) OnClose(this, e);
        }

        private void callback_OnRegisterEvents(object sender, EventArgs e)
        {
            if (OnRegister != null) OnRegister(this, e);
        }

        /// <summary>
        /// A 620003 push is copied only when OnPublish is set; otherwise it is dropped. Any other
        /// message is routed by its packet id, a message with no registered callback is ignored,
        /// and callback exceptions are logged so the processor keeps running.
        /// </summary>
        private void callback_OnReceivedEvents(object sender, IT2ESBMessage esbmsg)
        {
            if (esbmsg.FunctionID == 620003)
            {
                if (this.OnPublish != null)
                {
                    // The processor returns esbmsg to the pool when this returns, so a copy is queued.
                    IT2ESBMessage copy = this.GetT2Esbmsg();
                    copy.SetBuffer(esbmsg.GetBuffer());
                    this.pushDispatcher.Enqueue(copy);
                }
                return;
            }

            string sKey = esbmsg.PacketID.ToString();
            if (sKey.Length > 0)
            {
                Delegate p2AsyncDlg = this.dlgContainer.GetOnReceivedCallbackHandler(sKey, true);
                if (p2AsyncDlg != null)
                {
                    OnReceivedEventHandler onReceived = p2AsyncDlg as OnReceivedEventHandler;
                    try
                    {
                        onReceived(this, esbmsg);
                    }
                    catch (Exception ex)
                    {
                        NLogger.LogSysFatal(ex, "T2CallbackEx");
                    }
                }
            }
        }

        private void callback_OnHeartCallEvents(object sender)
        {
            if (OnHeartCalled != null)
                OnHeartCalled(sender);
        }


        public void ReConnect(uint timeout = 10000)
        {
            // With no connection, iRet is null; null != 0 holds, but the null check then skips the
            // log. A failed reconnect is logged, not thrown as it is in Connect.
            int? iRet = this.mgrConnection?.Connect(timeout);

            if (iRet != 0 && this.mgrConnection != null)
            {
                string ErrorMsg = this.mgrConnection.GetErrorMsg(iRet ?? -1);
                NLogger.LogSysError(string.Format("{0}:{1}", iRet, ErrorMsg), "T2DataHandler.ReConnect");
            }
        }

        [System.Security.SecurityCritical]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        public void SyncSend(ref IT2ESBMessage esbmsg, uint timeout = 10000)
        {
            CT2BizMessage bizMessage = esbmsg.BizMsg;
            int iResult = 0;
            lock (this.t2SendLock)
            {
                iResult = this.mgrConnection.SendBizMsg(bizMessage, 0); //同步模式发送
            }
            if (iResult < 0)
            {
                throw new T2Exception(iResult, "T2Handler.SyncSend.SendBizMsg Failed.");
            }

            iResult = this.mgrConnection.RecvBizMsg(iResult, out bizMessage, 5000, 0);
            if (iResult < 0)
            {
                throw new T2Exception(iResult, "T2Handler.SyncSend.RecvBizMsg Failed.");
            }
            // The reply is copied into the caller's message, which the caller reads and then pools.
            IT2ESBMessage reply = new T2ESBMessage(bizMessage);
            esbmsg.SetBuffer(reply.GetBuffer());
        }

        [System.Security.SecurityCritical]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        public void AsyncSend(IT2ESBMessage esbmsg, OnReceivedEventHandler callback)
        {
            CT2BizMessage bizMessage = esbmsg.BizMsg;
            int iResult;
            if (callback != null)
            {
                var nPackId = this.dlgContainer.GetDlgID();
                esbmsg.PacketID = nPackId;
                this.dlgContainer.AddOnReceivedCallbackHandler(nPackId.ToString(), callback);
            }
            iResult = 0;
            lock (this.t2SendLock)
            {
                iResult = this.mgrConnection.SendBizMsg(bizMessage, 1);	//异步发送模式
            }
            if (iResult < 0)
            {
                throw new T2Exception(iResult, "T2Handler.AsyncSend.SendBizMsg Failed." + "FuncId:" + esbmsg.FunctionID + ",PackId:" + esbmsg.PacketID);
            }
        }

        /// <summary>
        /// Returns the same subscriber on every call. On first use it is named with the given name
        /// plus the current tick count and hooked to OnRegister and OnHeartCalled. While IsTicked
        /// is true, a new SDK subscriber is created from the queue arguments; a null result throws
        /// code 10803 with the SDK's last message-center error.
        /// </summary>
        public IMC2Subscriber GetSubscriber(string name, int iTimeOut, int iInitRecvQLen, int iStepRecvQLen)
        {
            this.mcMutex.WaitOne();
            try
            {
                if (this.MC2Suber == null)
                {
                    var dtNow = DateTime.Now;
                    string sID = name + dtNow.Ticks.ToString();
                    T2SubCallback t2SubCallback = new T2SubCallback();
                    this.MC2Suber = new MC2Subscriber(sID, t2SubCallback);
                    this.OnRegister += new OnRegisterEventHandler(this.MC2Suber.OnT2RegisterEventHandler);
                    this.OnHeartCalled += new OnHeartCallEventHandler(this.MC2Suber.OnT2HeartCallEventHandler);
                }
                if (this.MC2Suber.IsTicked)
                {
                    int status = mgrConnection.GetStatus();

                    CT2SubscribeInterface newSub = mgrConnection.NewSubscriber(MC2Suber.SubCallback, name, iTimeOut, iInitRecvQLen, iStepRecvQLen);
                    if (newSub == null)
                    {
                        int ErrorCode = 10803;
                        string ErrorMsg = mgrConnection.GetMCLastError();
                        string sErrorMsg = string.Format("{0}([{1}] {2})", "Init Subscriber Failed.", ErrorCode, ErrorMsg);
                        throw new T2Exception(ErrorCode, sErrorMsg);
                    }
                    this.MC2Suber.SetSubscribe(newSub);
                }
            }
            finally
            {
                this.mcMutex.ReleaseMutex();
            }
            return this.MC2Suber;
        }

        public string GetErrorMsg(int ErrorCode) { return this.mgrConnection.GetErrorMsg(ErrorCode); }
        public string GetMCLastError() { return this.mgrConnection.GetMCLastError(); }
        #endregion

        /// <summary>
        /// The new handler loads from ConfigFile when one is set; otherwise it shares this
        /// handler's configuration object. It is connected before being returned, and on any
        /// failure it is disposed and the exception is rethrown.
        /// </summary>
        public IT2DataHandler Clone(uint timeout = 10000)
        {
            string logMsg = "T2DataHandler.Clone(uint)";
            NLogger.LogSysInfo(string.Format("T2DataHandle Clone:{0}...", timeout), logMsg);
            T2DataHandler t2 = new T2DataHandler();
            try
            {
                if (!string.IsNullOrWhiteSpace(this.ConfigFile))
                    t2.Init(this.ConfigFile);
                else
                    t2.Init(this.Configuration);
                t2.Connect(timeout);
            }
            catch (Exception e)
            {
                t2.Dispose();
                throw e;
            }
            return t2;
        }

        /// <summary>
        /// Returns each message the processor has finished with to the shared pool.
        /// </summary>
        private void item_OnMessageDone(object sender, IT2ESBMessage esbmsg)
        {
            if (esbmsg != null)
            {
                this.ReleaseT2Esbmsg(esbmsg);
            }
        }

        #region   联接池
        /// <summary>
        /// Pop(0) takes a pooled handler as is, with no connection check. When the pool is empty,
        /// it clones this handler, so the result is already connected with this configuration.
        /// </summary>
        public IT2DataHandler GetT2DataHandler(uint timeout = 10000)
        {
            T2DataHandler t2 = T2DataHandler.t2ConnPool.Pop(0);
            if (t2 != null)
            {
                return t2;
            }
            return this.Clone(timeout);
        }
        /// <summary>
        /// Release is used to put the handler back in the pool, in order to be
        /// reused at a later time.
        /// </summary>
        public void ReleaseT2DataHandler(IT2DataHandler t2)
        {
            // Any IT2DataHandler that is not a T2DataHandler fails this cast with
            // InvalidCastException.
            T2DataHandler.t2ConnPool.Push((T2DataHandler)t2);
        }


        /// <summary>
        /// FunctionID is always set, to 0 by default. A negative argument, such as the default -1,
        /// leaves that field as it is on the pooled or new message; pooled messages were ReSet when
        /// released.
        /// </summary>
        public IT2ESBMessage GetT2Esbmsg(int functionNo = 0, int systemNo = -1, int subSystemNo = -1, int branchNo = -1, int companyNo = -1)
        {
            T2ESBMessage esbmsg = T2DataHandler.t2EsbmsgPool.Pop(0);
            if (esbmsg == null)
                esbmsg = new T2ESBMessage();

            esbmsg.FunctionID = functionNo;
            if (systemNo >= 0)
                esbmsg.SystemNo = systemNo;

            if (subSystemNo >= 0)
                esbmsg.SubSystemNo = subSystemNo;

            if (branchNo >= 0)
                esbmsg.BranchNo = branchNo;

            if (companyNo >= 0)
                esbmsg.CompanyNo = companyNo;

            return esbmsg;
        }

        /// <summary>
        /// New packers are built as version 2; pooled ones come back without being reset here or on
        /// release.
        /// </summary>
        public IT2Packer GetT2Packer()
        {
            T2Packer packer = T2DataHandler.t2PackerV2Pool.Pop(0);
            if (packer != null)
            {
                return packer;
            }
            return new T2Packer(2);
        }

        /// <summary>
        /// Returns the same result as GetT2Packer(), whatever version is passed.
        /// </summary>
        public IT2Packer GetT2Packer(int packerVersion)
        {
            return GetT2Packer();
        }

        public IT2UnPacker GetT2UnPacker()
        {
            return GetT2UnPacker(2);
        }

        /// <summary>
        /// The version is not used; this gives an unpacker opened on a null buffer.
        /// </summary>
        public IT2UnPacker GetT2UnPacker(int packerVersion)
        {
            return GetT2UnPacker((byte[])null);
        }

        /// <summary>
        /// A pooled unpacker is reopened on the given buffer, and a new one is built on it.
        /// </summary>
        public IT2UnPacker GetT2UnPacker(byte[] buffer)
        {
            T2UnPacker unpacker = null;
            unpacker = T2DataHandler.t2UnPackerV2Pool.Pop(0);
            if (unpacker != null)
            {
                unpacker.Open(buffer);
                return unpacker;
            }

            return new T2UnPacker(buffer);
        }

        /// <summary>
        /// ReSet clears the message before pooling, so the next GetT2Esbmsg starts clean; only
        /// T2ESBMessage instances pass the cast.
        /// </summary>
        public void ReleaseT2Esbmsg(IT2ESBMessage esbmsg)
        {
            if (esbmsg != null)
            {
                esbmsg.ReSet();
                T2DataHandler.t2EsbmsgPool.Push((T2ESBMessage)esbmsg);
            }
        }

        public void ReleaseT2Packer(IT2Packer packer)
        {
            if (packer != null)
            {
                T2DataHandler.t2PackerV2Pool.Push((T2Packer)packer);
            }
        }

        public void ReleaseT2UnPacker(IT2UnPacker unpacker)
        {
            if (unpacker != null)
            {
                T2DataHandler.t2UnPackerV2Pool.Push((T2UnPacker)unpacker);
            }
        }
        #endregion
        #region   Pool

        /// <summary>
        /// These pools are static, so every handler in the process takes objects from them and
        /// returns objects to them.
        /// </summary>
        private static T2Pool<T2DataHandler> t2ConnPool;
        private static T2Pool<T2ESBMessage> t2EsbmsgPool;
        private static T2Pool<T2Packer> t2PackerV2Pool;
        private static T2Pool<T2UnPacker> t2UnPackerV2Pool;
        #endregion

    }
}
