/*
 * Holds the state of one grouped option order for the view layer: its identifiers, the detailed
 * entrust records of its legs, amounts, prices, status and withdraw counters. The properties read
 * through GetValue and written through SetValue are kept by the ViewModelBase base class; the rest
 * are plain auto-properties. Setting BusinessAmount recomputes Exprosure from EntrustAmount and
 * RatioConvertToOption, so those two should be set first.
 */
using HSUCF.WPF.Core;
using System.Collections.Generic;

namespace SELLAFEN.OptionCombTrade
{
    public class OTGroupTradeCode : ViewModelBase
    {
        /// <summary>
        /// Starts with an empty leg list, zero amounts and price, and Manual trade type. Because
        /// RatioConvertToOption is still 0 when BusinessAmount is assigned, Exprosure comes out as
        /// 0.
        /// </summary>
        public OTGroupTradeCode()
        {
            OTGroupEntrustInfos = new List<OTGroupEntrustInfo>();
            EntrustAmount = 0;
            BusinessAmount = 0;
            GroupAmount = 0;
            BusinessPrice = 0;
            TradeType = OptionGroupTradeType.Manual;
            LastWithDrawTime = 0;
            GroupDetailAmount = 0;
        }

        public int GroupID { get; set; }
        public int GroupTradeID { get; set; }
        /// <summary>
        /// 套利组合的详细委托记录
        /// 量化委托
        /// </summary>
        public List<OTGroupEntrustInfo> OTGroupEntrustInfos { get; set; }

        public string GroupName { get; set; }
        public string MarketType
        {
            get { return GetValue(() => MarketType); }
            set { SetValue(() => MarketType, value); }
        }
        
        /// <summary>
        /// 套利组合类型：如跨期，牛市套利
        /// </summary>
        public OptionGroupCodeType CodeType { get; set; }

        /// <summary>
        /// 组合转换成期权的比例
        /// </summary>
        public double RatioConvertToOption { get; set; }

        public OptionGroupTradeType TradeType
        {
            get { return GetValue(() => TradeType); }
            set { SetValue(() => TradeType, value); }
        }

        /// <summary>
        /// 组合的数量
        /// </summary>
        public int GroupAmount { get; set; }

        /// <summary>
        /// 组合腿的数量
        /// </summary>
        public int GroupDetailAmount { get; set; }

        public string GroupCode { get; set; }
        public string CodeName { get; set; }
        public EntrustBS BSDirection { get; set; }
        public OptionGroupOCDirection OCDirection { get; set; }

        /// <summary>
        /// 抬头委托方向，BS传递
        /// </summary>
        public OptionGroupOCDirection GroupOCDirection { get; set; }


        public int EntrustAmount
        {
            get { return GetValue(() => EntrustAmount); }
            set { SetValue(() => EntrustAmount, value); }
        }
        public int BusinessAmount
        {
            get { return GetValue(() => BusinessAmount); }
            set
            {
                SetValue(() => BusinessAmount, value);
                // Exposure is the unfilled amount scaled by the ratio, truncated toward zero:
                // entrust 10, filled 4, ratio 1.5 gives 6 × 1.5 = 9; entrust 7, filled 0, ratio
                // 0.5 gives 3.5, stored as 3. A fill larger than the entrust gives a negative
                // value. Changing EntrustAmount or the ratio alone leaves Exprosure unchanged.
                Exprosure = (int)((EntrustAmount - BusinessAmount) * RatioConvertToOption);
            }
        }

        public decimal BusinessPrice
        {
            get { return GetValue(() => BusinessPrice); }
            set { SetValue(() => BusinessPrice, value); }
        }


        public OptionGroupArbStatus ArbStatus
        {
            get { return GetValue(() => ArbStatus); }
            set { SetValue(() => ArbStatus, value); }
        }

        public string EntrustTime { get; set; }

        public int LastWithDrawTime { get; set; }

        public OptionType? ContractType { get; set; }

        /// <summary>
        /// 最后一次委托价格
        /// </summary>
        public double LastEntrustPrice { get; set; }

        public OTGroupCode GroupCodeInfo { get; set; }
                
        /// <summary>
        /// 期权当量敞口
        /// </summary>
        public int Exprosure
        {
            // Written here by the BusinessAmount setter and also directly through this setter, so
            // it reflects the last of the two to run.
            get { return GetValue(() => Exprosure); }
            set { SetValue(() => Exprosure, value); }
        }

        /// <summary>
        /// 组合撤单次数
        /// </summary>
        public int WithDrawedTimes
        {
            get { return GetValue(() => WithDrawedTimes); }
            set { SetValue(() => WithDrawedTimes, value); }
        }

        public int MaxWithDrawAdnReEntrustTimes
        {
            get { return GetValue(() => MaxWithDrawAdnReEntrustTimes); }
            set { SetValue(() => MaxWithDrawAdnReEntrustTimes, value); }
        }
    }

    
}
