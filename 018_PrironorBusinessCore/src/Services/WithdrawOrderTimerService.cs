/*
 * Schedules daily order withdrawals from the configured WithdrawTimerConfig entries.
 * LoadLoopTimerTask groups the entries by StartTime, an HHmmss integer, and links the groups in
 * ascending order into a ring whose last group points back to the first. It then arms one Timer
 * for the first group later than the current exchange time. Each firing re-arms that Timer for the
 * next group in the ring, then, under a lock, withdraws every non-final, CmdId-free order that
 * matches the entry's exchange, quote-type and contract filters. Requests carry ReqFlag as
 * RequestID, so RspWithdrawRecv can pick out their failed responses and log them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// 定时撤单服务
    /// 服务停止时 可以手动释放定时器 否则一直定时执行
    /// </summary>
    public class WithdrawOrderTimerService
    {
        /// <summary>
        /// Created at type initialization; the private constructor subscribes RspWithdrawRecv to
        /// ClientService once.
        /// </summary>
        static WithdrawOrderTimerService _timerService = new WithdrawOrderTimerService();
        /// <summary>
        /// Only one timer exists at a time; GenerateTimer disposes it and replaces it for each
        /// scheduled group.
        /// </summary>
        Timer loopTaskTimer;

        /// <summary>
        /// Groups keyed by StartTime; rebuilt from scratch on each load.
        /// </summary>
        ConcurrentDictionary<int, WithdrawTimerConfigInfoTask> taskDic = new ConcurrentDictionary<int, WithdrawTimerConfigInfoTask>();

        /// <summary>
        /// lockObj makes overlapping firings run their configs one at a time; lockInitObj
        /// serializes InitTimerTask calls.
        /// </summary>
        static object lockObj = new object();
        static object lockInitObj = new object();

        /// <summary>
        /// RequestID stamped on every withdrawal this service sends; RspWithdrawRecv matches
        /// responses against it.
        /// </summary>
        int ReqFlag = -10006;

        public static WithdrawOrderTimerService GetInstance()
        {
            return _timerService;
        }
        private WithdrawOrderTimerService()
        {
            ClientService.GetInstance().RspWithdrawNotice += RspWithdrawRecv;
        }

        /// <summary>
        /// 每日初始化启动定时任务
        /// 定时器配置必须重頭到尾依次遞增
        /// 添加任务 对每个定时器配置进行校验 如果有数据问题 则不会被加入到定时列表中
        /// 【特别注意】启动初始化时所有任务并不立即执行 在每天启动后 只要触发了定时器才会执行
        /// </summary>
        public void InitTimerTask()
        {
            try
            {
                lock (lockInitObj)
                {
                    // The running timer is disposed first, so a reload replaces the schedule
                    // rather than adding a second timer. If loading then throws or finds no
                    // configs, no timer remains.
                    if (loopTaskTimer != null)
                    {
                        //终止定时任务
                        loopTaskTimer.Dispose();
                        loopTaskTimer = null;
                    }
                    LoadLoopTimerTask();
                }
            }
            catch (Exception ex)
            {
                // Failures go to both the system and business logs; the exception is not rethrown.
                NLogger.LogSysError("初始化定时撤单失败 : /n" + ex.Message + " /n" + ex.StackTrace, "");
                NLogger.LogBusiError("初始化定时撤单失败", "");
            }
        }

        /// <summary>
        /// 加载定时撤单器任务组
        /// </summary>
        private void LoadLoopTimerTask()
        {
            // Clearing first ensures groups from an earlier load never linger in taskDic.
            taskDic.Clear();

            // For HHmmss integers, numeric order matches time of day, e.g. 93000 (09:30:00) sorts
            // before 143000, so the groups below come out ascending.
            var configs = ConfigManager.GetInstance().WithdrawTimerConfig.WithdrawTimerConfigInfos.OrderBy(x => x.StartTime);
            // With no configs there is nothing to schedule, and since InitTimerTask already
            // disposed the old timer, none runs.
            if (configs.Count() == 0) return;

            NLogger.LogSysInfo("初始化定时撤单功能", "");

            //按启动时间分组创建定时器 ,并初始化下一个任务时间和时间时间差
            var groups = configs.GroupBy(x => x.StartTime);
            WithdrawTimerConfigInfoTask currentTask = null;
            WithdrawTimerConfigInfoTask queryFirstTask = null;
            WithdrawTimerConfigInfoTask nextTask = null;
            WithdrawTimerConfigInfo tempInfo;
            int idx = 0;
            int count = groups.Count();

            // One exchange time is read and used for every time-difference calculation in this
            // load.
            DateTime currentExchangeTime = PublicDataService.GetInstance().GetCurrentExchangeTime("");
            foreach (var group in groups)
            {
                var task = new WithdrawTimerConfigInfoTask();
                task.CurrentTime = group.Key;
                task.CurrentTimerConfigs = group.ToList<WithdrawTimerConfigInfo>();
                // Each group has its own StartTime, so the keys are distinct and TryAdd always
                // adds.
                taskDic.TryAdd(group.Key, task);

                if (currentTask != null)
                {
                    // Each group after the first is linked as the previous group's NextTask, and
                    // the gap between them is stored in the previous group's TimeDiff.
                    currentTask.NextTask = task;
                    bool isTimeValidate = false;
                    int timeDiff = CaculateTimeDiff(currentExchangeTime, currentTask.CurrentTime, currentTask.NextTask.CurrentTime, out isTimeValidate);
                    if (isTimeValidate)
                    {
                        currentTask.TimeDiff = timeDiff;
                    }
                    else if (idx != count - 1)
                    {
                        // An unparseable time leaves the previous task without a TimeDiff and,
                        // except for the last group, skips the first-task and last-task steps.
                        currentTask = task;

                        idx += 1;
                        continue;
                    }
                }

                // Index 0 holds the earliest StartTime and becomes the start of the ring.
                if (idx == 0)
                {
                    //启动时首个定时器任务
                    queryFirstTask = task;
                }

                // The last group points back to the first, and its TimeDiff wraps past midnight.
                // With a single group the task points to itself and its TimeDiff is 0.
                if (idx == count - 1)
                {
                    //如果最后添加的任务具有比较意义 需要设置下一个任务为起始任务
                    task.NextTask = queryFirstTask;
                    bool isTimeValidate = false;
                    int timeDiff = CaculateTimeDiff(currentExchangeTime, task.CurrentTime, task.NextTask.CurrentTime, out isTimeValidate);
                    if (isTimeValidate)
                    {
                        task.TimeDiff = timeDiff; ;
                    }
                }
                else
                {
                    // A non-last group becomes the predecessor that the next iteration links from.
                    currentTask = task;
                }
                idx += 1;
            }

            // Current time as HHmmss, e.g. 10:05:30 gives 100530, so it compares directly with
            // StartTime values.
            int currentTime = int.Parse(currentExchangeTime.ToString("HHmmss"));
            // configs is ascending, so this picks the earliest entry strictly after now; an entry
            // equal to now is not picked.
            tempInfo = configs.Where(x => x.StartTime > currentTime).FirstOrDefault();
            //找到 当前时间之后的时间任务 然后创建定时器
            if (tempInfo == null)
            {
                // When every StartTime is at or before now, the earliest group is scheduled, and
                // GenerateTimer places it on the next day.
                nextTask = queryFirstTask;
            }
            else
            {
                nextTask = taskDic[tempInfo.StartTime];
            }

            // Only this one group is armed; later groups are reached through NextTask as each
            // firing re-arms the timer.
            GenerateTimer(nextTask);
        }

        /// <summary>
        ///计算时间差
        /// </summary>
        /// <param name="currentTime"></param>
        /// <param name="nextTime"></param>
        /// <returns></returns>
        private int CaculateTimeDiff(DateTime currentDate, int currentTime, int nextTime, out bool isTimeValidate)
        {
            // Returns milliseconds from currentTime to nextTime on currentDate's day, wrapping to
            // the next day when nextTime is earlier. For example, 93000 to 143000 gives 18,000,000
            // and 150000 to 93000 gives 66,600,000 (18.5 hours). A value that does not parse as
            // HHmmss, such as 250000, sets isTimeValidate to false and returns 0.
            int timeDiff = 0;
            // PadLeft restores the leading zero an int drops, e.g. 93000 becomes 093000.
            var currentTimeStr = currentTime.ToString().PadLeft(6, '0');
            DateTime currentDateTime;
            if (!DateTime.TryParseExact(currentDate.ToString("yyyyMMdd") + currentTimeStr, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out currentDateTime))
            {
                //时间格式不匹配
                isTimeValidate = false;
                return timeDiff;
            }

            var nextTimeStr = nextTime.ToString().PadLeft(6, '0');
            DateTime nextDateTime;
            if (!DateTime.TryParseExact(currentDate.ToString("yyyyMMdd") + nextTimeStr, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out nextDateTime))
            {
                //时间格式不匹配
                isTimeValidate = false;
                return timeDiff;
            }

            // Equal times give 0, not a full day.
            timeDiff = (int)(nextDateTime >= currentDateTime ? (nextDateTime - currentDateTime).TotalMilliseconds : (nextDateTime.AddDays(1) - currentDateTime).TotalMilliseconds);

            isTimeValidate = true;
            return timeDiff;
        }

        /// <summary>
        /// 生成定时器
        /// </summary>
        /// <param name="timerConfigInfo"></param>
        private Timer GenerateTimer(WithdrawTimerConfigInfoTask timerConfigInfo)
        {
            // The due time is the gap from the current exchange time to the task's time today, or
            // tomorrow if that time has passed. At 10:00:00, a 093000 task is due in 84,600,000 ms
            // and a 143000 task in 16,200,000 ms.
            var currentTimeStr = timerConfigInfo.CurrentTime.ToString().PadLeft(6, '0');
            DateTime now = PublicDataService.GetInstance().GetCurrentExchangeTime("");

            DateTime dt1 = DateTime.ParseExact(now.ToString("yyyyMMdd") + currentTimeStr, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
            double diffToNow = dt1 >= now ? (dt1 - now).TotalMilliseconds : (dt1.AddDays(1) - now).TotalMilliseconds;

            // The period is one day, 86,400,000 ms. Each firing replaces the timer from
            // TimerCallback, so a new due time is computed for every group.
            int diffToDay = 24 * 3600 * 1000;

            if (loopTaskTimer == null)
            {
                loopTaskTimer = new Timer(TimerCallback, timerConfigInfo, (int)diffToNow, diffToDay);
            }
            else
            {
                // The existing timer is disposed before its replacement is created.
                loopTaskTimer.Dispose();
                loopTaskTimer = new Timer(TimerCallback, timerConfigInfo, (int)diffToNow, diffToDay);
            }

            return loopTaskTimer;
        }



        /// <summary>
        /// 定时器执行方法
        /// </summary>
        /// <param name="state"></param>
        public void TimerCallback(object state)
        {
            // state is the task handed to GenerateTimer; any other value returns without
            // re-arming.
            WithdrawTimerConfigInfoTask task = state as WithdrawTimerConfigInfoTask;
            if (task == null) return;
            NLogger.LogSysInfo("定时撤单触发: 下一个定时器撤单时间" + task.NextTask.CurrentTime.ToString().PadLeft(6, '0'), "");
            NLogger.LogBusiInfo("定时撤单触发", "");
            // Re-arms for the next group before running this group's withdrawals, so the chain
            // continues whatever those withdrawals do; their exceptions are caught inside
            // ExcuteConfig.
            GenerateTimer(task.NextTask);

            lock (lockObj)
            {
                foreach (var config in task.CurrentTimerConfigs)
                {
                    // Null entries are logged and skipped, and the remaining configs in the group
                    // still run.
                    if (config == null)
                    {
                        NLogger.LogBusiError("启动定时撤单 配置不符合规范 ", "");
                        continue;
                    }
                    ExcuteConfig(config);
                }
            }
        }

        /// <summary>
        /// 执行配置
        /// </summary>
        /// <param name="config"></param>
        private void ExcuteConfig(WithdrawTimerConfigInfo config)
        {
            try
            {
                NLogger.LogBusiInfo(config.ToString(), "");
                // Candidates are orders not in a final state and with an empty CmdId; each filter
                // below narrows them further.
                var codes = ClientService.GetInstance().GetAllOrders("").Where(x => !x.IsFinalState && string.IsNullOrEmpty(x.CmdId));

                // A filter applies only when its config value is non-empty and IsAllExsits does
                // not treat it as all; otherwise that dimension is left open.
                if (!ConfigManager.GetInstance().IsAllExsits(config.ExchangeType) && !string.IsNullOrEmpty(config.ExchangeType))
                {
                    codes = codes.Where(x => x.ExchangeType == config.ExchangeType);
                }

                if (!ConfigManager.GetInstance().IsAllExsits(config.HQTypeCode) && !string.IsNullOrEmpty(config.HQTypeCode))
                {
                    List<RspQryOrder> orders = new List<RspQryOrder>();
                    foreach (var order in codes)
                    {
                        // Looks up each order's last quote and keeps orders whose HqTypeCode
                        // matches; an order with no quote is dropped. Insert(0) leaves the kept
                        // orders in reverse of the order they were enumerated.
                        var hq = ClientService.GetInstance().GetLastHQ(order.EntrustCode, order.ExchangeType);
                        //类型匹配
                        if (hq != null && hq.HqTypeCode == config.HQTypeCode)
                        {
                            orders.Insert(0, order);
                        }
                    }
                    // From here codes is a materialized list, so the filters above are not run
                    // again.
                    codes = orders;
                }

                if (!ConfigManager.GetInstance().IsAllExsits(config.ContractCode) && !string.IsNullOrEmpty(config.ContractCode))
                {
                    codes = codes.Where(x => x.EntrustCode == config.ContractCode);
                }

                foreach (var code in codes)
                {
                    try
                    {
                        // Each withdrawal has its own try, so one failing order does not stop the
                        // rest.
                        Withdraw(code);
                    }
                    catch (Exception ex)
                    {
                        NLogger.LogSysError("撤单执行定时器 失败,委托号:" + code.EntrustNo + " /n" + ex.Message + " /n" + ex.StackTrace, "");
                    }
                }

                // codes is enumerated again here, for the count and the entrust numbers in the
                // completion log.
                var temp = codes.Count() > 0 ? " ,委托号:" + string.Join(",", codes.Select(x => x.EntrustNo)) : string.Empty;
                NLogger.LogBusiInfo("定时撤单完成" + temp, "");
            }
            catch (Exception ex)
            {
                // An error outside the per-order loop ends only this config; TimerCallback goes on
                // to the next one.
                NLogger.LogSysError("定时撤单失败 : /n" + ex.Message + " /n" + ex.StackTrace, "");
            }
        }

        /// <summary>
        /// 撤单
        /// </summary>
        /// <param name="item"></param>
        private void Withdraw(RspQryOrder item)
        {
            // Final state is checked again at send time; a null or final order produces no
            // request.
            if (item == null || item.IsFinalState)
                return;

            ReqWithdrawField withdraw = new ReqWithdrawField
            {
                RequestID = ReqFlag,
                EntrustNo = item.EntrustNo,
                ConfirmId = item.ConfirmId,
                SessionNo = item.SessionNo,
                EntrustReference = item.EntrustReference,
                ExchangeType = item.ExchangeType,
                EntrustCode = item.EntrustCode,
                InitDate = item.InitDate,
                ProdAccount = item.ProdAccount,
            };

            var userBase = ClientService.GetInstance().GetUserBaseByStrAcount(item.FundAccount, item.BrokerId, item.AccessPlatType);
            if (userBase == null)
            {
                // When no user matches the order's fund account, broker and platform, the default
                // user from GetUserBase sends the request.
                userBase = ClientService.GetInstance().GetUserBase();
            }
            // Only a true result from ClientService.Withdraw logs the request as sent; the outcome
            // arrives later in RspWithdrawRecv.
            if (ClientService.GetInstance().Withdraw(withdraw, userBase))
            {
                NLogger.LogBusiBasic("撤单,委托号 " + item.EntrustNo + " 合约 " + item.EntrustCode + " 发出撤单请求", "");
            }
        }

        public void RspWithdrawRecv(RspWithdraw value)
        {
            // ClientService delivers every withdrawal response here; only those carrying ReqFlag
            // are examined, and only a non-zero ErrorNo is logged.
            if (value.RequestID == ReqFlag)
            {
                if (value.ErrorNo != 0)
                {
                    NLogger.LogBusiError(string.Format("撤单失败,委托号:{0} 合约:{1} {2} {3}", value.EntrustNo, value.EntrustCode, value.ErrorNo, value.ErrorInfo), "");
                }
            }
        }

        /// <summary>
        /// 终止定时任务
        /// </summary>
        ~WithdrawOrderTimerService()
        {
            // Disposes the timer and detaches RspWithdrawRecv from ClientService's notice event.
            if (loopTaskTimer != null)
            {
                //终止定时任务
                loopTaskTimer.Dispose();
                loopTaskTimer = null;
            }
            ClientService.GetInstance().RspWithdrawNotice -= RspWithdrawRecv;
        }
    }

    /// <summary>
    /// 定时器任务配置
    /// </summary>
    public class WithdrawTimerConfigInfoTask
    {
        /// <summary>
        /// 定时器时间 HHmmss
        /// </summary>
        public int CurrentTime { get; set; }
        /// <summary>
        /// 当前定时器的撤单配置
        /// </summary>
        public List<WithdrawTimerConfigInfo> CurrentTimerConfigs { get; set; }
        /// <summary>
        /// 任务间时间差
        /// </summary>
        public int TimeDiff { get; set; }

        /// <summary>
        /// 下一个任务
        /// </summary>
        public WithdrawTimerConfigInfoTask NextTask { get; set; }
    }
}
