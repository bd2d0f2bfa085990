/*
 * Represents one task scheduled on the wheel timer. Its state moves once from initial to either
 * cancelled or expired through compare-and-set, so only one of Cancel and Expire can succeed.
 * Cancel queues the entry on the timer's cancelledTimeouts for later removal, and Expire hands
 * RunTask to the timer to run. The link fields and bucket belong to TimeoutBucket while the entry
 * sits in a slot.
 */
using System;
using System.Threading;
using App.Scheduling.Buckets;
using SELLAFEN;

namespace App.Scheduling.Wheel {
    internal sealed class WheelTimeout : SELLAFEN.Timeout {
        private const int STATE_INIT = 0;
        private const int STATE_CANCELLED = 1;
        private const int STATE_EXPIRED = 2;

        private volatile int state;
        internal readonly HashedWheelTimer timer;
        private readonly TimerTask task;
        internal readonly long deadline;
        /// <summary>
        /// TimeoutBucket.ExpireTimeouts lowers this on each pass, and the entry fires once it
        /// reaches zero or below.
        /// </summary>
        internal long remainingRounds;
        internal WheelTimeout next;
        internal WheelTimeout previous;
        internal TimeoutBucket bucket;

        internal WheelTimeout(HashedWheelTimer timer, TimerTask task, long deadline) {
            this.timer = timer;
            this.task = task;
            this.deadline = deadline;
        }

        internal int GetState() {
            return state;
        }

        public SELLAFEN.ITimer Timer {
            get { return timer; }
        }

        public TimerTask TimerTask {
            get { return task; }
        }

        public bool Expired {
            get { return state == STATE_EXPIRED; }
        }

        public bool Cancelled {
            get { return state == STATE_CANCELLED; }
        }

        private bool CompareAndSetState(int expected, int value) {
            return Interlocked.CompareExchange(ref state, value, expected) == expected;
        }

        public bool Cancel() {
            if (!CompareAndSetState(STATE_INIT, STATE_CANCELLED)) {
                return false;
            }
            timer.cancelledTimeouts.Enqueue(this);
            return true;
        }

        /// <summary>
        /// Either path lowers the pending count once: Unlink does it while the entry is still in a
        /// bucket, and otherwise it is done here directly.
        /// </summary>
        internal void RemoveFromBucket() {
            TimeoutBucket currentBucket = bucket;
            if (currentBucket != null) {
                currentBucket.Unlink(this);
                return;
            }
            timer.DecrementPendingCount();
        }

        public void Expire() {
            if (!CompareAndSetState(STATE_INIT, STATE_EXPIRED)) {
                return;
            }
            if (timer != null) {
                timer.Run(new System.Action(RunTask));
            }
        }

        private void RunTask() {
            task.Run(this);
        }
    }
}
