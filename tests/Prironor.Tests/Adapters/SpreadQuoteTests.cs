using Prironor.Business.Core.Services;
using Prironor.Business.ExpCalc.Service;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.UserComb;
using Xunit;

namespace Prironor.Tests.Adapters
{
    /// <summary>
    /// 019's spread calculator as the start wires it (CMDExpCalcService.Init): a user combination
    /// subscribed through PublicDataService gets its legs subscribed, and each leg quote that
    /// PublicDataService takes in is fed to the calc engine, whose spread quote comes back onto
    /// the combination's snapshot.
    /// </summary>
    public class SpreadQuoteTests
    {
        private static RspQryHQSnapshot Leg(string code) => new RspQryHQSnapshot { Code = code, CodeName = code, ExchangeType = "F4", ProductType = '1' };

        [Fact]
        public void Spread_quote_is_calculated_once_every_leg_has_a_quote()
        {
            var pds = PublicDataService.GetInstance();
            pds.SetMarket("F4", Leg("IC2612"));
            pds.SetMarket("F4", Leg("IC2703"));

            var comb = new UserCombContractModel { LocalID = 1501, ProductID = "ICSP", ExpireDate = "2612", CombName = "IC spread", MinPriceStep = 0.2, MaxBatchNum = 10 };
            comb.AddUserCombLeg(new UserCombLegModel { Contract = "IC2612", ExchangeType = "F4", Direction = '1', BaseSize = 1 });
            comb.AddUserCombLeg(new UserCombLegModel { Contract = "IC2703", ExchangeType = "F4", Direction = '2', BaseSize = 1 });

            CMDExpCalcService.GetInstance().Init();
            pds.ReqSubUserCombContract(new UserCombContractMarketData(comb));
            var spread = pds.GetLastHQ(comb.CombCode, comb.ExchangeType);
            Assert.NotNull(spread);

            pds.SetLastHQ(new RspQryHQSnapshot { Code = "IC2612", ExchangeType = "F4", LastPx = 6012.4, BuyPx = 6012.2, SalePx = 6012.6 }, true);
            // One leg alone gives no spread.
            Assert.Equal(0, spread.LastPx);

            pds.SetLastHQ(new RspQryHQSnapshot { Code = "IC2703", ExchangeType = "F4", LastPx = 5990.0, BuyPx = 5989.8, SalePx = 5990.4 }, true);
            Assert.Equal(22.4, spread.LastPx, 6);
        }
    }
}
