/*
 * Holds the quote and analytics of one option contract for display: identifiers, strike, expiry,
 * Greeks, implied volatilities and prices. Values arrive from an IUV QuoteSnapshot.
 * UpdateMiddleValue copies volume and averages the buy and sell prices. UpdateDetal copies the
 * Greeks, position, implied volatilities and theoretical price. UpdateVol replaces MiddleValue
 * with a pseudo-random fraction without reading its snapshot. The update methods are independent,
 * so MiddleValue holds whichever of UpdateMiddleValue or UpdateVol ran last.
 */
using HSUCF.WPF.Core;
using System;

namespace SELLAFEN.OptionVolatilitySmile
{
    /// <summary>
    /// Every property reads and writes through the ViewModelBase GetValue and SetValue helpers
    /// keyed by its own expression, so the class declares no backing fields.
    /// </summary>
    public class OptionTCode : ViewModelBase
    {
        public OptionTCode()
        {
        }

        /// <summary>
        /// OptionCode through ExpireMonth, CallPut and Underlying are never set by the update
        /// methods here, so they stay at their defaults until assigned from outside.
        /// </summary>
        public string OptionCode
        {
            get => GetValue<string>(() => OptionCode); set => SetValue(() => OptionCode, value);
        }

        public string IVOptionCode
        {
            get => GetValue<string>(() => IVOptionCode); set => SetValue(() => IVOptionCode, value);
        }

        public string IVMarketCode
        {
            get => GetValue<string>(() => IVMarketCode); set => SetValue(() => IVMarketCode, value);
        }

        public string MarketCode
        {
            get => GetValue<string>(() => MarketCode); set => SetValue(() => MarketCode, value);
        }

        public string OptionName
        {
            get => GetValue<string>(() => OptionName); set => SetValue(() => OptionName, value);
        }

        public double ExercisePrice
        {
            get => GetValue<double>(() => ExercisePrice); set => SetValue(() => ExercisePrice, value);
        }

        public int ExerciseDate
        {
            get => GetValue<int>(() => ExerciseDate); set => SetValue(() => ExerciseDate, value);
        }

        public int ExpireMonth
        {
            get => GetValue<int>(() => ExpireMonth); set => SetValue(() => ExpireMonth, value);
        }

        public double Detla
        {
            get => GetValue<double>(() => Detla); set => SetValue(() => Detla, value);
        }

        public double Vega
        {
            get => GetValue<double>(() => Vega); set => SetValue(() => Vega, value);
        }

        public double Gamma
        {
            get => GetValue<double>(() => Gamma); set => SetValue(() => Gamma, value);
        }

        public double Theta
        {
            get => GetValue<double>(() => Theta); set => SetValue(() => Theta, value);
        }

        public double Rho
        {
            get => GetValue<double>(() => Rho); set => SetValue(() => Rho, value);
        }

        public double TheoreticalPrice
        {
            get => GetValue<double>(() => TheoreticalPrice); set => SetValue(() => TheoreticalPrice, value);
        }

        public decimal Volume
        {
            get => GetValue<decimal>(() => Volume); set => SetValue(() => Volume, value);
        }

        public double UnCloseContract
        {
            get => GetValue<double>(() => UnCloseContract); set => SetValue(() => UnCloseContract, value);
        }

        public double InnerPalue
        {
            get => GetValue<double>(() => InnerPalue); set => SetValue(() => InnerPalue, value);
        }

        public double ExtrinsicValue
        {
            get => GetValue<double>(() => ExtrinsicValue); set => SetValue(() => ExtrinsicValue, value);
        }

        public decimal MiddleValue
        {
            get => GetValue<decimal>(() => MiddleValue); set => SetValue(() => MiddleValue, value);
        }

        public string CallPut
        {
            get => GetValue<string>(() => CallPut); set => SetValue(() => CallPut, value);
        }

        /// <summary>
        /// The put and call IV triples are filled from the same snapshot fields by UpdateDetal, so
        /// both sides show identical values after that call.
        /// </summary>
        public double PutAskIV
        {
            get => GetValue<double>(() => PutAskIV); set => SetValue(() => PutAskIV, value);
        }

        public double PutBidIV
        {
            get => GetValue<double>(() => PutBidIV); set => SetValue(() => PutBidIV, value);
        }

        public double PutTHIV
        {
            get => GetValue<double>(() => PutTHIV); set => SetValue(() => PutTHIV, value);
        }

        //------CallIV
        public double CallAskIV
        {
            get => GetValue<double>(() => CallAskIV); set => SetValue(() => CallAskIV, value);
        }

        public double CallBidIV
        {
            get => GetValue<double>(() => CallBidIV); set => SetValue(() => CallBidIV, value);
        }

        public double CallTHIV
        {
            get => GetValue<double>(() => CallTHIV); set => SetValue(() => CallTHIV, value);
        }

        public string Underlying
        {
            get => GetValue<string>(() => Underlying); set => SetValue(() => Underlying, value);
        }
        public void CalcIndex()
        {
        }

        public void UpdateIndex()
        {
 
        }

        /// <summary>
        /// Volume takes the snapshot's TotalAmount, and the mid is the plain average of buy and
        /// sell; for example 0.1200 and 0.1300 give 0.1250.
        /// </summary>
        public void UpdateMiddleValue(IUV.Common.Models.QuoteSnapshot snapshot)
        {
            Volume = snapshot.TotalAmount;
            MiddleValue = (snapshot.BuyPrice + snapshot.SellPrice) / 2;
        }

        public void UpdateDetal(IUV.Common.Models.QuoteSnapshot snapshot)
        {
            Detla = (double)snapshot.Delta;
            Vega = (double)snapshot.Vega;
            Gamma = (double)snapshot.Gamma;
            Theta = (double)snapshot.Theta;
            Rho = (double)snapshot.Rho;
            UnCloseContract = snapshot.Position;
            CallTHIV = (double)snapshot.TheoIV;
            // Only the first ask and bid IV entries are read. Both collections need at least one
            // entry, otherwise this line throws after the Greeks, position and CallTHIV have
            // already been assigned.
            CallAskIV = (double)snapshot.IVOfferInfos[0].IV;
            CallBidIV = (double)snapshot.IVBidInfos[0].IV;
            PutTHIV = (double)snapshot.TheoIV;
            PutAskIV = (double)snapshot.IVOfferInfos[0].IV;
            PutBidIV = (double)snapshot.IVBidInfos[0].IV;
            TheoreticalPrice = (double)snapshot.TheoPrice;
        }

        /// <summary>
        /// Ignores the snapshot and writes a pseudo-random mid value, using a generator seeded from
        /// a fresh Guid's hash code instead of the default seed.
        /// </summary>
        public void UpdateVol(IUV.Common.Models.QuoteSnapshot snapshot)
        {
            Random ran = new Random(Guid.NewGuid().GetHashCode());
            int RandKey = ran.Next(0, 10000);
            // Next(0, 10000) yields 0 to 9999, so MiddleValue ranges from 0 to 0.9999; for example
            // 2500 gives 0.25.
            MiddleValue = (decimal)RandKey / 10000;
        }
    }
}
