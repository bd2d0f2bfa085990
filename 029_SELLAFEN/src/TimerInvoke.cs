/*
 * Runs actions at chosen times along two paths. Actions keyed by an absolute DateTime go into a
 * sorted list that a dedicated thread polls, while relative TimeSpan actions go to a
 * HashedWheelTimer. Both paths run their work on one SmartThreadPool, which the constructor
 * creates suspended and starts only after handing it to the wheel timer.
 */
using Amib.Threading;
using App.Scheduling.Ordering;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace SELLAFEN {
    public partial class TimerInvoke {
        /// <summary>
        /// Sorted by due time and guarded by the static locker. DateTimeComparer never reports two
        /// times as equal, so several actions may share one time.
        /// </summary>
        private readonly SortedList<DateTime, ActionObject> actionData;
        private object dataLock;
        private AutoResetEvent signal;
        private bool exitFlag;
        private SmartThreadPool poolWorkerthread;
        private HashedWheelTimer timer;

        public TimerInvoke(int minWorkerThreads = 5, int maxWorkerThreads = 50) {
            dataLock = new object();

            //初始化反射超时提醒
            timer = new HashedWheelTimer(TimeSpan.FromMilliseconds(10), 100, 0);
            actionData = new SortedList<DateTime, ActionObject>(new DateTimeComparer());
            signal = new AutoResetEvent(false);
            Init();

            //初始化执行线程池
            STPStartInfo stpStartInfo = new STPStartInfo();
            stpStartInfo.AsReadOnly();
            stpStartInfo.ThreadPoolName = "timeInvoke thread pool";
            stpStartInfo.CallToPostExecute = CallToPostExecute.Always;
            stpStartInfo.DisposeOfStateObjects = false;
            stpStartInfo.IdleTimeout = 300;  //in milliseconds
            stpStartInfo.MaxWorkerThreads = maxWorkerThreads;
            stpStartInfo.FillStateWithArgs = true;
            stpStartInfo.MinWorkerThreads = minWorkerThreads;
            stpStartInfo.StartSuspended = true;
            this.poolWorkerthread = new SmartThreadPool(stpStartInfo);

            //要为自动发送超时反射请求的timer组合线程池，不然线程池空了的话执行快速操作无法执行
            timer.ThreadPool = poolWorkerthread;

            poolWorkerthread.Start();
        }

        /// <summary>
        /// Wraps a parameterless action with paraCount 0 so that the polling thread picks
        /// actionWithoutParam. lockTaken becomes true only once the spin lock is held, so the
        /// finally block releases the lock only in that case.
        /// </summary>
        public void AddAction(DateTime time, Amib.Threading.Action action, String flag = null, String test = null) {
            ActionObject actionObject = new ActionObject();
            actionObject.actionWithoutParam = action;
            actionObject.paraCount = 0;
            actionObject.flag = flag;
            Stopwatch s = new Stopwatch();
            s.Start();
            bool lockTaken = false;
            try {
                locker.Enter(ref lockTaken);
                actionData.Add(time, actionObject);
                s.Stop();
            } finally {
                if (lockTaken) locker.Exit();
            }
            // Set after the lock is released, which wakes the polling thread early instead of
            // letting it finish a wait of up to 30 ms.
            signal.Set();
        }
    }

    /// <summary>
    /// paraCount decides which single delegate field the polling thread invokes, and the other
    /// delegate fields stay null.
    /// </summary>
    public class ActionObject {
        public int paraCount;
        public Amib.Threading.Action actionWithoutParam;
        public String flag;

        public Action<object> actionWithOneParam;

        public Amib.Threading.Action<object, object> actionWithTwoParam;

        public Amib.Threading.Action<object, object, object> actionWithThreeParam;

        public Amib.Threading.Action<object, object, object, object> actionWithFourParam;
    }
}
