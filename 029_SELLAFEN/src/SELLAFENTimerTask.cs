/*
 * Two TimerTask implementations that call an ActionObject's delegate, choosing it by paraCount and
 * passing null for every argument. IntervalTask schedules itself again on the same timer after
 * each run until Expired is called, and it logs exceptions so a failing action does not end the
 * cycle. TimeRunOnlyOnOneThread runs the action once and lets exceptions propagate. Expired
 * cancels through timeM, so timeM must be assigned before Expired is called.
 */
using HSUCF.Log;

namespace SELLAFEN
{
    public sealed class IntervalTask : TimerTask
    {
        /// <summary>
        /// 时间间隔
        /// </summary>
        public System.TimeSpan span { get; set; }

        /// <summary>
        /// 方法
        /// </summary>
        public ActionObject ActionObject { get; set; }

        /// <summary>
        /// 是否循环执行
        /// </summary>
        private bool isCircle = true;

        /// <summary>
        /// Holds the pending timeout; each run replaces it with the newly scheduled one, so Expired
        /// cancels the latest run.
        /// </summary>
        public Timeout timeM { private get; set; }
        

        /// <summary>
        /// 配置停止
        /// </summary>
        public void Expired()
        {
            // Clearing the flag first also stops a run already in progress from scheduling another
            // one in its finally block.
            isCircle = false;
            timeM.Cancel();
        }

        public void Run(Timeout timeout)
        {
            try
            {
                // A paraCount outside 0 to 4 matches no case, so nothing is called.
                switch (ActionObject.paraCount)
                {
                    case 0:
                        ActionObject.actionWithoutParam(); // 调用被委派的函数 
                        break;
                    case 1:
                        ActionObject.actionWithOneParam(null);
                        break;
                    case 2:
                        ActionObject.actionWithTwoParam(null, null);
                        break;
                    case 3:
                        ActionObject.actionWithThreeParam(null, null, null);
                        break;
                    case 4:
                        ActionObject.actionWithFourParam(null, null, null, null);
                        break;
                }
            }
            catch (System.Exception e)
            {
                SELLAFENUserContext.Logger.LogException(e);
            }
            finally
            {
                if (isCircle)
                {
                    // Scheduling happens in finally, so it also follows a failed action; the next
                    // run is set span after this one finishes.
                    timeM = timeout.Timer.NewTimeout(this, span);
                }
            }
        }
    }


    internal sealed class TimeRunOnlyOnOneThread :TimerTask
    {
        public ActionObject ActionObject { get; set; }

        /// <summary>
        /// With no catch, an exception from the action reaches the timer's caller, and the task is
        /// never scheduled again.
        /// </summary>
        public void Run(Timeout c)
        {
            try
            {
                switch (ActionObject.paraCount)
                {
                    case 0:
                        ActionObject.actionWithoutParam(); // 调用被委派的函数 
                        break;
                    case 1:
                        ActionObject.actionWithOneParam(null);
                        break;
                    case 2:
                        ActionObject.actionWithTwoParam(null, null);
                        break;
                    case 3:
                        ActionObject.actionWithThreeParam(null, null, null);
                        break;
                    case 4:
                        ActionObject.actionWithFourParam(null, null, null, null);
                        break;
                }
            }
            finally
            {
             
            }
        }
    }
}
