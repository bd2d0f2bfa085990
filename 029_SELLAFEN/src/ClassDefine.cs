/*
 * A background event queue with timers. AddEvent puts numbered events, each with an optional
 * parameter and callback, into IncomingQueue, and it starts a draining task only when TaskRunning
 * is false. ProcessEvents swaps IncomingQueue with CurrentQueue under linelock, so producers can
 * keep posting while a batch runs outside the lock. Event numbers registered with
 * RegisterEventOnce are merged: while one item for that number is waiting, later posts overwrite
 * its parameter and callback instead of adding another item. OTimerItem wraps a
 * System.Timers.Timer that posts its event back into the owning queue: delay timers fire once and
 * remove themselves, repeat timers rearm with the same period, and daily timers rearm for the next
 * hhmmss time. The timer collections are guarded by runlock, which is separate from the linelock
 * that guards the event lists.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Timers;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace SELLAFEN
{
    /// <summary>
    /// 事件对象信息类
    /// </summary>
    public class OEventItem
    {
        /// <summary>
        /// 事件编号
        /// </summary>
        public Int32 EventNo { get; set; }

        /// <summary>
        /// 参数信息
        /// </summary>
        public Object ParamInfo { get; set; }

        /// <summary>
        /// 事件回调函数
        /// </summary>
        public Action<OEventItem> ActionCallBack { get; set; }


        /// <summary>
        /// 构造函数
        /// </summary>
        public OEventItem()
        {
            this.ParamInfo = null;
            this.ActionCallBack = null;
        }

        /// <summary>
        /// 清理对象，以便重用
        /// </summary>
        public void Clear()
        {
            // ProcessEvents calls this after each item's callback to drop the parameter and
            // callback references; EventNo keeps its value.
            this.ParamInfo = null;
            this.ActionCallBack = null;
        }

    }

    /// <summary>
    /// 事件对象信息类
    /// </summary>
    public class OEventOnceItem
    {
        /// <summary>
        /// 是否已经存在未处理的执行的事件
        /// </summary>
        public Boolean IsExist { get; set; }

        /// <summary>
        /// 未处理的执行的事件
        /// </summary>
        public OEventItem EventItem { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public OEventOnceItem()
        {
            // IsExist marks a merged event number that already has an item waiting in
            // IncomingQueue, and EventItem is that item; ProcessEvents resets both fields when it
            // takes a batch.
            this.IsExist = false;
            this.EventItem = null;
        }

    }

    /// <summary>
    /// 时间对象信息类
    /// </summary>
    public class OTimerItem
    {
        /// <summary>
        /// 时间
        /// </summary>
        public System.Timers.Timer TimerObject { get; set; }

        /// <summary>
        /// 事件队列
        /// </summary>
        public OEventQueue EventQueue { get; set; }

        /// <summary>
        /// 事件编号
        /// </summary>
        public Int32 EventNo { get; set; }

        /// <summary>
        /// 参数信息
        /// </summary>
        public Object ParamInfo { get; set; }

        /// <summary>
        /// 事件回调函数
        /// </summary>
        public Action<OEventItem> ActionCallBack { get; set; }

        /// <summary>
        /// 定时器的类型 延迟事件0 循环事件1 定时事件2
        /// </summary>
        public Int32 TimerType { get; set; }

        /// <summary>
        /// 定时器的值 延迟事件1 循环事件1 定时事件6
        /// </summary>
        public Int32 TimerValue { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="eventQueue"></param>
        /// <param name="nEventNo"></param>
        /// <param name="paramInfo"></param>
        /// <param name="actionCallBack"></param>
        /// <param name="nType"></param>
        /// <param name="nTime"></param>
        public OTimerItem(OEventQueue eventQueue, Int32 nEventNo, Object paramInfo, Action<OEventItem> actionCallBack, Int32 nType, Int32 nTime)
        {
            // TimerType codes: 0 means a one-shot delay in milliseconds, 1 a repeat period in
            // milliseconds, and 2 a daily time in hhmmss form. The timer starts inside this
            // constructor, so Elapsed can fire on a pool thread before the caller has stored the
            // item.
            this.EventQueue = eventQueue;
            this.EventNo = nEventNo;
            this.ParamInfo = paramInfo;
            this.ActionCallBack = actionCallBack;
            this.TimerType = nType;
            this.TimerValue = nTime;

            this.TimerObject = new System.Timers.Timer();
            this.TimerObject.Elapsed += new System.Timers.ElapsedEventHandler(TimeOutEvent);
            // CalTimerInterval reads TimerType and TimerValue, so both must be assigned before
            // this line.
            this.TimerObject.Interval = CalTimerInterval();

            //system.timers.timer中的intercal属性设置为0时在.net 4.0中不会抛出异常，而之前版本会抛异常
            //现在字段设计也有可能设置成Timer的不断开始停止，因此加一个判断，防止出现异常
            if (0 != this.TimerObject.Interval)
            {
                // When the timer is created through OEventQueue, the interval is above zero: delay
                // and repeat timers are only built from positive values, and the daily case always
                // returns a positive span.
                this.TimerObject.Start();
            }
        }

        /// <summary>
        /// 计算出定时器的时间
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Double CalTimerInterval()
        {
            switch (this.TimerType)
            {
                case 0:
                    return this.TimerValue;
                case 1:
                    return this.TimerValue;
                case 2:
                    // Example: TimerValue 143005 gives hour 143005/10000 = 14, minute 3005/100 =
                    // 30 and second 5, which is 14:30:05. If a field is out of range, such as hour
                    // 25 or minute 60, the DateTime constructor throws
                    // ArgumentOutOfRangeException.
                    DateTime _NowDateTime = DateTime.Now;
                    DateTime _NextDateTime = new DateTime(_NowDateTime.Year, _NowDateTime.Month, _NowDateTime.Day, this.TimerValue / 10000, this.TimerValue % 10000 / 100, this.TimerValue % 100);
                    if (_NowDateTime < _NextDateTime)
                    {
                        return _NextDateTime.Subtract(_NowDateTime).TotalMilliseconds;
                    }
                    else
                    {
                        // Example: at 15:00:00 the 14:30:05 target has already passed today, so
                        // the next one is tomorrow, 23h30m05s away, which is 84,605,000 ms. An
                        // exact match also takes this branch, giving a full day.
                        return _NextDateTime.AddDays(1).Subtract(_NowDateTime).TotalMilliseconds;
                    }
                default:
                    // Unknown types fall back to one second.
                    return 1000;
            }
        }

        /// <summary>
        /// 定时器中断处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TimeOutEvent(object sender, ElapsedEventArgs e)
        {
            // Stopping first cancels the timer's automatic repeat, so each firing is handled once
            // and then rearmed explicitly below. The event is posted through AddEvent, so the
            // callback runs later on the queue's task, not on this timer thread.
            TimerObject.Stop();
            EventQueue.AddEvent(EventNo, ParamInfo, ActionCallBack);

            switch (TimerType)
            {
                case 0:
                    // A delay timer takes itself out of TimerItems under runlock. After its fields
                    // are nulled, the item posts nothing more.
                    EventQueue.RemoveDelayTimer(this);

                    //清理资源
                    EventQueue = null;
                    ParamInfo = null;
                    ActionCallBack = null;
                    break;
                case 1:
                    // The period is counted again from this point, so successive firings are
                    // spaced by the interval plus the time spent in AddEvent.
                    TimerObject.Interval = CalTimerInterval();
                    TimerObject.Start();
                    break;
                case 2:
                    // The daily interval is recomputed from the clock on each firing, not set to
                    // 24 hours, so drift does not build up. A firing read slightly before the
                    // target still counts as today's, so the next one is a day later.
                    Double _Interval = CalTimerInterval();
                    if (_Interval < TimeSpan.FromMinutes(1).TotalMilliseconds)
                    {
                        // Example: with a target of 08:00:00, a firing read at 07:59:59.990 leaves
                        // 10 ms, which is under one minute. One day is added, giving about
                        // 86,400,010 ms.
                        _Interval += TimeSpan.FromDays(1).TotalMilliseconds;
                    }
                    TimerObject.Interval = _Interval;
                    TimerObject.Start();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 停止定时器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopTimer()
        {
            // AddIntervalEvent and AddTimeEvent call this when they are passed 0, and they then
            // remove the item from TimerIntervalItems.
            this.TimerObject.Stop();

            //清理资源
            EventQueue = null;
            ParamInfo = null;
            ActionCallBack = null;
        }

        /// <summary>
        /// 定时器参数修改时需要重新启动，间隔不同时会重设定时间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReStartTimer()
        {
            // Used after TimerValue is changed on an existing repeat or daily timer. Any countdown
            // already running is discarded, and the new interval counts from now.
            this.TimerObject.Stop();
            this.TimerObject.Interval = CalTimerInterval();
            this.TimerObject.Start();
        }
    }


    /// <summary>
    /// 消息队列类
    /// </summary>
    public class OEventQueue
    {
        /// <summary>
        /// 事件回调函数
        /// </summary>
        public event OnEventCallBackEventHandler OnEventCallBack;

        /// <summary>
        /// 是否正在运行
        /// </summary>
        public Boolean TaskRunning { get; set; }

        /// <summary>
        /// 消息进入队列
        /// </summary>
        public List<OEventItem> IncomingQueue { get; set; }

        /// <summary>
        /// 消息当前处理队列
        /// </summary>
        public List<OEventItem> CurrentQueue { get; set; }

        /// <summary>
        /// 保存需要定时处理的队列
        /// </summary>
        public Dictionary<Int32, OEventOnceItem> EventOnce { get; set; }

        /// <summary>
        /// 保存需要定时处理的队列
        /// </summary>
        public List<Int32> EventOnceList { get; set; }

        /// <summary>
        /// 保存需要延迟处理的队列
        /// </summary>
        public List<OTimerItem> TimerItems { get; set; }

        /// <summary>
        /// 保存需要周期处理的队列
        /// </summary>
        public Dictionary<Int32, OTimerItem> TimerIntervalItems { get; set; }

        /// <summary>
        /// 进入消息队列锁对象
        /// </summary>
        private readonly Object linelock;

        /// <summary>
        /// 处理消息队列锁对象
        /// </summary>
        private readonly Object runlock;

        /// <summary>
        /// 构造函数
        /// </summary>
        public OEventQueue()
        {
            // linelock guards IncomingQueue, the queue swap and the EventOnce state; runlock
            // guards TimerItems and TimerIntervalItems. Each lock is taken only briefly, so a
            // timer thread posting an event does not wait on the timer bookkeeping.
            this.linelock = new Object();
            this.runlock = new Object();
            // TaskRunning is true while a ProcessEvents task is scheduled or running; AddEvent and
            // ProcessEvents read and write it only under linelock.
            this.TaskRunning = false;
            this.IncomingQueue = new List<OEventItem>();
            this.CurrentQueue = new List<OEventItem>();
            this.EventOnce = new Dictionary<Int32, OEventOnceItem>();
            // EventOnceList holds the same numbers as the EventOnce keys, in registration order;
            // the code here only appends to it.
            this.EventOnceList = new List<Int32>();
            this.TimerItems = new List<OTimerItem>();
            this.TimerIntervalItems = new Dictionary<Int32, OTimerItem>();
        }

        /// <summary>
        /// 注册可以去重复的时间
        /// </summary>
        /// <param name="nEventNo"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterEventOnce(Int32 nEventNo)
        {
            //防止重复添加
            if (EventOnce.ContainsKey(nEventNo))
            {
                // Registering the same number again changes nothing.
                return;
            }
            else
            {
                EventOnce.Add(nEventNo, new OEventOnceItem());
                EventOnceList.Add(nEventNo);
            }
        }

        /// <summary>
        /// 添加延迟处理事件
        /// </summary>
        /// <param name="nEventNo"></param>
        /// <param name="paramInfo"></param>
        /// <param name="nDelayMilliSecond">延迟毫秒数</param>
        /// <param name="actionCallBack"></param>
        /// <returns>0成功 1为失败</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 AddDelayEvent(Int32 nEventNo, Object paramInfo, Int32 nDelayMilliSecond, Action<OEventItem> actionCallBack = null)
        {
            //防止时间等待时间参数错误
            if (nDelayMilliSecond <= 0)
            {
                // A zero or negative delay creates no timer.
                return 1;
            }
            //防止进程多线程使用同一消息队列
            lock (runlock)
            {
                // Holding runlock across both construction and Add matters. A timer that fires at
                // once calls RemoveDelayTimer, which waits on runlock until the item is in the
                // list, so the removal cannot run before the add.
                OTimerItem _OTimerItem = new OTimerItem(this, nEventNo, paramInfo, actionCallBack, 0, nDelayMilliSecond);
                this.TimerItems.Add(_OTimerItem);
            }
            return 0;
        }


        /// <summary>
        /// 添加循环事件
        /// </summary>
        /// <param name="nEventNo"></param>
        /// <param name="paramInfo"></param>
        /// <param name="nMilliSecond">间隔毫秒数 0表示停止</param>
        /// <param name="actionCallBack"></param>
        /// <returns>0成功 1为失败</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 AddIntervalEvent(Int32 nEventNo, Object paramInfo, Int32 nMilliSecond, Action<OEventItem> actionCallBack = null)
        {
            //防止定时触发时间超出范围
            if (nMilliSecond < 0)
            {
                return 1;
            }
            //防止进程多线程使用同一消息队列
            lock (runlock)
            {
                // Repeat and daily timers share TimerIntervalItems, keyed by event number, so each
                // number has at most one of them. An existing entry keeps its type, parameter and
                // callback; only TimerValue changes.
                if (TimerIntervalItems.ContainsKey(nEventNo))
                {
                    OTimerItem _OTimerItem = TimerIntervalItems[nEventNo];
                    // 0 stops and removes an existing timer. Passing 0 for an unknown number does
                    // nothing and still returns 0.
                    if (nMilliSecond == 0)
                    {
                        _OTimerItem.StopTimer();

                        //从字典中移除            
                        TimerIntervalItems.Remove(nEventNo);
                    }
                    else
                    {
                        _OTimerItem.TimerValue = nMilliSecond;
                        _OTimerItem.ReStartTimer();
                    }
                }
                else
                {
                    //不添加间隔为0的循环定时器
                    if (nMilliSecond > 0)
                    {
                        OTimerItem _OTimerItem = new OTimerItem(this, nEventNo, paramInfo, actionCallBack, 1, nMilliSecond);
                        //添加到字典中
                        TimerIntervalItems.Add(nEventNo, _OTimerItem);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 添加定时事件
        /// </summary>
        /// <param name="nEventNo"></param>
        /// <param name="paramInfo"></param>
        /// <param name="nTimer">定时触发的整数时间 hhmmss形式 0表示停止定时器</param>
        /// <param name="actionCallBack"></param>
        /// <returns>0成功 1为失败</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 AddTimeEvent(Int32 nEventNo, Object paramInfo, Int32 nTimer, Action<OEventItem> actionCallBack = null)
        {
            //防止定时器时间超出范围
            if (nTimer < 0)
            {
                // Positive values that do not form a valid time of day make CalTimerInterval throw
                // inside the OTimerItem constructor.
                return 1;
            }

            //防止进程多线程使用同一消息队列
            lock (runlock)
            {
                //防止重复添加，定时处理器需要先停掉原有的
                if (TimerIntervalItems.ContainsKey(nEventNo))
                {
                    OTimerItem _OTimerItem = TimerIntervalItems[nEventNo];

                    if (nTimer == 0)
                    {
                        _OTimerItem.StopTimer();

                        //从字典中移除
                        TimerIntervalItems.Remove(nEventNo);
                    }
                    else
                    {
                        _OTimerItem.TimerValue = nTimer;
                        _OTimerItem.ReStartTimer();
                    }
                }
                else
                {
                    if (nTimer > 0)
                    {
                        OTimerItem _OTimerItem = new OTimerItem(this, nEventNo, paramInfo, actionCallBack, 2, nTimer);
                        //添加到字典中
                        TimerIntervalItems.Add(nEventNo, _OTimerItem);
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// 添加消息
        /// </summary>
        /// <param name="nEventNo"></param>
        /// <param name="paramInfo"></param>
        /// <param name="actionCallBack"></param>
        /// <returns>0成功 1为失败</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 AddEvent(Int32 nEventNo, Object paramInfo, Action<OEventItem> actionCallBack = null)
        {
            // _IsStart records whether this call must launch the draining task. _IsFinal becomes
            // false when the post is merged into an item that is already waiting.
            Boolean _IsStart = false;
            Boolean _IsFinal = true;

            //防止进程多线程竞争使用消息队列
            lock (linelock)
            {
                OEventOnceItem _EventInfo = null;

                //如果是存在于只能存在一个未处理的消息队列中，就需要先过滤操作
                if (EventOnce.ContainsKey(nEventNo))
                {
                    _EventInfo = EventOnce[nEventNo];

                    //如果事件已经存在，将处理器变更为最新的版本
                    if (!_EventInfo.IsExist)
                    {
                        // This is the first post of this number since the last batch was taken, so
                        // it is queued normally.
                        _EventInfo.IsExist = true;
                    }
                    else
                    {
                        // Merged post: the waiting item takes the newest parameter and callback,
                        // and 1 is returned even though nothing failed. Example: posting event 5
                        // with A and then with B before the swap runs event 5 once, with B.
                        _IsFinal = false;

                        //如果未被处理的事件存在
                        if (_EventInfo.EventItem != null)
                        {
                            _EventInfo.EventItem.ParamInfo = paramInfo;
                            _EventInfo.EventItem.ActionCallBack = actionCallBack;
                        }
                    }
                }

                if (_IsFinal)
                {
                    OEventItem _EventItem = new OEventItem();
                    _EventItem.EventNo = nEventNo;
                    _EventItem.ParamInfo = paramInfo;
                    _EventItem.ActionCallBack = actionCallBack;

                    //如果是只能存在一个未处理的消息队列中，就需要先过滤操作
                    if (_EventInfo != null)
                    {
                        // The item is stored here so that later posts of the same number can
                        // update it in place.
                        _EventInfo.EventItem = _EventItem;
                    }

                    //加入事件队列尾部
                    IncomingQueue.Add(_EventItem);

                    // Because this check and set happen under linelock, only one post launches the
                    // task, and later posts just add to the list.
                    if (!TaskRunning)
                    {
                        TaskRunning = true;
                        _IsStart = true;
                    }
                }
            }

            // The task is started after the lock is released, so ProcessEvents never waits on
            // linelock held by the thread that started it.
            if (_IsStart)
            {
                //开启
                Task.Factory.StartNew(() => { ProcessEvents(); });
            }

            if (_IsFinal == false)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 事件处理函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessEvents()
        {
            Boolean _IsStart = false;

            //防止进程多线并发使用消息队列
            lock (linelock)
            {
                //首先交换当前队列
                List<OEventItem> _CacheQueue = IncomingQueue;
                // After the swap, CurrentQueue holds the batch and producers get the list left
                // empty by the previous batch, which was cleared at its end.
                IncomingQueue = CurrentQueue;
                CurrentQueue = _CacheQueue;

                //将事件队列恢复为空
                foreach (KeyValuePair<Int32, OEventOnceItem> _KeyValue in EventOnce)
                {
                    // Resetting here means a merged event posted from now on starts a new item for
                    // the next batch, even if an item for the same number in this batch has not
                    // run yet.
                    _KeyValue.Value.IsExist = false;
                    _KeyValue.Value.EventItem = null;
                }
            }

            //是否同意按回调函数参数处理
            foreach (OEventItem _OEventItem in CurrentQueue)
            {
                // CurrentQueue is read without the lock because AddEvent only touches
                // IncomingQueue.
                try
                {
                    //按回调函数参数处理
                    if (_OEventItem.ActionCallBack == null)
                    {
                        //触发队列事件
                        OnEventCallBack?.Invoke(_OEventItem);
                    }
                    else
                    {
                        // An item's own callback takes the place of OnEventCallBack. With neither
                        // set, the item is cleared without being handled.
                        _OEventItem.ActionCallBack(_OEventItem);
                    }
                }
                catch (Exception _e)
                {
                    // The failure is logged and the loop goes on with the next item, so one bad
                    // callback does not stop the batch.
                    SELLAFENUserContext.Logger.LogError("OEventQueue处理事件异常!");
                    SELLAFENUserContext.Logger.LogException(_e);
                }

                //清理
                _OEventItem.Clear();
            }

            //清理当前处理的消息队列
            CurrentQueue.Clear();

            //当前消息队列被处理完时，如果不存在缓存消息队列，那么就停止消息队列任务
            lock (linelock)
            {
                // This check pairs with the one in AddEvent. Either AddEvent saw TaskRunning true
                // and its item is found here, or this clears the flag and the next post starts a
                // new task, so no event is left waiting with no task.
                if (IncomingQueue.Count == 0)
                {
                    TaskRunning = false;
                }
                else
                {
                    // TaskRunning stays true, and a fresh task handles the next batch instead of
                    // this one looping.
                    _IsStart = true;
                }
            }

            //当存在任务时开启下一个线程
            if (_IsStart)
            {
                //开启
                Task.Factory.StartNew(() => { ProcessEvents(); });
            }
        }

        /// <summary>
        /// 移除延迟定时器
        /// </summary>
        /// <param name="item"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveDelayTimer(OTimerItem item)
        {
            //防止进程多线程使用消息队列
            lock (runlock)
            {
                // The item is removed by reference; if it is not in the list, nothing happens.
                TimerItems.Remove(item);
            }
        }
    }
}
