/*
 * Runs a user's startup tasks one at a time on a background thread, waiting for each task's
 * responses before starting the next. TaskPool wraps each queued TaskInfo in a TaskWorker whose
 * Excute issues the request and blocks until NtfTask reports a final reply or error, the
 * TimeOutMonitor reports too long without progress, or Stop is called. Timeouts and errors are
 * retried a bounded number of times, and a failing task not marked Ignore ends the run. Progress
 * reaches TaskPoolNoticeEvent as copied notices delivered on a separate thread. TimeOutMonitor is
 * a shared polling thread that fires each registration at most once.
 */
using Prironor.Api.CmdApi;
using Prironor.Api.CmdApi.Mgr;
using System.Threading;
using Prironor.Common.Utilities;
using Prironor.Log;
using System.Collections.Generic;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using System.Collections.Concurrent;
using System;

namespace Prironor.Business.Core.Services.Detail
{
    internal class TaskPool
    {
        /// <summary>
        /// Milliseconds the worker sleeps after each task that does not end the run; 0 by default.
        /// </summary>
        public int TaskTimeInterval;
        public Action<TaskPoolNotice, TaskPoolStatus> TaskPoolNoticeEvent;
        private TaskPoolNotice taskPoolNotice;
        /// <summary>
        /// Start iterates over a snapshot and never dequeues, so tasks stay queued until Reset
        /// clears them.
        /// </summary>
        private Queue<TaskInfo> taskList;
        private Thread workingThread;
        private Thread notifyThread;
        // notify
        private BlockingCollection<KeyValuePair<TaskPoolNotice, TaskPoolStatus>> notifyColl;

        private AutoResetEvent waitEvent = new AutoResetEvent(false);
        private UserBase user;
        private TaskWorker currTask;

        /// <summary>
        /// Checked by the worker before each task; cleared by Stop, by a failing task or after the
        /// last task.
        /// </summary>
        private bool running;

        public TaskPool(UserBase _user)
        {
            user = _user;
            TaskTimeInterval = 0;
            this.taskPoolNotice = new TaskPoolNotice();
            this.running = false;
            this.taskList = new Queue<TaskInfo>();

            this.notifyColl = new BlockingCollection<KeyValuePair<TaskPoolNotice, TaskPoolStatus>>();
            // Delivers notices in order on its own thread, so a slow handler does not delay the
            // tasks.
            this.notifyThread = new Thread(() =>
            {
                foreach (var notice in this.notifyColl.GetConsumingEnumerable())
                {
                    if (this.TaskPoolNoticeEvent != null)
                    {
                        this.TaskPoolNoticeEvent(notice.Key, notice.Value);
                    }
                }
            });
            this.notifyThread.IsBackground = true;
            this.notifyThread.Start();
        }

        public bool AddTask(TaskInfo task)
        {
            this.taskList.Enqueue(task);
            return true;
        }

        public bool Start()
        {
            // An empty queue starts nothing and returns false.
            if (this.taskList.Count <= 0)
                return false;

            // Counted before the thread starts; notices report it as the total.
            int totalTaskCount = this.taskList.Count;

            this.workingThread = new Thread(() =>
            {
                NLogger.LogSysInfo(String.Format("[{0}] TaskPool Start", user?.AccountID), "");
                int index = 1;
                // The tasks queued when the pool started; one queued later (a second login of the same
                // account) does not break this run.
                foreach (TaskInfo task in this.taskList.ToArray())
                {
                    // Stop clears running, so the loop exits before starting another task.
                    if (!this.running)
                        return;

                    this.currTask = new TaskWorker(task);

                    this.taskPoolNotice.TotalTaskNum = totalTaskCount;
                    this.taskPoolNotice.CurrIndex = index++;
                    this.taskPoolNotice.CurrTaskName = task.ShowName;
                    this.taskPoolNotice.CurrTaskMsg = String.Format("[{0}] {1}: {2}", user.AccountID, taskPoolNotice.CurrTaskName, ResourceUtility.LoadString("strStart"));

                    Console.WriteLine(this.taskPoolNotice.CurrTaskMsg);
                    NLogger.LogSysInfo(this.taskPoolNotice.CurrTaskMsg, "");

                    this.notify(this.taskPoolNotice, TaskPoolStatus.Working);

                    // Blocks this thread until the task's final reply, timeout or Stop.
                    TaskWorkResult res = this.currTask.Excute();
                    this.taskPoolNotice.CurrTaskErrorNo = res.ErrorNo;
                    // With Ignore set, the result arrives as 0, so an ignored failure does not end
                    // the run.
                    if (res.ErrorNo != 0)
                    {
                        this.taskPoolNotice.CurrTaskMsg = String.Format("[{0}] {1}: ErrNo={2}, {3}", user.AccountID, taskPoolNotice.CurrTaskName, res.ErrorNo, res.ErrorMsg);
                        Console.WriteLine(this.taskPoolNotice.CurrTaskMsg);
                        NLogger.LogSysInfo(this.taskPoolNotice.CurrTaskMsg, "");

                        this.notify(this.taskPoolNotice, TaskPoolStatus.Error);

                        // An error ends the run; the remaining tasks are not started and stay in
                        // the queue.
                        running = false;
                        return;
                    }
                    else
                    {
                        this.taskPoolNotice.CurrTaskMsg = String.Format("[{0}] {1}: {2}", user.AccountID, taskPoolNotice.CurrTaskName, ResourceUtility.LoadString("strFinished"));
                        Console.WriteLine(this.taskPoolNotice.CurrTaskMsg);
                        NLogger.LogSysInfo(this.taskPoolNotice.CurrTaskMsg, "");

                        // Example: with 3 tasks, success of the third sends Finished, while
                        // earlier successes send Working.
                        TaskPoolStatus status = ((this.taskPoolNotice.TotalTaskNum == this.taskPoolNotice.CurrIndex) ? TaskPoolStatus.Finished : TaskPoolStatus.Working);
                        this.notify(this.taskPoolNotice, status);

                        if (status == TaskPoolStatus.Finished)
                        {
                            this.running = false;
                            break;
                        }
                    }

                    Thread.Sleep(TaskTimeInterval);
                }
            });

            // Set before the thread starts, so its first check of running cannot see false and
            // exit at once.
            this.running = true;
            this.workingThread.IsBackground = true;
            this.workingThread.Start();

            return true;
        }

        public void Stop(string reason)
        {
            if (running)
            {
                // Wakes a worker blocked in Excute with ErrorNo -1 and the reason; unless the task
                // is marked Ignore, the loop reports this as an Error notice.
                this.currTask?.Stop(reason);
                this.running = false;
            }
            NLogger.LogSysInfo("TaskPoolThread Join", "");
            // Waits for the worker thread to exit; returns at once if it has already ended.
            this.workingThread?.Join();
            NLogger.LogSysInfo("TaskPoolThread End", "");
        }

        public bool Reset()
        {
            // Refuses while a run is in progress, so the queue is cleared only between runs.
            if (this.running)
                return false;

            this.taskList.Clear();
            return true;
        }

        // 通知WorkThread，数据已经返回
        public void NtfTask(string key, bool finish, int errNo, string errMsg)
        {
            // Reaches only the task now running; replies for other keys still count as a heartbeat
            // there.
            this.currTask.NotifyProgress(key, finish, errNo, errMsg);
        }

        private void notify(TaskPoolNotice notice, TaskPoolStatus status)
        {
            // Queues a copy because the worker keeps changing taskPoolNotice after this call.
            var notice_copy = new TaskPoolNotice();
            notice_copy.Copy(notice);
            this.notifyColl.TryAdd(new KeyValuePair<TaskPoolNotice, TaskPoolStatus>(notice_copy, status));
        }
    }

    /// <summary>
    /// Progress snapshot for TaskPoolNoticeEvent; CurrIndex is 1-based, so the last task has
    /// CurrIndex equal to TotalTaskNum.
    /// </summary>
    public class TaskPoolNotice
    {
        public int TotalTaskNum;
        public int CurrIndex;
        public string CurrTaskName;
        public int CurrTaskErrorNo;
        public string CurrTaskMsg;

        public TaskPoolNotice()
        {

        }

        public void Copy(TaskPoolNotice orgNotice)
        {
            this.TotalTaskNum = orgNotice.TotalTaskNum;
            this.CurrIndex = orgNotice.CurrIndex;
            this.CurrTaskName = orgNotice.CurrTaskName;
            this.CurrTaskErrorNo = orgNotice.CurrTaskErrorNo;
            this.CurrTaskMsg = orgNotice.CurrTaskMsg;
        }
    }


    public class TaskInfo
    {
        public TaskInfo()
        {
            this.Ignore = false;
        }

        /// <summary>
        /// Compared with the key passed to NtfTask to decide which replies end this task.
        /// </summary>
        public String Key { get; set; }
        public string ShowName { get; set; }
        // 此委托将在线程中被同步调用
        public Action ReqAction { get; set; }
        /// <summary>
        /// When true, the task's failure, timeout or stop is reported as success, so the pool moves
        /// on.
        /// </summary>
        public bool Ignore { get; set; }

        // 重试次数，0为不重试
        public int ReTryNum { get; set; }
    }

    /// <summary>
    /// ErrorNo 0 means success; -1 is used for timeout and for an external stop.
    /// </summary>
    class TaskWorkResult
    {
        public int ErrorNo;
        public string ErrorMsg;

        public TaskWorkResult()
        {
            ;
        }
    }

    /// <summary>
    /// Runs one TaskInfo until a final reply, repeated timeouts, exhausted error retries or Stop.
    /// </summary>
    class TaskWorker : ITimeOut
    {
        private TaskInfo taskInfo;
        /// <summary>
        /// Timeouts tolerated before failing: with 1, the request is sent again after the first
        /// timeout and the task fails on the second.
        /// </summary>
        private int timeOutCount=1;
        /// <summary>
        /// Milliseconds of silence allowed, counted from registration or from the last heartbeat.
        /// </summary>
        private int timeoutSecond = 15000;

        private int currTimeOutTryCount;

        /// <summary>
        /// Counts replies; the task ends when one succeeds or when this exceeds reTryCount.
        /// Example: ReTryNum 2 allows three sends, and the third failure ends it.
        /// </summary>
        private int currRetryCount;
        private int reTryCount;

        /// <summary>
        /// Auto-reset, so a Set that arrives before WaitOne, such as a reply raised inside
        /// ReqAction, is kept and WaitOne returns at once.
        /// </summary>
        private AutoResetEvent waitEvent = new AutoResetEvent(false);
        private TaskWorkResult workResult;
        private bool isTimeOut;
        private bool isExternalStop;//不让污染系统内部状态


        public TaskWorker(TaskInfo task)
        {
            this.isTimeOut = false;
            this.isExternalStop = false;
            this.workResult = new TaskWorkResult();
            this.taskInfo = task;
            this.reTryCount = task.ReTryNum;
        }

        public TaskWorkResult Excute()
        {
            while (true)
            {
                // Removes any earlier registration first, because AddMonitorTask uses TryAdd and
                // would keep a stale entry with its old start time.
                TimeOutMonitor.GetInstance().DelMonitorTask(this);

                this.isTimeOut = false;
                // Replies come back through NotifyProgress, possibly before the timeout is
                // registered below.
                this.taskInfo.ReqAction();
                TimeOutMonitor.GetInstance().AddMonitorTask(this, this.timeoutSecond);

                this.waitEvent.WaitOne();

                if (this.isExternalStop)
                {
                    TimeOutMonitor.GetInstance().DelMonitorTask(this);
                    return this.GetWorkResult(this.workResult);
                }

                // The monitor has already dropped its entry when it fires, so the next pass
                // registers again with a fresh start time.
                if (this.isTimeOut)
                {
                    this.isTimeOut = false;
                    this.currTimeOutTryCount++;
                    if (this.currTimeOutTryCount > this.timeOutCount)
                    {
                        this.workResult.ErrorNo = -1;
                        this.workResult.ErrorMsg = "TimeOut";
                        TimeOutMonitor.GetInstance().DelMonitorTask(this);
                        return this.GetWorkResult(this.workResult);
                    }
                    else
                    {
                        // Pauses 1100 ms before resending, as error retries do below.
                        Thread.Sleep(1100);
                        NLogger.LogSysInfo(String.Format("[{0}: 超时重试]", taskInfo.ShowName), "");
                        continue;
                    }
                }
                else
                {
                    this.currRetryCount++;
                    if (this.workResult.ErrorNo == 0 || this.currRetryCount > this.reTryCount)
                    {
                        break;
                    }
                    else
                    {
                        Thread.Sleep(1100);
                        NLogger.LogSysInfo(String.Format("[{0}: 报错重试], ErrorNo={1}, ErrorMsg={2}", taskInfo.ShowName, this.workResult.ErrorNo, this.workResult.ErrorMsg), "");
                        continue;
                    }
                }
            }

            // Success or retries used up: the last reply's error fields are returned, subject to
            // Ignore.
            TimeOutMonitor.GetInstance().DelMonitorTask(this);
            return this.GetWorkResult(this.workResult);
        }

        /// <summary>
        /// May be called from another thread; the result is filled in before the event is set, so
        /// Excute returns it.
        /// </summary>
        public void Stop(string reason)
        {
            this.isExternalStop = true;
            this.workResult.ErrorNo = -1;
            this.workResult.ErrorMsg = reason;
            this.waitEvent.Set();
            TimeOutMonitor.GetInstance().DelMonitorTask(this);
        }

        public void NotifyProgress(string key, bool finish, int errNo, string errMsg)
        {
            // Any progress, even for another key, pushes back the timeout, so the limit measures
            // silence rather than total run time.
            TimeOutMonitor.GetInstance().TaskHeartbeat(this);
            if (this.taskInfo.Key == key)
            {
                // An error ends the wait even on a partial reply; partial replies without an error
                // act only as heartbeats.
                if (errNo != 0)
                {
                    this.workResult.ErrorNo = errNo;
                    this.workResult.ErrorMsg = errMsg;
                    this.waitEvent.Set();
                }
                else if (finish)
                {
                    this.workResult.ErrorNo = errNo;
                    this.workResult.ErrorMsg = errMsg;
                    this.waitEvent.Set();
                }
            }
        }

        public void OnTimeOut()
        {
            this.isTimeOut = true;
            this.waitEvent.Set();
        }

        private TaskWorkResult GetWorkResult(TaskWorkResult ret)
        {
            if (this.taskInfo.Ignore)
                return new TaskWorkResult
                {
                    ErrorNo = 0,
                };
            else
                return ret;
        }
    }


    /// <summary>
    /// Registration record: TimeOut in milliseconds, and the time of registration or of the last
    /// heartbeat.
    /// </summary>
    class MonitorInfo
    {
        public int TimeOut;
        public DateTime LastTime;

        public MonitorInfo()
        {
            ;
        }
    }


    //监听线程超时
    class TimeOutMonitor
    {

          /// <summary>
          /// Created on first use under the lock; its constructor starts the polling thread.
          /// </summary>
          private static TimeOutMonitor monitor;
          private static Object locker = new Object();
          public static TimeOutMonitor GetInstance()
          {
              lock (locker)
              {
                  if (monitor == null)
                  {
                      monitor = new TimeOutMonitor();
                  }
              }
              return monitor;
          }

       

          private ConcurrentDictionary<ITimeOut, MonitorInfo> MonitorDict = new ConcurrentDictionary<ITimeOut, MonitorInfo>();
          
          private TimeOutMonitor()
          {
              new Thread(() =>
              {
                  while (true)
                  {
                      // Enumerating a ConcurrentDictionary while entries are added or removed is
                      // allowed and does not throw.
                      foreach (var p in MonitorDict)
                      {
                          // Example: an entry with TimeOut 15000 and no heartbeat fires on the
                          // first 100 ms scan after 15000 ms have passed.
                          if ((DateTime.Now - p.Value.LastTime).TotalMilliseconds > p.Value.TimeOut)
                          {
                              // Removed right after firing, so one registration fires at most
                              // once.
                              p.Key.OnTimeOut();
                              MonitorInfo info;
                              MonitorDict.TryRemove(p.Key, out info);
                          }
                      }
                      Thread.Sleep(100);
                  }
              }) { IsBackground = true }.Start();
          }

          public void AddMonitorTask(ITimeOut callBacker, int timeout)
          {
              // If the caller is already registered, the existing entry and its time are kept.
              MonitorDict.TryAdd(callBacker, new MonitorInfo()
              {
                  TimeOut = timeout,
                  LastTime = DateTime.Now
              });
          }

          public void DelMonitorTask(ITimeOut callBacker)
          {
              MonitorInfo info;
              MonitorDict.TryRemove(callBacker, out info);
          }

          public void TaskHeartbeat(ITimeOut callBacker)
          {
              MonitorInfo info;
              // Callers no longer registered, such as after a timeout, are ignored.
              if (MonitorDict.TryGetValue(callBacker, out info))
              {
                  info.LastTime = DateTime.Now;
              }
          }
    }
 }
