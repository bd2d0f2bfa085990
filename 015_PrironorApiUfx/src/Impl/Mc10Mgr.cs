/*
 * Keeps one shared manager for subscriptions and their pushed data over T2 connections. Subscribe
 * stamps the request with an operator station and a request ID, and stores the reply type and
 * callback under that ID. For function 620001 it also records, per connection and issue type, the
 * push data type and push callback, and points the connection's publish hook at OnPublish.
 * SubCallBack handles the subscribe reply: it removes the stored entry by sender ID and parses
 * each row into the stored type. OnPublish looks up the connection and issue type to parse each
 * pushed record and hand it to the recorded push callback.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Log;
using System;
using System.Collections.Concurrent;


namespace Prironor.Api.Ufx.Impl
{
    public class Mc10Mgr
    {
        /// <summary>
        /// 主题数据解析映射    k=连接，内层k=issueType
        /// </summary>
        private ConcurrentDictionary<T2Conn.CommunicationHelper, ConcurrentDictionary<int, Tuple<Type, Action<object>>>> IsuMap = new ConcurrentDictionary<T2Conn.CommunicationHelper, ConcurrentDictionary<int, Tuple<Type, Action<object>>>>();
        /// <summary>
        /// Pending subscribe replies keyed by request ID, each holding the reply callback and the
        /// response type to create; SubCallBack removes each entry by the message's SenderID.
        /// </summary>
        private ConcurrentDictionary<int, Tuple<Action<object>, Type>> rspDataMap = new ConcurrentDictionary<int, Tuple<Action<object>, Type>>();

        /// <summary>
        /// Post-increment: the first read returns 999000, the next 999001, and so on.
        /// </summary>
        private int SendId { get { return this.sendid++; } }
        private int sendid = 999000;

        private static Mc10Mgr _Mc10Mgr;

        private Mc10Mgr() { }

        /// <summary>
        /// Lazily creates the single instance on first call; later calls return the same object, so
        /// both maps are shared by every caller.
        /// </summary>
        public static Mc10Mgr Instance()
        {
            if (_Mc10Mgr == null)
            {
                _Mc10Mgr = new Mc10Mgr();
            }
            return _Mc10Mgr;
        }

        /// <summary>
        /// 订阅，里面封包，发送
        /// </summary>
        /// <typeparam name="RspData"></typeparam>
        /// <typeparam name="McData"></typeparam>
        /// <param name="comm"></param>
        /// <param name="req"></param>
        /// <param name="reqCb"></param>
        /// <param name="pushCb"></param>
        /// <returns>返回sendid，负数表示发送异常</returns>
        public int Subscribe<RspData, McData>(CommunicationHelper comm, IApiMcReq req, Action<object> reqCb, Action<object> pushCb) where RspData : IApiRsp, new() where McData : IApiRsp
        {
            // Returns -1 before the request is changed, so a failed call leaves req untouched.
            if (comm == null || !comm.IsConnected())
            {
                return -1;
            }
            //这里去掉端口号，端口号由sdk管理
            string earlyStationIp = string.Empty;
            var addr = comm.RealAddress.Split(':');
            if (addr.Length > 0)
            {
                earlyStationIp = addr[0];
            }
            else
            {
                earlyStationIp = comm.RealAddress;
            }

            req.OpStation = $"{earlyStationIp};{comm.SelfMac}";
            // A RequestID of 0 counts as unset and takes the next counter value; any other value
            // is kept as given.
            if (req.RequestID == 0)
            {
                req.RequestID = SendId;
            }

            //订阅功能号620001时，按连接登记主题的解析类型与推送回调
            if (req.FunctionID == 620001)
            {
                if (!IsuMap.ContainsKey(comm))
                {
                    IsuMap[comm] = new ConcurrentDictionary<int, Tuple<Type, Action<object>>>();
                }
                var subIsuMap=IsuMap[comm];

                // The first registration for an issue type on a connection wins; a later subscribe
                // with the same issue type keeps the earlier data type and push callback.
                if (!subIsuMap.ContainsKey(req.IssueType))
                {
                    subIsuMap[req.IssueType] = new Tuple<Type, Action<object>>(typeof(McData), pushCb);
                }

                // Reassigned on every 620001 subscribe, so the connection's publish hook ends up
                // as this manager's OnPublish.
                comm.OnT2Publish = OnPublish;
            }
            var tuple = new Tuple<Action<object>, Type>(reqCb, typeof(RspData));
            // TryAdd fails when that request ID is still pending; the earlier callback stays in
            // place and the new reqCb is never called for it.
            if (!rspDataMap.TryAdd(req.RequestID, tuple))
            {
                NLogger.LogSysDebug("mc1.0 Add ReqCb failed.");
            }
            // Returns the send result; the documented contract is that a negative value means the
            // send failed.
            return comm.AsyncSendEx(req, SubCallBack);
        }

        public void OnPublish(CommunicationHelper comm, Comm.IT2ESBMessage esb)
        {
            if (comm == null || esb == null)
            {
                NLogger.LogSysDebug("主推 T2 comm 或 esb 为 null");
                return;
            }

            int topicNo = esb.IssueType;
            #region 主题11：内容作为RAW字段重新封包后解析
            // Topic 11 content is wrapped as the single raw field "hq" in a fresh pack, so the
            // registered type's Parser reads it through an unpacker; this yields exactly one
            // record per push.
            if (topicNo == 11)
            {
                var bag2 = esb.GetContent();
                if (IsuMap.ContainsKey(comm) && IsuMap[comm].ContainsKey(topicNo))
                {
                    var packer = comm.GetT2Packer(2);
                    packer.BeginPack();
                    packer.AddField("hq", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
                    packer.AddValue(bag2);
                    packer.EndPack();

                    if (packer.PackerBuffer != null && packer.PackerBuffer.Length > 0)
                    {
                        var unpacker = comm.GetT2UnPacker(packer.PackerBuffer);
                        Type type = IsuMap[comm][topicNo].Item1;
                        Action<object> act = IsuMap[comm][topicNo].Item2;

                        IApiRsp mcRspData = (IApiRsp)Activator.CreateInstance(type);
                        mcRspData.Parser(unpacker, comm.GetT2());  //交给对应类解析
                        act(mcRspData);
                        comm.ReleaseT2UnPacker(unpacker);
                    }

                    comm.ReleaseT2Packer(packer);
                }

                // Topic 11 never reaches the row loop below, registered or not.
                return;
            }
            #endregion
            // Reads the content first and falls back to the key info only when the content gives
            // no unpacker.
            var unPacker = comm.GetT2UnPacker(esb.GetContent());
            if (unPacker == null)
            {
                unPacker = comm.GetT2UnPacker(esb.GetKeyInfo());
            }

            // Pushes with a non-zero ReturnCode or an unregistered topic are dropped. Otherwise
            // each row gets a new instance of the registered type and one callback call.
            if (esb.ReturnCode == 0 && unPacker != null && IsuMap.ContainsKey(comm) && IsuMap[comm].ContainsKey(topicNo))
            {
                Type type = IsuMap[comm][topicNo].Item1;
                Action<object> act = IsuMap[comm][topicNo].Item2;
                while (!unPacker.IsEmpty && !unPacker.IsEOF)
                {
                    IApiRsp mcRspData = (IApiRsp)Activator.CreateInstance(type);
                    mcRspData.Parser(unPacker, comm.GetT2());  //交给对应类解析
                    act(mcRspData);
                    unPacker.Next();
                }
            }
            // The unpacker is released whether or not any rows were parsed.
            comm.ReleaseT2UnPacker(unPacker);
        }

        public void SubCallBack(CommunicationHelper comm, Comm.IT2ESBMessage esb)
        {
            if (esb == null) return;
            // Unlike OnPublish, this reads the key info first and falls back to the content.
            var unPacker = comm.GetT2UnPacker(esb.GetKeyInfo());
            if (unPacker == null)
            {
                unPacker = comm.GetT2UnPacker(esb.GetContent());
            }
            Tuple<Action<object>, Type> value;
            // Removing the entry means a reply is matched to its callback once; a later message
            // with the same SenderID finds nothing, and its unpacker is only released.
            bool ret = rspDataMap.TryRemove(esb.SenderID, out value);
            IApiRsp rspData = null;
            if (ret)
            {
                try
                {
                    //正常返回接包处理
                    if (esb.ReturnCode == 0 && unPacker != null)
                    {
                        while (!unPacker.IsEmpty && !unPacker.IsEOF)
                        {
                            rspData = (IApiRsp)Activator.CreateInstance(value.Item2);
                            rspData.Parser(unPacker, comm.GetT2());  //交给对应类解析
                            value?.Item1?.Invoke(rspData);
                            unPacker.Next();
                        }
                    }
                    else if (esb.ErrorNo != 0)
                    {
                        rspData = (IApiRsp)Activator.CreateInstance(value.Item2);

                        rspData.ErrorInfo = esb.ErrorInfo;
                        rspData.ErrorNo = esb.ErrorNo;
                        value?.Item1?.Invoke(rspData);
                    }
                }
                catch (Exception exc)
                {
                    // An exception from parsing or from the callback stops the remaining rows and
                    // is only logged.
                    NLogger.LogSysError(exc, nameof(SubCallBack));
                }
            }

            comm.ReleaseT2UnPacker(unPacker);
        }
    }
}
