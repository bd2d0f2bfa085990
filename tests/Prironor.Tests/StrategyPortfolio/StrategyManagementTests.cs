using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Core;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.DataModel.TradeCmd;
using Prironor.Tests.Cmd;
using Prironor.Tests.DBAccess;
using Prironor.Tests.OptionLogin;
using StrategicPortfolioManagement;
using StrategicPortfolioTrading;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.StrategyPortfolio
{
    /// <summary>
    /// The strategy management screens (058) on option account 90001 logged in on the shipped
    /// "opt" (OptionLoginTests; HSInsGateway.json quotes the put 10008008 at 0.0576): the situation
    /// analysis, whose view model needs WPF's timer, through the calls it makes; the delta hedge's
    /// view model.
    /// </summary>
    [Collection("SqlQueueService")]
    public class StrategyManagementTests
    {
        private class Notices : IHandle<Dictionary<string, object>>
        {
            public readonly ConcurrentQueue<Dictionary<string, object>> Got = new ConcurrentQueue<Dictionary<string, object>>();
            // 060 clears and refills one dictionary for every listener: a copy is kept.
            public void MsgHandle(Dictionary<string, object> value, string srcHandleID = null) { Got.Enqueue(new Dictionary<string, object>(value)); }
        }

        [Fact]
        public void The_analysis_prices_a_leg_that_is_not_held_at_its_served_quote()
        {
            new OptionLoginTests();
            // +2 10008003 and -1 10008008, as SituationAnalysisViewModel.MsgHandle loads a strategy's legs.
            Dictionary<string, CommonMarketInfo> market = TradeUtility.getInstance().GetMarketData();
            var legs = new[] { "10008003", "10008008" }.Select((code, i) => new OneKeyStrategyModel
            {
                OptionCode = code, CategoryCode = "510050", DirectionType = i + 1, AmountPerHand = "10000", OrderTotalAmount = 2 - i,
                OptionMonth = TradeUtility.getInstance().GetOptionData()[code].end_date, StrikePrice = market[code].ExercisePrice.ToString(),
                OptionType = market[code].OptionType.ToString(), NowPrice = market[code].LastPrice.ToString(), IsCheck = true
            }).ToList();
            // Its subscription of the legs, under its own id.
            var filter = new CommonOptionMarketFilter { Id = StrategicPortfolioManagement.SituationAnalysisViewModel.currentHandleId, Optionlist = legs.Select(l => l.OptionCode).ToList() };
            filter.EventName += info => { foreach (var leg in legs.Where(l => l.OptionCode == info.OptionCode)) leg.NowPrice = info.LastPrice.ToString(); };
            TradeUtility.getInstance().GetAllOptionMarketByFilter(filter);

            // The gateway's last price (0.0576 in the data file, moved by the fills of other tests).
            Func<double> served = () => TradeUtility.getInstance().GetSingleMarketInfo("10008008").LastPrice;
            Assert.True(WaitUntil(() => served() > 0 && legs[1].NowPrice == served().ToString()), "10008008 is priced at " + legs[1].NowPrice);
            // At expiry well above the strike the put is worthless: the short put earns its price on 10000 shares.
            double[] put = StrategicPortfolioTrading.SituationAnalysisViewModel.Evaluate(new[] { PayoffLeg.From(legs[1]) }, 3.5, 3.05, DateTime.ParseExact(legs[1].OptionMonth, "yyyyMMdd", null), 0.2, 0.03, 0);
            Assert.Equal(ObvaVelUtils.StringToDouble(legs[1].NowPrice) * 10000, put[0], 6);
        }

        [Fact]
        public void A_delta_hedge_on_an_option_contract_starts_and_sends_the_windows_count()
        {
            new CmdServiceTests();
            new OptionLoginTests();
            ClientStrategyCRUDTests.UseFreshDatabase();
            ClientService.GetInstance().SetCurUserBase(ClientService.GetInstance().GetUserBaseByStrAcount("70001"));
            int id = ClientStrategyCRUD.saveStrategy(new Strategy { client_id = "90001", strategy_name = "hedge", strategic_expire_date = DateTime.Today.AddDays(30) });
            // Bought 3 10008003, sold 1 10008008: the window's strategy delta is each leg's per-share delta times its signed lots.
            // The window subscribes the strategy's legs and the picked contract (DeltaHedge.loadData, MsgHandle(OptionInfo)).
            TradeUtility.getInstance().GetAllOptionMarketByFilter(new CommonOptionMarketFilter { Id = "DeltaHedge_" + id, Optionlist = new List<string> { "10008003", "10008008", "10008004" } });
            Assert.True(WaitUntil(() => TradeUtility.getInstance().GetSingleMarketInfo("10008004").BuyPrice1 > 0), "no quote of 10008004");
            Func<string, double> delta = code => ObvaVelUtils.StringToDouble(TradeUtility.getInstance().GetSingleMarketInfo(code).delta);
            Assert.True(WaitUntil(() => delta("10008003") != 0 && delta("10008008") != 0 && delta("10008004") != 0), "no deltas");
            double total = 3 * delta("10008003") - delta("10008008");
            var vm = new DeltaHedgeViewModel
            {
                CurrentStrategicModel = new StrategicModel { StrategicNo = id, StrategicName = "hedge" },
                CurrentGreekDataModel = new GreekDataModel
                {
                    DeltaTotal = total.ToString("0.0000"),
                    CurrentPageModel = new DeltaHedgeModel
                    {
                        OptionCode = "10008004", CategoryCode = "510050", Delta = delta("10008004").ToString("f4"),
                        HedgeGoal = 0, ForwardTolerateBoundary = 1, ReverseTolerateBoundary = 1
                    }
                },
                deltaHedgeCsId = "DeltaHedge_" + id
            };
            Assert.True(total > 1, "the strategy delta " + total + " is inside the band");

            // The window starts only with a contract that fits the band.
            Assert.True(vm.JudgeLimitResult());
            // Its count: the nearest whole number of contracts to the gap, at least one.
            int count = Math.Max(1, (int)Math.Round(Math.Abs(ObvaVelUtils.StringToDouble(vm.CurrentGreekDataModel.DeltaTotal)) / ObvaVelUtils.StringToDouble(vm.CurrentGreekDataModel.CurrentPageModel.Delta)));
            var created = new ConcurrentQueue<TradeCmd>();
            Action<TradeCmd, int, bool> onCreate = (cmd, requestId, last) => created.Enqueue(cmd);
            CMDService.GetInstance().RspCreateTradeCmdNotify += onCreate;
            // A listener registered as the strategy screen registers (StrategicManagementViewModel's constructor).
            var notices = new Notices();
            UcfContext.EventAggregator.Subscribe(notices, "DeltaHedgeNotices_" + id);
            TradeUtility.getInstance().GetEvent("DeltaHedgeNotices_" + id);
            try
            {
                vm.SaleOrBuyToRepairCurrentDelta(1, count);

                Assert.True(WaitUntil(() => created.Any(c => c.EntrustCode == "10008004")), "no hedge order");
                TradeCmd hedge = created.First(c => c.EntrustCode == "10008004");
                Assert.Equal(new object[] { '2', (double)count }, new object[] { hedge.EntrustBs, hedge.EntrustAmount });
                Assert.Equal(count, ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(id).Single().theory_hold_amount);
                // At the bid it fills, before the tests after this one read the account.
                Assert.True(WaitUntil(() => CmdServiceTests.Held(hedge.CmdId)?.TradeAmount == count), "the hedge did not fill");
                // Its fill is published for the strategy as an open's (statuNo 2), which re-arms the hedge window.
                Assert.True(WaitUntil(() => notices.Got.Any(n => n["strategy_no"].Equals(id) && n["statuNo"].Equals(2) && n["option_code"].Equals("10008004") && n["BusinessAmount"].Equals(count))), "no fill notice of the hedge");
            }
            finally
            {
                CMDService.GetInstance().RspCreateTradeCmdNotify -= onCreate;
                UcfContext.EventAggregator.Unsubscribe(notices);
            }
        }

        [Fact]
        public void A_delta_hedge_that_sells_510050_is_published_as_a_close()
        {
            new CmdServiceTests();
            new OptionLoginTests();
            ClientStrategyCRUDTests.UseFreshDatabase();
            ClientService.GetInstance().SetCurUserBase(ClientService.GetInstance().GetUserBaseByStrAcount("70001"));
            // What the securities login window does once 70001 (10000 of 510050) is in.
            CommonFields.UpdateCurrentSecTradeLoginOperator(new Operator { OperatorNo = "70001" });
            int id = ClientStrategyCRUD.saveStrategy(new Strategy { client_id = "90001", strategy_name = "hedge", stock_client_id = "70001", strategic_expire_date = DateTime.Today.AddDays(30) });
            // Bought 1 10008003: the strategy delta is its per-share delta, above the band.
            TradeUtility.getInstance().GetAllOptionMarketByFilter(new CommonOptionMarketFilter { Id = "DeltaHedge_" + id, Optionlist = new List<string> { "10008003" } });
            Func<double> total = () => ObvaVelUtils.StringToDouble(TradeUtility.getInstance().GetSingleMarketInfo("10008003").delta);
            Assert.True(WaitUntil(() => total() > 0.1 && TradeUtility.getInstance().GetMarketSecData()?.ContainsKey("510050") == true), "no delta or no quote of 510050");
            // A stock picked in the window (DeltaHedge.MsgHandle(OptionInfo)): 0.01 a 100 shares.
            var vm = new DeltaHedgeViewModel
            {
                CurrentStrategicModel = new StrategicModel { StrategicNo = id, StrategicName = "hedge" },
                CurrentGreekDataModel = new GreekDataModel
                {
                    DeltaTotal = total().ToString("0.0000"),
                    CurrentPageModel = new DeltaHedgeModel { OptionCode = "510050", CategoryCode = "510050", Delta = "0.01", HedgeGoal = 0, ForwardTolerateBoundary = 0.1, ReverseTolerateBoundary = 0.1 }
                },
                deltaHedgeCsId = "DeltaHedge_" + id
            };
            // The window's count (CaculateAmountToHedge): the gap in shares at 0.0001 a share, to the nearest 100.
            int count = Math.Max(100, (int)Math.Round(ObvaVelUtils.StringToDouble(vm.CurrentGreekDataModel.DeltaTotal) * 100) * 100);
            // A listener registered as the strategy screen registers it with the securities interface.
            var notices = new Notices();
            UcfContext.EventAggregator.Subscribe(notices, "DeltaHedgeNotices_" + id);
            TradeUtility.getStockInstance().GetEvent("DeltaHedgeNotices_" + id);
            try
            {
                vm.SaleOrBuyToRepairCurrentDelta(1, count);

                // A stock sale closes: it waits as a close (卖出平仓) and its fill is published as a hedge record's (statuNo 3).
                Assert.Equal(count, vm.waitSalePutNum);
                Assert.True(WaitUntil(() => notices.Got.Where(n => n["strategy_no"].Equals(id) && n["statuNo"].Equals(3) && n["option_code"].Equals("510050")).Sum(n => (int)n["BusinessAmount"]) == count), "no close notice of the hedge");
            }
            finally
            {
                UcfContext.EventAggregator.Unsubscribe(notices);
            }
        }

        [Fact]
        public void Closing_a_stock_leg_that_has_no_securities_quote_still_sends_it()
        {
            new CmdServiceTests();
            new OptionLoginTests();
            CommonFields.UpdateCurrentSecTradeLoginOperator(new Operator { OperatorNo = "70001" });
            // The securities quotes hold the option underlyings only; 70001 holds 600000 (9.99 / 10.01).
            Assert.False(TradeUtility.getInstance().GetMarketSecData().ContainsKey("600000"));
            var vm = new StrategiesPutViewModel();
            // A checked stock leg as StrategiesPut builds it, priced above the bid so it rests.
            vm.OneKeyETFDataColletcion.Add(new OneKeyStrategyModel { OptionCode = "600000", CategoryCode = "600000", DirectionType = 2, OrderTotalAmount = 100, CompetitorsOnePrice = "10.50", IsCheck = true, EntrustToken = "put-600000" });

            Dictionary<string, CommonEntrustReturn> sent = vm.sendT2SecStrategy();

            Assert.Equal(0, sent["600000"].ErroNo);
        }
    }
}
