/*
 * Holds one selected option holding as a bindable record: option, put/call and underlying codes,
 * two market codes, buy/sell side, call flag, position, multiplier, name and expiry. Most
 * properties read and write through the Region base's GetValue/SetValue, keyed by a property
 * expression. Name and ExpireDate are kept in plain private fields instead. Clone builds a
 * separate item carrying the same values.
 */
using System;
using SELLAFEN;
using IUV.Adapter.Quote;
using IUV.Component.Quote;
using IUV.Quote.Base.Basis;
using IUV.Option.Core;
using IUV.Option.Core.OptionPrice;
using IUV.Component.Quote.HotDataSource;
using IUV.Option.Core.Util;
using IUV.Option.Core.Util.GreekLetter;

namespace SELLAFEN.MultipleCombRiskManager
{
    public class MCombHoldSelectItem : Region, ICloneable
    {
        /// <summary>
        /// The lambda only names the property for the base class's GetValue/SetValue, so
        /// store-backed properties like this have no backing field in this class.
        /// </summary>
        public string OptionCode
        {
            get { return GetValue(() => OptionCode); }
            set { SetValue(() => OptionCode, value); }
        }
       
        public string OptionPutCallCode
        {
            get { return GetValue(() => OptionPutCallCode); }
            set { SetValue(() => OptionPutCallCode, value); }
        }

        public string OptionUnderlyingType
        {
            get { return GetValue(() => OptionUnderlyingType); }
            set { SetValue(() => OptionUnderlyingType, value); }
        }

        public string MarketCode
        {
            get { return GetValue(() => MarketCode); }
            set { SetValue(() => MarketCode, value); }
        }

        public string IUVOptionMarketCode
        {
            get { return GetValue(() => IUVOptionMarketCode); }
            set { SetValue(() => IUVOptionMarketCode, value); }
        }

        /// <summary>
        /// Name bypasses the base store: assigning it writes only this field and never goes through
        /// SetValue.
        /// </summary>
        private string name;
		public string Name
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.name;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.name = value;
			}
		}

        public EntrustBS EntrustBS
        {
            get { return GetValue(() => EntrustBS); }
            set { SetValue(() => EntrustBS, value); }
        }

        /// <summary>
        /// IsCall is set independently of OptionPutCallCode, and nothing in this class keeps the
        /// two in agreement.
        /// </summary>
        public bool IsCall
        {
            get { return GetValue(() => IsCall); }
            set { SetValue(() => IsCall, value); }
        }

        public int Position
        {
            get { return GetValue(() => Position); }
            set { SetValue(() => Position, value); }
        }

        public int Multiplier
        {
            get { return GetValue(() => Multiplier); }
            set { SetValue(() => Multiplier, value); }
        }

        /// <summary>
        /// ExpireDate is a raw int in a plain field, like name, and this class neither checks nor
        /// converts it.
        /// </summary>
        private int expireDate;
		public int ExpireDate
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.expireDate;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.expireDate = value;
			}
		}

        /// <summary>
        /// Returns object per ICloneable, so callers cast back to MCombHoldSelectItem. Each of the
        /// eleven public properties is assigned through its setter, so a property added later must
        /// also be added to this initializer, or clones will lose it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object Clone()
        {
            // Name, Multiplier and ExpireDate are copied along with the other properties.
            return new MCombHoldSelectItem
            {
                OptionCode = OptionCode,
                OptionPutCallCode = OptionPutCallCode,
                OptionUnderlyingType = OptionUnderlyingType,
                MarketCode = MarketCode,
                IUVOptionMarketCode = IUVOptionMarketCode,
                EntrustBS = EntrustBS,
                IsCall = IsCall,
                Position = Position,
                Multiplier = Multiplier,
                Name = Name,
                ExpireDate = ExpireDate
            };
        }
    }
}
