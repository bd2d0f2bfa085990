using CCalcMgrBridge;
using TradeCalcAdapters;
using Xunit;

namespace Prironor.Tests.TradeApi
{
    /// <summary>
    /// The calculation engine asks the adapter how many units the account can pay for: its available funds
    /// over the order price times the contract multiple.
    /// </summary>
    public class TradeCalcAdapterTests
    {
        private static CSCalcReqQueryMaxOrderVolumeField Query(string account, double price) => new CSCalcReqQueryMaxOrderVolumeField
        {
            FundAccount = account, ExchangeID = "F4", InstrumentID = "IF2612", Direction = '1', OffsetFlag = '1', HedgeType = '0', OrderPrice = price,
        };

        [Fact]
        public void Max_order_volume_is_what_the_available_funds_pay_for()
        {
            var adapter = new TradeCalcAdapter();
            adapter.OnRtnTradingAccount(new CSCalcTradingAccountField { FundAccount = "F80001", AvailableBalance = 5000000 });
            adapter.OnRtnInstrument(new CSCalcInstrumentField { ExchangeID = "F4", InstrumentID = "IF2612", VolumeMultiple = 300 });

            // 5,000,000 / (4000 x 300) = 4.17: four lots.
            Assert.Equal(4, adapter.ReqQueryMaxOrderVolume(Query("F80001", 4000), 1));
        }

        [Fact]
        public void Max_order_volume_is_zero_for_an_account_whose_funds_are_not_known()
        {
            var adapter = new TradeCalcAdapter();
            adapter.OnRtnTradingAccount(new CSCalcTradingAccountField { FundAccount = "F80001", AvailableBalance = 5000000 });

            Assert.Equal(0, adapter.ReqQueryMaxOrderVolume(Query("F80002", 4000), 1));
        }
    }
}
