using System;
using SELLAFEN;
using SELLAFEN.OptionCombTrade;
using Xunit;

namespace Prironor.Tests.SellafenTrading
{
    /// <summary>
    /// A combination's group order re-sends the unfilled part of a leg that was partly filled or cancelled,
    /// once; a stock leg is re-sent in round lots. (Sending the group itself goes through the hosting WPF
    /// control for its accounts and cannot run here.)
    /// </summary>
    public class GroupReEntrustTests
    {
        private static OTGroupEntrustInfo Leg(OptionGroupAccountType account, EntrustStatus status, int entrusted, int filled) => new OTGroupEntrustInfo
        {
            AccountType = account,
            EntrustStatus = status,
            EntrustAmount = entrusted,
            BusinessAmount = filled,
            EntrustDate = int.Parse(DateTime.Now.ToString("yyyyMMdd")),
        };

        [Fact]
        public void PartlyFilledLegResendsItsRemainderOnce()
        {
            var leg = Leg(OptionGroupAccountType.Option, EntrustStatus.PART_SUCC, entrusted: 10, filled: 3);

            Assert.Equal(7, leg.GetReEntrustAmount());
            leg.ReEntrusted = true;
            Assert.Equal(0, leg.GetReEntrustAmount());
        }

        [Fact]
        public void StockLegIsResentInRoundLotsAndALiveLegNotAtAll()
        {
            Assert.Equal(300, Leg(OptionGroupAccountType.Stock, EntrustStatus.CANCEL, entrusted: 1000, filled: 750).GetReEntrustAmount());
            Assert.Equal(0, Leg(OptionGroupAccountType.Option, EntrustStatus.SEND, entrusted: 10, filled: 3).GetReEntrustAmount());
        }

        [Fact]
        public void YesterdaysDaySessionLegIsNeitherCancelledNorResent()
        {
            var leg = Leg(OptionGroupAccountType.Option, EntrustStatus.PART_SUCC, entrusted: 10, filled: 3);
            leg.EntrustDate = int.Parse(DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
            leg.EntrustTime = 93000000; // 09:30:00.000

            Assert.Equal(0, leg.GetReEntrustAmount());
            leg.EntrustStatus = EntrustStatus.SEND;
            Assert.False(leg.CanWithDraw());
        }

        [Fact]
        public void HedgingAmountIsTheNetOfBothSides()
        {
            var code = new OTHedgingUnderlyingCode();
            code.UpdateHold(5);
            code.UpdateHedgingHold(EntrustBS.Ask, FuturesDirection.Open, 3, 0);

            Assert.Equal(2, code.GetHedgingAmount());
        }
    }
}
