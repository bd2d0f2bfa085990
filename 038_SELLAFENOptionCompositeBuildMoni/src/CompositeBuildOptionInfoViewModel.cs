/*
 * Represents one monitored contract leg: its code, market, contract multiplier, hand count, breed
 * code and whether it is the underlying. ProdCode, NumberOfHands and StrBidOffer are stored
 * through Region's GetValue and SetValue with lambda accessors, while the rest are plain
 * auto-properties. Each assignment to Signal rewrites StrBidOffer, so the direction text follows
 * the signal set through the property.
 */
using IUV.Common.Models;
using SELLAFEN.OptionBase;
using System;

namespace SELLAFEN.OptionCompositeBuildMonitor
{
    public class CompositeBuildOptionInfoViewModel : Region
    {
        /// <summary>
        /// Backing field for Signal, because its setter must also update StrBidOffer.
        /// </summary>
        private OptionCompositeBuildMonitorSignalType _Signal;

        /// <summary>
        /// Leaves Signal at its default value, and StrBidOffer is never computed because the Signal
        /// setter does not run.
        /// </summary>
        public CompositeBuildOptionInfoViewModel()
        { }

        /// <summary>
        /// Assigning through the Signal property fills StrBidOffer. The hand count starts as the
        /// text "0".
        /// </summary>
        public CompositeBuildOptionInfoViewModel(OTOptionCodeViewModel sourceInfo, OptionCompositeBuildMonitorSignalType signal, string breedCode, bool isUnderlying)
        {
            ProdCode = sourceInfo.ProdCode;
            MarketCode = sourceInfo.MarketCode;
            Signal = signal;
            ContractUnit = sourceInfo.Multiplier;
            NumberOfHands = "0";
            BreedCode = breedCode;
            IsUnderlying = isUnderlying;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string ProdCode
        {
            get { return GetValue(() => ProdCode); }
            set { SetValue(() => ProdCode, value); }
        }


        /// <summary>
        /// 市场代码
        /// </summary>
        public string MarketCode
        {
            get;
            set;
        }

        /// <summary>
        /// 交易信号
        /// </summary>
        public OptionCompositeBuildMonitorSignalType Signal
        {
            get
            {
                return _Signal;
            }
            set
            {
                // The text is derived from the incoming value before the field is stored.
                StrBidOffer = GetBidOfferText(value);

                _Signal = value;
            }
        }


        /// <summary>
        /// 合约乘数
        /// </summary>
        public int ContractUnit
        {
            get;
            set;
        }



        /// <summary>
        /// 手数,从信号发出到总持仓发生变化
        /// </summary>
        public string NumberOfHands
        {
            get { return GetValue(() => NumberOfHands); }
            set { SetValue(() => NumberOfHands, value); }
        }

        /// <summary>
        /// 品种代码
        /// </summary>
        public string BreedCode
        {
            get;
            set;
        }

        /// <summary>
        /// 是否标的
        /// </summary>
        public bool IsUnderlying
        {
            get;
            set;
        }


        /// <summary>
        /// 买卖方向字符串
        /// </summary>
        public string StrBidOffer
        {
            get
            {
                return GetValue(() => StrBidOffer);
            }
            set
            {
                SetValue(() => StrBidOffer, value);
            }
        }

        internal int ConvertToInt(string value)
        {
            // Convert.ToInt32 returns 0 for null, throws FormatException for non-numeric text and
            // OverflowException outside the Int32 range. For example, "12" gives 12.
            return Convert.ToInt32(value);
        }

        internal static string GetBidOfferText(OptionCompositeBuildMonitorSignalType signal)
        {
            // Only Liter maps to the first text; every other signal value, including the default,
            // maps to the second.
            return (signal == OptionCompositeBuildMonitorSignalType.Liter) ? "看多" : "看空";
        }
    }
}
