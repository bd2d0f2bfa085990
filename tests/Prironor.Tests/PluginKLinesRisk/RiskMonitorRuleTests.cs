using System.Collections.Generic;
using System.Linq;
using Prironor.Plugin.RiskMonitor.Model;
using Xunit;

namespace Prironor.Tests.PluginKLinesRisk
{
    /// <summary>
    /// The settings window's indicators and directions (StaticModel's tables, whose keys its
    /// AddModConfig stores as the rule's numbers) against the numbers the monitor row's
    /// UpdataAlter reads. The row's UpdataAlter and the window need WPF, so the rule is looked up
    /// and checked here as UpdataAlter does.
    /// </summary>
    public class RiskMonitorRuleTests
    {
        [Fact]
        public void RuleChosenInTheSettingsIsTheOneTheRowChecks()
        {
            var rules = new StaticModel();
            // The greek UpdataAlter checks under each number, by the name the window offers for it.
            var read = new[] { "Delta", "CashDelta", "Gamma", "P1Gamma", "CashGamma", "P1CashGamma", "Rho", "Theta", "TdTheta", "PositionTheta", "Vega", "PositionVega" };
            for (int no = 1; no <= read.Length; no++)
            {
                // As AddModConfig: the chosen item's key becomes the rule's number.
                var indicator = rules.MonitorDict.Single(x => x.Value == read[no - 1]);
                var direction = rules.CompareDirectionDict.Single(x => x.Value == ">=");
                rules.SetGlobalMonitorParams(new List<MonitorParamModel>
                {
                    new MonitorParamModel { TargetCode = "510050", MonitorNo = System.Convert.ToInt32(indicator.Key), CompareDirection = System.Convert.ToInt32(direction.Key), ThresholdValue = 5 },
                });
                var alert = rules.GetMonitorParam("510050", no);
                Assert.True(alert.CheckAlert(5), read[no - 1]);
                Assert.False(alert.CheckAlert(4.9), read[no - 1]);
            }
            Assert.Equal(12, rules.MonitorDict.Count);
            // The other directions as CheckAlert reads them: 1 >, 2 <, 4 <=.
            Assert.Equal(new[] { "1", "2", "4" }, new[] { ">", "<", "<=" }.Select(v => rules.CompareDirectionDict.Single(x => x.Value == v).Key));
        }
    }
}
