using System;

namespace Prironor.Plugin.Trade.Common
{
    /// <summary>
    /// A cancellable pending operation.
    /// </summary>
    public interface IOperationCall
    {
        /// <summary>
        /// 取消操作
        /// </summary>
        void Cancel();
    }

    /// <summary>
    /// A disposable timer with change, pause and immediate-run controls.
    /// </summary>
    public interface IOperationTimer : IDisposable
    {
        /// <summary>
        /// 立即执行
        /// </summary>
        void Active();

        /// <summary>
        /// 改变时间
        /// </summary>
        /// <param name="dueTime"></param>
        /// <param name="period"></param>
        void Change(int dueTime, int period);

        /// <summary>
        /// 暂停
        /// </summary>
        void Pause();

        /// <summary>
        /// 提醒一次，会立即执行
        /// </summary>
        /// <param name="dueTime"></param>
        void Notify(int dueTime);

        /// <summary>
        /// 重置提示
        /// </summary>
        void ResetNotify();
    }
}
