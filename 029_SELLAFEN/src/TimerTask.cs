namespace SELLAFEN
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Work that a timer runs, receiving the Timeout handle that scheduled it.
    /// </summary>
    public interface TimerTask
    {
        void Run(Timeout timeout);
    }
}
