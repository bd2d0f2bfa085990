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
        public void One_key_order_of_a_board_leg_stores_the_strategy_and_fills_at_the_gateway()
        {
            // The securities account 70001 of the command tests as the current user: the option
            // operator is then the logged-in option account (CommonFields.currentTradeLoginOperator).
            new CmdServiceTests();
            new OptionLoginTests();
            ClientStrategyCRUDTests.UseFreshDatabase();
            ClientService.GetInstance().SetCurUserBase(ClientService.GetInstance().GetUserBaseByStrAcount("70001"));
            Assert.Equal("90001", CommonFields.currentTradeLoginOperator().OperatorNo);
            // The build's leg: the ask of 10008002 ticked on the quote board, once its quote is pushed.
            var board = new StrategyBuildViewModel();
            board.LoadUnderlyings();
            TModel row = board.TModels.Single(r => r.CallOptionCode == "10008002");
            Assert.True(WaitUntil(() => ObvaVelUtils.StringToDouble(row.CallSellOnePrice) > 0), "no quote on the board");
            StrategicBuildModel leg = row.Leg("CallSale");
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
                vm.OneKeyETFDataColletcion.Add(new OneKeyStrategyModel
                {
                    OptionCode = leg.OptionCode, OptionName = leg.OptionName, OptionMonth = leg.OptionMonth, CategoryCode = leg.CategoryCode,
                    CategoryName = leg.CategoryName, DirectionType = leg.DirectionType, OrderAmount = leg.OrderAmount, OrderTotalAmount = leg.OrderAmount,
                    CompetitorsOnePrice = leg.CompetitorsOnePrice, AmountPerHand = leg.AmountPerHand, IsCheck = true
                });
                int id = vm.saveStrategy("one-key", 1, 0);

                Strategy strategy = ClientStrategyCRUD.SelectStrategyByStrategyId(id);
                Assert.Equal("one-key", strategy.strategy_name);
                Assert.Equal(DateTime.ParseExact(board.SelectedMonth, "yyyyMMdd", null), strategy.strategic_expire_date);
                StrategyRecord record = Assert.Single(ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(id));
                Assert.Equal(1, record.theory_hold_amount);
                Assert.Equal(vm.OneKeyETFDataColletcion[0].EntrustToken, record.entrust_token);

                var sent = vm.sendT2Strategy("StrategyOneKeyOrder_" + id);
                Assert.Equal(0, sent["10008002"].ErroNo);
                var rel = CmdEntrustRelCRUD.SelectUnDealCmdEntrustRelListByPageId("StrategyOneKeyOrder_" + id, (int)RequestStatusEnum.REQUEST_STATUS_UNDEAL, "90001");
                Assert.Contains(rel, r => r.entrust_reference == record.entrust_token);
                // The command buys at the ask, so the gateway fills it at once.
                Assert.True(WaitUntil(() => fills.Any(f => f.EntrustCode == "10008002" && f.BusinessPrice == ObvaVelUtils.StringToDouble(leg.CompetitorsOnePrice))), "the leg did not fill at the gateway");
                Assert.True(WaitUntil(() => runs.Any(r => r.RunStatus == '2' && r.TradeAmount == 1)), "the command did not finish with its fill");
                Assert.True(WaitUntil(() => ClientStrategyCRUD.SelectStrategyRecordByRecordId(record.record_id).choose_hold_amount == 1), "the record was not updated");
            }
            finally
            {
                ClientService.GetInstance().TradeNotify -= onFill;
                CMDService.GetInstance().RspCmdRunStautsNotify -= onRun;
            }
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
