/*
 * Pairs a numeric exercise price with a separate display string, both kept in base-class storage
 * through property lambdas.
 */
namespace SELLAFEN.OptionVolatilityTermStructure
{
    using HSUCF.WPF.Core;
    using System.Runtime.CompilerServices;

    public class ExercisePriceStringClass : ViewModelBase
    {
        public double ExercisePrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<double>(() => this.ExercisePrice);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<double>(() => this.ExercisePrice, value);
            }
        }

        /// <summary>
        /// Nothing here formats ExercisePrice into this string, and setting one leaves the other
        /// unchanged, so callers must set both to keep them in step.
        /// </summary>
        public string DisplayExercisePrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<string>(() => this.DisplayExercisePrice);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<string>(() => this.DisplayExercisePrice, value);
            }
        }
    }
}
