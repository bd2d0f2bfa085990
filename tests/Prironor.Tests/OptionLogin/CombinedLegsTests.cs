using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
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

        /// <summary>
        /// 026 OptCloseViewModel's close of a combined leg (a buy with kp '6' and the combined position's
        /// id) is checked against the combined volume: a short straddle of the call 10008013 and the put
        /// 10008018 (strike 3.00, bid 0.1549 and 0.0869, offered at 0.1559), which no other test trades on
        /// 90002, leaves its call no free volume; the close is answered accepted, with no refusal first.
        /// </summary>
        [Fact]
        public void A_combined_leg_close_draws_no_refusal()
        {
            new OptionLoginTests();
            UserBase user = OptionLoginTests.LoggedIn("90002", "222222");
            var client = ClientService.GetInstance();
            int Free(string code) => client.GetHoldByUserBase(user).Where(h => h.EntrustCode == code && h.EntrustBs == '2').Sum(h => h.EnableAmount);
            OptionLoginTests.Order("10008013", '2', '1', 0.1549, user);
            OptionLoginTests.Order("10008018", '2', '1', 0.0869, user);
            Assert.True(WaitUntil(() => Free("10008013") == 1 && Free("10008018") == 1), "the legs were not sold");
            var comb = new OptCombViewModel { BindUserBase = user, EntrustAmount = 1 };
            comb.SelectedCombStrategy = comb.CombStrategyList.Single(s => s.CombStrategyCode == "KS");
            comb.FirstContract = comb.ContractList.Single(c => c.Code == "10008013");
            comb.SecondContract = comb.ContractList.Single(c => c.Code == "10008018");
            Assert.Equal(0, comb.ReqComb());
            Assert.True(WaitUntil(() => Free("10008013") == 0), "the call is still free");
            var split = new OptSplitViewModel { BindUserBase = user };
            OptPositionCombInfo Straddle() => split.SplitPositionCombList.FirstOrDefault(p => p.InstrumentID == "10008013&10008018");
            split.GetCombPosition();
            Assert.True(WaitUntil(() => Straddle() != null), "the straddle is not listed");

            var close = new ReqEntrustField
            {
                FundAccount = user.AccountID, ExchangeType = "10", EntrustCode = "10008013", EntrustBs = '1', EntrustKp = '6', Hedge = '0',
                EntrustAmount = 1, EntrustPrice = 0.1559, OrderCommand = OrderCommand.Limit, CombPositionID = Straddle().CombPositionID, EntrustProp = "0",
            };
            RspEntrust closed = OptionLoginTests.Answer(close, user);
            split.GetCombPosition();
            Assert.True(WaitUntil(() => Straddle() == null), "the closed straddle is still listed");
            Assert.True(closed.ErrorNo == 0, closed.ErrorInfo);
        }
    }
}
