/*
 * Holds an indicator's initial value and range as observable properties, and the derived class
 * turns them into a warning band. SetParams must run before Update: it copies the pair, computes
 * the band's bounds and arms WarningSet only when both values are present. Each Update then sets
 * Warning when the pushed value lies outside the band, and stores the value as ParamVaule.
 */
using System;

namespace SELLAFEN.OptionRiskManager
{
    public class ORRisjMonitorParamBase<T> : HSUCF.WPF.Core.ViewModelBase where T : struct
    {
        /// <summary>
        /// 指标初始值
        /// </summary>
        public T? InitValue
        {
            get { return GetValue(() => InitValue); }
            set { SetValue(() => InitValue, value); }
        }

        /// <summary>
        /// 指标幅度(取绝对值)
        /// </summary>
        public T? Range
        {
            get { return GetValue(() => Range); }
            set { SetValue(() => Range, value); }
        }

        public virtual ORRisjMonitorParamBase<T> Clone()
        {
            // Builds a base-class instance that copies only InitValue and Range, so band bounds
            // and WarningSet are not carried over.
            var o=new ORRisjMonitorParamBase<T>()
            {
                InitValue = this.InitValue,
                Range = this.Range
            };
            return o;
        }

        public virtual void SetParams(ORRisjMonitorParamBase<T> p)
        {
            // A null source leaves the current parameters unchanged.
            if (p == null)
                return;

            this.InitValue = p.InitValue;
            this.Range = p.Range;
        }
    }

    /// <summary>
    /// 风险监控参数对象基类
    /// </summary>
    public class ORRiskMontiorParam<T> : ORRisjMonitorParamBase<T> where T:struct
    {
       

        /// <summary>
        /// 监控指标
        /// </summary>
        public T ParamVaule
        {
            get { return GetValue(() => ParamVaule); }
            set { SetValue(() => ParamVaule, value); }
        }

        /// <summary>
        /// 是否触发预警
        /// </summary>
        public Boolean Warning
        {
            get { return GetValue(() => Warning); }
            set { SetValue(() => Warning, value); }
        }

        private T Left { get; set; }
        private T  Right{ get; set; }
        public Boolean WarningSet { get; set; }

        /// <summary>
        ///     实时数据推送(经业务前置处理之后调用)
        /// </summary>
        /// <param name="value"></param>
        public T Update(T value)
        {
            if (WarningSet == true)
            {
                // The band edges count as inside: with InitValue 10 and Range 2 the band is 8 to
                // 12, so 12 gives no warning and 13 does. The dynamic cast resolves the comparison
                // at run time, so T must support these operators.
                if ((dynamic)value > Right || (dynamic)value < Left)
                    Warning = true;
                else
                    Warning = false;
            }
            else
                Warning = false;

            ParamVaule = value;
            return (dynamic)value - ParamVaule;
        }

        public override void SetParams(ORRisjMonitorParamBase<T> p)
        {
            base.SetParams(p);

            // If either value is missing, the check is disarmed and every later Update clears
            // Warning.
            if (this.InitValue ==null|| this.Range ==null)
            {
                this.WarningSet = false;
                return;
            }
            //ABS(指标值-初始值)>save--> Range
            this.Left = InitValue.Value- (dynamic)Range.Value;
            this.Right = InitValue.Value + (dynamic)Range.Value;
            this.WarningSet = true;
        }

    }
}
