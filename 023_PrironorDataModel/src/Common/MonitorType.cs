/*
 * Lists monitored metrics; members take implicit values 0 (CPU) to 5 (TradeSpeed).
 */
namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 监控类型
    /// </summary>
    public enum MonitorType
    {
        CPU,
        Memorye,
        mCPU,
        mMemorye,
        Ping,
        TradeSpeed         
    }
}
