namespace SELLAFEN
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Handle for a scheduled task that exposes its timer, its task, whether it has expired or been
    /// cancelled, and a Cancel call.
    /// </summary>
    public interface Timeout
    {
        ITimer Timer { get; }
        TimerTask TimerTask { get; }
        bool Expired { get; }
        bool Cancelled { get; }
        bool Cancel();
    }
}
