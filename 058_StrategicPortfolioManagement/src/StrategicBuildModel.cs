/*
 * Holds one row of strategy-building data for an option contract as bindable properties: contract
 * identity, order direction and size, quote levels, per-contract Greeks and their totals, and
 * price references. No property keeps its own field. Each getter and setter passes a lambda naming
 * the property to GetValue or SetValue inherited from ViewModelBase, so the value lives in the
 * base class. The class does no calculation or validation, and no property reads another. Callers
 * therefore decide the order in which values are filled and must keep related values consistent
 * themselves.
 */
using HSUCF.WPF.Core;

namespace StrategicPortfolioManagement
{
    public class StrategicBuildModel : ViewModelBase
    {
        /// <summary>
        /// DirectionType
        /// </summary>
        public int DirectionType
        {
            // DirectionType, OrderAmount and ModelType are the only int properties. Every other
            // value on this model is a string, so the numeric-looking values below get no type
            // checking here.
            get { return GetValue<int>(() => DirectionType); }
            set { SetValue<int>(() => DirectionType, value); }
        }

        public int OrderAmount
        {
            // OrderAmount is an int, so an order size cannot be fractional. Nothing in this class
            // rejects zero or negative values.
            get { return GetValue<int>(() => OrderAmount); }
            set { SetValue<int>(() => OrderAmount, value); }
        }

        /// <summary>
        /// OptionCode
        /// </summary>
        public string OptionCode
        {
            // OptionCode, OptionType, OptionName and OptionMonth are stored exactly as assigned.
            // The class trims, parses and checks none of them.
            get { return GetValue<string>(() => OptionCode); }
            set { SetValue<string>(() => OptionCode, value); }
        }

        /// <summary>
        /// OptionType
        /// </summary>
        public string OptionType
        {
            get { return GetValue<string>(() => OptionType); }
            set { SetValue<string>(() => OptionType, value); }
        }

        /// <summary>
        /// OptPriceStep
        /// </summary>
        public string OptPriceStep
        {
            // OptPriceStep is text rather than a number, so a step such as 0.0001 is held as
            // "0.0001". Any use in price arithmetic needs the caller to parse it first, and the
            // caller must also handle null or empty text.
            get { return GetValue<string>(() => OptPriceStep); }
            set { SetValue<string>(() => OptPriceStep, value); }
        }

        /// <summary>
        /// OptionName
        /// </summary>
        public string OptionName
        {
            get { return GetValue<string>(() => OptionName); }
            set { SetValue<string>(() => OptionName, value); }
        }

        /// <summary>
        /// OptionMonth
        /// </summary>
        public string OptionMonth
        {
            get { return GetValue<string>(() => OptionMonth); }
            set { SetValue<string>(() => OptionMonth, value); }
        }

        /// <summary>
        /// CategoryCode
        /// </summary>
        public string CategoryCode
        {
            // CategoryCode and CategoryName are stored independently, so assigning one leaves the
            // other unchanged.
            get { return GetValue<string>(() => CategoryCode); }
            set { SetValue<string>(() => CategoryCode, value); }
        }

        /// <summary>
        /// CategoryName
        /// </summary>
        public string CategoryName
        {
            get { return GetValue<string>(() => CategoryName); }
            set { SetValue<string>(() => CategoryName, value); }
        }

        /// <summary>
        /// 持仓量
        /// </summary>
        public string HoldAmount
        {
            // HoldAmount and DealAmount are kept as text, so comparing or adding them needs
            // parsing by the caller first.
            get { return GetValue<string>(() => HoldAmount); }
            set { SetValue<string>(() => HoldAmount, value); }
        }

        /// <summary>
        /// DealAmount
        /// </summary>
        public string DealAmount
        {
            get { return GetValue<string>(() => DealAmount); }
            set { SetValue<string>(() => DealAmount, value); }
        }

        /// <summary>
        /// Theta
        /// </summary>
        public string Theta
        {
            // Theta, Gamma, Vega, Delta and YinBo each have a matching property with a Total
            // suffix further down. Nothing here combines a per-contract value with an amount to
            // fill its total, so each side holds whatever was last assigned to it.
            get { return GetValue<string>(() => Theta); }
            set { SetValue<string>(() => Theta, value); }
        }

        /// <summary>
        /// Gamma
        /// </summary>
        public string Gamma
        {
            get { return GetValue<string>(() => Gamma); }
            set { SetValue<string>(() => Gamma, value); }
        }

        /// <summary>
        /// Vega
        /// </summary>
        public string Vega
        {
            get { return GetValue<string>(() => Vega); }
            set { SetValue<string>(() => Vega, value); }
        }

        /// <summary>
        /// Delta
        /// </summary>
        public string Delta
        {
            get { return GetValue<string>(() => Delta); }
            set { SetValue<string>(() => Delta, value); }
        }

        /// <summary>
        /// YinBo
        /// </summary>
        public string YinBo
        {
            get { return GetValue<string>(() => YinBo); }
            set { SetValue<string>(() => YinBo, value); }
        }

        /// <summary>
        /// 卖一价
        /// </summary>
        public string SellOnePrice
        {
            // Sell-side quote held as a separate price and amount. A reader can see one updated
            // before the other, because they are assigned one at a time.
            get { return GetValue<string>(() => SellOnePrice); }
            set { SetValue<string>(() => SellOnePrice, value); }
        }

        /// <summary>
        /// 卖一量
        /// </summary>
        public string SellOneAmount
        {
            get { return GetValue<string>(() => SellOneAmount); }
            set { SetValue<string>(() => SellOneAmount, value); }
        }

        /// <summary>
        /// 甲卖一量
        /// </summary>
        public string CompetitorsOneAmount
        {
            // CompetitorsOneAmount and CompetitorsOnePrice form a second sell-side pair, kept
            // apart from SellOnePrice and SellOneAmount. The class never compares or merges the
            // two pairs.
            get { return GetValue<string>(() => CompetitorsOneAmount); }
            set { SetValue<string>(() => CompetitorsOneAmount, value); }
        }

        /// <summary>
        /// 甲卖一价
        /// </summary>
        public string CompetitorsOnePrice
        {
            get { return GetValue<string>(() => CompetitorsOnePrice); }
            set { SetValue<string>(() => CompetitorsOnePrice, value); }
        }

        /// <summary>
        /// ThetaTotal
        /// </summary>
        public string ThetaTotal
        {
            // The totals are strings like the per-contract values, so summing them across rows
            // means parsing each one first.
            get { return GetValue<string>(() => ThetaTotal); }
            set { SetValue<string>(() => ThetaTotal, value); }
        }

        /// <summary>
        /// GammaTotal
        /// </summary>
        public string GammaTotal
        {
            get { return GetValue<string>(() => GammaTotal); }
            set { SetValue<string>(() => GammaTotal, value); }
        }

        /// <summary>
        /// VegaTotal
        /// </summary>
        public string VegaTotal
        {
            get { return GetValue<string>(() => VegaTotal); }
            set { SetValue<string>(() => VegaTotal, value); }
        }

        /// <summary>
        /// DeltaTotal
        /// </summary>
        public string DeltaTotal
        {
            get { return GetValue<string>(() => DeltaTotal); }
            set { SetValue<string>(() => DeltaTotal, value); }
        }

        /// <summary>
        /// YinBoTotal
        /// </summary>
        public string YinBoTotal
        {
            get { return GetValue<string>(() => YinBoTotal); }
            set { SetValue<string>(() => YinBoTotal, value); }
        }

        /// <summary>
        /// 买一价
        /// </summary>
        public string BuyOnePrice
        {
            // Buy-side quote held as a separate price and amount, with the same one-at-a-time
            // assignment as the sell-side pair.
            get { return GetValue<string>(() => BuyOnePrice); }
            set { SetValue<string>(() => BuyOnePrice, value); }
        }

        /// <summary>
        /// 买一量
        /// </summary>
        public string BuyOneAmount
        {
            get { return GetValue<string>(() => BuyOneAmount); }
            set { SetValue<string>(() => BuyOneAmount, value); }
        }

        /// <summary>
        /// 现价
        /// </summary>
        public string NowPrice
        {
            // NowPrice, StrikePrice and PreSquarePrice are all text. No relation between them,
            // such as a current price lying near the strike, is checked here.
            get { return GetValue<string>(() => NowPrice); }
            set { SetValue<string>(() => NowPrice, value); }
        }

        /// <summary>
        /// StrikePrice
        /// </summary>
        public string StrikePrice
        {
            get { return GetValue<string>(() => StrikePrice); }
            set { SetValue<string>(() => StrikePrice, value); }
        }

        /// <summary>
        /// 策略n类型
        /// </summary>
        public int ModelType
        {
            // ModelType is stored as a plain int, and this class accepts any value, including ones
            // no caller recognises.
            get { return GetValue<int>(() => ModelType); }
            set { SetValue<int>(() => ModelType, value); }
        }

        /// <summary>
        /// 每手份数
        /// </summary>
        public string AmountPerHand
        {
            // AmountPerHand is text, so using it in arithmetic needs both sides turned into
            // numbers first. For example, "10000" per lot times an OrderAmount of 2 gives 20000.
            get { return GetValue<string>(() => AmountPerHand); }
            set { SetValue<string>(() => AmountPerHand, value); }
        }

        /// <summary>
        /// PreSquarePrice
        /// </summary>
        public string PreSquarePrice
        {
            // PreSquarePrice is stored as assigned, with no link to NowPrice or to the quote
            // levels.
            get { return GetValue<string>(() => PreSquarePrice); }
            set { SetValue<string>(() => PreSquarePrice, value); }
        }
        
    }
}
