/*
 * Runs a set of keyed requests on a 300 ms timer and signals when every one has answered
 * successfully. Callers register requests with addRequest and then call Start. Each tick takes one
 * item off a round-robin queue and either raises ProcessNotice for progress display or runs its
 * action, then puts the item back unless it is finished. A sweep action queued by WorkQueueInit
 * issues each unfinished request whose prerequisite is done and that has been silent long enough.
 * RmRequest records responses; once every registered request is finished it queues an optional
 * wait notice and a final action that calls FinishCallback and resets the pool.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using Prironor.Common.Utilities;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.Log;


namespace Prironor.Business.Core.Services.Detail
{
    public class BasicDataPool
    {
        /// <summary>
        /// Round-robin queue shared by timer ticks and the registering methods; an item whose
        /// IsFinish is false goes back to the tail after its turn.
        /// </summary>
        ConcurrentQueue<ParamInfo> WorkQueue = new ConcurrentQueue<ParamInfo>();
        private bool IsRun;
        private System.Timers.Timer timer;
        /// <summary>
        /// Registered requests keyed by BusiName plus either the user's BusiType or its user key;
        /// the sweep and the all-finished check both read this map.
        /// </summary>
        ConcurrentDictionary<String, ParamInfo> reqMap = new ConcurrentDictionary<String, ParamInfo>();
        /// <summary>
        /// Queue length captured by Start and passed to ProcessNotice as the total; it includes the
        /// sweep item, so three requests give 4.
        /// </summary>
        private int _workCount;
        public event Action<ParamInfo,int> ProcessNotice;
        /// <summary>
        /// Asked once all requests finish; returning true adds a Ready wait notice ahead of the
        /// final action.
        /// </summary>
        public Func<bool> PreviewCheck;
        public Action FinishCallback = null;

        public BasicDataPool()
        {
            timer = new System.Timers.Timer();
            timer.Interval = 300;
            // Elapsed handlers run on thread-pool threads, and a tick that sleeps inside the sweep
            // can still be running when the next one starts, so shared state here lives in
            // concurrent collections.
            timer.Elapsed += TimerTick;
            timer.Start();
            WorkQueueInit();
        }

        ~BasicDataPool()
        {
            IsRun = false;
        }

        private void TimerTick(object sender, EventArgs e)
        {
            // Ticks before Start or after Reset do nothing, even though the constructor already
            // started the timer.
            if (IsRun)
            {
                ParamInfo info = null;
                if (WorkQueue.TryDequeue(out info))
                {
                    // Notice items are shown only after the sweep has issued them and set
                    // IsWorking; Ready items are always shown.
                    if ((info.WorkType == WorkType.Notice && info.IsWorking) || (info.WorkType == WorkType.Ready))
                    {
                        ProcessNotice?.Invoke(info, _workCount);
                    }
                    else if (info.WorkType == WorkType.Action)
                    {
                        info.ReqAction?.Invoke();
                    }

                    // The Ready and final items are created with IsFinish true, so each runs once
                    // and is not requeued.
                    if (!info.IsFinish)
                    {
                        WorkQueue.Enqueue(info);
                    }
                }
            }
        }

        public void Start()
        {
            IsRun = true;
            timer.Start();
            _workCount = WorkQueue.Count;
        }

        public void Reset()
        {
            IsRun = false;
            timer.Stop();
            reqMap.Clear();
            // The callback is cleared, so a caller must set FinishCallback again before the next
            // round.
            FinishCallback = null;
            WorkQueueInit();
        }

        public void WorkQueueInit()
        {
            ParamInfo info;
            while (WorkQueue.TryDequeue(out info)) ;
            WorkQueue.Enqueue(new ParamInfo
            {
                ReqAction = () =>
                {
                    // Works on a snapshot, so requests added during a sweep wait for the next
                    // pass.
                    List<ParamInfo> reqs = reqMap.Values.ToList();
                    foreach (ParamInfo req in reqs)
                    {
                        if (!req.IsFinish)
                        {
                            if (!String.IsNullOrEmpty(req.PrePara))
                            {
                                // A request waits while the request named by its PrePara is
                                // unfinished; if no request has that name, it proceeds.
                                ParamInfo preReq = reqs.FirstOrDefault(r => r.BusiName == req.PrePara);
                                if (preReq != null && !preReq.IsFinish)
                                {
                                    continue;
                                }
                            }
                            // Example: a request stamped at 50000 is issued again once the
                            // timestamp reaches 65000; RmRequest moves the stamp forward on each
                            // partial reply, so only silent requests are reissued.
                            var time = TimeUtil.GetTimestamp();
                            //超过15秒未做返回的，进行重试
                            if (time - req.Seconds >= 15*1000)
                            {
                                Prironor.Log.NLogger.LogSysInfo(req.ShowName + " @@: " + time.ToString(), "");
                                // Count tallies responses in RmRequest, so it restarts with each
                                // issue.
                                req.Count = 0;
                                req.ReqAction();
                                req.IsWorking = true;
                                req.Seconds = time;
                                Prironor.Log.NLogger.LogSysInfo(string.Format("RunRequest:{0}, User:{1}", req.BusiName, req.UserKey), "");
                                // Spaces consecutive issues by 300 ms, which also holds up this
                                // tick.
                                Thread.Sleep(300);
                            }
                        }
                    }
                },
                WorkType = WorkType.Action,
            });
        }

        public void addRequest(ParamInfo info, UserBase user, bool isOnly=false)
        {
            String key;
            if(isOnly)
                key = String.Format("{0}{1}", info.BusiName, user.BusiType);
            else
                key = String.Format("{0}{1}", info.BusiName, user.GetUserKey());
            // A key already present is ignored, so the same request registered twice is neither
            // replaced nor queued again.
            if (!reqMap.ContainsKey(key))
            {
                // If another thread adds the key between the check and this call, the failure is
                // only logged and the item is still queued.
                if (!reqMap.TryAdd(key, info))
               {
                   Prironor.Log.NLogger.LogSysError("addRequest TryAdd Except", "BasicDataPool.addRequest");
               }

                NLogger.LogSysInfo(string.Format("AddRequest:{0}, User:{1}", info.BusiName, info.UserKey), "");
                WorkQueue.Enqueue(info);
            }
        }

        public void RmRequest(String mname, UserBase user, ResponseInfo info, bool isOnly = false)
        {
            String key;
            // isOnly must match the value used in addRequest, otherwise the key is not found and
            // the response is dropped.
            if (isOnly)
                key = String.Format("{0}{1}", mname, user.BusiType);
            else
                key = String.Format("{0}{1}", mname, user.GetUserKey());
            ParamInfo task;
            if (reqMap.TryGetValue(key, out task))
            {
                if (task == null)
                    return;

                task.Count++;
                // A final reply with an error is recorded, but the request stays unfinished, so
                // the sweep reissues it later.
                if (info.isFinish && info.ErrorNo != 0)
                {
                    task.ErrorNo = info.ErrorNo;
                    task.ErrorInfo = info.ErrorInfo;
                    NLogger.LogSysError(
                        string.Format("{0}, User:{1}, ErrorNo:{2}, ErrorInfo:{3}",
                         task.ShowName, task.UserKey, info.ErrorNo, info.ErrorInfo), "");
                }

                if (info.isFinish && info.ErrorNo == 0)
                {
                   Prironor.Log.NLogger.LogSysInfo(string.Format("RmRequest:{0} Finsih, Count:{1}, User:{2}", task.ShowName, task.Count, user.GetUserKey()), "");
                   task.IsFinish = true;

                    bool isFinished =
                        !reqMap.Values.ToList().Any(p => !p.IsFinish);
                    if (isFinished)
                    {
                        bool isNeedWait = this.PreviewCheck?.Invoke() ?? false;
                        if (isNeedWait)
                        {
                            // Queued before the final action so the wait tip is shown first.
                            WorkQueue.Enqueue(new ParamInfo
                            {
                                WorkType = WorkType.Ready,
                                ShowName = ResourceUtility.LoadString("strWaitTip"),
                                IsFinish = true,
                            });
                        }
                         
                        WorkQueue.Enqueue(new ParamInfo
                        {
                            ReqAction = () =>
                            {
                                // Runs on a timer tick: the callback fires, then Reset stops the
                                // timer and clears the queue.
                                this.reqMap.Clear();
                                this.FinishCallback?.Invoke();
                                this.Reset();
                            },
                            WorkType = WorkType.Action,
                            ShowName = "已经就绪",
                            IsFinish = true,
                        });
                    }
                }

                if (info.ErrorNo != 0)
                {
                    NLogger.LogBusiError(
                        string.Format("{0}:{1},{2}", ResourceUtility.LoadString("strErrorMessage"), info.ErrorNo, info.ErrorInfo), "RmRequest");
                }

                // A partial reply refreshes the stamp, so a request that is still streaming is not
                // reissued by the sweep.
                if (!info.isFinish)
                    task.Seconds = TimeUtil.GetTimestamp();
            }
        }
    }
}
