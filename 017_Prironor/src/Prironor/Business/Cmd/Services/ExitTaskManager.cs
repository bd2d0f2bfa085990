using System.Collections.Concurrent;

namespace Prironor.Business.Cmd.Services
{
    /// <summary>
    /// Outcome of an exit task's work.
    /// </summary>
    public enum WorkResult
    {
        Executing,
        Completed,
        Failed
    }

    /// <summary>
    /// Work that must run before the program exits (e.g. withdrawing running local commands).
    /// </summary>
    public interface ITask
    {
        string GetTaskName();

        WorkResult Work(ref string msg);
    }

    /// <summary>
    /// Registry of exit tasks and of the last result each one reported.
    /// </summary>
    public class ExitTaskManager
    {
        private static ExitTaskManager instance = new ExitTaskManager();

        public static ExitTaskManager GetInstance()
        {
            return instance;
        }

        private readonly ConcurrentDictionary<ITask, WorkResult> tasks = new ConcurrentDictionary<ITask, WorkResult>();

        public void AddTask(ITask task)
        {
            tasks.TryAdd(task, WorkResult.Executing);
        }

        /// <summary>
        /// A task that answered Executing from Work reports here when it has finished.
        /// </summary>
        public void Notify(ITask task, WorkResult result, string msg)
        {
            tasks[task] = result;
        }
    }
}
