using System;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace Prironor.Business.Core.Services.Detail
{
    /// <summary>
    /// 任务处理结果
    /// </summary>
    public enum WorkType
    {
        Action = 0,           // 业务操作
        Notice,               // 只处理消息提示
        Ready                 // 准备完成，可以登录
    }

    /// <summary>
    /// 登录状态
    /// </summary>
    public enum LoginStatus
    {
        Logining = 0,         // 登陆中
        TimeOut,              // 登陆超时
        Error,                // 登陆失败
        Succeed               // 登陆成功
    }

    /// <summary>
    /// 任务任务的处理状态
    /// </summary>
    enum TaskPoolStatus
    {
        Working = 0,          // 处理中
        Finished,             // 已完成
        Error                 // 异常
    }

    /// <summary>
    /// 止损止盈触发类型
    /// </summary>
    public enum StopTriggerType
    {
        None = 0,
        StopLoss = 1,
        StopProfit = 2,
    }

    /// <summary>
    /// 返回回调
    /// </summary>
    ///  <remarks>
    /// 用于回调通知调用者处理
    /// </remarks>
    public delegate void RspCallBack(bool finish, int errNo, string errMsg);

    /// <summary>
    /// 操作的回调
    /// </summary>
    public delegate void TaskAction();

    /// <summary>
    /// 超时通知的处理句柄
    /// </summary>
    internal interface ITimeOut
    {
        void OnTimeOut();
    }

    /// <summary>
    /// 风控警告指标监控
    /// </summary>
    internal interface IFundMonitor
    {
        /// <summary>
        /// 监控策略
        /// </summary>
        void SetRiskWarnningConfig(RiskWarnningConfig warnningCfg);
        /// <summary>
        /// 智达客户资金推送
        /// </summary>
        bool FutuFund(UserBase user, RspFutuQryFund fund, out LocalRiskWarnningInfo warnningInfo);
        /// <summary>
        /// 恒生客户资金推送
        /// </summary>
        bool SecuFund(UserBase user, RspSecuQryFund fund, out LocalRiskWarnningInfo warnningInfo);
        /// <summary>
        /// 飞创客户资金推送
        /// </summary>
        bool SoptFund(UserBase user, SpeedRspQryTradingAccountField fund, out LocalRiskWarnningInfo warnningInfo);
    }

    /// <summary>
    /// 风控动作类型
    /// </summary>
    internal enum RiskAcionType
    {
        Push = 0,
        Query = 1,
    }
}

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// Data kinds to refresh; values start at 1.
    /// </summary>
    internal enum ActionType
    {
        Position = 1,     // 获取持仓
        Fund,               // 获取资金信息
        CombHold                // 获取组合持仓
    }

    /// <summary>
    /// What caused a refresh, by trade or by timer.
    /// </summary>
    internal enum RefreshTriggerFlag
    {
        TradeTrigger = 0,       // 交易触发刷新
        TimerTrigger            // 定时触发刷新
    }
}
