/*
 * Holds algorithm parameters as bindable properties, in two mirrored halves: one for buying and
 * one for selling. Each half has a step type, a withdraw time, a radical flag, a rounding type, a
 * participation, a handicap percent and a per-step maximum amount. The constructor gives the first
 * four of each half defaults and leaves the other three null. Clone copies all fourteen declared
 * properties into a fresh instance.
 */
using HSUCF.WPF.Core;

namespace SELLAFEN
{
    /// <summary>
    /// POV参数设置Model
    /// </summary>
    public class PoVSetting : ViewModelBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public PoVSetting()
        {
            // The defaults go through the property setters, so they pass through SetValue just
            // like later edits. Buy participation, handicap percent and per-step maximum stay
            // null, which keeps "not entered" separate from zero.
            BuyStep = AlgorithmicStepTpye.OneMinute;
            BuyWithdrawTime = 5;
            IsBuyRadical = false;
            BuyRoundType = RoundType.Round;


            // The sell defaults are set separately from the buy defaults, so changing one side's
            // defaults leaves the other side alone.
            SellStep = AlgorithmicStepTpye.OneMinute;
            SellWithdrawTime = 5;
            IsSellRadical = false;
            SellRoundType = RoundType.Round;
        }
        /// <summary>
        /// 买入间隔类型
        /// </summary>
        public AlgorithmicStepTpye BuyStep
        {
            get { return GetValue(() => BuyStep); }
            set { SetValue(() => BuyStep, value); }
        }
        /// <summary>
        /// 买入撤单时间
        /// </summary>
        public int? BuyWithdrawTime
        {
            // This is nullable, so it can be cleared after the constructor sets it to 5. Nothing
            // here checks for negative or zero values.
            get { return GetValue(() => BuyWithdrawTime); }
            set { SetValue(() => BuyWithdrawTime, value); }
        }
        /// <summary>
        /// 买入是否激进
        /// </summary>
        public bool IsBuyRadical
        {
            get { return GetValue(() => IsBuyRadical); }
            set { SetValue(() => IsBuyRadical, value); }
        }
        /// <summary>
        /// 买入舍入顺序
        /// </summary>
        public RoundType BuyRoundType
        {
            get { return GetValue(() => BuyRoundType); }
            set { SetValue(() => BuyRoundType, value); }
        }

        /// <summary>
        /// 买入参与度
        /// </summary>
        public double? BuyParticipation
        {
            // This is null until set. There is no range check, so a negative value or a value
            // above 1 is stored as given.
            get { return GetValue(() => BuyParticipation); }
            set { SetValue(() => BuyParticipation, value); }
        }

        /// <summary>
        /// 买入订单占比
        /// </summary>
        public double? BuyHandicapPercent
        {
            get { return GetValue(() => BuyHandicapPercent); }
            set { SetValue(() => BuyHandicapPercent, value); }
        }

        /// <summary>
        /// 买入单步最大下单量
        /// </summary>
        public int? BuyAmountMaximumPerStep
        {
            // This is nullable, so an unset maximum stays null instead of becoming 0. Any int is
            // accepted, including zero and negatives.
            get { return GetValue(() => BuyAmountMaximumPerStep); }
            set { SetValue(() => BuyAmountMaximumPerStep, value); }
        }



        /// <summary>
        /// 卖出间隔类型
        /// </summary>
        public AlgorithmicStepTpye SellStep
        {
            get { return GetValue(() => SellStep); }
            set { SetValue(() => SellStep, value); }
        }
        /// <summary>
        /// 卖出撤单时间
        /// </summary>
        public int? SellWithdrawTime
        {
            // This mirrors BuyWithdrawTime. The constructor also starts it at 5, and it can be set
            // to null.
            get { return GetValue(() => SellWithdrawTime); }
            set { SetValue(() => SellWithdrawTime, value); }
        }
        /// <summary>
        /// 卖出是否激进
        /// </summary>
        public bool IsSellRadical
        {
            get { return GetValue(() => IsSellRadical); }
            set { SetValue(() => IsSellRadical, value); }
        }
        /// <summary>
        /// 卖出舍入顺序
        /// </summary>
        public RoundType SellRoundType
        {
            get { return GetValue(() => SellRoundType); }
            set { SetValue(() => SellRoundType, value); }
        }

        /// <summary>
        /// 卖出参与度
        /// </summary>
        public double? SellParticipation
        {
            // This mirrors BuyParticipation. It starts null and is not range-checked.
            get { return GetValue(() => SellParticipation); }
            set { SetValue(() => SellParticipation, value); }
        }

        /// <summary>
        /// 卖出订单占比
        /// </summary>
        public double? SellHandicapPercent
        {
            get { return GetValue(() => SellHandicapPercent); }
            set { SetValue(() => SellHandicapPercent, value); }
        }

        /// <summary>
        /// 卖出单步最大下单量
        /// </summary>
        public int? SellAmountMaximumPerStep
        {
            // This mirrors BuyAmountMaximumPerStep. It starts null and accepts any int.
            get { return GetValue(() => SellAmountMaximumPerStep); }
            set { SetValue(() => SellAmountMaximumPerStep, value); }
        }


        /// <summary>
        /// 实现拷贝
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The object initializer runs after the constructor, so the constructor's defaults are
            // overwritten at once with the source's values, including null for unset nullable
            // fields. The return type is object, so callers must cast the result back to
            // PoVSetting.
            return new PoVSetting()
            {
                BuyStep = this.BuyStep,
                BuyWithdrawTime = this.BuyWithdrawTime,
                IsBuyRadical = this.IsBuyRadical,
                BuyRoundType = this.BuyRoundType,
                BuyParticipation = this.BuyParticipation,
                BuyHandicapPercent = this.BuyHandicapPercent,
                BuyAmountMaximumPerStep = this.BuyAmountMaximumPerStep,

                SellStep = this.SellStep,
                SellWithdrawTime = this.SellWithdrawTime,
                IsSellRadical = this.IsSellRadical,
                SellRoundType = this.SellRoundType,
                SellParticipation = this.SellParticipation,
                SellHandicapPercent = this.SellHandicapPercent,
                SellAmountMaximumPerStep = this.SellAmountMaximumPerStep
            };
        }
    }
}
