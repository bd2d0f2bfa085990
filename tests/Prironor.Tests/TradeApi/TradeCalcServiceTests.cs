using System.Collections.Generic;
using Prironor.Business.Calc.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using Xunit;

namespace Prironor.Tests.TradeApi
{
    /// <summary>
    /// TradeCalcService hands the counter's data to the calculation engine over the 016 bridge and reads
    /// the engine's positions back.
    /// </summary>
    public class TradeCalcServiceTests
    {
        [Fact]
        public void A_position_pushed_to_the_service_comes_back_from_the_engine()
        {
            var service = TradeCalcService.GetInstance();
            var user = new UserBase { AccountID = "C90001", BrokerID = "B1", OperatorNo = "8001" };
            Assert.Equal(0, service.Init(user, user, 20261213));
            service.OnRtnQryAccount(user, user);
            service.OnRtnInvestorPosition(user, user, new RspQryHold
            {
                FundAccount = "C90001", ExchangeType = "F4", EntrustCode = "IF2612", EntrustBs = '1', Hedge = '0', HoldAmount = 2, CurrentAmount = 2,
            });

            var positions = new List<CalcInvestorPosition>();
            service.GetCalcInvestorPosition("B1", "C90001", positions);

            var position = Assert.Single(positions);
            Assert.Equal("IF2612", position.InstrumentID);
            Assert.Equal(2, position.Position);
        }
    }
}
