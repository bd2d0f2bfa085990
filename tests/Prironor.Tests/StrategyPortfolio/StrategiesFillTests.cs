using System;
using System.Collections.Generic;
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using Prironor.Tests.DBAccess;
using StrategicPortfolioManagement;
using StrategicPortfolioTrading;
using Xunit;

namespace Prironor.Tests.StrategyPortfolio
{
    /// <summary>
    /// Strategy fill (058): the fill window's view model adds the ordered amount to the strategy
    /// record's theoretical holding under a new entrust token, and takes it back for a leg the
    /// trade interface refused; both land in the strategy store (010).
    /// </summary>
    [Collection("SqlQueueService")]
    public class StrategiesFillTests
    {
        [Fact]
        public void Fill_adds_the_ordered_amount_and_a_refusal_takes_it_back()
        {
            ClientStrategyCRUDTests.UseFreshDatabase();
            int id = ClientStrategyCRUD.saveStrategy(new Strategy { client_id = "c1", strategy_name = "fill", strategic_expire_date = DateTime.Today.AddDays(30) });
            int rec = ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord { strategy_id = id, option_code = "10000001", entrust_bs = 1, theory_hold_amount = 100, choose_hold_amount = 100 });
            var vm = new StrategiesFillViewModel();
            var leg = new OneKeyStrategyModel { OptionCode = "10000001", CategoryCode = "510050", DirectionType = 1, OrderTotalAmount = 50, IsCheck = true };
            vm.OneKeyETFDataColletcion.Add(leg);

            vm.UpdateStrategies(id);
            StrategyRecord filled = ClientStrategyCRUD.SelectStrategyRecordByRecordId(rec);
            Assert.Equal(150, filled.theory_hold_amount);
            Assert.Equal(leg.EntrustToken, filled.entrust_token);
            Assert.StartsWith(id.ToString(), leg.EntrustToken);

            vm.UpdateBackStrategies(new Dictionary<string, CommonEntrustReturn> { { "10000001", new CommonEntrustReturn { ErroNo = -1 } } });
            Assert.Equal(100, ClientStrategyCRUD.SelectStrategyRecordByRecordId(rec).theory_hold_amount);
        }
    }
}
