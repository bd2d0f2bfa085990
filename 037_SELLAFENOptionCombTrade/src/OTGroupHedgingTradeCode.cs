/*
 * Holds the state of one hedging order for an option combination group: the group and group trade
 * it belongs to, the hedging contract and direction, the target, entrusted and filled amounts,
 * status, times, and the linked group entrust records. Most properties are read and written
 * through the GetValue and SetValue helpers of the ViewModelBase base class, while the entrust
 * list, hedging contract and re-entrust flag use plain fields. Json.NET writes out every public
 * property except those marked JsonIgnore. OTHedgingTriggeParam separately pairs a hedging
 * contract with an integer delta.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 组合交易标的价格触发对冲实例
    /// </summary>
    public class OTGroupHedgingTradeCode : HSUCF.WPF.Core.ViewModelBase
    {
        public int GroupID
        {
            get { return GetValue(() => GroupID); }
            set { SetValue(() => GroupID, value); }
        } 
        
        public int GroupTradeID
        {
            get { return GetValue(() => GroupTradeID); }
            set { SetValue(() => GroupTradeID, value); }
        }

        /// <summary>
        /// This is a plain field, so replacing the list bypasses SetValue. The constructor sets it
        /// to an empty list, so it stays non-null unless a caller or deserialization assigns null.
        /// </summary>
        List<OTGroupEntrustInfo> _groupEntrustInfos;

        public List<OTGroupEntrustInfo> OTGroupEntrustInfos
        {
            get { return _groupEntrustInfos; }
            set { _groupEntrustInfos = value; }
        }

        public string GroupName
        {
            get { return GetValue(() => GroupName); }
            set { SetValue(() => GroupName, value); }
        }

        public string HedgingCode
        {
            get { return GetValue(() => HedgingCode); }
            set { SetValue(() => HedgingCode, value); }
        }

        /// <summary>
        /// This is excluded from JSON by the attribute below, so a freshly deserialized object has
        /// it as null even when HedgingCode is filled in.
        /// </summary>
        OTHedgingUnderlyingCode _hedgingUnderlyingCode;
        /// <summary>
        /// 对冲合约
        /// </summary>
        [JsonIgnore]
        public OTHedgingUnderlyingCode HedgingUnderlyingCode
        {
            get { return _hedgingUnderlyingCode; }
            set { _hedgingUnderlyingCode = value; }
        }

        public EntrustBS BSDirection
        {
            get { return GetValue(() => BSDirection); }
            set { SetValue(() => BSDirection, value); }
        }

        public FuturesDirection OCDirection
        {
            get { return GetValue(() => OCDirection); }
            set { SetValue(() => OCDirection, value); }
        }

        public int TargetAmount
        {
            get { return GetValue(() => TargetAmount); }
            set { SetValue(() => TargetAmount, value); }
        }
        /// <summary>
        /// These are kept separate from TargetAmount and BusinessAmount, and this class enforces no
        /// relation among the three counts.
        /// </summary>
        public int EntrustAmount
        {
            get { return GetValue(() => EntrustAmount); }
            set { SetValue(() => EntrustAmount, value); }
        }

        public int BusinessAmount
        {
            get { return GetValue(() => BusinessAmount); }
            set { SetValue(() => BusinessAmount, value); }
        }

        /// <summary>
        /// 对冲状态
        /// </summary>
        public OptionGroupArbStatus HedgingStatus
        {
            get { return GetValue(() => HedgingStatus); }
            set { SetValue(() => HedgingStatus, value); }
        }
        /// <summary>
        /// 委托状态
        /// </summary>
        public EntrustStatus EntrustStatus
        {
            // The this qualifier makes the expression name the property rather than the
            // EntrustStatus type that shares its name.
            get { return GetValue(() => this.EntrustStatus); }
            set { SetValue(() => this.EntrustStatus, value); }
        }

        public string EntrustTime
        { get { return GetValue(() => EntrustTime); } set { SetValue(() => EntrustTime, value); } }
        public string FinishTime
        { get { return GetValue(() => FinishTime); } set { SetValue(() => FinishTime, value); } }


        public uint LastWithDrawTime
        {
            get { return GetValue(() => LastWithDrawTime); }
            set { SetValue(() => LastWithDrawTime, value); }
        }

        /// <summary>
        /// This is a plain field ignored by Json.NET, so it reads false on a freshly deserialized
        /// object until set again.
        /// </summary>
        private bool _autoReEntrust;
        /// <summary>
        /// 自动重新报单，标识委托撤销是否为了重新委托
        /// </summary>
        [JsonIgnore]
        public bool AutoReEntrust
        {
            get { return _autoReEntrust; }
            set { _autoReEntrust = value; }
        }

        /// <summary>
        /// Creating the list here lets callers add entrust records straight away without a null
        /// check.
        /// </summary>
        public OTGroupHedgingTradeCode()
        {
            OTGroupEntrustInfos = new List<OTGroupEntrustInfo>();
        }

    }


    /// <summary>
    /// 触发同步对冲
    /// </summary>
    public class OTHedgingTriggeParam
    {
        /// <summary>
        /// 对冲合约
        /// </summary>
        OTHedgingUnderlyingCode _hedgingUnderlyingCode;
        /// <summary>
        /// 对冲合约
        /// </summary>
        public OTHedgingUnderlyingCode HedgingUnderlyingCode
        {
            get { return _hedgingUnderlyingCode; }
            set { _hedgingUnderlyingCode = value; }
        }

        /// <summary>
        /// This is a signed int defaulting to zero, so it can carry a negative delta.
        /// </summary>
        int _hedgingDelta;

        public int HedgingDelta
        {
            get { return _hedgingDelta; }
            set { _hedgingDelta = value; }
        }

    }

}
