using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.Tests.BusinessCore;
using Prironor.Tests.DBAccess;
using Prironor.Tests.OptionLogin;
using T2Interface;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.StrategyPortfolio
{
    /// <summary>
    /// The strategy screens' option hold list (060 TradeInterImpl.GetOptionTradeHoldList, whose
    /// first call resyncs the strategy records with the holds) on option account 90001 logged in on
    /// the shipped "opt" (OptionLoginTests): its position cache also holds the 10000 shares of
    /// 510050 of the data file, which the covered lock reads.
    /// </summary>
    [Collection("SqlQueueService")]
    public class OptionHoldListTests
    {
        [Fact]
        public void The_hold_list_and_its_resync_take_the_accounts_options_while_the_shares_stay_in_the_cache()
        {
            // As StrategyOrderTests: 70001 the current user, 90001 then the option operator.
            new ClientServiceTests();
            new OptionLoginTests();
            ClientStrategyCRUDTests.UseFreshDatabase();
            var client = ClientService.GetInstance();
            client.SetCurUserBase(client.GetUserBaseByStrAcount("70001"));
            UserBase user = client.GetUserBaseByStrAcount("90001");
            int held = client.GetHoldByUserBase(user).Where(h => h.EntrustCode == "10008003" && h.EntrustBs == '1').Sum(h => h.HoldAmount);

            // A strategy claiming 5 more of the call than is held.
            int id = ClientStrategyCRUD.saveStrategy(new Strategy { client_id = "90001", strategy_name = "holds", strategic_expire_date = DateTime.Today.AddDays(30) });
            int call = ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord { strategy_id = id, option_code = "10008003", entrust_bs = 1, choose_hold_amount = held + 5 });

            var holds = TradeUtility.getInstance().GetOptionTradeHoldList(nameof(OptionHoldListTests)).HoldTables;
            Assert.Contains(holds, h => h.OptionCode == "10008003" && h.OptholdType == '0' && h.HoldAmount == held);
            Assert.All(holds, h => Assert.Equal("510050", h.StockCode));
            Assert.DoesNotContain(TradeUtility.getInstance().GetOptionHold(), h => h.OptionCode == "510050");
            Assert.Equal(held, ClientStrategyCRUD.SelectStrategyRecordByRecordId(call).choose_hold_amount);
            // The shares stay in the cache for the covered lock.
            Assert.Contains(client.GetHoldByUserBase(user), h => h.EntrustCode == "510050" && h.HoldAmount > 0);
        }

        /// <summary>As the case above: a fresh strategy store, 70001 the current user and 90001 the option operator.</summary>
        private static UserBase OptionOperator()
        {
            new ClientServiceTests();
            new OptionLoginTests();
            ClientStrategyCRUDTests.UseFreshDatabase();
            var client = ClientService.GetInstance();
            client.SetCurUserBase(client.GetUserBaseByStrAcount("70001"));
            return client.GetUserBaseByStrAcount("90001");
        }

        private static int Held(UserBase user, string code, char bs) => ClientService.GetInstance().GetHoldByUserBase(user).Where(h => h.EntrustCode == code && h.EntrustBs == bs).Sum(h => h.HoldAmount);

        private static void Call(string method, object arg) => typeof(TradeInterImpl).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(TradeUtility.getInstance(), new[] { arg });

        [Fact]
        public void A_hold_push_of_the_long_side_leaves_the_records_of_the_short_side_of_the_contract()
        {
            UserBase user = OptionOperator();
            // The put 10008019 (bid 0.1362, ask 0.1372), which no other case of 90001 trades: one bought and one sold, each opening.
            OptionLoginTests.Order("10008019", '1', '1', 0.1372);
            OptionLoginTests.Order("10008019", '2', '1', 0.1362);
            Assert.True(WaitUntil(() => Held(user, "10008019", '1') > 0 && Held(user, "10008019", '2') > 0), "long " + Held(user, "10008019", '1') + ", short " + Held(user, "10008019", '2'));
            int id = ClientStrategyCRUD.saveStrategy(new Strategy { client_id = "90001", strategy_name = "both sides", strategic_expire_date = DateTime.Today.AddDays(30) });
            ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord { strategy_id = id, option_code = "10008019", entrust_bs = 1, choose_hold_amount = Held(user, "10008019", '1') });
            int shortRecord = ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord { strategy_id = id, option_code = "10008019", entrust_bs = 2, choose_hold_amount = Held(user, "10008019", '2') });

            // The push of the long position, as ClientService hands it on: only the long side is resynced.
            Call("HsResearchAdapter_HoldReceieved", ClientService.GetInstance().GetHoldByUserBase(user).First(h => h.EntrustCode == "10008019" && h.EntrustBs == '1'));
            Assert.Equal(Held(user, "10008019", '2'), ClientStrategyCRUD.SelectStrategyRecordByRecordId(shortRecord).choose_hold_amount);
        }

        [Fact]
        public void A_single_close_is_cut_from_an_earlier_strategy_when_the_last_one_has_no_record_of_the_contract()
        {
            UserBase user = OptionOperator();
            // Two of the put 10008020 (bid 0.1981, ask 0.1991) bought, then one sold to close.
            OptionLoginTests.Order("10008020", '1', '1', 0.1991);
            OptionLoginTests.Order("10008020", '1', '1', 0.1991);
            Assert.True(WaitUntil(() => Held(user, "10008020", '1') >= 2), "not bought");
            int held = Held(user, "10008020", '1');
            OptionLoginTests.Order("10008020", '2', '2', 0.1981);
            Assert.True(WaitUntil(() => TradeUtility.getInstance().GetOptionHold().Any(h => h.OptionCode == "10008020" && h.OptholdType == '0' && h.EnableAmount == held - 1)), "not closed");

            // The strategy holding the put loads before a later one on another contract (the list is by sort, descending).
            int holding = ClientStrategyCRUD.saveStrategy(new Strategy { client_id = "90001", strategy_name = "put", strategic_expire_date = DateTime.Today.AddDays(30), sort = 2 });
            int record = ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord { strategy_id = holding, option_code = "10008020", entrust_bs = 1, choose_hold_amount = held });
            int later = ClientStrategyCRUD.saveStrategy(new Strategy { client_id = "90001", strategy_name = "other", strategic_expire_date = DateTime.Today.AddDays(30), sort = 1 });
            ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord { strategy_id = later, option_code = "10008003", entrust_bs = 1 });

            // The close's fill as OnCmdRunStatusRsp hands it on for a single order ("single" reference).
            Call("dealUIAndDBData", new RspQryBusiness { EntrustReference = "single2601011200001001", EntrustKp = '2', EntrustBs = '2', EntrustCode = "10008020", BusinessAmount = 1, BusinessPrice = 0.1981 });
            Assert.Equal(held - 1, ClientStrategyCRUD.SelectStrategyRecordByRecordId(record).choose_hold_amount);
        }

        [Fact]
        public void A_held_option_without_a_quote_stays_in_the_hold_list_with_its_amounts()
        {
            var rows = ResearchConvert.ConvertToHoldInfos(new List<RspQryHold>
            {
                new RspQryHold { EntrustCode = "10008099", CodeName = "50ETF put", ExchangeType = "10", EntrustBs = '1', CurrentAmount = 2, HoldAmount = 2, EnableAmount = 2, ProductType = '7' }
            });
            Assert.Single(rows, h => h.OptionCode == "10008099" && h.OptholdType == '0' && h.HoldAmount == 2 && h.EnableAmount == 2);
        }
    }
}
