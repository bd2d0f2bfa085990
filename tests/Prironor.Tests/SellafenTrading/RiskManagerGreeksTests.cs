using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using IUV.Common.Models;
using SELLAFEN;
using SELLAFEN.OptionRiskManager;
using Xunit;

namespace Prironor.Tests.SellafenTrading
{
    /// <summary>
    /// The option risk manager's position greeks: each option's greeks (as the pricing engine leaves them on the
    /// option) are scaled by its net holding, its multiplier and the underlying's quote. (Pricing, OROptionCode.UpdateALL,
    /// and the month sums, OROptionExpiration.MonthSummary, read the hosting WPF control and cannot run here.)
    /// Also the hold monitor's bookkeeping of fills and released close amounts, and the default option classes.
    /// </summary>
    public class RiskManagerGreeksTests
    {
        private static readonly ORSubjectCode Underlying = new ORSubjectCode { SubjectCode = "510050", LastPrice = 3.0, Multiplier = 10000 };

        private static OROptionCode Option(OptionType type, double delta, double gamma, double vega, decimal lastPrice, int buy, int sell)
        {
            var option = new OROptionCode
            {
                OptionCode = type == OptionType.Call ? "C3000" : "P3000",
                Underlying = Underlying,
                Type = type,
                StrikePrice = 3.0,
                TheoreticalIV = 0.2,
                Multiplier = 10000,
                LastPrice = lastPrice,
                Delta = delta,
                Gamma = gamma,
                Vega = vega,
                Theta = -0.0004,
            };
            option.UpdateHold(buy, EntrustBS.Buy);
            option.UpdateHold(sell, EntrustBS.Sell);
            option.UpdateHoldRiskInfo();
            return option;
        }

        [Fact]
        public void PositionGreeksScaleByNetLotsAndTheUnderlyingQuote()
        {
            OROptionCode call = Option(OptionType.Call, delta: 0.55, gamma: 1.3, vega: 0.59, lastPrice: 0.12m, buy: 10, sell: 0);
            OROptionCode put = Option(OptionType.Put, delta: -0.45, gamma: 1.3, vega: 0.59, lastPrice: 0.09m, buy: 1, sell: 5);

            // Delta in underlying contracts: 0.55 x 10 lots and -0.45 x (1 - 5) lots (equal multipliers).
            Assert.Equal(5.5, call.HoldDelta, 9);
            Assert.Equal(1.8, put.HoldDelta, 9);
            // Money delta per 1% move of the underlying at 3.0: delta x S x lots x multiplier x 1%.
            Assert.Equal(0.55 * 3.0 * 10 * 10000 * 0.01, call.HoldMoneyDelta, 6);
            // Vega per volatility point; the net short puts carry negative vega.
            Assert.Equal(0.59 * -4 * 0.01, put.HoldVega, 9);
            // Money gamma for a 1% move: 0.5 x gamma x multiplier x S^2 x 1e-4 x lots.
            Assert.Equal(0.5 * 1.3 * 10000 * 9.0 * 0.0001 * 10, call.HoldMoneyGamma, 6);
            // Market values at the option's last price, long and short sides apart.
            Assert.Equal(0.09 * 1 * 10000, put.LongMarketValue, 6);
            Assert.Equal(0.09 * 5 * 10000, put.ShortMarketValue, 6);
        }

        [Fact]
        public void OptionWithoutAUsableVolatilityAddsNoDeltaOrVega()
        {
            var option = new OROptionCode { Underlying = Underlying, TheoreticalIV = double.NaN, Multiplier = 10000, Delta = 0.55, Vega = 0.59 };
            option.UpdateHold(10, EntrustBS.Buy);

            option.UpdateHoldRiskInfo();

            Assert.Equal(0, option.HoldDelta);
            Assert.Equal(0, option.HoldVega);
        }

        private static void Fill(ORHoldRiskMonitor monitor, string handler, object entrust, int matchAmount, int enableAmount) =>
            typeof(ORHoldRiskMonitor).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { entrust.GetType(), typeof(int), typeof(int), typeof(OptionGroupChangeType) }, null)
                .Invoke(monitor, new object[] { entrust, matchAmount, enableAmount, OptionGroupChangeType.Business });

        [Fact]
        public void SellCloseTodayFillReducesTheLongOptionPosition()
        {
            var monitor = new ORHoldRiskMonitor();
            var longSide = new OptionHoldItem { OptionCode = "10008003", HoldType = OptionHoldDirection.Buy, HoldAmount = 5, EnableAmount = 5 };
            var shortSide = new OptionHoldItem { OptionCode = "10008003", HoldType = OptionHoldDirection.Sell, HoldAmount = 3, EnableAmount = 3 };
            monitor.StockOptionHoldInfos = new ObservableCollection<OptionHoldItem> { longSide, shortSide };

            Fill(monitor, "OnStockOptionEntrustUpdateIn", new OptionEntrustItem { OptionCode = "10008003", EntrustBS = EntrustBS.Sell, EntrustOC = FuturesDirection.CloseToday }, 2, 0);

            Assert.Equal((3, 3), (longSide.HoldAmount, shortSide.HoldAmount));
        }

        [Fact]
        public void ReleasedFuturesCloseAmountAddsToTheOldClosableAmount()
        {
            // Old 5 held / 1 closable, today 5 held / 3 closable; a cancelled close releases 4:
            // today's gap of 2 is refilled and the other 2 go back to old.
            var hold = new FutureHoldInfoQueryResponse { ContractCode = "IF2406", EntrustBS = EntrustBS.Buy, HoldAmount = 10, EnableAmount = 4,
                OldHoldAmount = 5, OldEnableAmount = 1, TodayHoldAmount = 5, TodayEnableAmount = 3 };
            var monitor = new ORHoldRiskMonitor { FutuHoldInfos = new ObservableCollection<FutureHoldInfoQueryResponse> { hold } };

            Fill(monitor, "OnFutuEntrustUpdateIn", new FutureEntrustQueryResponse { ContractCode = "IF2406", ExchangeType = "CFFEX", EntrustBS = EntrustBS.Sell, FuturesDirection = FuturesDirection.CloseOut }, 0, -4);

            Assert.Equal((8, 3, 5), (hold.EnableAmount, hold.OldEnableAmount, hold.TodayEnableAmount));
        }

        [Fact]
        public void PointWithoutAtmVegaUsesTheLatestEarlierAtmVega()
        {
            var t = new DateTime(2024, 6, 3, 9, 31, 0);
            var option = new OROptionCode { OptionCode = "C3000" };
            option.UpdateHold(10, EntrustBS.Buy);
            var region = new ORPositionVolatility
            {
                Xvalue = new List<DateTime> { t.AddMinutes(4) },
                UnderlyingKlinesDic = new ConcurrentDictionary<DateTime, KLineInfo>(Enumerable.Range(0, 5).ToDictionary(i => t.AddMinutes(i), i => new KLineInfo { ClosePrice = 3m })),
                AtmcodeCallVega = new ConcurrentDictionary<DateTime, double>(Enumerable.Range(0, 4).ToDictionary(i => t.AddMinutes(i), i => i == 3 ? 0.25 : 0.1)),
                PositionOptions = new List<OROptionCode> { option },
                PositionHisImpliedVolatilityDic = new() { [option] = new() { [t.AddMinutes(4)] = 0.2 } },
                PositionHisVegaDic = new() { [option] = new() { [t.AddMinutes(4)] = 0.5 } },
            };
            PropertyInfo vols = typeof(ORPositionVolatility).GetProperty("PositionVolDic", BindingFlags.Instance | BindingFlags.NonPublic);
            vols.SetValue(region, new ConcurrentDictionary<DateTime, double>());

            region.CalcData(true);

            // vega 0.5 / ATM vega 0.25 (the 9:34 entry) x iv 0.2.
            Assert.Equal(0.4, ((ConcurrentDictionary<DateTime, double>)vols.GetValue(region))[t.AddMinutes(4)], 9);
        }

        [Fact]
        public void WithoutAUserClassFileTheDefaultOptionClassesAreUsed()
        {
            var manager = (OROptionManager)RuntimeHelpers.GetUninitializedObject(typeof(OROptionManager));

            var classes = manager.InitOptionClassInfo();

            Assert.Equal(IUVMarketHelper.GetInitOptionClass().Select(c => c.Name), classes.Select(c => c.Name));
        }
    }
}
