using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.Plugin.OptComb.Model;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.OptionLogin
{
    /// <summary>
    /// The position cache of a trade-calculation login ("opt", TradeCalc="True": the 016 engine keeps
    /// the positions) after a combination and its split on the combination screens (026), for option
    /// account 90002 / 222222, with legs that CombSplitTests leaves alone: the call 10008003 and the
    /// put 10008008 (strike 3.00, bid 0.1161 and 0.0571), two of each sold through ClientService, as
    /// a short straddle (KS) takes them.
    /// </summary>
    [Collection("SqlQueueService")]
    public class CombinedLegsTests
    {
        [Fact]
        public void A_combination_holds_its_volume_out_of_the_legs_free_volume_in_the_position_cache_until_it_is_split()
        {
            new OptionLoginTests();
            UserBase user = OptionLoginTests.LoggedIn("90002", "222222");
            var client = ClientService.GetInstance();
            int Free(string code) => client.GetHoldByUserBase(user).Where(h => h.EntrustCode == code && h.EntrustBs == '2').Sum(h => h.EnableAmount);
            int call = Free("10008003"), put = Free("10008008");
            foreach (string code in new[] { "10008003", "10008008", "10008003", "10008008" })
                OptionLoginTests.Order(code, '2', '1', 0.05, user);
            Assert.True(WaitUntil(() => Free("10008003") == call + 2 && Free("10008008") == put + 2), "the legs were not sold");

            var comb = new OptCombViewModel { BindUserBase = user, EntrustAmount = 2 };
            comb.SelectedCombStrategy = comb.CombStrategyList.Single(s => s.CombStrategyCode == "KS");
            comb.FirstContract = comb.ContractList.Single(c => c.Code == "10008003");
            comb.SecondContract = comb.ContractList.Single(c => c.Code == "10008008");
            Assert.Equal(0, comb.ReqComb());
            Assert.True(WaitUntil(() => Free("10008003") == call && Free("10008008") == put), "free after the combination: " + Free("10008003") + ", " + Free("10008008"));

            var split = new OptSplitViewModel { BindUserBase = user, EntrustAmount = 2 };
            split.GetCombPosition();
            Assert.True(WaitUntil(() => split.SplitPositionCombList.Any(p => p.InstrumentID == "10008003&10008008")), "the combined position is not listed");
            split.SelectedPositionComb = split.SplitPositionCombList.Single(p => p.InstrumentID == "10008003&10008008");
            Assert.Equal(1, split.ReqSplit());
            Assert.True(WaitUntil(() => Free("10008003") == call + 2 && Free("10008008") == put + 2), "free after the split: " + Free("10008003") + ", " + Free("10008008"));
        }
    }
}
