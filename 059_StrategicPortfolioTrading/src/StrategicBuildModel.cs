/*
 * Holds the data for building option orders in two plain carriers with no logic of their own.
 * StrategicBuildModel describes one option: its identity, order direction and size, quote levels,
 * Greeks and their totals. Each of its values except openAnalyseFlag is stored and read through
 * the inherited GetValue and SetValue calls, passing a lambda that names the property, instead of
 * through a field of its own. TModelVO is an ordinary object that puts matching Call and Put
 * fields side by side around a shared StrikePrice. Neither type validates, converts or computes
 * anything, so any caller can set properties in any order.
 */
using System;
using HSUCF.WPF.Core;

namespace StrategicPortfolioTrading
{
        /// <summary>
        /// Nearly every property here is a pass-through to the base class store, keyed by the
        /// lambda given to GetValue and SetValue, so adding one means copying that getter and
        /// setter pair with the new name in both lambdas.
        /// </summary>
        public class StrategicBuildModel : ViewModelBase
        {
            #region My codes

            /// <summary>
            /// Stored as a raw int; this class gives no meaning to any value and does no range
            /// check, so callers decide what each number means.
            /// </summary>
            public int DirectionType
            { get { return GetValue<int>(() => DirectionType); } set { SetValue(() => DirectionType, value); } }
            public int OrderAmount
            { get { return GetValue<int>(() => OrderAmount); } set { SetValue(() => OrderAmount, value); } }
            public string OptionCode
            { get { return GetValue<string>(() => OptionCode); } set { SetValue(() => OptionCode, value); } }
            public string OptionType
            { get { return GetValue<string>(() => OptionType); } set { SetValue(() => OptionType, value); } }
            public string OptPriceStep
            { get { return GetValue<string>(() => OptPriceStep); } set { SetValue(() => OptPriceStep, value); } }
            public string OptionName
            { get { return GetValue<string>(() => OptionName); } set { SetValue(() => OptionName, value); } }
            public string OptionMonth
            { get { return GetValue<string>(() => OptionMonth); } set { SetValue(() => OptionMonth, value); } }
            public string CategoryCode
            { get { return GetValue<string>(() => CategoryCode); } set { SetValue(() => CategoryCode, value); } }
            public string CategoryName
            { get { return GetValue<string>(() => CategoryName); } set { SetValue(() => CategoryName, value); } }
            /// <summary>
            /// Quote, amount and Greek values are kept as strings, so a caller that does arithmetic
            /// must parse them and handle empty or non-numeric text itself.
            /// </summary>
            public string HoldAmount
            { get { return GetValue<string>(() => HoldAmount); } set { SetValue(() => HoldAmount, value); } }
            public string DealAmount
            { get { return GetValue<string>(() => DealAmount); } set { SetValue(() => DealAmount, value); } }
            public string Theta
            { get { return GetValue<string>(() => Theta); } set { SetValue(() => Theta, value); } }
            public string Gamma
            { get { return GetValue<string>(() => Gamma); } set { SetValue(() => Gamma, value); } }
            public string Vega
            { get { return GetValue<string>(() => Vega); } set { SetValue(() => Vega, value); } }
            public string Delta
            { get { return GetValue<string>(() => Delta); } set { SetValue(() => Delta, value); } }
            public string YinBo
            { get { return GetValue<string>(() => YinBo); } set { SetValue(() => YinBo, value); } }
            public string SellOnePrice
            { get { return GetValue<string>(() => SellOnePrice); } set { SetValue(() => SellOnePrice, value); } }
            public string SellOneAmount
            { get { return GetValue<string>(() => SellOneAmount); } set { SetValue(() => SellOneAmount, value); } }
            public string CompetitorsOneAmount
            { get { return GetValue<string>(() => CompetitorsOneAmount); } set { SetValue(() => CompetitorsOneAmount, value); } }
            public string CompetitorsOnePrice
            { get { return GetValue<string>(() => CompetitorsOnePrice); } set { SetValue(() => CompetitorsOnePrice, value); } }
            /// <summary>
            /// The total fields are set independently of the per-option Greeks above; nothing in
            /// this class adds them up or keeps them in step.
            /// </summary>
            public string ThetaTotal
            { get { return GetValue<string>(() => ThetaTotal); } set { SetValue(() => ThetaTotal, value); } }
            public string GammaTotal
            { get { return GetValue<string>(() => GammaTotal); } set { SetValue(() => GammaTotal, value); } }
            public string VegaTotal
            { get { return GetValue<string>(() => VegaTotal); } set { SetValue(() => VegaTotal, value); } }
            public string DeltaTotal
            { get { return GetValue<string>(() => DeltaTotal); } set { SetValue(() => DeltaTotal, value); } }
            public string YinBoTotal
            { get { return GetValue<string>(() => YinBoTotal); } set { SetValue(() => YinBoTotal, value); } }
            public string BuyOnePrice
            { get { return GetValue<string>(() => BuyOnePrice); } set { SetValue(() => BuyOnePrice, value); } }
            public string BuyOneAmount
            { get { return GetValue<string>(() => BuyOneAmount); } set { SetValue(() => BuyOneAmount, value); } }
            public string NowPrice
            { get { return GetValue<string>(() => NowPrice); } set { SetValue(() => NowPrice, value); } }
            /// <summary>
            /// A separate double alongside the string NowPrice; setting one does not update the
            /// other, so code that needs both must write both.
            /// </summary>
            public double NowPrice_
            { get { return GetValue<double>(() => NowPrice_); } set { SetValue(() => NowPrice_, value); } }
            public double IntervalNum
            { get { return GetValue<double>(() => IntervalNum); } set { SetValue(() => IntervalNum, value); } }
            public string StrikePrice
            { get { return GetValue<string>(() => StrikePrice); } set { SetValue(() => StrikePrice, value); } }
            /// <summary>
            /// Like DirectionType, an unchecked int whose values are defined only by the callers.
            /// </summary>
            public int ModelType
            { get { return GetValue<int>(() => ModelType); } set { SetValue(() => ModelType, value); } }
            public string AmountPerHand
            { get { return GetValue<string>(() => AmountPerHand); } set { SetValue(() => AmountPerHand, value); } }
            public string PreSquarePrice
            { get { return GetValue<string>(() => PreSquarePrice); } set { SetValue(() => PreSquarePrice, value); } }
            /// <summary>
            /// Unlike the other members, a plain auto-property that bypasses the base class store;
            /// it starts false.
            /// </summary>
            public bool openAnalyseFlag { get; set; } = false;



        #endregion
    }

    /// <summary>
    /// One row that carries a Call option and a Put option together: Call fields, shared fields
    /// such as StrikePrice and OptPriceStep, then the mirrored Put fields. Every member is a plain
    /// auto-property with no validation.
    /// </summary>
    public class TModelVO
    {
        public string Index { get; set; }

        public string CallId { get; set; }
        public string PutId { get; set; }
        public string CallOptionCode { get; set; }
        public string PutOptionCode { get; set; }
        public string CallOptionName { get; set; }
        public string PutOptionName { get; set; }
        public string CallOptionMonth { get; set; }
        public string PutOptionMonth { get; set; }
        public string CategoryName { get; set; }
        public string CategoryCode { get; set; }

        /// <summary>
        /// The hold amounts are doubles while the matching deal amounts and quotes are strings, so
        /// the two sides of a row differ in type as well as in value.
        /// </summary>
        public double CallHoldAmount { get; set; }
        public string CallDealAmount { get; set; }
        public string CallTheta { get; set; }
        public string CallGamma { get; set; }
        public string CallVega { get; set; }
        public string CallDelta { get; set; }
        public string CallYinBo { get; set; }
        public string OptPriceStep { get; set; }       //期权 最小价格变动值

        public string CallSellOnePrice { get; set; }
        public string CallSellOneAmount { get; set; }
        public string CallBuyOnePrice { get; set; }
        public string CallBuyOneAmount { get; set; }
        public string CallNowPrice { get; set; }
        public string CallNowAmount { get; set; }

        public string StrikePrice { get; set; }
        /// <summary>
        /// A second strike value kept beside StrikePrice; this class does not relate or compare the
        /// two.
        /// </summary>
        public string StrikePriceA { get; set; }

        public string PutNowPrice { get; set; }
        public string PutNowAmount { get; set; }
        public string PutBuyOnePrice { get; set; }
        public string PutBuyOneAmount { get; set; }
        public string PutSellOnePrice { get; set; }
        public string PutSellOneAmount { get; set; }
        public string PutYinBo { get; set; }
        public string PutDelta { get; set; }
        public string PutVega { get; set; }
        public string PutGamma { get; set; }
        public string PutTheta { get; set; }
        public string PutDealAmount { get; set; }
        public double PutHoldAmount { get; set; }


        /// <summary>
        /// Four independent flags; nothing here stops the buy and sell flags of the same side from
        /// both being true at once.
        /// </summary>
        public bool CallBuyIsChecked { get; set; }
        public bool CallSaleIsChecked { get; set; }
        public bool PutBuyIsChecked { get; set; }
        public bool PutSaleIsChecked { get; set; }

        /// <summary>
        /// Defaults to false until a caller sets it.
        /// </summary>
        public bool StrikePriceFlag { get; set; }

        public string CallAmountPerHand { get; set; }
        public string PutAmountPerHand { get; set; }
        public string CallOptionType { get; set; }
        public string PutOptionType { get; set; }
        public string CallPreSquarePrice { get; set; }
        public string PutPreSquarePrice { get; set; }
        public string CallRiseAndFallRange { get; set; }
        public string PutRiseAndFallRange { get; set; }

        /// <summary>
        /// These difference fields are only stored here, never computed from the price strings.
        /// They stay 0 until a caller assigns them, so a 0 can mean either no difference or not yet
        /// set.
        /// </summary>
        public double CallBuyOneDiffWithPreSquarePrice { get; set; }
        public double PutBuyOneDiffWithPreSquarePrice { get; set; }

        public double CallSaleOneDiffWithPreSquarePrice { get; set; }
        public double PutSaleOneDiffWithPreSquarePrice { get; set; }

        public double CallNowPriceDiffWithPreSquarePrice { get; set; }
        public double PutNowPriceDiffWithPreSquarePrice { get; set; }
    }
}
