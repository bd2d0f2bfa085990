/*
 * Keeps the figures for one monitored item: a name and mark, market values, Greeks, hedge
 * quantities, and the underlying's price and multiplier. Every property except Underlying stores
 * its value through the inherited GetValue and SetValue calls, keyed by the property itself, not
 * in fields of this class. The computed figures are marked JsonIgnore, so Newtonsoft.Json leaves
 * them out. Only Name, HookMark, Underlying and any serializable members of the base class are
 * written.
 */
namespace SELLAFEN.MultipleCombRiskManager
{
    using IUV.Common.Models;
    using Newtonsoft.Json;
    public class MonitorItemBase:Region
    {
        /// <summary>
        /// 当前所有组合标的的名称-标识
        /// </summary>
        public string Name { get => GetValue(() => Name); set => SetValue(() => Name, value); }
        /// <summary>
        /// 当前所有组合标的的名称-标识
        /// </summary>
        public string HookMark { get => GetValue(() => HookMark); set => SetValue(() => HookMark, value); }
        /// <summary>
        /// 现券市值
        /// </summary>
        [JsonIgnore]
        public double? ObligationsMarketValue
        {
            get => GetValue(() => ObligationsMarketValue);
            set => SetValue(() => ObligationsMarketValue, value);
        }
        /// <summary>
        /// 多头市值
        /// </summary>
        [JsonIgnore]
        public double? RightMarketValue
        {
            get => GetValue(() => RightMarketValue);
            set => SetValue(() => RightMarketValue, value);
        }

        /// <summary>
        /// Delta, MoneyDelta, Gamma, MoneyGamma, Vega and Theta are nullable and JsonIgnore, like
        /// the market values above. Callers must handle null, and these values cannot be restored
        /// from JSON.
        /// </summary>
        [JsonIgnore]
        public double? Delta
        {
            get => GetValue(() => Delta);
            set => SetValue(() => Delta, value);
        }
        [JsonIgnore]
        public double? MoneyDelta
        {
            get => GetValue(() => MoneyDelta);
            set => SetValue(() => MoneyDelta, value);
        }
        [JsonIgnore]
        public double? Gamma
        {
            get => GetValue(() => Gamma);
            set => SetValue(() => Gamma, value);
        }
        [JsonIgnore]
        public double? MoneyGamma
        {
            get => GetValue(() => MoneyGamma);
            set => SetValue(() => MoneyGamma, value);
        }
        [JsonIgnore]
        public double? Vega
        {
            get => GetValue(() => Vega);
            set => SetValue(() => Vega, value);
        }
        [JsonIgnore]
        public double? Theta
        {
            get => GetValue(() => Theta);
            set => SetValue(() => Theta, value);
        }
        /// <summary>
        /// 理论应做数量
        /// </summary>
        [JsonIgnore]
        public double? TheoryHedge
        {
            get => GetValue(() => TheoryHedge);
            set => SetValue(() => TheoryHedge, value);
        }
        /// <summary>
        /// 偏差值
        /// </summary>
        [JsonIgnore]
        public double? UnwindDeviation
        {
            get => GetValue(() => UnwindDeviation);
            set => SetValue(() => UnwindDeviation, value);
        }
        /// <summary>
        /// 裸头寸
        /// </summary>
        [JsonIgnore]
        public double? BareHeadPositions
        {
            get => GetValue(() => BareHeadPositions);
            set => SetValue(() => BareHeadPositions, value);
        }

        /// <summary>
        /// Underlying is a plain field-backed property, so it bypasses the base class's SetValue.
        /// It also lacks JsonIgnore, so its nested quote data is serialized with the item.
        /// </summary>
        private McombUnderlyingInfo underlying;
        public McombUnderlyingInfo Underlying
        {
            get => underlying;
            set => underlying = value;
        }
    }
    /// <summary>
    /// Adds a last price and a contract multiplier to the inherited quote code. LastPirce is
    /// decimal and Multiplier is double, so multiplying them needs an explicit conversion.
    /// </summary>
    public class McombUnderlyingInfo : QuoteCode
    {
        private decimal lastPirce;
        public decimal LastPirce { get => lastPirce; set => lastPirce = value; }

        private double multiplier;

        /// <summary>
        /// 合约乘数
        /// </summary>
        public double Multiplier { get => multiplier; set => multiplier = value; }
    }
}
