/*
 * Holds a nullable left and right interval bound as a view-model, keeping each value through the
 * base class's GetValue and SetValue and copying both through Clone.
 */
using System.Runtime.CompilerServices;
using HSUCF.WPF.Core;
using System.Linq.Expressions;

namespace SELLAFEN.MultipleCombRiskManager
{
    public class CorrelationIntervalItems : ViewModelBase
    {
        public double? LeftInterval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => LeftInterval); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(() => LeftInterval, value); }
        }

        public double? RightInterval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => RightInterval); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(() => RightInterval, value); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CorrelationIntervalItems Clone()
        {
            // Both bounds are nullable doubles, so the new instance's setters receive copies of
            // the values, nulls included.
            return new CorrelationIntervalItems
            {
                LeftInterval =LeftInterval,RightInterval=RightInterval
            };
        }
    }
}
