/*
 * Keeps a per-exchange clock that advances by local elapsed ticks. Initial copies InitialTick and
 * IntialTime into the running state. Each read of LastTime then adds the milliseconds counted by
 * Environment.TickCount since the previous read and moves LastTick forward, so Initial must run
 * before the first read.
 */
using System;

namespace Prironor.DataModel.Common
{
    public class ExchangeTimeInfo
    {
        private DateTime _lastTime;
        public string ExchangeType { get; set; }

        public string ExchangeName { get; set; }

        public long DiffTime { get; set; }
        /// <summary>
        /// 上次重置时间的Tick数
        /// </summary>
        public int InitialTick { get; set; }
        /// <summary>
        /// 上次重置的时间
        /// </summary>
        public DateTime IntialTime { get; set; }
        /// <summary>
        /// 获取最后刷新时间的Tick数
        /// </summary>
        public int LastTick { get; set; }
        /// <summary>
        /// 获取最后刷新时间
        /// </summary>
        public DateTime LastTime
        {
            get
            {
                int now_tick = Environment.TickCount;
                int diff_tick = 0;
                // The gap is computed this way when the tick counter has gone negative while
                // LastTick is still positive. For example, LastTick 2147483000 and now_tick
                // -2147483000 give 2147483647 - 2147483000 - 2147483000 + 2147483647 = 1294.
                if (now_tick < 0 && LastTick > 0)  //如果开始时间超过 int.MaxValue 毫秒，将重头开始计算时间差
                {
                    diff_tick = int.MaxValue + now_tick - LastTick + int.MaxValue;
                }
                else
                {
                    diff_tick = now_tick - LastTick;
                }
                LastTick = now_tick;
                _lastTime = _lastTime.AddMilliseconds(diff_tick);
                return _lastTime;
            }
        }

        public void Initial()
        {
            LastTick = InitialTick;
            _lastTime = IntialTime;
        }
    }
}
