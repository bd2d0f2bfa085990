/*
 * Holds the summary state of one option combination trade group as a bindable view-model:
 * identity, strategy class, direction, spread thresholds, order and fill counters, per-leg filled
 * amounts and arbitrage status. Most properties store their values through the base class's
 * GetValue/SetValue accessors keyed by a property expression, so the base class owns that storage.
 * The contract list and the automatic re-entrust flag are plain auto-properties kept outside that
 * store. The two flags interact: changing ArbStatus to anything other than Arbing switches
 * automatic re-entrust off.
 */
using System.Collections.Generic;

using IUV.Component.Quote;
using IUV.Core;
using IUV.Common.Models;
using SELLAFEN.CalculateModule;
using Newtonsoft.Json;


namespace SELLAFEN.OptionCombTrade
{
    public class OTGroupTradeSum : HSUCF.WPF.Core.ViewModelBase
    {
        /// <summary>
        /// Starts a group with zeroed counters and filled amounts, manual trading and automatic
        /// re-entrust off; name, IDs, thresholds and status are left unset here.
        /// </summary>
        public OTGroupTradeSum()
        {
            // The contract list starts as null rather than empty, so callers must assign a list
            // before iterating or adding to it.
            OTGroupTradeCodes = null;
            EntrustNum = 0;
            BusinessNum = 0;
            GroupAmount = 0;
            // Groups default to manual trading until a caller switches them to automatic.
            TradeType = OptionGroupTradeType.Manual;
            LastWithDrawTime = 0;
            GroupBusinessAmount = 0;
            // This flag is excluded from JSON serialization, so after a Newtonsoft round trip it
            // comes back false from this constructor.
            AutoReEntrust = false;

            CallBusinessAmount = 0;
            PutBusinessAmount = 0;
            SubjectBusinessAmount = 0;

            AutoTradeOrderID = 0;
        }


        // 自动追入
        [JsonIgnore]
        public bool AutoReEntrust { get; set; }

        /// <summary>
        /// 交易组唯一ID
        /// </summary>
        public int GroupID { get { return GetValue(() => GroupID); } set { SetValue(() => GroupID, value); } }

        /// <summary>
        /// 交易组中交易ID，用于查询
        /// </summary>
        public int GroupTradeID { get { return GetValue(() => GroupTradeID); } set { SetValue(() => GroupTradeID, value); } }

        /// <summary>
        /// 组合内期权合约代码
        /// </summary>
        public List<OTGroupTradeCode> OTGroupTradeCodes { get; set; }

        /// <summary>
        /// 交易组名称
        /// </summary>
        public string GroupName { get { return GetValue(() => GroupName); } set { SetValue(() => GroupName, value); } }

        /// <summary>
        /// 交易类型：自动/手动
        /// </summary>
        public OptionGroupTradeType TradeType { get { return GetValue(() => TradeType); } set { SetValue(() => TradeType, value); } }

        /// <summary>
        /// 交易类别(组合策略)
        /// </summary>
        public string GroupTradeClass { get { return GetValue(() => GroupTradeClass); } set { SetValue(() => GroupTradeClass, value); } }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public OptionGroupOCDirection GroupOCDirection { get { return GetValue(() => GroupOCDirection); } set { SetValue(() => GroupOCDirection, value); } }

        /// <summary>
        /// 组合启动价差
        /// </summary>
        public double? BeforeThreshold
        {
            // Nullable so that "no threshold entered" stays distinct from a threshold of zero.
            get { return GetValue(() => BeforeThreshold); }
            set { SetValue(() => BeforeThreshold, value); }
        }

        /// <summary>
        /// 组合优化价差
        /// </summary>
        public double? AfterThreshold
        {
            // Same nullable convention as the start spread: null means no optimisation spread is
            // set.
            get { return GetValue(() => AfterThreshold); }
            set { SetValue(() => AfterThreshold, value); }
        }

        /// <summary>
        /// 上次委托撤单时间
        /// </summary>
        public int LastWithDrawTime { get { return GetValue(() => LastWithDrawTime); } set { SetValue(() => LastWithDrawTime, value); } }

        /// <summary>
        /// 交易组数量
        /// </summary>
        public int GroupAmount { get { return GetValue(() => GroupAmount); } set { SetValue(() => GroupAmount, value); } }

        /// <summary>
        /// 已组合成交交易组数
        /// </summary>
        public int GroupBusinessAmount { get { return GetValue(() => GroupBusinessAmount); } set { SetValue(() => GroupBusinessAmount, value); } }

        /// <summary>
        /// 所有的委托次数
        /// </summary>
        public int EntrustNum { get { return GetValue(() => EntrustNum); } set { SetValue(() => EntrustNum, value); } }

        /// <summary>
        /// 所有的成交次数
        /// </summary>
        public int BusinessNum { get { return GetValue(() => BusinessNum); } set { SetValue(() => BusinessNum, value); } }

        /// <summary>
        /// 套利状态
        /// </summary>
        public OptionGroupArbStatus ArbStatus
        {
            get { return GetValue(() => ArbStatus); }
            set
            {
                // The value is stored first so that the check below reads the new status back
                // through the getter.
                SetValue(() => ArbStatus, value);
                // Any status other than Arbing clears automatic re-entrust; setting Arbing leaves
                // the flag as it was and never turns it on. For example, moving from Arbing to any
                // other status while the flag is true sets it to false.
                if (ArbStatus != OptionGroupArbStatus.Arbing)
                {
                    // Assigned directly because AutoReEntrust is a plain property, not routed
                    // through SetValue.
                    AutoReEntrust = false;
                }
            }
        }

        /// <summary>
        /// 首次委托时间
        /// </summary>
        public string EntrustTime { get { return GetValue(() => EntrustTime); } set { SetValue(() => EntrustTime, value); } }

        public string TriggerName { get { return GetValue(() => TriggerName); } set { SetValue(() => TriggerName, value); } }

        /// <summary>
        /// 最新标的价格
        /// </summary>
        public double UnderlyingLastPrice { get { return GetValue(() => UnderlyingLastPrice); } set { SetValue(() => UnderlyingLastPrice, value); } }

        /// <summary>
        /// 认购成交金额
        /// </summary>
        public int CallBusinessAmount { get { return GetValue(() => CallBusinessAmount); } set { SetValue(() => CallBusinessAmount, value); } }

        /// <summary>
        /// 认沽成交金额
        /// </summary>
        public int PutBusinessAmount { get { return GetValue(() => PutBusinessAmount); } set { SetValue(() => PutBusinessAmount, value); } }

        /// <summary>
        /// 标的物成交金额
        /// </summary>
        public int SubjectBusinessAmount { get { return GetValue(() => SubjectBusinessAmount); } set { SetValue(() => SubjectBusinessAmount, value); } }

        /// <summary>
        /// Reset to 0 in the constructor like the other counters; any nonzero value comes from a
        /// later assignment.
        /// </summary>
        public int AutoTradeOrderID { get { return GetValue(() => AutoTradeOrderID); } set { SetValue(() => AutoTradeOrderID, value); } }

        /// <summary>
        /// 敞口
        /// </summary>
        public int Exprosure { get { return GetValue(() => Exprosure); } set { SetValue(() => Exprosure, value); } }

        /// <summary>
        /// Not set in the constructor, so its starting value is whatever the base class getter
        /// returns for a never-set property.
        /// </summary>
        public bool NotAllowedWithDraw { get { return GetValue(() => NotAllowedWithDraw); } set { SetValue(() => NotAllowedWithDraw, value); } }
    }
}
