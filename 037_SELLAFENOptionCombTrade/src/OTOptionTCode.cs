/*
 * Pairs two OTOptionCode objects, COptionCode and POptionCode, with one exercise price and amount
 * figures, and orders such pairs by exercise price. Sorting a list of them puts the lowest
 * exercise price first.
 */
using System;
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionCombTrade
{
    public class OTOptionTCode : ViewModelBase, IComparable<OTOptionTCode>
    {
        public OTOptionTCode()
        {
            // Both codes start as new objects, so readers need no null check unless a caller later
            // assigns null.
            COptionCode = new OTOptionCode();
            POptionCode = new OTOptionCode();
            CovType = 0;
        }
        public OTOptionCode COptionCode { get => GetValue(() => COptionCode); set => SetValue(() => COptionCode, value); }
        public OTOptionCode POptionCode { get => GetValue(() => POptionCode); set => SetValue(() => POptionCode, value); }
        public double ExercisePrice { get => GetValue(() => ExercisePrice); set => SetValue(() => ExercisePrice, value); }
        public double TotalAmount { get => GetValue(() => TotalAmount); set => SetValue(() => TotalAmount, value); }
        public int Multiplier { get => GetValue(() => Multiplier); set => SetValue(() => Multiplier, value); }
        public int CovType { get => GetValue(() => CovType); set => SetValue(() => CovType, value); }
        /// <summary>
        /// LevelMonth is kept in a plain field, not through GetValue/SetValue like the other
        /// properties.
        /// </summary>
        private int levelMonth = 0;
        public int LevelMonth { get => levelMonth; set => levelMonth = value; }

        public int CompareTo(OTOptionTCode other)
        {
            // A null other counts as smaller, so nulls sort first.
            if (other == null)
                return 1;
            // For example, prices 2.5 and 3.0 return -1, so 2.5 sorts ahead.
            return this.ExercisePrice.CompareTo(other.ExercisePrice);
        }
    }
}
