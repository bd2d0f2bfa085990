/*
 * Holds one risk-monitoring rule (a reference threshold, a comparison type, an optional tolerance
 * and a switch that enables warnings) and recomputes the Warning flag from each observed value
 * passed to Update. Value, NeedWarning and Warning are read and written through the ViewModelBase
 * GetValue/SetValue store, while EqualValue and CompareType are plain auto-properties. Update uses
 * dynamic arithmetic so the same comparisons work for any numeric struct T.
 */
namespace SELLAFEN.OptionRiskManager
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Linq.Expressions;

    using HSUCF.WPF.Core;

    using SELLAFEN.CalculateModule;

    /// <summary>
    /// 风控监控参数（基类对象）
    /// 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ORRiskMonitorParamBase<T> : ViewModelBase where T : struct
    {
        /// <summary>
        /// 规则的参考值
        ///  比如：保证金使用率  大于   【80%】，那么这里的80%则为参考值
        /// </summary>
        public T? Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.GetValue(() => this.Value); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(() => this.Value, value); }
        }

        /// <summary>
        /// 是否需要警示
        /// </summary>
        public bool NeedWarning
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => NeedWarning); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(() => NeedWarning, value); }
        }

        /// <summary>
        /// 是否警示
        /// </summary>
        public bool Warning
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => Warning); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(() => Warning, value); }
        }

        /// <summary>
        /// 规则参考值
        /// </summary>
        public T? EqualValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 比较类型  大于  等于  小于
        /// </summary>
        public SELLAFENCompareEnum CompareType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// 更新参数
        /// </summary>
        /// <param name="value">参数值</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update(T value)
        {
            // With no reference value set, the rule is inactive, so the flag is cleared whatever
            // NeedWarning or CompareType say.
            if (!Value.HasValue)
            {
                Warning = false;
                return;
            }
            // Dynamic binds the subtraction and comparisons at runtime for whatever T is; the
            // absolute value of EqualValue serves as the tolerance and defaults to 0 when unset.
            dynamic current = value;
            //如果没有约束，那么不进行计算 
            dynamic equalVal = EqualValue.HasValue ? Math.Abs((dynamic)EqualValue.Value) : 0;

            if (NeedWarning)
            {
                // diff is the observed value minus the reference, e.g. current 0.85 and Value 0.8
                // give 0.05.
                var diff = current - Value;
                bool w = false;
                // A CompareType not listed below leaves w false, so no warning is raised.
                switch (CompareType)
                {
                    case SELLAFENCompareEnum.Bigger:
                        // Bigger and Less ignore the tolerance and compare strictly.
                        if (diff > 0)
                        {
                            w = true;
                        }
                        break;
                    case SELLAFENCompareEnum.EqualAndBigger:
                        // The tolerance widens the lower edge: with Value 0.8 and tolerance 0.01,
                        // an observed 0.795 gives diff -0.005, which is at least -0.01, so it
                        // warns.
                        if (diff >= -equalVal)
                        {
                            w = true;
                        }
                        break;
                    case SELLAFENCompareEnum.Equal:
                        // Warns only when diff lies within plus or minus the tolerance; with
                        // tolerance 0 only an exact match warns.
                        if (diff >= -equalVal && diff <= equalVal)
                        {
                            w = true;
                        }
                        break;
                    case SELLAFENCompareEnum.Less:
                        if (diff < 0)
                        {
                            w = true;
                        }
                        break;
                    case SELLAFENCompareEnum.LessAndEqual:
                        // Warns for any observed value up to the reference plus the tolerance.
                        if (diff <= equalVal)
                        {
                            w = true;
                        }
                        break;
                }
                Warning = w;
            }
            else
            {
                // With warnings switched off, the flag is forced false even when the threshold is
                // crossed.
                Warning = false;
            }
        }
    }
}
