/*
 * Drives the DateTime path: Init clears exitFlag and starts a background, highest-priority thread
 * that loops in fetchInfoFromData. Each pass takes the spin lock and looks at the earliest entry.
 * It then either chooses how long to wait or removes the entry and queues its delegate on the
 * pool. StopAction ends the loop at its next check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SELLAFEN {
    public partial class TimerInvoke {
        public void Init() {
            //stopFlag线程取消
            exitFlag = false;
            run();
        }

        private void run() {
            ThreadStart start = new ThreadStart(fetchInfoFromData);
            Thread thsend = new Thread(start);
            thsend.IsBackground = true;
            thsend.Priority = ThreadPriority.Highest;
            thsend.Start();
        }

        public void StopAction() {
            exitFlag = true;
        }

        private void fetchInfoFromData() {
            TimeSpan sleepFor = TimeSpan.FromSeconds(0);

            while (!exitFlag) {
                // There is no wait on the first pass or right after a dispatch, since sleepFor is
                // then zero or negative, so due entries drain back to back.
                if (sleepFor.TotalMilliseconds > 0) {
                    signal.WaitOne(sleepFor);
                }
                bool lockTaken = false;
                try {
                    locker.Enter(ref lockTaken);

                    if (actionData.Count == 0) {
                        sleepFor = TimeSpan.FromMilliseconds(30);
                        // continue still runs the finally block, so the lock is released before
                        // the next wait.
                        continue;
                    }

                    DateTime now = DateTime.Now;
                    KeyValuePair<DateTime, ActionObject> nextent = actionData.FirstOrDefault();
                    sleepFor = nextent.Key - now;
                    if (sleepFor.TotalMilliseconds > 0) {
                        // The wait is capped at 30 ms so the list is rechecked regularly. An entry
                        // due in 12 ms means a 12 ms wait, while one due in 2 s means a 30 ms wait
                        // and another look.
                        sleepFor = TimeSpan.FromMilliseconds(Math.Min(30, sleepFor.TotalMilliseconds));
                        continue;
                    }

                    ActionObject action = nextent.Value;
                    actionData.RemoveAt(0);
                    // Queuing happens while the spin lock is held. Every argument passed is null,
                    // and an entry with any other paraCount is dropped without running.
                    switch (action.paraCount) {
                        case 0:
                            poolWorkerthread.QueueWorkItem(action.actionWithoutParam);
                            break;
                        case 1:
                            poolWorkerthread.QueueWorkItem(action.actionWithOneParam, null);
                            break;
                        case 2:
                            poolWorkerthread.QueueWorkItem(action.actionWithTwoParam, null, null);
                            break;
                        case 3:
                            poolWorkerthread.QueueWorkItem(action.actionWithThreeParam, null, null, null);
                            break;
                        case 4:
                            poolWorkerthread.QueueWorkItem(action.actionWithFourParam, null, null, null, null);
                            break;
                        default:
                            break;
                    }
                } finally {
                    if (lockTaken) locker.Exit();
                }
            }
        }
    }
}

namespace App.Scheduling.Ordering {
    /// <summary>
    /// Returns 1 for equal times and never 0, so SortedList.Add never throws a duplicate-key error.
    /// Key lookup never finds a match either, so entries leave only by index.
    /// </summary>
    internal class DateTimeComparer : IComparer<DateTime> {
        public int Compare(DateTime x, DateTime y) {
            if (x < y) {
                return -1;
            } else {
                return 1;
            }
        }
    }
}
