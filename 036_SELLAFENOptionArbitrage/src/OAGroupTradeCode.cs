/*
 * Holds the state of one option combination trade: its identifiers, leg orders, direction,
 * open/close types, amounts, prices, status and timing. Most properties are stored through the
 * base class's GetValue/SetValue, keyed by the property's own expression. OTGroupEntrustInfos and
 * BSFlag instead use plain backing fields, so reads and writes to them never pass through
 * SetValue. Setting BSDirection also recomputes BSFlag, the sign used when pricing the
 * combination.
 */
using SELLAFEN.DataCenter;
using System;
using System.Collections.Generic;
using System.Windows;
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionArbitrage
{
    /// <summary>
    /// 期权组合交易代码
    /// </summary>
    public class OAGroupTradeCode : ViewModelBase
    {
        /// <summary>
        /// Starts the object with an empty leg list, so callers can add legs without a null check.
        /// Amounts, price and withdraw time begin at 0, and the trade type starts as independent
        /// trading. BSDirection is not assigned here, so BSFlag stays 0 until a direction is set.
        /// </summary>
        public OAGroupTradeCode()
        {            
            OTGroupEntrustInfos = new List<OAGroupEntrustInfo>();

            EntrustAmount = 0;
            BusinessAmount = 0;
            GroupAmount = 0;
            BusinessPrice = 0;
            // Code type, market, status and open/close directions are not set here, so they keep
            // whatever default GetValue returns for an unset value.
            TradeType = OptionGroupTradeType.IndependentTrade;
            LastWithDrawTime = 0;
            GroupDetailAmount = 0;
        }

        /// <summary>
        /// 组合ID
        /// </summary>
        public Int32 GroupID
        {
            get { return GetValue(() => GroupID); }
            set { SetValue(() => GroupID, value); }
        }

        /// <summary>
        ///  组合交易ID
        /// </summary>
        public Int32 GroupTradeID
        {
            get { return GetValue(() => GroupTradeID); }
            set { SetValue(() => GroupTradeID, value); }
        }

        /// <summary>
        /// The list can be replaced or changed in place without any SetValue call.
        /// </summary>
        private List<OAGroupEntrustInfo> _OTGroupEntrustInfos;
        /// <summary>
        ///  组合内单腿委托
        /// </summary>
        public List<OAGroupEntrustInfo> OTGroupEntrustInfos
        {
            get { return _OTGroupEntrustInfos; }
            set { _OTGroupEntrustInfos = value; }
        }

        /// <summary>
        ///  组合名称
        /// </summary>
        public String GroupName
        {
            get { return GetValue(() => GroupName); }
            set { SetValue(() => GroupName, value); }
        }

        /// <summary>
        /// 提示市场
        /// </summary>
        public String MarketType
        {
            get { return GetValue(() => MarketType); }
            set { SetValue(() => MarketType, value); }
        }
        
        /// <summary>
        ///  代码类型
        /// </summary>
        public OptionGroupCodeType CodeType
        {
            get { return GetValue(() => CodeType); }
            set { SetValue(() => CodeType, value); }
        }

        /// <summary>
        ///  交易方式
        /// </summary>
        public OptionGroupTradeType TradeType
        {
            get { return GetValue(() => TradeType); }
            set { SetValue(() => TradeType, value); }
        }

        /// <summary>
        ///  组合份数
        /// </summary>
        public Int32 GroupAmount
        {
            get { return GetValue(() => GroupAmount); }
            set { SetValue(() => GroupAmount, value); }
        }

        /// <summary>
        ///  组合内合约数量
        /// </summary>
        public Int32 GroupDetailAmount
        {
            get { return GetValue(() => GroupDetailAmount); }
            set { SetValue(() => GroupDetailAmount, value); }
        }

        /// <summary>
        ///  组合代码
        /// </summary>
        public String GroupCode
        {
            get { return GetValue(() => GroupCode); }
            set { SetValue(() => GroupCode, value); }
        }

        /// <summary>
        ///  买卖类型
        /// </summary>
        public EntrustBS BSDirection
        {
            get { return GetValue(() => BSDirection); }
            set 
            { 
                SetValue(() => BSDirection, value);
                // Reads the direction back through the getter after storing it. Only Buy gives +1;
                // every other EntrustBS value gives -1. For example, Buy sets BSFlag to 1 and Sell
                // sets it to -1.
                if (BSDirection == EntrustBS.Buy)
                {
                    BSFlag = 1;
                }
                else
                {
                    BSFlag = -1;
                }
            }
        }

        /// <summary>
        /// Stays 0 from construction until BSDirection is first assigned. BSFlag also has a public
        /// setter, so a direct write can leave it out of step with BSDirection until the direction
        /// is set again.
        /// </summary>
        private int _BSFlag;
        /// <summary>
        /// 计算委托单价使用的符号，买入为1，卖出为-1
        /// </summary> 
        public int BSFlag
        {
            get { return _BSFlag; }
            set { _BSFlag = value; }
        }

        /// <summary>
        ///  开平仓方向(单腿)
        /// </summary>
        public OptionGroupOCDirection OCDirection
        {
            get { return GetValue(() => OCDirection); }
            set { SetValue(() => OCDirection, value); }
        }

        /// <summary>
        /// 组合开平类型
        /// </summary>
        public OptionGroupOCDirection GroupOCDirection
        {
            get { return GetValue(() => GroupOCDirection); }
            set { SetValue(() => GroupOCDirection, value); }
        }

        /// <summary>
        ///  组合下单数量
        /// </summary>
        public Int32 EntrustAmount
        {
            get { return GetValue(() => EntrustAmount); }
            set { SetValue(() => EntrustAmount, value); }
        }

        /// <summary>
        ///  组合持仓数量
        /// </summary>
        public Int32 BusinessAmount
        {
            get { return GetValue(() => BusinessAmount); }
            set { SetValue(() => BusinessAmount, value); }
        }


       /// <summary>
       ///  所有分腿成交价之和
       /// </summary>
        public double SumBusinessPrice
        {
            // This class does not derive BusinessPrice from this sum or from the legs. Both values
            // are set only by callers.
            get { return GetValue(() => SumBusinessPrice); }
            set { SetValue(() => SumBusinessPrice, value); }
        }
        
        /// <summary>
        ///  组合成交价格
        /// </summary>
        public double BusinessPrice
        {
            get { return GetValue(() => BusinessPrice); }
            set { SetValue(() => BusinessPrice, value); }
        }

        /// <summary>
        ///  组合状态
        /// </summary>
        public OptionGroupArbStatus ArbStatus
        {
            get { return GetValue(() => ArbStatus); }
            set { SetValue(() => ArbStatus, value); }
        }

        /// <summary>
        ///  委托时间
        /// </summary>
        public String EntrustTime
        {
            get { return GetValue(() => EntrustTime); }
            set { SetValue(() => EntrustTime, value); }
        }

        /// <summary>
        ///  上次撤单时间 (单位:秒)
        /// </summary>
        public Int32 LastWithDrawTime
        {
            // The constructor sets this to 0 seconds, so a trade that has never been withdrawn
            // reads as time 0.
            get { return GetValue(() => LastWithDrawTime); }
            set { SetValue(() => LastWithDrawTime, value); }
        }
    }
}
