using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Prironor.Business.Core.Services.Detail;

namespace Prironor.Tests.BusinessCore
{
    /// <summary>
    /// 018's FundsService redraws the fund panels from a one-second timer through the WPF dispatcher,
    /// which can't load on the Linux test host: a tick after a securities login would end the test
    /// process. The tests query funds themselves, so the timer is stopped before any test runs.
    /// </summary>
    internal static class FundTimerOff
    {
        [ModuleInitializer]
        internal static void StopFundPanelTimer()
        {
            var timer = typeof(FundsService).GetField("tmer", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(FundsService.GetInstance()) as Timer;
            timer?.Change(Timeout.Infinite, Timeout.Infinite);
        }
    }
}
