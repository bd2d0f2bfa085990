using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Prironor.Business.Calc.Services;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using Prironor.Tests.OptionLogin;
using Xunit;

namespace Prironor.Tests.Engines
{
    /// <summary>
    /// The trade calculation as the option login joins it: the login on the shipped "opt" server
    /// (TradeCalc="True") loads account 90001's positions into 048's TradeCalcService, whose gateway
    /// hands its own adapter to the 016 engine; ClientService pre-freezes orders through it.
    /// </summary>
    [Collection("SqlQueueService")]
    public class TradeCalcEngineTests
    {
        public TradeCalcEngineTests() { new OptionLoginTests(); }

        [Fact]
        public void A_close_order_freezes_the_position_and_one_beyond_it_is_refused()
        {
            var client = ClientService.GetInstance();
            var user = client.GetUserBaseByStrAcount("90001");
            var answers = new ConcurrentQueue<RspEntrust>();
            Action<RspEntrust> onAnswer = answers.Enqueue;
            // Selling to close the 2 calls 10008003 the account holds (HSInsGateway.json).
            var hold = client.GetHoldByUserBase(user).Single(h => h.EntrustCode == "10008003");
            CalcOrderFrozen Close(int volume, string reference) => new CalcOrderFrozen
            {
                ExchangeID = hold.ExchangeType, InstrumentID = hold.EntrustCode, Direction = '2', OffsetFlag = '2', HedgeType = hold.Hedge, OrderVolume = volume, OrderRef = reference,
            };
            client.RspEntrustNotice += onAnswer;
            try
            {
                Assert.Equal(0, client.OrderPreFrozen(Close(1, "tc1"), user));
                Assert.NotEqual(0, client.OrderPreFrozen(Close(2, "tc2"), user));
                // The refusal reaches the order screens as an order answer.
                var refused = Assert.Single(answers, a => a.EntrustReference == "tc2" || a.EntrustReference == "tc1");
                Assert.Equal("tc2", refused.EntrustReference);
                Assert.NotEqual(0, refused.ErrorNo);
            }
            finally { client.RspEntrustNotice -= onAnswer; }

            var positions = new List<CalcInvestorPosition>();
            TradeCalcService.GetInstance().GetCalcInvestorPosition(null, "90001", positions);
            Assert.Equal(1, positions.Single(p => p.InstrumentID == "10008003").AvailablePositionVolume);
        }
    }
}
