using System.Runtime.CompilerServices;
using System.Threading;

namespace SELLAFEN
{
    /// <summary>
    /// Timed awaiter.
    /// </summary>
    public sealed class TimedAwaiter : TimerTask
    {
        /// <summary>
        /// Gets a value indicating whether this <see cref="SELLAFEN.TimedAwaiter"/> is completed.
        /// </summary>
        /// <value><c>true</c> if this instance is completed; otherwise, <c>false</c>.</value>
        public bool IsCompleted { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }
        private System.Action continuation;

        /// <summary>
        /// Raises the completed event.
        /// </summary>
        /// <param name="continuation">Continuation.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCompleted(System.Action continuation)
        {
            // The continuation is stored before IsCompleted is checked, so a Run that finishes in
            // between is still seen.
            Interlocked.Exchange(ref this.continuation, continuation);
            if (this.IsCompleted)
            {      
                // Exchange clears the field, so only one of OnCompleted and Run invokes the
                // continuation, and it is invoked at most once.
                Interlocked.Exchange(ref this.continuation, null)?.Invoke();
            }
        }

        /// <summary>
        /// Run the specified Timeout.
        /// </summary>
        /// <param name="timeout">Timeout.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Run(Timeout timeout)
        {
            this.IsCompleted = true;
            // The continuation runs on the thread that calls Run.
            Interlocked.Exchange(ref this.continuation, null)?.Invoke();
        }

        /// <summary>
        /// Gets the awaiter.
        /// </summary>
        /// <returns>The awaiter.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimedAwaiter GetAwaiter() => this;

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <returns>The result.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetResult() => null;


    }
}
