/*
 * Keeps the latest risk warnings and forwards each change to the client service. A per-user query
 * fills the list at login. Pushed warnings that arrive before that user's query has ended are
 * cached and replayed when it ends; later pushes go straight through. Both paths feed one blocking
 * collection drained by a single background thread, which replaces any warning with the same key
 * and then calls ClientService. A trade disconnect marks the user uninitialised again, so pushes
 * are cached until the next query completes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Core;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;

namespace Prironor.Business.Core.Services.Detail
{
    public class RiskWarnningMgr
    {
        /// <summary>
        /// Lazy makes the first GetInstance create the instance once even under concurrent calls;
        /// construction subscribes to connection events and starts the worker thread.
        /// </summary>
        private static Lazy<RiskWarnningMgr> singleton = new Lazy<RiskWarnningMgr>(
            () =>
            {
                return new RiskWarnningMgr();
            });

        public static RiskWarnningMgr GetInstance()
        {
            return singleton.Value;
        }

        /// <summary>
        /// Guarded by locking the list itself; written only by the worker thread and copied out by
        /// GetRiskWarnning.
        /// </summary>
        private List<RspRiskWarnningInfo> riskWarnningList;
        /// <summary>
        /// Per user, true once that user's query has ended; a missing or false entry means pushes
        /// are cached.
        /// </summary>
        private ConcurrentDictionary<UserBase, bool> userRiskInited;
        /// <summary>
        /// Pushes held per user while that user is not initialised, replayed when the query ends.
        /// </summary>
        private ConcurrentDictionary<UserBase, ConcurrentQueue<RspRiskWarnningInfo>> userRiskPushCache;
        /// <summary>
        /// Work items from both queries and pushes, consumed in arrival order by workThread.
        /// </summary>
        private BlockingCollection<RiskActionInfo> pendingRiskColl;
        private Thread thdRiskDeal;

        private RiskWarnningMgr()
        {
            this.userRiskInited = new ConcurrentDictionary<UserBase, bool>();
            this.userRiskPushCache = new ConcurrentDictionary<UserBase, ConcurrentQueue<RspRiskWarnningInfo>>();
            this.pendingRiskColl = new BlockingCollection<RiskActionInfo>();

            this.riskWarnningList = new List<RspRiskWarnningInfo>();
            UserLoginMgr.GetInstance().ApiConnectStatusChanged += this.onApiConnectStatusChaned;
            // A background thread, so it does not keep the process alive while blocked on an empty
            // collection.
            this.thdRiskDeal = new Thread(this.workThread) { IsBackground = true, Name = "Risk Thread Queue Schedueller" };
            this.thdRiskDeal.Start();
        }

        public List<RspRiskWarnningInfo> GetRiskWarnning()
        {
            lock (riskWarnningList)
            {
                // Returns a copy so callers can enumerate it while the worker thread replaces
                // entries.
                return new List<RspRiskWarnningInfo>(riskWarnningList);
            }
        }

        internal void ReqQryRiskWarnning(ReqRiskWarnningInfo req, UserBase user, Action<RspTaskInfo> callBack=null)
        {
            // If no trade API is found for the user, reqID is null: nothing is sent and no
            // callback fires.
            var clientTradeApi = ClientTradeApiMgr.GetIntance().TradeApi(user);
            var taskInfo = new RspTaskInfo();
            var reqID = clientTradeApi?.ReqQryRiskWarnningInfo(req, (rsp, isEnd) =>
                {
                    // This code is handled as a finished result with no error: login progress and
                    // the callback both report success and the user counts as initialised.
                    if (rsp.ErrorNo == -841701)
                    {
                        UserLoginMgr.GetInstance().RmRequest("ReqRiskWarnning", user, new ResponseInfo
                        {
                            ErrorNo = 0,
                            ErrorInfo = "",
                            isFinish = true
                        });

                        taskInfo.Finish = true;
                        taskInfo.ErrorNo = 0;
                        taskInfo.ErrorInfo = String.Empty;
                        callBack?.Invoke(taskInfo);

                        userRiskInited[user] = true;
                    }
                    else if (rsp.ErrorNo != 0)
                    {
                        // Other errors are only logged; progress and the callback still get
                        // ErrorNo 0 and a finish, so the failure is not passed on.
                        Prironor.Log.NLogger.LogSysInfo(string.Format("ReqQryRiskWarnning ErrorNo={0}, ErrMsg={1}", rsp.ErrorNo, rsp.ErrorInfo), "");

                        UserLoginMgr.GetInstance().RmRequest("ReqRiskWarnning", user, new ResponseInfo
                        {
                            ErrorNo = 0,
                            ErrorInfo = "",
                            isFinish = true
                        });

                        taskInfo.ErrorNo = 0;
                        taskInfo.ErrorInfo = String.Empty;
                        taskInfo.Finish = true;
                        callBack?.Invoke(taskInfo);

                        userRiskInited[user] = true;
                    }
                    else
                    {
                        // A normal record: its own error fields are passed on, and the request
                        // counts as finished only on the last record.
                        UserLoginMgr.GetInstance().RmRequest("ReqRiskWarnning", user, new ResponseInfo
                        {
                            ErrorNo = rsp.ErrorNo,
                            ErrorInfo = rsp.ErrorInfo,
                            isFinish = isEnd
                        });

                        taskInfo.Finish = isEnd;
                        taskInfo.ErrorNo = rsp.ErrorNo;
                        taskInfo.ErrorInfo = rsp.ErrorInfo;
                        callBack?.Invoke(taskInfo);

                        // Records without a risk id are reported as progress but not stored.
                        if (!String.IsNullOrWhiteSpace(rsp.FutuRiskId))
                        {
                            pendingRiskColl.TryAdd(new RiskActionInfo { ActionType = RiskAcionType.Query, RiskWarnningInfo = rsp });
                        }

                        // On the last record the user becomes initialised, and any pushes cached
                        // meanwhile are replayed as Query items, so ClientService receives them
                        // with push false.
                        if (isEnd)
                        {
                            userRiskInited[user] = true;
                            ConcurrentQueue<RspRiskWarnningInfo> cacheQuee;
                            if (userRiskPushCache.TryGetValue(user, out cacheQuee))
                            {
                                RspRiskWarnningInfo reqInfo = null;
                                while (cacheQuee.TryDequeue(out reqInfo))
                                {
                                    pendingRiskColl.TryAdd(new RiskActionInfo { ActionType = RiskAcionType.Query, RiskWarnningInfo = reqInfo });
                                }
                            }
                        }
                    }
                });

            // A synchronous return of the same code gets the same handling as in the callback.
            if (reqID == -841701)
            {
                UserLoginMgr.GetInstance().RmRequest("ReqRiskWarnning", user, new ResponseInfo
                {
                    ErrorNo = 0,
                    ErrorInfo = "",
                    isFinish = true
                });

                taskInfo.Finish = true;
                taskInfo.ErrorNo = 0;
                taskInfo.ErrorInfo = String.Empty;
                callBack?.Invoke(taskInfo);

                userRiskInited[user] = true;
            }
        }

        internal void OnRiskRtn(UserBase user, DataModel.Rsponse.PushRiskRtn pushRisk)
        {
            var riskInfo = new RspRiskWarnningInfo();
            riskInfo.TraderAccount = pushRisk.TraderAccount;
            riskInfo.ExchangeType = pushRisk.ExchangeType;
            riskInfo.FutuCode = pushRisk.FutuCode;
            riskInfo.FutucodeType = pushRisk.FutucodeType;
            riskInfo.FutuRiskId = pushRisk.FutuRiskId;
            riskInfo.FutuRiskFlag = pushRisk.FutuRiskFlag;
            riskInfo.FutuRiskType = pushRisk.FutuRiskType;
            riskInfo.FutuRiskContent = pushRisk.FutuRiskContent;

            // Until this user's query has ended, pushes are held so they are applied after the
            // queried records.
            if (!this.isUserInited(user))
            {
                ConcurrentQueue<RspRiskWarnningInfo> cacheQueue;
                if (this.userRiskPushCache.TryGetValue(user, out cacheQueue))
                {
                    cacheQueue.Enqueue(riskInfo);
                }
                else
                {
                    cacheQueue = new ConcurrentQueue<RspRiskWarnningInfo>();
                    cacheQueue.Enqueue(riskInfo);

                    this.userRiskPushCache.TryAdd(user, cacheQueue);
                }
            }
            else
            {
                // Marked Push so ClientService is told this came from a live push.
                this.pendingRiskColl.Add(new RiskActionInfo { ActionType = RiskAcionType.Push, RiskWarnningInfo = riskInfo});
            }
        }

        private void updateRiskWarnning(RspRiskWarnningInfo riskInfo, bool push)
        {
            // Warnings are matched by RiskInfoKey; an entry with the same key is removed and the
            // new one appended, so the list holds one entry per key with the newest at the end.
            string riskKey = RspRiskWarnningInfoEx.RiskInfoKey(riskInfo);
            lock (riskWarnningList)
            {
                var old = riskWarnningList.FirstOrDefault(x => RspRiskWarnningInfoEx.RiskInfoKey(x) == riskKey);
                if (old != null)
                {
                    riskWarnningList.Remove(old);
                }

                riskWarnningList.Add(riskInfo);
                Console.WriteLine(riskInfo.FutuRiskContent);
            }

            // Called outside the lock, so ClientService work does not hold up GetRiskWarnning
            // readers.
            ClientService.GetInstance().SetRiskWarnning(riskInfo, push);
        }

        private void onApiConnectStatusChaned(ConnectStatus connectStatus)
        {
            // 连接断开，清除状态
            if (connectStatus.SysEffect == ConstDefine.SystemEffect.TRADE &&
                connectStatus.ApiStatus == ApiStatus.DisConnected)
            {
                // Only trade-system disconnects reset the flag; other systems and statuses leave
                // it as it is.
                this.userRiskInited[connectStatus.User] = false;
            }
        }


        /// <summary>
        /// Users with no entry count as not initialised.
        /// </summary>
        private bool isUserInited(UserBase user)
        {
            bool inited = false;
            if (this.userRiskInited.TryGetValue(user, out inited))
            {
                return inited;
            }

            return false;
        }

        private void workThread()
        {
            // No code here calls CompleteAdding, so this loop blocks when idle and never ends.
            foreach (var item in pendingRiskColl.GetConsumingEnumerable())
            {
                var riskInfo = item.RiskWarnningInfo;
                this.updateRiskWarnning(riskInfo, item.ActionType == RiskAcionType.Push ? true : false);
            }
        }


    }
}
