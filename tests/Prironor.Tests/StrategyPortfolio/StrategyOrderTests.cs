using System;
using System.Collections.Concurrent;
using System.Linq;
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Tests.Cmd;
using Prironor.Tests.DBAccess;
using Prironor.Tests.OptionLogin;
using StrategicPortfolioTrading;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.StrategyPortfolio
{
    /// <summary>
    /// The strategy screens' orders: the one-key order window's view model (059) stores the
    /// strategy (010) and sends its legs through the option trade interface TradeUtility loads (060)
    /// as commands of the local command engine, which orders on the option account 90001 of the
    /// gateway stand-in (logged in on the shipped "opt" server as OptionLoginTests does).
    /// </summary>
    [Collection("SqlQueueService")]
    public class StrategyOrderTests
    {
        [Fact]
        public void One_key_order_of_option_and_stock_legs_stores_the_strategy_and_fills_every_leg()
        {
            // The securities account 70001 of the command tests as the current user: the option
            // operator is then the logged-in option account (CommonFields.currentTradeLoginOperator).
            new CmdServiceTests();
            new OptionLoginTests();
            ClientStrategyCRUDTests.UseFreshDatabase();
            ClientService.GetInstance().SetCurUserBase(ClientService.GetInstance().GetUserBaseByStrAcount("70001"));
            Assert.Equal("90001", CommonFields.currentTradeLoginOperator().OperatorNo);
            // What the securities login window does once 70001 is in.
            CommonFields.UpdateCurrentSecTradeLoginOperator(new Operator { OperatorNo = "70001" });
            // The build's legs +2 C 3.00 and -1 P 3.00, ticked on the quote board once their
            // quotes are pushed, and +10000 of the underlying 510050 at its ask, as the build adds it.
            var board = new StrategyBuildViewModel();
            board.LoadUnderlyings();
            // The second expiry: RiskMonitorTests adds a 3.00 call expiring 20261223 to the quote store, which can be the first.
            board.SelectedMonth = board.Months[1];
            TModel row = board.TModels.Single(r => r.CallOptionCode == "10008013");
            Assert.True(WaitUntil(() => ObvaVelUtils.StringToDouble(row.CallSellOnePrice) > 0 && ObvaVelUtils.StringToDouble(row.PutBuyOnePrice) > 0), "no quote on the board");
            StrategicBuildModel call = row.Leg("CallSale"), put = row.Leg("PutBuy");
            call.OrderAmount = 2;
            string stockAsk = ObvaVelUtils.StringToDouble(TradeUtility.getInstance().GetMarketSecData()["510050"].sale_price1).ToString("0.0000");
            var fills = new ConcurrentQueue<RspQryBusiness>();
            var runs = new ConcurrentQueue<TradeCmd>();
            Action<RspQryBusiness> onFill = fills.Enqueue;
            Action<TradeCmd, int, string> onRun = (c, e, m) => runs.Enqueue(c);
            ClientService.GetInstance().TradeNotify += onFill;
            CMDService.GetInstance().RspCmdRunStautsNotify += onRun;
            try
            {
                // As the build's one-key button hands its legs to the order window (StrategyBuild.strategy_order_submit).
                var vm = new StrategyOneKeyOrderViewModel();
                foreach (StrategicBuildModel leg in new[] { call, put })
                {
                    vm.OneKeyETFDataColletcion.Add(new OneKeyStrategyModel
                    {
                        OptionCode = leg.OptionCode, OptionName = leg.OptionName, OptionMonth = leg.OptionMonth, CategoryCode = leg.CategoryCode,
                        CategoryName = leg.CategoryName, DirectionType = leg.DirectionType, OrderAmount = leg.OrderAmount, OrderTotalAmount = leg.OrderAmount,
                        CompetitorsOnePrice = leg.CompetitorsOnePrice, AmountPerHand = leg.AmountPerHand, IsCheck = true
                    });
                }
                vm.OneKeyETFDataColletcion.Add(new OneKeyStrategyModel
                {
                    OptionCode = "510050", OptionName = call.CategoryName, OptionMonth = call.OptionMonth, CategoryCode = "510050", CategoryName = call.CategoryName,
                    DirectionType = 1, OrderAmount = 10000, OrderTotalAmount = 10000, CompetitorsOnePrice = stockAsk, IsCheck = true
                });
                int id = vm.saveStrategy("one-key", 1, 0);

                Strategy strategy = ClientStrategyCRUD.SelectStrategyByStrategyId(id);
                Assert.Equal("one-key", strategy.strategy_name);
                Assert.Equal(DateTime.ParseExact(board.SelectedMonth, "yyyyMMdd", null), strategy.strategic_expire_date);
                Assert.Equal("70001", strategy.stock_client_id);
                var records = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(id);
                Assert.Equal(new[] { 2, 1, 10000 }, records.Select(r => r.theory_hold_amount));
                Assert.Equal(vm.OneKeyETFDataColletcion[0].EntrustToken, records[0].entrust_token);

                // As OneKey_Click sends them: the option legs, then the stock leg on the securities login.
                var sent = vm.sendT2Strategy("StrategyOneKeyOrder_" + id);
                Assert.Equal(0, sent["10008013"].ErroNo);
                Assert.Equal(0, sent["10008018"].ErroNo);
                Assert.Equal(0, vm.sendT2SecStrategy()["510050"].ErroNo);
                // Undealt, or dealt already when its command filled and ended before this look (OnCmdRunStatusRsp).
                var rel = new[] { RequestStatusEnum.REQUEST_STATUS_UNDEAL, RequestStatusEnum.REQUEST_STATUS_DEAL }.SelectMany(s => CmdEntrustRelCRUD.SelectUnDealCmdEntrustRelListByPageId("StrategyOneKeyOrder_" + id, (int)s, "90001"));
                Assert.Contains(rel, r => r.entrust_reference == records[0].entrust_token);
                // Every leg goes at the counterparty price, so each fills at once.
                foreach (OneKeyStrategyModel leg in vm.OneKeyETFDataColletcion)
                {
                    Assert.True(WaitUntil(() => fills.Where(f => f.EntrustCode == leg.OptionCode && f.BusinessPrice == ObvaVelUtils.StringToDouble(leg.CompetitorsOnePrice)).Sum(f => f.BusinessAmount) == leg.OrderTotalAmount),
                        "the leg " + leg.OptionCode + " did not fill");
                }
                Assert.True(WaitUntil(() => runs.Any(r => r.RunStatus == '2' && r.TradeAmount == 2)), "the command did not finish with its fill");
                Assert.True(WaitUntil(() => ClientStrategyCRUD.SelectStrategyRecordByRecordId(records[0].record_id).choose_hold_amount == 2), "the record was not updated");
            }
            finally
            {
                ClientService.GetInstance().TradeNotify -= onFill;
                CMDService.GetInstance().RspCmdRunStautsNotify -= onRun;
            }
        }

        [Fact]
        public void The_strategy_expires_with_its_earliest_checked_leg_not_an_unchecked_first_row()
        {
            new OptionLoginTests();
            ClientStrategyCRUDTests.UseFreshDatabase();
            var vm = new StrategyOneKeyOrderViewModel();
            vm.OneKeyETFDataColletcion.Add(new OneKeyStrategyModel { OptionCode = "10008001", OptionMonth = "20261223", CategoryCode = "510050", DirectionType = 1, OrderTotalAmount = 1, IsCheck = false });
            vm.OneKeyETFDataColletcion.Add(new OneKeyStrategyModel { OptionCode = "10008011", OptionMonth = "20270127", CategoryCode = "510050", DirectionType = 1, OrderTotalAmount = 1, IsCheck = true });

            int id = vm.saveStrategy("later", 1, 0);

            Assert.Equal(new DateTime(2027, 1, 27), ClientStrategyCRUD.SelectStrategyByStrategyId(id).strategic_expire_date);
        }

        [Fact]
        public void A_stock_leg_that_has_no_securities_quote_is_still_sent()
        {
            new CmdServiceTests();
            new OptionLoginTests();
            CommonFields.UpdateCurrentSecTradeLoginOperator(new Operator { OperatorNo = "70001" });
            // The securities quotes hold the option underlyings only; 70001 trades 600000 (9.99 / 10.01).
            Assert.False(TradeUtility.getInstance().GetMarketSecData().ContainsKey("600000"));
            var vm = new StrategyOneKeyOrderViewModel();
            // A checked stock leg priced below the ask, so it rests.
            vm.OneKeyETFDataColletcion.Add(new OneKeyStrategyModel { OptionCode = "600000", CategoryCode = "600000", DirectionType = 1, OrderTotalAmount = 100, CompetitorsOnePrice = "9.50", IsCheck = true, EntrustToken = "one-key-600000" });

            Assert.Equal(0, vm.sendT2SecStrategy()["600000"].ErroNo);
        }

        [Fact]
        public void Payoff_at_expiry_is_intrinsic_value_less_price_times_contract_size()
        {
            DateTime expiry = DateTime.Today.AddDays(10);
            var longCall = new PayoffLeg { DirectionType = 1, Amount = 2, Multiplier = 10000, Strike = 3.0, IsCall = true, Expiry = expiry.ToString("yyyyMMdd"), Price = 0.1 };
            var shortStock = new PayoffLeg { DirectionType = 2, Amount = 1000, IsStock = true };

            double[] above = SituationAnalysisViewModel.Evaluate(new[] { longCall, shortStock }, 3.2, 3.1, expiry, 0.2, 0.03, 0);
            Assert.Equal(2 * 10000 * (0.2 - 0.1) - 1000 * (3.2 - 3.1), above[0], 6);
            Assert.Equal(2 * 10000 - 1000, above[1], 6);

            double[] below = SituationAnalysisViewModel.Evaluate(new[] { longCall }, 2.9, 3.1, expiry, 0.2, 0.03, 0);
            Assert.Equal(-2 * 10000 * 0.1, below[0], 6);
            Assert.Equal(0, below[1], 6);
        }
    }
}
