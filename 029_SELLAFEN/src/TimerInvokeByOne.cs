/*
 * Adds the scheduling entry points beyond the parameterless one. AddIntervalAction and
 * AddOneTimeAction hand tasks to the wheel timer and return handles. The AddAction overloads for
 * one to four parameters store an ActionObject in the sorted list under the shared spin lock and
 * signal the polling thread. StopActions removes queued DateTime entries by flag and does not
 * reach anything given to the wheel timer.
 */
using System;
using System.Linq;
using System.Threading;
using Amib.Threading;
using System.Diagnostics;

namespace SELLAFEN {
    public partial class TimerInvoke {
        /// <summary>
        /// Static, so every TimerInvoke instance shares this one lock over its own actionData.
        /// </summary>
        private static SpinLock locker;

        public IntervalTask AddIntervalAction(TimeSpan time, Amib.Threading.Action action) {
            ActionObject actionObject = new ActionObject();
            actionObject.actionWithoutParam = action;
            actionObject.paraCount = 0;

            IntervalTask task = new IntervalTask();
            task.ActionObject = actionObject;
            task.span = time;

            // The handle returned by the wheel timer is kept on the task as timeM, and the task
            // itself is what the caller gets back.
            Timeout timeout = timer.NewTimeout(task, time);
            task.timeM = timeout;
            return task;
        }

        public Timeout AddOneTimeAction(TimeSpan time, Action<Object> action, String flag = null) {

            ActionObject actionObject = new ActionObject();
            actionObject.actionWithOneParam = action;
            actionObject.paraCount = 1;
            actionObject.flag = flag;

            TimeRunOnlyOnOneThread timerTask = new TimeRunOnlyOnOneThread();
            timerTask.ActionObject = actionObject;
            // The returned Timeout can be cancelled, and Cancel returns false once the entry has
            // already expired or been cancelled.
            return timer.NewTimeout(timerTask, time);
        }
        
        /// <summary>
        /// Follows the same pattern as the parameterless overload, and paraCount 1 makes the
        /// polling thread pass a single null argument.
        /// </summary>
        public void AddAction(DateTime time, Action<Object> action, String flag = null) {
            ActionObject actionObject = new ActionObject();
            actionObject.actionWithOneParam = action;
            actionObject.paraCount = 1;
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

            signal.Set();
        }

        /// <summary>
        /// With paraCount 2, the polling thread calls actionWithTwoParam with two null arguments.
        /// </summary>
        public void AddAction(DateTime time, Amib.Threading.Action<object, object> action, String flag = null) {
            ActionObject actionObject = new ActionObject();
            actionObject.actionWithTwoParam = action;
            actionObject.paraCount = 2;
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

            signal.Set();
        }

        public void AddAction(DateTime time, Amib.Threading.Action<object, object, object> action, String flag = null) {
            ActionObject actionObject = new ActionObject();
            actionObject.actionWithThreeParam = action;
            actionObject.paraCount = 3;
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

            signal.Set();
        }

        /// <summary>
        /// With paraCount 4, the polling thread calls actionWithFourParam with four null arguments.
        /// </summary>
        public void AddAction(DateTime time, Amib.Threading.Action<object, object, object, object> action, String flag = null) {
            ActionObject actionObject = new ActionObject();
            actionObject.actionWithFourParam = action;
            actionObject.paraCount = 4;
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
            signal.Set();
        }

        /// <summary>
        /// Walks from the last index down so that RemoveAt does not shift entries not yet visited.
        /// Entries with a null flag never match, and a null argument matches nothing. For example,
        /// flags a, b, a with "a" removes index 2, then index 0, and returns 2. Removal goes by
        /// index because the comparer never finds an equal key.
        /// </summary>
        public int StopActions(String flag) {
            int count = 0;
            Stopwatch s = new Stopwatch();
            s.Start();
            bool lockTaken = false;
            try {
                locker.Enter(ref lockTaken);
                int prevActionDataCount = actionData.Count;
                for (int i = actionData.Count - 1; i >= 0; i--) {
                    // ElementAt enumerates the list from the start on each call.
                    ActionObject actionObject = actionData.ElementAt(i).Value;
                    if (actionObject.flag != null && actionObject.flag.Equals(flag)) {
                        actionData.RemoveAt(i);
                        if (prevActionDataCount == actionData.Count) {
                            SELLAFENUserContext.Logger.LogDebug("removeActiveOrder" + " removedElem:");
                        }
                        count++;
                    }
                }
                return count;
            } finally {
                if (lockTaken) locker.Exit();
            }
        }
    }
}
