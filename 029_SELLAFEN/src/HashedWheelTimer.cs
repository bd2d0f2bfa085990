using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Amib.Threading;
using App.Scheduling.Buckets;
using App.Scheduling.Wheel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace SELLAFEN
{
    public class HashedWheelTimer : ITimer
    {

        #region Fields
        private volatile int workerState;
        private readonly long tickDuration;
        private readonly TimeoutBucket[] wheel;
        private readonly int mask;

        /// <summary>
        /// 触发这个定时器的锁
        /// </summary>
        private readonly ManualResetEvent startTimeInitialized = new ManualResetEvent(false);
        private readonly ConcurrentQueue<WheelTimeout> timeouts = new ConcurrentQueue<WheelTimeout>();
        internal readonly ConcurrentQueue<WheelTimeout> cancelledTimeouts = new ConcurrentQueue<WheelTimeout>();
        private readonly long maxPendingTimeouts;

        /// <summary>
        /// 定时器运行的线程
        /// </summary>
        private readonly Thread workerThread;

        public const int WORKER_STATE_INIT = 0;
        public const int WORKER_STATE_STARTED = 1;
        public const int WORKER_STATE_SHUTDOWN = 2;
        

        private SmartThreadPool _threadPool;
        #endregion

        public SmartThreadPool ThreadPool
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get { return _threadPool; }
            [MethodImpl(MethodImplOptions.NoInlining)]set { _threadPool = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private long DateTimeToTimestamp()
        {
            return DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond - startTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal long DecrementPendingCount()
        {
            return Interlocked.Decrement(ref pendingTimeouts);
        }

        private readonly long startTime;

        private long cycleTime;
        private long pendingTimeouts;
        private readonly ISet<Timeout> unprocessedTimeouts= new HashSet<Timeout>();
        private long ticksElapsed;
        
        /// <summary>
        /// Initializes a new instance of
        /// <see cref="HashedWheelTimer"/>
        /// </summary>
        /// <param name="tickDuration">TIck duration.</param><param name="ticksPerWheel">Ticks per wheel.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HashedWheelTimer(TimeSpan tickDuration, int ticksPerWheel, long maxPendingTimeouts)
        {
              

            // Fractional spans such as 0.5 ms pass this check; they are raised to one
            // millisecond below.
            if (tickDuration.TotalMilliseconds <= 0)
            {
                throw new ArgumentOutOfRangeException("tickDuration", "must be greater than 0");
            }

            if (ticksPerWheel <= 0)
            {
                throw new ArgumentOutOfRangeException("ticksPerWheel", "must be greater than 0");
            }

            // Normalize ticksPerWheel to power of two and initialize the wheel.
            this.wheel = CreateWheel(ticksPerWheel);
            // The wheel length is a power of two, so "& mask" equals "% wheel.Length". For
            // example, with 64 buckets the mask is 63 and 130 & 63 = 2.
            this.mask = this.wheel.Length - 1;

            // Convert tickDuration to milliseconds.
            this.tickDuration = Math.Max(1L, (long)tickDuration.TotalMilliseconds);

            // This keeps tickDuration * wheel.Length below long.MaxValue.
            if (this.tickDuration >= long.MaxValue / wheel.Length)
            {
                throw new ArgumentOutOfRangeException("tickDuration", string.Format("tickDuration: {0} (expected: 0 < tickDuration in millisecond < {1}", tickDuration, long.MaxValue/wheel.Length));
            }

            this.workerThread = new Thread(this.Worker);
            this.maxPendingTimeouts = maxPendingTimeouts;

            startTime = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;

        }

        private static TimeoutBucket[] CreateWheel(int ticksPerWheel)
        {
            if (ticksPerWheel <= 0)
            {
                throw new ArgumentOutOfRangeException("ticksPerWheel", "ticksPerWheel needs to be larger than zero but was {0}");
            }
            // The limit is 2^30. One more doubling in Normalize would overflow int.
            if (ticksPerWheel > 1073741824)
            {
                throw new ArgumentOutOfRangeException("ticksPerWheel", "ticksPerWheel should be less than 1073741824");
            }

            ticksPerWheel = Normalize(ticksPerWheel);
            var wheel = new TimeoutBucket[ticksPerWheel];
            for (var i = 0; i < wheel.Length; i++)
            {
                wheel[i] = new TimeoutBucket();
            }
            return wheel;
        }

        /// <summary>
        /// Rounds up to the next power of two, for example 60 becomes 64 and 64 stays 64.
        /// </summary>
        private static int Normalize(int ticksPerWheel)
        {
            var normalizedTicksPerWheel = 1;
            while (normalizedTicksPerWheel < ticksPerWheel)
            {
                normalizedTicksPerWheel <<= 1;
            }
            return normalizedTicksPerWheel;
        }

        /// <summary>
        /// Worker this instance.
        /// </summary>
        private void Start()
        {
            switch (this.workerState)
            {
                case WORKER_STATE_INIT:
                    if (Interlocked.CompareExchange(ref this.workerState, WORKER_STATE_STARTED, WORKER_STATE_INIT) == WORKER_STATE_INIT)
                    {
                        this.workerThread.Start();
                    }
                    break;
                case WORKER_STATE_STARTED:
                    break;
                case WORKER_STATE_SHUTDOWN:
                    return;
                default:
                    throw new InvalidOperationException("Invalid WorkerState");
            }

            // Wait until the startTime is initialized by the worker.
            while (this.cycleTime == 0)
            {
                try
                {
                    this.startTimeInitialized.WaitOne(5000);
                }
                catch
                {
                }
            }


        }


        #region ITimer implementation

        /// <summary>
        /// News the timeout.
        /// </summary>
        /// <returns>The timeout.</returns>
        /// <param name="task">Task.</param>
        /// <param name="span">Delay.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Timeout NewTimeout(TimerTask task, TimeSpan span)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }
            if (workerState == WORKER_STATE_SHUTDOWN)
            {
                return null;
            }           

            // The count is raised before the limit check and lowered again on rejection, so
            // concurrent callers cannot both slip past the limit. A maxPendingTimeouts of 0 or
            // less means no limit.
            var pendingTimeoutsCount = Interlocked.Increment(ref this.pendingTimeouts);
            if (this.maxPendingTimeouts > 0 && pendingTimeoutsCount > this.maxPendingTimeouts)
            {
                Interlocked.Decrement(ref this.pendingTimeouts);
                throw new InvalidOperationException(string.Format("Number of pending timeouts ({0}) is greater than or equal to maximum allowed pending timeouts ({1})", pendingTimeoutsCount, this.maxPendingTimeouts));
            }

            Start();

            // Add the timeout to the timeout queue which will be processed on the next tick.
            // During processing all the queued HashedWheelTimeouts will be added to the correct HashedWheelBucket.
            var deadline = this.DateTimeToTimestamp() + (long)span.TotalMilliseconds - this.cycleTime;

            // Guard against overflow.
            if (span.TotalMilliseconds > 0 && deadline < 0)
            {
                deadline = long.MaxValue;
            }

            var timeout = new WheelTimeout(this, task, deadline);

            // Only the worker moves queued timeouts into buckets, so callers never touch the
            // wheel.
            timeouts.Enqueue(timeout);

            return timeout;
        }

        /// <summary>
        /// Stop this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ISet<Timeout> Stop()
        {
            // Only the caller that moves the state from STARTED to SHUTDOWN joins the worker and
            // gets the leftover timeouts.
            if (Interlocked.CompareExchange(ref this.workerState, WORKER_STATE_SHUTDOWN, WORKER_STATE_STARTED) != WORKER_STATE_STARTED)
            {
                // workerState can be initialized to 0 or WORKER_STATE_SHUTDOWN on creation as well as
                // it can be set SHUTDOWN in the method.  If the previous state was not WORKER_STATE_STARTED
                // we just return an empty HashSet indicating that no Timeout needed to be cancelled.
                // If shutting down is managed externally then the returned value will be meaningless.
                return new HashSet<Timeout>();
            }

            try
            {                
                // The worker fills unprocessedTimeouts before it exits, so the set is read only
                // after the join.
                while (this.workerThread.IsAlive)
                {
                        this.workerThread.Join(1000);
                }
            }
            catch
            {
            }
            return this.unprocessedTimeouts;
        }

        #endregion

        #region IRunnable implementation

        /// <summary>
        /// Worker this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Worker()
        {


            this.cycleTime = this.DateTimeToTimestamp();
            if (this.cycleTime == 0)
            {
                // 0 - is used to indicate worker halt. To avoid confusion set time to 1 at start.
                // It will be enough to wait for 1 ms before starting.
                this.cycleTime = 1;
            }

            this.startTimeInitialized.Set();

            do
            {
                // A deadline of zero or less skips the tick, and ticksElapsed does not advance.
                var deadline = this.WaitTillForNextTick();
                if (deadline > 0)
                {
                    // The bucket index is taken before the transfer so that overdue timeouts,
                    // which TransferTimeoutsToBuckets puts in the current bucket, expire on this
                    // same tick.
                    var idx = (int)(this.ticksElapsed & this.mask);
                    // Cancelled timeouts are removed before expiry so that they are not run.
                    this.ProcessCancelledTasks();
                    var bucket = this.wheel[idx];
                    this.TransferTimeoutsToBuckets();
                    bucket.ExpireTimeouts(deadline);
                    this.ticksElapsed++;
                }
            } while (this.workerState == WORKER_STATE_STARTED);

            // Fill the unprocessedTimeouts so we can return them from stop() method.
            foreach (var bucket in this.wheel)
            {
                bucket.CollectExpired(this.unprocessedTimeouts);
            }

            while (true)
            {
                WheelTimeout timer;

                if (!this.timeouts.TryDequeue(out timer) || timer == null)
                {
                    break;
                }
                if (!timer.Cancelled)
                {
                    this.unprocessedTimeouts.Add(timer);
                }
            }

            // Clears cancellations that arrived during shutdown.
            this.ProcessCancelledTasks();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TransferTimeoutsToBuckets()
        {
            // transfer only max. 100000 timeouts per tick to prevent a thread to stale the workerThread when it just
            // adds new timeouts in a loop.
            for (var i = 0; i < 100000; i++)
            {
                WheelTimeout timeout;
                if (!this.timeouts.TryDequeue(out timeout) || timeout == null)
                {
                    // all processed
                    break;
                }
                if (timeout.GetState() == 1)
                {
                    // Was cancelled in the meantime.
                    continue;
                }

                // With tickDuration = 100 and a 512-slot wheel, a deadline of 120000 gives
                // calculated = 1200. At ticksElapsed = 10 that means remainingRounds = (1200 - 10)
                // / 512 = 2, and the index is 1200 & 511 = 176.
                var calculated = timeout.deadline / this.tickDuration;
                timeout.remainingRounds = (calculated - this.ticksElapsed) / this.wheel.Length;

                // Math.Max puts a deadline that is already past into the current tick's bucket
                // instead of a slot the wheel has already passed.
                var stopIndex = (int)(Math.Max(calculated, this.ticksElapsed) & this.mask);
                var bucket = this.wheel[stopIndex];
                bucket.Add(timeout);
            }
        }

        /// <summary>
        /// Processes the cancelled tasks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessCancelledTasks()
        {
            while (true)
            {
                WheelTimeout timeout;
                if (!this.cancelledTimeouts.TryDequeue(out timeout) || timeout == null)
                {
                    // all processed
                    break;
                }
                try
                {
                    // A failure while removing one timeout is swallowed so that the rest of the
                    // queue is still drained.
                    timeout.RemoveFromBucket();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Waits for next tick.
        /// </summary>
        /// <returns>The for next tick.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private long WaitTillForNextTick()
        {
            // Ticks are aligned to the worker start, so tick n ends at tickDuration * n ms. For
            // example, with 100 ms ticks and 4 elapsed, the next deadline is 500.
            var deadline = this.tickDuration * (this.ticksElapsed + 1);

            while (true)
            {
                var currentTime = this.DateTimeToTimestamp() - this.cycleTime;

                // The extra 1 ms makes sure the sleep ends at or after the deadline. For example,
                // a deadline of 500 and currentTime 480 gives a sleep of 21.
                var sleepTime = (int)Math.Truncate((decimal)(deadline - currentTime) + decimal.One);


                if (Math.Sign(sleepTime) <= 0)
                {
                    if (currentTime == long.MaxValue)
                    {
                        return -1 * long.MaxValue;
                    }
                    else
                    {

                        // The actual time is returned, not the tick deadline, so a late wake-up
                        // still expires everything that is due by now.
                        return currentTime;
                    }
                }

                Thread.Sleep(sleepTime);


            }
        }

        #endregion




        /// <summary>
        /// Delay the specified task and milliseconds.
        /// </summary>
        /// <returns>The delay.</returns>
        /// <param name="milliseconds">Milliseconds.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimedAwaiter Delay(long milliseconds)
        {
            var awaiter = new TimedAwaiter();
            NewTimeout(awaiter, TimeSpan.FromMilliseconds(milliseconds));
            return awaiter;
        }

        /// <summary>
        /// Run the specified action.
        /// </summary>
        /// <param name="action">Action.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Run(System.Action action)
        {
            // Without a SmartThreadPool the action runs as a Task on the default scheduler.
            if (ThreadPool == null)
            {
                Task.Factory.StartNew(action);
            }
            else
            {

                ThreadPool.QueueWorkItem(() => action(), WorkItemPriority.Normal);
            }
        }
    }
}
