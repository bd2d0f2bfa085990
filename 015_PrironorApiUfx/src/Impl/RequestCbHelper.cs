/*
 * Sends one request over a T2 connection and turns the reply into typed response objects passed to
 * a callback. RequestHelper.Execute fills the operator station, sends asynchronously and registers
 * T2CallBack for the reply. It keeps the connection in CommHelper, which T2CallBack then uses to
 * get and release unpackers, so Execute must run before the reply arrives. T2CallBack builds a
 * list of Rsp objects, one per row or one carrying an error, and calls the callback once per item
 * with a flag marking the last. ExecuteSync sends and waits for a single Rsp instead.
 * RequestHelper2 replaces the callback with one that also receives an RspInfo holding the error
 * and the sender ID.
 */
using System;
using System.Collections.Generic;

using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Log;

namespace Prironor.Api.Ufx.Impl
{
    /// <summary>
    /// Error number and text passed with every RequestHelper2 callback call for one reply.
    /// </summary>
    public class RspInfo
    {
        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }
    }


    /// <summary>
    /// 请求助手类，用于发送请求发送数据包并异步接收成功数据包解析后回调ac函数
    /// </summary>
    /// <typeparam name="Req">请求类</typeparam>
    /// <typeparam name="Rsp">返回类</typeparam>
    public class RequestHelper<Req, Rsp> : IRequestExec
        where Req : Prironor.Api.Ufx.T2Conn.IApiReq
        where Rsp : Prironor.Api.Ufx.T2Conn.IApiRsp, new()
    {

        Prironor.Api.Ufx.T2Conn.IApiReq request;
        /// <summary>
        /// Set by Execute or ExecuteSync. T2CallBack gets its unpackers from this field, but passes
        /// the sender's GetT2 to Parser.
        /// </summary>
        protected CommunicationHelper CommHelper;

        /// <summary>
        /// 成功返回后回调ac函数
        /// </summary>
        private Action<object, bool> OnRspAction;

        /// <summary>
        /// 封包时使用的系统号，-1表示使用默认值
        /// </summary>
        private int systemNo;
        /// <summary>
        /// 封包时使用的子系统号，-1表示使用默认值
        /// </summary>
        private int subSystemNo;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="req">实际请求类</param>
        /// <param name="ac">应答回调</param>
        /// <param name="_systemNo">系统号，-1表示使用默认值</param>
        /// <param name="_subSystemNo">子系统号，-1表示使用默认值</param>
        public RequestHelper(Prironor.Api.Ufx.T2Conn.IApiReq req, Action<object, bool> ac, int _systemNo = -1, int _subSystemNo = -1)
        {
            request = req;
            OnRspAction = ac;
            systemNo = _systemNo;
            subSystemNo = _subSystemNo;
        }

        /// <summary>
        /// 执行请求：将该Helper封包，发送，回调
        /// </summary>
        /// <param name="comm">对应代理类的客户连接</param>
        /// <returns>返回负数表示发送错误</returns>
        public int Execute(CommunicationHelper comm)
        {
            // Returns -2 for a missing or disconnected connection without sending anything.
            if (comm == null || !comm.IsConnected())
            {
                return -2;
            }
            CommHelper = comm;

            if (CommHelper != null)
            {
                //这里去掉端口号，端口号由sdk管理
                string earlyStationIp = string.Empty;
                var addr = CommHelper.RealAddress;
                if (addr.Contains(":"))
                {
                    var i = addr.LastIndexOf(":");
                    earlyStationIp = addr.Substring(0, i);

                }
                else
                {
                    earlyStationIp = addr;
                }
                // A station already set by the caller is kept; only an empty one is filled as
                // "ip;mac".
                if (string.IsNullOrEmpty(request.OpStation))
                {
                    request.OpStation = $"{earlyStationIp};{comm.SelfMac}";
                }
                // systemNo and subSystemNo are passed as stored, so -1 leaves the choice to
                // AsyncSendEx.
                return CommHelper.AsyncSendEx(this.request, T2CallBack, systemNo, subSystemNo);
            }
            else
            {
                NLogger.LogBusiError("T2连接未建立，请求[" + request.FunctionID + "]未完成");
                return -1;
            }
        }

        /// <summary>
        /// 同步执行请求：将该Helper封包，发送，等待应答
        /// </summary>
        /// <param name="comm">对应代理类的客户连接</param>
        /// <returns>应答结果，连接为空时返回null</returns>
        public object ExecuteSync(CommunicationHelper comm)
        {
            // No connected check is made here, unlike Execute.
            CommHelper = comm;

            if (CommHelper != null)
            {
                //这里去掉端口号，端口号由sdk管理
                string earlyStationIp = string.Empty;
                var addr = CommHelper.RealAddress.Split(':');
                if (addr.Length > 0)
                {
                    earlyStationIp = addr[0];
                }
                else
                {
                    earlyStationIp = CommHelper.RealAddress;
                }

                // Always overwrites the station, joining ip and mac with a colon, whereas Execute
                // joins them with a semicolon.
                request.OpStation = $"{earlyStationIp}:{comm.SelfMac}";
                // Passes 3000 as SyncSend's wait limit and returns its result as object.
                return CommHelper.SyncSend<Rsp>(this.request, 3000);
            }
            return null;

        }

        /// <summary>
        /// 将请求接收应答后抛出的应答包解包，送入真正的回调ac中执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="esbmsg"></param>
        public virtual void T2CallBack(object sender, Comm.IT2ESBMessage esbmsg)
        {
            CommunicationHelper comm = sender as CommunicationHelper;
            List<Rsp> rsps = new List<Rsp>();
            
            // ReturnCode 0: the content is read as rows. Any other code: exactly one Rsp is built
            // below.
            if (esbmsg.ReturnCode == 0)
            {
                var bag2 = esbmsg.GetContent();

                IT2UnPacker unPacker = CommHelper.GetT2UnPacker(bag2);
                if (unPacker == null)
                {
                    NLogger.LogBusiError($"功能号:{esbmsg.FunctionID},unPacker为null");

                    // A null unpacker yields one Rsp carrying the message's error, 0 included, so
                    // the callback is always called.
                    Rsp rspData = new Rsp();
                    rspData.ErrorNo = esbmsg.ErrorNo;
                    rspData.ErrorInfo = esbmsg.ErrorInfo;
                    rspData.RequestID = esbmsg.SenderID;
                    rsps.Add(rspData);
                }
                else
                {
                    // An empty or finished packet still yields one blank Rsp tagged with the
                    // sender ID, so the callback runs at least once.
                    if (unPacker.IsEOF || unPacker.IsEmpty)
                    {
                        Rsp rspData = new Rsp();
                        rspData.RequestID = esbmsg.SenderID;
                        rsps.Add(rspData);
                    }

                    // One Rsp per row, each tagged with SenderID and filled by its own Parser;
                    // Next moves to the following row.
                    while (!unPacker.IsEOF)
                    {
                        Rsp rspData = new Rsp();
                        rspData.RequestID = esbmsg.SenderID;
                        rspData.Parser(unPacker, comm.GetT2());  //交给对应类解析
                        rsps.Add(rspData);
                        unPacker.Next();
                    }
                }
                CommHelper.ReleaseT2UnPacker(unPacker);
            }
            else
            {
                Rsp rspData = new Rsp();
                rspData.RequestID = esbmsg.SenderID;
                //Error包解析
                if (esbmsg.ErrorNo == 0)
                {
                    var bag2 = esbmsg.GetContent();

                    var unPacker = CommHelper.GetT2UnPacker(bag2);
                    if (unPacker != null)
                    {
                        rspData.ErrorNo = unPacker.GetInt("error_no", 0);
                        rspData.ErrorInfo = unPacker.GetStr("error_info", "");
                        rspData.Parser(unPacker, comm.GetT2());  //交给对应类解析
                    }

                    CommHelper.ReleaseT2UnPacker(unPacker);
                }
                else
                {
                    var errorno = esbmsg.ErrorNo != 0 ? esbmsg.ErrorNo : esbmsg.ReturnCode;
                    // Here the error number and text come from the message header.
                    rspData.ErrorNo = errorno;
                    rspData.ErrorInfo = esbmsg.ErrorInfo;
                }

                rsps.Add(rspData);
            }

            // Items are reported in order, and isLast is true only for the final one: three rows
            // give false, false, true. With no callback set, nothing is reported.
            for (int i = 0; i < rsps.Count; i++)
            {
                Rsp rspData = rsps[i];
                if (OnRspAction != null)
                {
                    bool isLast = i == rsps.Count - 1;
                    OnRspAction(rspData, isLast);   //回调请求类的ac函数
                }
            }
        }
    }

    /// <summary>
    /// The base is given a null callback, so only this class's override reports replies.
    /// </summary>
    public class RequestHelper2<Req, Rsp> : RequestHelper<Req, Rsp>
     where Req : Prironor.Api.Ufx.T2Conn.IApiReq
     where Rsp : IApiRsp, new()
    {

        protected Action<RspInfo, object, int, bool> OnRspAction2;

        /// <summary>
        /// 增加RspInfo ,sendid 返回值
        /// </summary>
        /// <param name="req"></param>
        /// <param name="ac"></param>
        /// <param name="_systemNo"></param>
        /// <param name="_subSystemNo"></param>
        public RequestHelper2(Prironor.Api.Ufx.T2Conn.IApiReq req, Action<RspInfo, object, int, bool> ac, int _systemNo = -1, int _subSystemNo = -1) : base(req, null, _systemNo, _subSystemNo)
        {
            OnRspAction2 = ac;
        }

        public override void T2CallBack(object sender, Comm.IT2ESBMessage esbmsg)
        {
            CommunicationHelper comm = sender as CommunicationHelper;

            // One RspInfo is shared by every callback call for this reply.
            RspInfo errorinfo = new RspInfo { ErrorNo = 0 };
            int sendId = esbmsg.SenderID;

            List<Rsp> rsps = new List<Rsp>();
            var bag2 = esbmsg.GetContent();
            // The content is unpacked whatever the ReturnCode, so error packets are also parsed
            // into Rsp rows below.
            var unPacker = CommHelper.GetT2UnPacker(bag2);
            // Runs before the row loop, so error_no and error_info are read at the unpacker's
            // first row.
            DealErrorInfo(esbmsg.ReturnCode, esbmsg.ErrorNo, esbmsg.ErrorInfo, unPacker, errorinfo);

            if (unPacker != null)
            {
                while (!unPacker.IsEOF)
                {
                    Rsp rspData = new Rsp();
                    rspData.RequestID = esbmsg.SenderID;
                    rspData.Parser(unPacker, comm.GetT2());  //交给对应类解析
                    rsps.Add(rspData);
                    unPacker.Next();
                }
                CommHelper.ReleaseT2UnPacker(unPacker);
            }

            // No rows gives one call with null data and isLast true, so the caller still learns
            // the outcome.
            if (rsps.Count == 0)
            {
                OnRspAction2?.Invoke(errorinfo, null, sendId, true);
            }
            else
            {
                for (int i = 0; i < rsps.Count; i++)
                {
                    Rsp rspData = rsps[i];
                    bool isLast = i == rsps.Count - 1;
                    OnRspAction2?.Invoke(errorinfo, rspData, sendId, isLast);
                }
            }
        }

        /// <summary>
        /// ReturnCode 0 clears the error. Otherwise error_no and error_info come from the packet
        /// when it can be unpacked, and from the message header when it cannot.
        /// </summary>
        private void DealErrorInfo(int returnCode, int errorNo, string errorInfo, IT2UnPacker unPacker, RspInfo rspInfo)
        {
            //正常返回的不解Error包
            if (returnCode == 0)
            {
                rspInfo.ErrorNo = 0;
                rspInfo.ErrorInfo = string.Empty;
                return;
            }

            if (unPacker != null)
            {
                rspInfo.ErrorNo = unPacker.GetInt("error_no");
                rspInfo.ErrorInfo = unPacker.GetStr("error_info");
            }
            else
            {
                rspInfo.ErrorNo = errorNo;
                rspInfo.ErrorInfo = errorInfo;
            }
        }
    }
}
