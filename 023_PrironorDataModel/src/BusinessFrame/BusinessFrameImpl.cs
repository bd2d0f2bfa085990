/*
 * Dispatches work units and matches responses back to them. Callers enqueue a MsgUnit with
 * AddMsgUnit; a background thread drains the queue, gives the unit a WorkID if it has none, stores
 * it in MsgUnitDict when it has a msgWork, runs that work's Init, and removes it again if it is
 * then IsOk. A request goes out through StartNewMsgRequest, and SetReqMsgUnit links its request id
 * to a WorkID so that AddMsgRspData can route the response into the stored unit. Each routed
 * response removes its request-id link, so a second response for the same id returns false. One
 * shared instance is created on the first GetInstance call.
 */
using HSUCF.WPF.Core;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.KLines;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;

namespace Prironor.DataModel.BusinessFrame
{
    /// <summary>
    /// 业务帧实现类
    /// </summary>
    public class BusinessFrameImpl
    {
        /// <summary>
        /// Each counter getter locks its own object: this one for _WorkId, locker2 for _ReqId.
        /// </summary>
        private object locker1 = new object();
        private object locker2 = new object();
        private object locker3 = new object();

        private int _WorkId = 0;
        /// <summary>
        /// 用于产生WorkId
        /// </summary>
        public string WorkId
        {
            // Every read advances the counter, so the first read gives "w1" and the next "w2";
            // read it once and keep the value.
            get
            {
                lock (locker1)
                {
                    _WorkId++;
                    return "w" + _WorkId;
                }
            }
        }

        private int _ReqId = 0;
        public int RequestID
        {
            get
            {
                // Pre-increment makes the first id 1, so 0 is never handed out and
                // StartNewMsgRequest can treat 0 as unassigned.
                lock (locker2)
                {
                    return ++_ReqId;
                }
            }
        }

        /// <summary>
        /// 消息队列
        /// </summary>
        public ConcurrentQueue<MsgUnit> MsgQueue = new ConcurrentQueue<MsgUnit>();
        /// <summary>
        /// 工作字典
        /// </summary>
        public ConcurrentDictionary<string, MsgUnit> MsgUnitDict = new ConcurrentDictionary<string, MsgUnit>();
        /// <summary>
        /// 请求标识<-->消息标识
        /// </summary>
        public ConcurrentDictionary<int, string> ReqMsgUnitDict = new ConcurrentDictionary<int, string>();

        /// <summary>
        /// 控制线程队列是否执行
        /// </summary>
        private bool IsRunning = true;

        /// <summary>
        /// Set by AddMsgUnit after each enqueue and awaited once the queue is empty; a Set made
        /// while the thread is still draining leaves the event signaled, so the next WaitOne
        /// returns at once.
        /// </summary>
        public AutoResetEvent ConEvent = new AutoResetEvent(false);

        //业务分发器
        private BusinessFrameImpl()
        {
            //业务id自增长 -- 数据包中基于id做工作分割
            MsgQueue = new ConcurrentQueue<MsgUnit>();
            MsgUnitDict = new ConcurrentDictionary<string, MsgUnit>();
            ReqMsgUnitDict = new ConcurrentDictionary<int, string>();
            //启动消息队列分发线程
            Thread hreader = new Thread(() =>
            {
                while (IsRunning)
                {
                    MsgUnit mu = null;
                    while (MsgQueue.Count > 0)
                    {
                        if (MsgQueue.TryDequeue(out mu))
                        {
                            if (mu.WorkID == null || mu.WorkID == string.Empty)
                            {
                                mu.WorkID = this.WorkId;
                            }

                            // Units without a msgWork are dequeued and dropped, never stored.
                            if (mu.msgWork != null)
                            {
                                // Stored before Init so GetMsgUnit and AddMsgRspData can already
                                // find the unit while Init runs; if the WorkID is already present,
                                // TryAdd leaves the earlier unit in place.
                                MsgUnitDict.TryAdd(mu.WorkID, mu);
                                mu.msgWork.Init(mu);
                                // Only units still not IsOk after Init stay stored for later
                                // responses; the return value of Init is not read.
                                if (mu.IsOk)
                                {
                                    MsgUnit removed = null;
                                    // Removal is by WorkID, so when TryAdd failed on a duplicate
                                    // id this removes the earlier unit instead.
                                    MsgUnitDict.TryRemove(mu.WorkID, out removed);
                                }
                            }
                        }
                    }

                    ConEvent.WaitOne();
                }
            })
            {
                // A background thread does not keep the process alive at exit.
                IsBackground = true,
            };
            hreader.Start();
        }

        ~BusinessFrameImpl()
        {
            ConEvent.Close();
            IsRunning = false;
        }

        //将构造函数变为私有
        private static BusinessFrameImpl Instance;
        /// <summary>
        /// The first call builds the instance and starts its dispatcher thread; later calls return
        /// that instance.
        /// </summary>
        public static BusinessFrameImpl GetInstance()
        {
            if (Instance == null)
                //如果类的实例不存在则创建，否则直接返回
            {
                Instance = new BusinessFrameImpl();
            }

            return Instance;
        }

        /// <summary>
        /// 发消息请求
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="req"></param>
        /// <param name="subId">订阅者ID</param>
        public T StartNewMsgRequest<T>(T req, string subId) where T : IRequest
        {
            // Keeps a caller-set id; for 0 takes the next counter value, e.g. 5 when the counter
            // stood at 4.
            int id = req.RequestID == 0 ? RequestID : req.RequestID;
            req.RequestID = id;

            UcfContext.EventAggregator.Publish(req, true, subId);
            return req;
        }

        /// <summary>
        /// 返回完整消息单元
        /// </summary>
        /// <param name="szWorkID"></param>
        /// <returns></returns>
        public MsgUnit GetMsgUnit(string szWorkID)
        {
            // Returns null when no unit is stored under the id, including one removed after Init
            // left it IsOk.
            MsgUnit msgunit = null;
            MsgUnitDict.TryGetValue(szWorkID, out msgunit);
            return msgunit;
        }

        /// <summary>
        /// 加入消息队列
        /// </summary>
        /// <param name="value"></param>
        public void AddMsgUnit(MsgUnit value)
        {
            if (MsgQueue != null)
            {
                MsgQueue.Enqueue(value);
                ConEvent.Set();
            }
        }

        /// <summary>
        /// 加入应答数据
        /// </summary>
        /// <param name="rsps"></param>
        public bool AddMsgRspData<T>(List<T> rsps) where T : IRequest
        {
            // An empty list returns false; only the first element's RequestID selects the unit, so
            // all elements are taken to share it.
            if (rsps.Count > 0)
            {
                int reqid = rsps.ElementAt(0).RequestID;
                string workid = string.Empty;
                if (ReqMsgUnitDict.TryGetValue(reqid, out workid))
                {
                    string s = string.Empty;
                    ReqMsgUnitDict.TryRemove(reqid, out s);

                    MsgUnit msg = null;
                    if (MsgUnitDict.TryGetValue(workid, out msg))
                    {
                        // A request id found in the unit's SubDict marks a sub-request and its
                        // data is added as such; any other id is the unit's main response.
                        if (msg.SubDict.ContainsKey(reqid))
                        {
                            msg.AddSubRspBase(rsps);
                        }
                        else
                        {
                            msg.SetRsponse(rsps);
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 加入应答数据
        /// </summary>
        /// <param name="rsps"></param>
        public bool AddMsgRspData<T>(MsgInfo<T> rsps)
        {
            int reqid = rsps.RequestID;
            string workid = string.Empty;
            if (ReqMsgUnitDict.TryGetValue(reqid, out workid))
            {
                string s = string.Empty;
                ReqMsgUnitDict.TryRemove(reqid, out s);

                MsgUnit msg = null;
                if (MsgUnitDict.TryGetValue(workid, out msg))
                {
                    if (msg.SubDict.ContainsKey(reqid))
                    {
                        // Sub-requests get only DataObj, while the main response path receives the
                        // whole MsgInfo.
                        msg.AddSubRspBase(reqid, rsps.DataObj);
                    }
                    else
                    {
                        msg.SetRsponse(rsps);
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 加入请求-返回对应关系
        /// </summary>
        /// <param name="reqId"></param>
        /// <param name="workId"></param>
        public void SetReqMsgUnit(int reqId, string workId)
        {
            // If reqId is already linked, the existing WorkID is kept and this one is ignored.
            ReqMsgUnitDict.TryAdd(reqId, workId);
        }

        /// <summary>
        /// 删除消息单元
        /// </summary>
        /// <param name="szWorkID"></param>
        public void DelMsgUnit(string szWorkID)
        {
            // Null or empty ids are ignored; an unknown id is a no-op.
            if (szWorkID == null || szWorkID == string.Empty)
            {
                return;
            }

            if (MsgUnitDict.ContainsKey(szWorkID))
            {
                MsgUnit msg = null;
                MsgUnitDict.TryRemove(szWorkID, out msg);
            }
        }
    }
}
