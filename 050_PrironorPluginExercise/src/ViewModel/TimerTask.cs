/*
 * Wraps a DispatcherTimer that fires once a second and calls a caller-supplied action with a
 * repeating 1, 2, 0 phase. Because it uses a DispatcherTimer, the action runs on the dispatcher
 * thread of the thread that created it. Start resets the count, and SetTask can replace the action
 * at any time.
 */
using System;
using System.Windows.Threading;

namespace Prironor.Plugin.Exercise.ViewModel
{
    /// <summary>
    /// 计时器任务
    /// </summary>
    public class TimerTask
    {
        int timeCount;
        DispatcherTimer timer;
        Action<int> action;

        public TimerTask()
        {
            timeCount = 0;
            timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
            timer.Tick += timer_Tick;
        }

        /// <summary>
        /// 开启计时
        /// </summary>
        public void Start()
        {
            this.timeCount = 0;
            // Stopping before starting restarts the one-second interval, so the first tick after
            // Start always comes a full second later.
            this.timer.Stop();
            this.timer.Start();
        }

        /// <summary>
        /// 停止计时
        /// </summary>
        public void Stop()
        {
            this.timer.Stop();
        }

        /// <summary>
        /// 设置计时器任务
        /// </summary>
        public void SetTask(Action<int> action)
        {
            this.action = action;
        }

        /// <summary>
        /// 计时器处理程序
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            this.timeCount++;
            // The count modulo 3 gives ticks 1, 2, 3, 4 the values 1, 2, 0, 1. If no action is
            // set, ticks only advance the count.
            this.action?.Invoke(timeCount % 3);
        }
    }
}
