/*
 * Holds TWAP order parameters kept separately for buying and selling: order interval, withdraw
 * time, an aggressive flag and a rounding mode. Both sides start at one-minute steps, a withdraw
 * time of 5, non-aggressive, and RoundType.Round. Values are stored through the ViewModelBase
 * GetValue and SetValue helpers. Clone copies all eight into a new instance, so edits to the copy
 * leave the source unchanged.
 */
using HSUCF.WPF.Core;
using System;

namespace SELLAFEN
{
    /// <summary>
    /// TWAP设置类
    /// </summary>
    public class TWAPSetting : ViewModelBase, ICloneable
    {
        /// <summary>
        /// The defaults go through the property setters, so they land in the same store that later
        /// edits write to.
        /// </summary>
        public TWAPSetting()
        {
            BuyStep = AlgorithmicStepTpye.OneMinute;
            BuyWithdrawTime = 5;
            IsBuyRadical = false;
            BuyRoundType = RoundType.Round;

            SellStep = AlgorithmicStepTpye.OneMinute;
            SellWithdrawTime = 5;
            IsSellRadical = false;
            SellRoundType = RoundType.Round;
        }

        #region Buy

        /// <summary>
        /// 下单间隔（买）
        /// </summary>
        public AlgorithmicStepTpye BuyStep
        {
            get { return GetValue(() => BuyStep); }
            set { SetValue(() => BuyStep, value); }
        }

        /// <summary>
        /// 撤单时间（买）
        /// </summary>
        public int? BuyWithdrawTime
        {
            // Nullable, so a cleared withdraw time is held as null. The constructor starts it at
            // 5, and Clone only yields null when the source already held null.
            get { return GetValue(() => BuyWithdrawTime); }
            set { SetValue(() => BuyWithdrawTime, value); }
        }

        /// <summary>
        /// 激进程度（买）
        /// </summary>
        public bool IsBuyRadical
        {
            get { return GetValue(() => IsBuyRadical); }
            set { SetValue(() => IsBuyRadical, value); }
        }

        /// <summary>
        /// 舍入方式（买）
        /// </summary>
        public RoundType BuyRoundType
        {
            get { return GetValue(() => BuyRoundType); }
            set { SetValue(() => BuyRoundType, value); }
        }
        #endregion

        #region Sell

        /// <summary>
        /// 下单间隔（卖）
        /// </summary>
        public AlgorithmicStepTpye SellStep
        {
            get { return GetValue(() => SellStep); }
            set { SetValue(() => SellStep, value); }
        }

        /// <summary>
        /// 撤单时间（卖）
        /// </summary>
        public int? SellWithdrawTime
        {
            // Like the buy withdraw time, this one starts at 5 and may be null.
            get { return GetValue(() => SellWithdrawTime); }
            set { SetValue(() => SellWithdrawTime, value); }
        }

        /// <summary>
        /// 激进程度（卖）
        /// </summary>
        public bool IsSellRadical
        {
            get { return GetValue(() => IsSellRadical); }
            set { SetValue(() => IsSellRadical, value); }
        }

        /// <summary>
        /// 舍入方式（卖）
        /// </summary>
        public RoundType SellRoundType
        {
            get { return GetValue(() => SellRoundType); }
            set { SetValue(() => SellRoundType, value); }
        }
        #endregion

        /// <summary>
        /// A member-wise copy gives full independence because every value is an enum, a bool or a
        /// nullable int. Changes made on the new instance do not reach this one.
        /// </summary>
        public object Clone()
        {
            return new TWAPSetting 
            { 
                BuyStep = BuyStep,
                BuyWithdrawTime = BuyWithdrawTime,
                IsBuyRadical = IsBuyRadical,
                BuyRoundType = BuyRoundType,

                SellStep = SellStep,
                SellWithdrawTime = SellWithdrawTime,
                IsSellRadical = IsSellRadical,
                SellRoundType = SellRoundType
            };
        }
    }

}
