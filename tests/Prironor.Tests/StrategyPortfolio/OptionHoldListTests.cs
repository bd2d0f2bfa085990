using System;
using System.Linq;
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.Tests.BusinessCore;
using Prironor.Tests.DBAccess;
using Prironor.Tests.OptionLogin;
using Xunit;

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
    }
}
