/*
 * Tracks one business request through the frame and publishes its result back on the event
 * aggregator. A MsgUnit holds the original request and collects its replies, or the replies of
 * sub-requests it issues itself. Main-request replies arrive through SetRsponse, and a batched
 * reply piles up in Rsps until isEnd. Sub-requests go out through AddSubReq, which registers each
 * under a fresh id in SubDict and in BusinessFrameImpl. AddSubRspBase marks those entries complete
 * and calls msgWork.Ready once none is pending. Every Push wraps the payload in MsgInfo stamped
 * with the original RequestID and removes the unit from BusinessFrameImpl by WorkID before
 * publishing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using HSUCF.WPF.Core;

namespace Prironor.DataModel.BusinessFrame
{
    /// <summary>
    /// Bookkeeping for a single request: the request itself, whether its reply is complete, and the
    /// replies received so far.
    /// </summary>
    public class MsgUnitBase
    {
        public IRequest Req;
        public bool IsOk;
        public ObservableCollection<object> Rsps = new ObservableCollection<object>();
    }

    public class MsgUnit : MsgUnitBase
    {
        /// <summary>
        /// Key used with BusinessFrameImpl.SetReqMsgUnit and DelMsgUnit; the constructor does not
        /// set it, so it must be assigned before AddSubReq or any Push.
        /// </summary>
        public string WorkID;       //工作ID
        /// <summary>
        /// When non-null, every Push passes it to Publish as an extra argument after msgWork.SubID.
        /// </summary>
        public string PreSubID = null; //原请求SubId
        /// <summary>
        /// olock guards the response collections and SubDict, including sub-request registration.
        /// </summary>
        object olock;
        public IMsgWork msgWork;  //工作对象,当异步请求数据都回来后，调用工作对象的Ready接口
        /// <summary>
        /// 子消息的请求字典,Dict[req.RequestID]
        /// </summary>
        public Dictionary<int, MsgUnitBase> SubDict;  //如果单元内有子请求则放到这里

        public MsgUnit(IRequest r, string subId, IMsgWork work)
        {
            // A request that already carries a nonzero RequestID keeps it; zero counts as
            // unassigned and a new id is taken from BusinessFrameImpl.
            r.RequestID = r.RequestID != 0 ? r.RequestID : BusinessFrameImpl.GetInstance().RequestID;
            IsOk = false;
            PreSubID = subId;
            this.Req = r;  //请求数据
            msgWork = work;
            this.olock = new object();
            SubDict = new Dictionary<int, MsgUnitBase>();
        }

        public void AddSubReq<T>(T rd) where T : IRequest
        {
            lock (olock)
            {
                // Each sub-request gets a fresh id so its reply can be matched in SubDict. The
                // entry and the id-to-WorkID mapping exist before Publish, so a reply delivered
                // synchronously during Publish already finds them (the lock is re-entrant on the
                // same thread).
                rd.RequestID = BusinessFrameImpl.GetInstance().RequestID;
                MsgUnitBase mu = new MsgUnitBase { Req = rd, IsOk = false };
                SubDict[rd.RequestID] = mu;             //为子消息的请求加入一个映射(已lock)
                BusinessFrameImpl.GetInstance().SetReqMsgUnit(rd.RequestID, this.WorkID);            //将子消息的请求ID与MsgUnit的ID用字典对应起来
                UcfContext.EventAggregator.Publish(rd, true, msgWork.SubID);
            }
        }

        // 用户通过调用BusinessFrameImpl.SetRsponse<BuildAreaDTO>，调用到当前接口，通过比较ReqID而放到适当的地方
        public void SetRsponse<T>(T rb, bool isEnd) where T : IRequest
        {
            lock (olock)
            {
                // Partial replies accumulate; only the call with isEnd true publishes, sending
                // everything collected so far.
                Rsps.Add(rb);
                if (isEnd)
                {
                    IsOk = true;
                    this.Push<T>();
                }
            }

        }

        /// <summary>
        /// 针对只有一条数据的回复
        /// </summary>
        /// <param name="rb"></param>
        public void SetRsponse<T>(T rb)
        {
            // Single-reply path: publishes rb at once without adding it to Rsps or changing IsOk.
            Push(rb);
        }

        /// <summary>
        /// 针对分批发送的消息 
        /// </summary>
        /// <param name="rbs"></param>
        public void SetRsponse<T>(List<T> rbs)
        {
            // Marks the unit complete and publishes the whole list as one MsgInfo<List<T>>.
            IsOk = true;
            this.Push(rbs);
        }
        public void SetRsponse<M, N>(Dictionary<M, N> rbs)
        {
            IsOk = true;
            this.Push(rbs);

        }
        public void SetRsponse<T>(ObservableCollection<T> rbs) where T : IRequest
        {
            IsOk = true;
            this.Push(rbs);
        }

        /// <summary>
        /// 子请求发送消息多次的回复
        /// </summary>
        /// <param name="rb"></param>
        public void AddSubRspBase<T>(T rb, bool isEnd) where T : IRequest
        {
            lock (olock)
            {
                // A reply whose RequestID is not in SubDict is ignored, but the completeness check
                // below still runs.
                if (SubDict.ContainsKey(rb.RequestID))
                {
                    SubDict[rb.RequestID].Rsps.Add(rb);
                    if (isEnd)
                    {
                        SubDict[rb.RequestID].IsOk = true;
                    }
                }
                // Ready fires when every sub-entry has IsOk set; with an empty SubDict the check
                // is true, so Ready is called on every call.
                if (!SubDict.Values.Any(r => !r.IsOk))
                {
                    msgWork.Ready(this);
                }
            }
        }

        /// <summary>
        /// 使用这个接口时意味着第三方是同步的，在AddSubReq并Publish后获得数据即时的SetRsponse因此不会有线程冲突，因此不需要加锁
        /// </summary>
        /// <param name="reqid"></param>
        /// <param name="rb"></param>
        public void AddSubRspBase<T>(int reqid, T rb)
        {
            lock (olock)
            {
                // Matched by the explicit reqid rather than the reply's own RequestID, and one
                // call both stores the reply and completes the entry.
                if (SubDict.ContainsKey(reqid))
                {
                    SubDict[reqid].Rsps.Add(rb);
                    SubDict[reqid].IsOk = true;
                }
                if (!SubDict.Values.Any(r => !r.IsOk))
                {
                    msgWork.Ready(this);
                }
            }
        }

        public void AddSubRspBase<T>(List<T> rbs) where T : IRequest
        {
            lock (olock)
            {
                // An empty list does nothing, not even the completeness check. Only the first
                // item's RequestID is checked against SubDict, and only that entry is marked
                // complete.
                if (rbs.Count > 0)
                {
                    if (SubDict.ContainsKey(rbs[0].RequestID))
                    {
                        foreach (var item in rbs)
                        {
                            SubDict[item.RequestID].Rsps.Add(item);
                        }
                        SubDict[rbs[0].RequestID].IsOk = true;
                    }
                    if (!SubDict.Values.Any(r => !r.IsOk))
                    {
                        msgWork.Ready(this);
                    }
                }
            }

        }

        /// <summary>
        /// 使用这个接口时意味着第三方是同步的，在AddSubReq并Publish后获得数据即时的SetRsponse因此不会有线程冲突，因此不需要加锁
        /// </summary>
        /// <param name="reqId"></param>
        /// <param name="rbs"></param>
        public void AddSubRspBase<T>(int reqId, List<T> rbs) where T : IRequest
        {
            lock (olock)
            {
                // The whole list is filed under reqId and that entry is completed in one call,
                // whatever RequestID the items carry.
                if (SubDict.ContainsKey(reqId))
                {
                    foreach (var item in rbs)
                    {
                        SubDict[reqId].Rsps.Add(item);
                    }
                    SubDict[reqId].IsOk = true;
                }
                if (!SubDict.Values.Any(r => !r.IsOk))
                {
                    msgWork.Ready(this);
                }
            }

        }

        /// <summary>
        /// With more than one stored reply, all are cast to T and published as an
        /// ObservableCollection&lt;T&gt;; for example, three batches give a collection of three.
        /// With exactly one, it is published as a bare T, so subscribers receive two different
        /// message types. Reached from SetRsponse(rb, isEnd), Rsps always holds at least the reply
        /// just added.
        /// </summary>
        public void Push<T>()
        {
            if (Rsps.Count > 1)
            {
                ObservableCollection<T> coll = new ObservableCollection<T>();
                foreach (var item in Rsps)
                {
                    {
                        coll.Add((T)item);
                    }
                }
                this.Push(coll);
            }
            else
            {
                this.Push((T)Rsps.ElementAt(0));
            }

        }
        /// <summary>
        /// Shared steps of every Push overload: wrap the payload, stamp the original request's id
        /// so the receiver can match it, deregister this unit, then publish to msgWork.SubID,
        /// adding PreSubID when present.
        /// </summary>
        public void Push<T>(T obj)
        {
            MsgInfo<T> msg = new MsgInfo<T>(obj);
            msg.RequestID = Req.RequestID;
            BusinessFrameImpl.GetInstance().DelMsgUnit(this.WorkID);
            if (PreSubID != null)
            {
                UcfContext.EventAggregator.Publish(msg, true, msgWork.SubID, PreSubID);
            }
            else
            {
                UcfContext.EventAggregator.Publish(msg, true, this.msgWork.SubID);
            }
        }
        /// <summary>
        /// Same steps as Push&lt;T&gt;(T), with MsgInfo&lt;List&lt;M&gt;&gt; as the published type.
        /// </summary>
        public void Push<M>(List<M> list)
        {
            MsgInfo<List<M>> msg = new MsgInfo<List<M>>(list);
            msg.RequestID = Req.RequestID;
            BusinessFrameImpl.GetInstance().DelMsgUnit(this.WorkID);
            if (PreSubID != null)
            {
                UcfContext.EventAggregator.Publish(msg, true, msgWork.SubID, PreSubID);
            }
            else
            {
                UcfContext.EventAggregator.Publish(msg, true, this.msgWork.SubID);
            }
        }

        /// <summary>
        /// Same steps, publishing MsgInfo&lt;Dictionary&lt;M, N&gt;&gt;.
        /// </summary>
        public void Push<M, N>(Dictionary<M, N> dict)
        {
            MsgInfo<Dictionary<M, N>> msg = new MsgInfo<Dictionary<M, N>>(dict);
            msg.RequestID = Req.RequestID;
            BusinessFrameImpl.GetInstance().DelMsgUnit(this.WorkID);
            if (PreSubID != null)
            {
                UcfContext.EventAggregator.Publish(msg, true, msgWork.SubID, PreSubID);
            }
            else
            {
                UcfContext.EventAggregator.Publish(msg, true, this.msgWork.SubID);
            }
        }
        /// <summary>
        /// Same steps, publishing MsgInfo&lt;ObservableCollection&lt;T&gt;&gt;; Push&lt;T&gt;()
        /// uses this for multi-part replies.
        /// </summary>
        public void Push<T>(ObservableCollection<T> coll)
        {
            MsgInfo<ObservableCollection<T>> msg = new MsgInfo<ObservableCollection<T>>(coll);
            msg.RequestID = Req.RequestID;
            BusinessFrameImpl.GetInstance().DelMsgUnit(this.WorkID);
            if (PreSubID != null)
            {
                UcfContext.EventAggregator.Publish(msg, true, msgWork.SubID, PreSubID);
            }
            else
            {
                UcfContext.EventAggregator.Publish(msg, true, this.msgWork.SubID);
            }
        }
    }
}
