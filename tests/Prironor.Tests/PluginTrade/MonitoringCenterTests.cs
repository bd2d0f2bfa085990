using System;
using System.Collections.Concurrent;
using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Tests.BusinessCore;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.PluginTrade
{
    /// <summary>
    /// The bill window's monitoring-center button (BillFlowVM.MnitoringCenterCommand; the view
    /// model opens WPF windows and cannot load here) asks ClientService for the account's key
    /// (330855), as the futures login of FuturesLoginTests (operator 8001 on the shipped "futu"
    /// server, the T2 stand-in's company "0001" at the monitoring center) sends it.
    /// </summary>
    [Collection("SqlQueueService")]
    public class MonitoringCenterTests
    {
        [Fact]
        public void The_monitoring_center_key_is_answered_for_the_futures_login()
        {
            new FuturesLoginTests();
            var client = ClientService.GetInstance();
            var user = client.GetUserBaseByStrAcount("8001");
            var keys = new ConcurrentQueue<RspCFMMCTradingAccountKeyQry>();
            Action<RspCFMMCTradingAccountKeyQry> onKey = keys.Enqueue;
            client.RspCFMMCTradingAccountKeyQryNotify += onKey;
            try
            {
                client.ReqCFMMCTradingAccountKey(new ReqCFMMCTradingAccountKeyQry(), user);
                Assert.True(WaitUntil(() => keys.Count == 1), "no key");
                client.ReqCFMMCTradingAccountKey(new ReqCFMMCTradingAccountKeyQry(), user);
                Assert.True(WaitUntil(() => keys.Count == 2), "no second key");
                var (first, second) = (keys.First(), keys.Last());
                Assert.Equal((0, "0001", 0, "0001"), (first.ErrorNo, first.CompanyId, second.ErrorNo, second.CompanyId));
                Assert.Equal(first.CfmmcKeyNo + 1, second.CfmmcKeyNo);
                Assert.NotEqual(first.CfmmcKey, second.CfmmcKey);
                Assert.NotEmpty(first.CfmmcKey);
            }
            finally { client.RspCFMMCTradingAccountKeyQryNotify -= onKey; }
        }
    }
}
