using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.Plugin.OptComb.Model;
using Prironor.Tests.OptionLogin;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.PluginOptComb
{
    /// <summary>
    /// The combination and split screens' view models (026) on option account 90002 / 222222
    /// (HSInsGateway.json, funds only) logged in on the shipped "opt" after 90001; the legs of a bull
    /// call spread (CNSJC, the screen's first strategy), the call 10008011 (strike 2.80, offered at
    /// 0.2945) bought and the call 10008012 (strike 2.90, bid 0.2182) sold, go through ClientService.
    /// OptionLoginTests has the straddle accepted; this follows the legs' free volume.
    /// </summary>
    [Collection("SqlQueueService")]
    public class CombSplitTests
    {
        [Fact]
        public void Combining_takes_the_legs_free_volume_and_splitting_the_selected_or_ticked_positions_gives_it_back()
        {
            UserBase user = Spread("10008011", 0.3, "10008012", 0.2);
            var client = ClientService.GetInstance();
            // The free volume of the first leg as the gateway's position query answers it.
            bool Free(int volume)
            {
                int free = -1;
                client.QryHold(new ReqQryField { ExchangeType = "10", Code = "10008011" }, user, (h, last) => { if (h.EntrustCode == "10008011") free = h.EnableAmount; });
                return WaitUntil(() => free >= 0) && free == volume;
            }
            Assert.True(Free(3), "the legs were not bought");
            // Two combined positions, of 2 and of 1.
            var comb = new OptCombViewModel { BindUserBase = user };
            foreach (int amount in new[] { 2, 1 })
            {
                comb.EntrustAmount = amount;
                comb.FirstContract = comb.ContractList.Single(c => c.Code == "10008011");
                comb.SecondContract = comb.ContractList.Single(c => c.Code == "10008012");
                Assert.Equal(0, comb.ReqComb());
                // An accepted combination refreshes the screen's leg list, which drops the chosen legs.
                Assert.True(WaitUntil(() => comb.FirstContract == null), "no accepted answer to the combination of " + amount);
            }
            Assert.True(Free(0), "the legs' free volume did not drop");
            // A covered conversion (ZBD) names the first leg alone.
            comb.SelectedCombStrategy = comb.CombStrategyList.Single(s => s.CombStrategyCode == "ZBD");
            comb.FirstContract = comb.ContractList.Single(c => c.Code == "10008011");
            Assert.Equal("10008011", comb.CombInstrumentID());

            // The split screen lists the combined positions the server answers; the selected one splits by the entered amount.
            var split = new OptSplitViewModel { BindUserBase = user, EntrustAmount = 1 };
            split.GetCombPosition();
            Assert.True(WaitUntil(() => split.SplitPositionCombList.Count == 2), "combined positions listed: " + split.SplitPositionCombList.Count);
            var two = split.SplitPositionCombList.Single(p => p.AvailablePositionVolume == 2);
            split.SelectedPositionComb = two;
            Assert.Equal(1, split.ReqSplit());
            Assert.True(Free(1), "the split volume did not come back free");
            // Ticked positions split whole, whatever is entered (2 is more than either now holds).
            Assert.True(WaitUntil(() => two.AvailablePositionVolume == 1), "the split position was not queried again");
            split.EntrustAmount = 2;
            foreach (var p in split.SplitPositionCombList)
                p.Checked = true;
            Assert.Equal(2, split.ReqSplit());
            Assert.True(Free(3), "the ticked positions were not split whole");
        }

        /// <summary>90002 (logged in after 90001) buys three of the lower call and sells three of the higher one.</summary>
        internal static UserBase Spread(string lower, double buy, string higher, double sell)
        {
            new OptionLoginTests();
            UserBase user = OptionLoginTests.LoggedIn("90002", "222222");
            for (int i = 0; i < 3; i++)
            {
                OptionLoginTests.Order(lower, '1', '1', buy, user);
                OptionLoginTests.Order(higher, '2', '1', sell, user);
            }
            return user;
        }
    }
}
