using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Core;
using OptionsCommonLibs;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Rsponse;
using Prironor.Tests.Cmd;
using Prironor.Tests.DBAccess;
using StrategicPortfolioTrading;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.StrategyPortfolio
{
    /// <summary>
    /// The strategy screens' orders: the one-key order window's view model stores the strategy
    /// (010) and sends its legs through the option trade interface TradeUtility loads (060) to the
    /// T2 stand-in; a single-entrust ticket published on the event aggregator is placed the same
    /// way. Login of 70001, the local command engine and the database as the command tests make them.
    /// </summary>
    [Collection("SqlQueueService")]
    public class StrategyOrderTests
    {

        /// <summary>Login, engine and a fresh database; 70001 as the trading account the login window chose.</summary>
        private static void Prepare()
        {
            new CmdServiceTests();
            ClientStrategyCRUDTests.UseFreshDatabase();
            ClientService.GetInstance().SetCurUserBase(ClientService.GetInstance().GetUserBaseByStrAcount("70001"));
            CommonFields.UpdateCurrentTradeLoginOperator(new Operator { OperatorNo = "70001" });
        }

        private static OneKeyStrategyModel Leg()
        {
            return new OneKeyStrategyModel
            {
                OptionCode = "600000", OptionName = "SH Bank", CategoryCode = "510050", CategoryName = "50ETF",
                OptionMonth = DateTime.Today.AddDays(30).ToString("yyyyMMdd"), DirectionType = 1,
                OrderTotalAmount = 100, CompetitorsOnePrice = "10.01", IsCheck = true
            };
        }

        [Fact]
        public void One_key_order_stores_the_strategy_and_reaches_the_trade_server()
        {
            Prepare();
            var answers = new ConcurrentQueue<RspEntrust>();
            Action<RspEntrust> onAnswer = answers.Enqueue;
            ClientService.GetInstance().RspEntrustNotice += onAnswer;
            try
            {
                var vm = new StrategyOneKeyOrderViewModel();
                vm.OneKeyETFDataColletcion.Add(Leg());
                int id = vm.saveStrategy("one-key", 1, 0);

                Strategy strategy = ClientStrategyCRUD.SelectStrategyByStrategyId(id);
                Assert.Equal("one-key", strategy.strategy_name);
                Assert.Equal(DateTime.Today.AddDays(30), strategy.strategic_expire_date);
                StrategyRecord record = Assert.Single(ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(id));
                Assert.Equal(100, record.theory_hold_amount);
                Assert.Equal(vm.OneKeyETFDataColletcion[0].EntrustToken, record.entrust_token);

                var sent = vm.sendT2Strategy("StrategyOneKeyOrder_" + id);
                Assert.Equal(0, sent["600000"].ErroNo);
                var rel = CmdEntrustRelCRUD.SelectUnDealCmdEntrustRelListByPageId("StrategyOneKeyOrder_" + id, (int)RequestStatusEnum.REQUEST_STATUS_UNDEAL, CommonFields.currentTradeLoginOperator().OperatorNo);
                Assert.Contains(rel, r => r.entrust_reference == record.entrust_token);
                Assert.True(WaitUntil(() => answers.Any(a => a.EntrustCode == "600000" && a.ErrorNo == 0)), "the order did not reach the trade server");
            }
            finally
            {
                ClientService.GetInstance().RspEntrustNotice -= onAnswer;
            }
        }

        [Fact]
        public void Published_supplement_ticket_orders_the_missing_amount_through_the_trade_interface()
        {
            Prepare();
            int id = ClientStrategyCRUD.saveStrategy(new Strategy { client_id = "c1", strategic_expire_date = DateTime.Today.AddDays(30) });
            int rec = ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord { strategy_id = id, option_code = "600000", entrust_bs = 1, theory_hold_amount = 300, choose_hold_amount = 100 });
            var answers = new ConcurrentQueue<RspEntrust>();
            Action<RspEntrust> onAnswer = answers.Enqueue;
            ClientService.GetInstance().RspEntrustNotice += onAnswer;
            try
            {
                Assert.NotNull(SingleEntrustHandler.Instance);
                UcfContext.EventAggregator.Publish(new SingleEnturstTableModel
                {
                    StrategicNo = id, IsStrategicSupplement = true,
                    OptionCodes = new[] { "600000" }, DirectionTypes = new[] { "1" }, RecordIds = new[] { rec }
                });

                string token = ClientStrategyCRUD.SelectStrategyRecordByRecordId(rec).entrust_token;
                Assert.StartsWith(id.ToString(), token);
                var rel = CmdEntrustRelCRUD.SelectUnDealCmdEntrustRelListByPageId("error", (int)RequestStatusEnum.REQUEST_STATUS_UNDEAL, CommonFields.currentTradeLoginOperator().OperatorNo);
                Assert.Contains(rel, r => r.entrust_reference == token && r.entrust_amount == 200);
                Assert.True(WaitUntil(() => answers.Any(a => a.EntrustCode == "600000")), "the order did not reach the trade server");
            }
            finally
            {
                ClientService.GetInstance().RspEntrustNotice -= onAnswer;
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
