/*
 * Starts a once-per-process background check that measures the private working set of the current
 * process and forces a full garbage collection when it reaches 600 MB. A later call to
 * ForcedFullGc returns early because the static queue already exists. The process name is looked
 * up on the first tick and cached in a static field. Errors inside a tick are logged through
 * UcfContext and not rethrown.
 */
namespace SELLAFEN
{
    using System;
    using System.Diagnostics;
    using HSUCF.Core;


    /// <summary>
    /// 管理GC, 如果内存大小为 大于600MB， 则强制回收内存
    /// </summary>
    public class GcManager
    {
        /// <summary>
        /// 监听 类型为 1-gc
        /// </summary>
        private static OEventQueue _gcEventQueue = null;

        /// <summary>
        /// 程序名
        /// </summary>
        private static string processName = "";

        public enum GcEventNo
        {
            /// <summary>
            /// 每间隔 1分种 查询一次gc
            /// </summary>
            EVENTNO_GCCOLLECTION = 1,

        }

        /// <summary>
        /// 强制gc回收
        /// </summary>
        public static void ForcedFullGc()
        {
            // A non-null queue means monitoring is already running, so repeated calls add no
            // second timer.
            if (_gcEventQueue != null)
            {
                return; //已经存在监听回调
            }

            Trace.WriteLine("开启内存监听功能");

            _gcEventQueue = new OEventQueue();
            _gcEventQueue.RegisterEventOnce((int)GcEventNo.EVENTNO_GCCOLLECTION);

            Trace.WriteLine("GcCollection 每隔 1分钟 监听一次gc");
            // The 60000 interval matches the one-minute wording of the trace message. The callback
            // runs on each tick.
            _gcEventQueue.AddIntervalEvent(
                (int)GcEventNo.EVENTNO_GCCOLLECTION,
                null,
                60000,
                p =>
                {
                    try
                    {
                        Trace.WriteLine("监控定时器启动");
                        if (string.IsNullOrEmpty(processName))
                        {
                            var currProcess = Process.GetCurrentProcess();
                            if (currProcess == null)
                            {
                                return;
                            }

                            processName = currProcess.ProcessName;
                        }

                        double counter;

                        // Reads the private working set of this process by name and converts it
                        // from bytes to MB by dividing by 1024*1024.
                        PerformanceCounter pc = new PerformanceCounter("Process", "Working Set - Private", processName);

                        counter = (pc.NextValue() / 1048576d);
                        Trace.WriteLine("程序瞬时内存： " + counter.ToString());

                        // Below 600 MB the tick ends without collecting.
                        if (counter < 600)
                        {
                            return;  //小于 600MB后台不需要强制回收
                        }

                        // Waiting for pending finalizers lets objects released by those finalizers
                        // be freed by a later collection.
                        GC.Collect();
                        GC.WaitForPendingFinalizers();

                        Trace.WriteLine("强制回收垃圾-------");

                    }
                    catch (Exception ex)
                    {
                        UcfContext.LogError("ForcedFullGc错误", null);
                        UcfContext.LogException(ex, null);
                    }
                }
                );


        }


    }
}
