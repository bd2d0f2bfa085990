/*
 * Keeps one cached query action per user and action type, and runs queued fund, position and
 * combined-position queries on a single background thread. SetHFQrySignal decides which actions a
 * user needs. AddQryAction fetches each action through GetAction and queues it unless it is
 * already waiting. HoldFundQry dequeues the actions, calls DoWork and queues again any action that
 * returns false. The constructor creates the worker thread without starting it, so ThreadStart
 * must be called before queued queries run. A separate timer requests a system login query on its
 * own schedule.
 */
using System;
using System.Collections.Generic;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using System.Threading;
using Prironor.Common.Config;
using System.Collections.Concurrent;
using Prironor.Log;
using Prironor.Persistence;
using Prironor.Common.Constants;
using Prironor.Api.HQAPI;
using Prironor.Business.Core.Services.Detail;
using HSUCF.WPF.Core;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// 负责核心数据的管理和查询
    /// </summary>
    public class CoreDataService
    {
        #region 自动刷新

        public void CloseThread()
        {
        }

        public void ThreadStart()
        {
            try
            {
                // The worker spends most of its time in Thread.Sleep, so WaitSleepJoin is treated
                // like Running. Either state means the thread has already started and must not be
                // started again.
                if (thread.ThreadState != ThreadState.Running && thread.ThreadState != ThreadState.WaitSleepJoin)
                {
                    if (thread == null)
                    {
                        thread = new Thread(new ThreadStart(HoldFundQry));
                    }
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            catch { }

        }

        /// <summary>
        /// The first login query runs 30000 ms (30 s) after the instance is built, then every
        /// 300000 ms (5 min). It runs on a thread-pool thread, separate from the worker.
        /// </summary>
        private System.Threading.Timer timer = new System.Threading.Timer(obj =>
        {
            ClientService.GetInstance().QrySysLogin();
        }, null, 30000, 300000);
        private Thread thread;

        private bool IsRun
        {
            get;
            set;
        }

        public static CoreDataService GetCoreDataInstance()
        {
            return _instance;
        }
        /// <summary>
        /// Private, so the static _instance below is the only instance. IsRun is set before the
        /// thread exists, so the worker loop sees it as true from its first pass.
        /// </summary>
        private CoreDataService()
        {
            IsRun = true;
            thread = new Thread(new ThreadStart(HoldFundQry));
            UcfContext.EventAggregator.Subscribe(this);
        }
        /// <summary>
        /// Clearing IsRun makes HoldFundQry return the next time it dequeues an action. Disposing
        /// the timer stops further login queries.
        /// </summary>
        ~CoreDataService()
        {
            IsRun = false;
            CloseThread();
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
        }

        private int reTryNum = 3;
        private static CoreDataService _instance = new CoreDataService();
        private ConcurrentQueue<QryAction> QryQueue = new ConcurrentQueue<QryAction>();
        private ConcurrentDictionary<UserBase, int> QrySignal = new ConcurrentDictionary<UserBase, int>();
        private ConcurrentDictionary<UserBase, ConcurrentDictionary<ActionType, QryAction>> qryActionCache = new ConcurrentDictionary<UserBase, ConcurrentDictionary<ActionType, QryAction>>();
        /// <summary>
        /// Each pass handles at most the number of items counted at its start. For example, with 3
        /// queued actions where one fails, that action is queued again, the pass stops after 3
        /// dequeues and the thread sleeps 1000 ms before the retry. This keeps failed actions from
        /// being retried in a tight loop.
        /// </summary>
        private void HoldFundQry()
        {
            while (true)
            {
                QryAction action;
                int count = QryQueue.Count;
                int currentOffset = 0;
                while (QryQueue.TryDequeue(out action))
                {
                    // The action dequeued at this point is dropped without running.
                    if (!IsRun) return;
                    if (!action.DoWork())
                        QryQueue.Enqueue(action);
                    currentOffset++;
                    if (currentOffset == count)//避免队列频繁保存
                    {
                        break;
                    }
                    Thread.Sleep(1);
                }

                Thread.Sleep(1000);
            }
        }
        /// <summary>
        /// Each user gets an inner dictionary on first use. Later calls for the same user and type
        /// return the same action object, so its free flag and failure count carry over between
        /// signals.
        /// </summary>
        private QryAction GetAction(UserBase user, ActionType actionType)
        {
            QryAction action;
            ConcurrentDictionary<ActionType, QryAction> actionCache;
            if (qryActionCache.TryGetValue(user, out actionCache))
            {
                if (actionCache.TryGetValue(actionType, out action))
                {
                    return action;
                }
                else
                {
                    action = createAction(user, actionType);
                    actionCache.TryAdd(actionType, action);
                }
            }
            else
            {
                action = createAction(user, actionType);
                actionCache = new ConcurrentDictionary<ActionType, QryAction>();
                actionCache.TryAdd(actionType, action);
                qryActionCache.TryAdd(user, actionCache);
            }

            return action;
        }
        /// <summary>
        /// Any action type other than Fund, Position or CombHold yields null.
        /// </summary>
        private QryAction createAction(UserBase user, ActionType actionType)
        {
            switch (actionType)
            {
                case ActionType.Fund:
                    return new QryFundAction(user);
                case ActionType.Position:
                    return new QryPositionAction(user);
                case ActionType.CombHold:
                    return new QryCombPositionAction(user);
            }
            return null;
        }
        /// <summary>
        /// Users marked IsTradeCalc get their combined positions queried only: the trade calculation
        /// keeps their positions and funds, and takes the combined ones from this query. Fund queries
        /// are queued only when real-time fund calculation is on or the trigger is the timer.
        /// </summary>
        internal void SetHFQrySignal(UserBase user, RefreshTriggerFlag flag = RefreshTriggerFlag.TradeTrigger)
        {
            if (user.IsTradeCalc)
            {
                AddQryAction(user, ActionType.CombHold);
                return;
            }
            try
            {
                AddQryAction(user, ActionType.Position);
                AddQryAction(user, ActionType.CombHold);
                if (ConfigManager.GetInstance().BizConfig.FundRealTimeCalc || flag == RefreshTriggerFlag.TimerTrigger)
                {
                    AddQryAction(user, ActionType.Fund);

                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysInfo(ex.Message);
            }
        }
        /// <summary>
        /// Locks on the action itself, the same lock DoWork takes when it sets free. A free action
        /// is reset, which marks it busy and clears its failures, and is then queued. An action
        /// that is already queued only has its failure count cleared, so it is never queued twice,
        /// and its pending run serves the new request with a full set of retries.
        /// </summary>
        private void AddQryAction(UserBase user, ActionType type)
        {
            QryAction action = GetAction(user, type);
            lock (action)
            {
                if (action.IsFree())
                {
                    action.Reset();
                    QryQueue.Enqueue(action);
                }
                else
                {
                    action.Reset();
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Holds the free flag shared with CoreDataService. Free means the action is not in the queue.
    /// Reset marks it busy, and a finished DoWork marks it free again.
    /// </summary>
    class QryAction
    {
        protected const int TryNum = 3;
        protected int failedNum = 0;
        public UserBase User { get; set; }
        public void Reset()
        {
            free = false;
            failedNum = 0;
        }

        public bool IsFree()
        {
            return this.free;
        }
        protected bool free = true;
        public virtual bool DoWork()
        {
            return false;
        }
    }
    class QryFundAction : QryAction
    {
        private ReqQryField req;
        public QryFundAction(UserBase user)
        {
            this.User = user;
            req = new ReqQryField()
            {
                QueryMode = '1',
                RequestNum = 500,
            };
        }
        /// <summary>
        /// Returns true when the query succeeds or when failures reach TryNum. Returning false
        /// makes the worker queue the action again. Trace: two failures return false twice. The
        /// third failure sets failedNum to 3, returns true and gives up, and the action becomes
        /// free for the next signal.
        /// </summary>
        public override bool DoWork()
        {
            bool success = false;
            if (ClientService.GetInstance().QryFunds(req, User) != ErrorCodeType.Success)
            {
                failedNum++;
                success = failedNum == TryNum;
            }
            else
            {
                success = true;
            }
            if (success)
            {
                // Taken under the lock AddQryAction uses, so the free flag cannot change between
                // its check and its reset.
                lock (this)
                {
                    free = true;
                }
            }
            return success;
        }
    }
    class QryPositionAction : QryAction
    {
        ReqQryField req;
        public QryPositionAction(UserBase user)
        {
            this.User = user;
            req = new ReqQryField()
            {
                QueryMode = '1',
                RequestNum = 500,
            };
        }
        /// <summary>
        /// Uses the same retry rule as the fund query: requeued until it succeeds or fails TryNum
        /// times.
        /// </summary>
        public override bool DoWork()
        {
            bool success = false;
            if (ClientService.GetInstance().QryHold(req, User) != ErrorCodeType.Success)
            {
                failedNum++;
                success = failedNum == TryNum;
            }
            else
            {
                success = true;
            }
            if (success)
            {
                lock (this)
                {
                    free = true;
                }
            }
            return success;
        }
    }
    class QryCombPositionAction : QryAction
    {
        ReqCombHold req;
        public QryCombPositionAction(UserBase user)
        {
            this.User = user;
            req = new ReqCombHold();
        }
        /// <summary>
        /// Uses the same retry and release rule as the position and fund actions.
        /// </summary>
        public override bool DoWork()
        {
            bool success = false;
            if (ClientService.GetInstance().ReqQryHoldComb(req) != ErrorCodeType.Success)
            {
                failedNum++;
                success = failedNum == TryNum;
            }
            else
            {
                success = true;
            }
            if (success)
            {
                lock (this)
                {
                    free = true;
                }
            }
            return success;
        }
    }
}
