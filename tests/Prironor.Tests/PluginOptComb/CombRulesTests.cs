using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.OptComb.Model;
using Prironor.Tests.OptionLogin;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.PluginOptComb
{
    /// <summary>
    /// The combination, split and combination-close screens (026) on option account 90002 / 222222
    /// (HSInsGateway.json, funds only), with legs no other test trades: the call 10008014 (strike
    /// 3.10, offered at 0.1057) bought and the call 10008015 (strike 3.20, bid 0.0673, offered at
    /// 0.0683) sold, three of each, through ClientService: a bull call spread (CNSJC).
    /// </summary>
    [Collection("SqlQueueService")]
    public class CombRulesTests
    {
        [Fact]
        public void A_spread_is_combined_a_wrong_pair_refused_the_split_rows_leave_the_list_and_a_combined_leg_closes()
        {
            UserBase user = CombSplitTests.Spread("10008014", 0.11, "10008015", 0.06);
            var client = ClientService.GetInstance();
            // A leg's held and free volume of one side, as the gateway's position query answers it.
            (int Held, int Free) Leg(string code, char bs)
            {
                var rows = new ConcurrentQueue<RspQryHold>();
                bool done = false;
                client.QryHold(new ReqQryField { ExchangeType = "10", Code = code }, user, (h, last) => { if (h.EntrustCode == code && h.EntrustBs == bs) rows.Enqueue(h); done |= last; });
                Assert.True(WaitUntil(() => done), "no answer to the position query of " + code);
                return (rows.Sum(h => h.HoldAmount), rows.Sum(h => h.EnableAmount));
            }
            Assert.Equal((3, 3), Leg("10008015", '2'));

            var answers = new ConcurrentQueue<RspCombActionInsertField>();
            Action<RspCombActionInsertField> onAnswer = answers.Enqueue;
            client.RspCombActionInsertFieldNotify += onAnswer;
            try
            {
                var comb = new OptCombViewModel { BindUserBase = user, EntrustAmount = 1 };
                Assert.True(WaitUntil(() => { comb.QryPosition(); return comb.ContractList.Any(c => c.Code == "10008014") && comb.ContractList.Any(c => c.Code == "10008015"); }), "the legs are not listed");
                comb.FirstContract = comb.ContractList.Single(c => c.Code == "10008014");
                comb.SecondContract = comb.ContractList.Single(c => c.Code == "10008015");

                // Two calls are no short straddle (a short call and a short put of one strike): refused with the gateway's reason.
                comb.SelectedCombStrategy = comb.CombStrategyList.Single(s => s.CombStrategyCode == "KS");
                Assert.Equal(0, comb.ReqComb());
                Assert.True(WaitUntil(() => answers.Count == 1), "no answer to the straddle");
                Assert.Contains("do not fit the strategy", answers.Single().ErrorInfo);

                // The bull call spread takes the long lower strike and the short higher one; its max button shows the legs' free volume.
                comb.SelectedCombStrategy = comb.CombStrategyList.Single(s => s.CombStrategyCode == "CNSJC");
                comb.GetCombMaxOrderVolume();
                Assert.True(WaitUntil(() => comb.StrMaxAmount == "<=3"), "max to combine: " + comb.StrMaxAmount);
                for (int i = 0; i < 3; i++)
                {
                    comb.FirstContract = comb.ContractList.Single(c => c.Code == "10008014");
                    comb.SecondContract = comb.ContractList.Single(c => c.Code == "10008015");
                    Assert.Equal(0, comb.ReqComb());
                    Assert.True(WaitUntil(() => answers.Count == i + 2), "no answer to the combination");
                    Assert.True(answers.Last().ErrorNo == 0, answers.Last().ErrorInfo);
                    // An accepted combination refreshes the screen's leg list, which drops the chosen legs.
                    Assert.True(WaitUntil(() => comb.FirstContract == null), "the leg list was not refreshed");
                }
                Assert.Equal((3, 0), Leg("10008014", '1'));
                Assert.Equal((3, 0), Leg("10008015", '2'));

                // Two ticked rows split whole leave the split list; the one left splits at most its volume.
                var split = new OptSplitViewModel { BindUserBase = user };
                List<OptPositionCombInfo> Spreads() => split.SplitPositionCombList.Where(p => p.InstrumentID == "10008014&10008015").ToList();
                split.GetCombPosition();
                Assert.True(WaitUntil(() => Spreads().Count == 3), "combined positions listed: " + Spreads().Count);
                foreach (var p in Spreads().Take(2))
                    p.Checked = true;
                Assert.Equal(2, split.ReqSplit());
                Assert.True(WaitUntil(() => Spreads().Count == 1), "split rows still listed: " + Spreads().Count);
                var left = Spreads().Single();
                split.SelectedPositionComb = left;
                split.GetCombMaxOrderVolume();
                Assert.True(WaitUntil(() => split.StrMaxAmount == "<=1"), "max to split: " + split.StrMaxAmount);
                Assert.Equal((3, 2), Leg("10008014", '1'));

                // The combination close (20140's close tab): buying back the short leg with kp '6' and the
                // combined position's id closes that leg and frees the long one.
                var close = new ReqEntrustField
                {
                    FundAccount = user.AccountID, ExchangeType = "10", EntrustCode = "10008015", EntrustBs = '1', EntrustKp = '6', Hedge = '0',
                    EntrustAmount = 1, EntrustPrice = 0.07, OrderCommand = OrderCommand.Limit, CombPositionID = left.CombPositionID, EntrustProp = "0",
                };
                RspEntrust closed = OptionLoginTests.Answer(close, user);
                Assert.True(closed.ErrorNo == 0, closed.ErrorInfo);
                Assert.True(WaitUntil(() => Leg("10008015", '2') == (2, 2)), "short leg after the close: " + Leg("10008015", '2'));
                Assert.Equal((0, 0), Leg("10008015", '1'));
                Assert.Equal((3, 3), Leg("10008014", '1'));
                split.GetCombPosition();
                Assert.True(WaitUntil(() => Spreads().Count == 0), "the closed combination is still listed");
            }
            finally { client.RspCombActionInsertFieldNotify -= onAnswer; }
        }
    }
}
