/*
 * Holds the settings for one option's Delta hedge. These are the option and contract identifiers,
 * the Greeks as text, a designated date and time or a real-time flag, two tolerance boundaries,
 * price limits, a hedge goal, and three inputs, each paired with a flag saying whether it may be
 * edited. Every property stores through the inherited GetValue and SetValue using a lambda that
 * names itself, so the class has no fields or logic of its own. Any checks or links between
 * properties happen in callers. GreekDataModel exposes one instance as CurrentPageModel.
 */
using System;
using HSUCF.WPF.Core;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// Delta对冲模型
    /// </summary>
    public class DeltaHedgeModel : ViewModelBase
    {
        /// <summary>
        /// 模板类型
        /// </summary>
        public int HedgeModelType
        {
            // This is a plain int with no range check here. Which numbers are valid templates is
            // decided only by the code that sets and reads it.
            get { return this.GetValue(() => HedgeModelType); }
            set { this.SetValue(() => HedgeModelType, value); }
        }

        /// <summary>
        /// 登录账户
        /// </summary>
        public string LoginAccount
        {
            get { return this.GetValue(() => LoginAccount); }
            set { this.SetValue(() => LoginAccount, value); }
        }

        /// <summary>
        /// 期权代码
        /// </summary>
        public string OptionCode
        {
            get { return this.GetValue(() => OptionCode); }
            set { this.SetValue(() => OptionCode, value); }
        }

        /// <summary>
        /// 期权名称
        /// </summary>
        public string OptionName
        {
            get { return this.GetValue(() => OptionName); }
            set { this.SetValue(() => OptionName, value); }
        }

        /// <summary>
        /// Theta值
        /// </summary>
        public string Theta
        {
            // Theta, Gamma, Vega and Delta are kept as strings, so any arithmetic on them needs
            // parsing first, and a non-numeric value is stored without complaint.
            get { return this.GetValue(() => Theta); }
            set { this.SetValue(() => Theta, value); }
        }

        /// <summary>
        /// Gamma值
        /// </summary>
        public string Gamma
        {
            get { return this.GetValue(() => Gamma); }
            set { this.SetValue(() => Gamma, value); }
        }

        /// <summary>
        /// Vega值
        /// </summary>
        public string Vega
        {
            get { return this.GetValue(() => Vega); }
            set { this.SetValue(() => Vega, value); }
        }

        /// <summary>
        /// Delta值
        /// </summary>
        public string Delta
        {
            get { return this.GetValue(() => Delta); }
            set { this.SetValue(() => Delta, value); }
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string CategoryCode
        {
            get { return this.GetValue(() => CategoryCode); }
            set { this.SetValue(() => CategoryCode, value); }
        }

        /// <summary>
        /// 合约名称
        /// </summary>
        public string CategoryName
        {
            get { return this.GetValue(() => CategoryName); }
            set { this.SetValue(() => CategoryName, value); }
        }

        /// <summary>
        /// 预约日期
        /// </summary>
        public DateTime DesignatedDate
        {
            // DesignatedDate and DesignatedTime are separate full DateTime values. Nothing here
            // merges them, so each caller decides which part of each value to read.
            get { return this.GetValue(() => DesignatedDate); }
            set { this.SetValue(() => DesignatedDate, value); }
        }

        /// <summary>
        /// 预约时间
        /// </summary>
        public DateTime DesignatedTime
        {
            get { return this.GetValue(() => DesignatedTime); }
            set { this.SetValue(() => DesignatedTime, value); }
        }

        /// <summary>
        /// 是否实时触发
        /// </summary>
        public bool IsEach
        {
            // This is stored independently of the designated date and time. Setting it does not
            // clear them, so both kinds of trigger data can be present at once.
            get { return this.GetValue(() => IsEach); }
            set { this.SetValue(() => IsEach, value); }
        }

        /// <summary>
        /// 正向容忍边界
        /// </summary>
        public double ForwardTolerateBoundary
        {
            // No check here keeps either boundary positive or orders one against the other, so any
            // such rule must be enforced by callers.
            get { return this.GetValue(() => ForwardTolerateBoundary); }
            set { this.SetValue(() => ForwardTolerateBoundary, value); }
        }

        /// <summary>
        /// 反向容忍边界
        /// </summary>
        public double ReverseTolerateBoundary
        {
            get { return this.GetValue(() => ReverseTolerateBoundary); }
            set { this.SetValue(() => ReverseTolerateBoundary, value); }
        }

        /// <summary>
        /// 合约涨停限制
        /// </summary>
        public double CategoryRiseLimit
        {
            get { return this.GetValue(() => CategoryRiseLimit); }
            set { this.SetValue(() => CategoryRiseLimit, value); }
        }

        /// <summary>
        /// 合约跌停限制
        /// </summary>
        public string CategoryDownLimit
        {
            // This is a string, while CategoryRiseLimit is a double, so comparing the two limits
            // requires parsing the down limit first.
            get { return this.GetValue(() => CategoryDownLimit); }
            set { this.SetValue(() => CategoryDownLimit, value); }
        }



        /// <summary>
        /// 对冲目标
        /// </summary>
        public double HedgeGoal
        {
            get { return this.GetValue(() => HedgeGoal); }
            set { this.SetValue(() => HedgeGoal, value); }
        }

        /// <summary>
        /// 容忍度
        /// </summary>
        public string Tolerability
        {
            // Tolerability, PriceIndex and TimeIndex are text inputs, each paired with an IsEnable
            // flag. Setting a flag here neither clears nor validates the paired value.
            get { return this.GetValue(() => Tolerability); }
            set { this.SetValue(() => Tolerability, value); }
        }

        /// <summary>
        /// 容忍度输入框是否可编辑
        /// </summary>
        public bool IsEnableTolerability
        {
            get { return this.GetValue(() => IsEnableTolerability); }
            set { this.SetValue(() => IsEnableTolerability, value); }
        }

        /// <summary>
        /// 价格指数
        /// </summary>
        public string PriceIndex
        {
            get { return this.GetValue(() => PriceIndex); }
            set { this.SetValue(() => PriceIndex, value); }
        }

        /// <summary>
        /// 价格指数输入是否可编辑
        /// </summary>
        public bool IsEnablePriceIndex
        {
            get { return this.GetValue(() => IsEnablePriceIndex); }
            set { this.SetValue(() => IsEnablePriceIndex, value); }
        }

        /// <summary>
        /// 时间指数
        /// </summary>
        public string TimeIndex
        {
            get { return this.GetValue(() => TimeIndex); }
            set { this.SetValue(() => TimeIndex, value); }
        }

        /// <summary>
        /// 时间指数输入是否可编辑
        /// </summary>
        public bool IsEnableTimeIndex
        {
            get { return this.GetValue(() => IsEnableTimeIndex); }
            set { this.SetValue(() => IsEnableTimeIndex, value); }
        }

    }
}
