/*
 * Wraps one RiskMonitor as a singleton and re-raises its RiskNotify warnings as
 * RiskWarnningNotify.
 */
using Prironor.Business.Core.Services.Detail;
using System;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// 风控
    /// </summary>
    public class RiskService
    {
        static RiskService _RiskService = new RiskService();

        RiskMonitor riskMonitor;

        public static RiskService GetInstance()
        {
            return _RiskService;
        }
        private RiskService()
        {
            riskMonitor = new RiskMonitor();
        }

        /// <summary>
        /// 风控初始化
        /// </summary>
        public void Init()
        {
            // Safe to call again: the monitor is re-initialized each time, and removing the
            // handler before adding it keeps one subscription.
            riskMonitor.Init();
            riskMonitor.RiskNotify -= OnRiskNotify;
            riskMonitor.RiskNotify += OnRiskNotify;
        }

        public event Action<LocalRiskWarnningInfo> RiskWarnningNotify;
        private void OnRiskNotify(LocalRiskWarnningInfo warnningInfo)
        {
            // Warnings that arrive while nothing is subscribed are dropped.
            if (RiskWarnningNotify != null)
            {
                RiskWarnningNotify(warnningInfo);
            }
        }
    }
}
