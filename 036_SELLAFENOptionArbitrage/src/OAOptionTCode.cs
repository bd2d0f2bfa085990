/*
 * Holds one strike row of a T-shaped option quote: a call and a put option code that share one
 * exercise price, a display string for that price, and ordering by strike. ExercisePriceString is
 * recomputed only when Multiplier is set, so ExercisePrice must be assigned first.
 */
using System;
using SELLAFEN.CalculateModule;
using SELLAFEN.Common;
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionArbitrage
{
    /// <summary>
    /// T型报价行情结构类
    /// </summary>
    public class OAOptionTCode : ViewModelBase, IComparable<OAOptionTCode>
    {
        private int levelMonth;
        private double totalAmount;

        /// <summary>
        /// Both legs start as empty option codes, so a new row never has a null call or put.
        /// </summary>
        public OAOptionTCode()
        {
            COptionCode = new OAOptionCode();
            POptionCode = new OAOptionCode();
            CovType = 0;
        }

        /// <summary>
        /// 认购
        /// </summary>
        public OAOptionCode COptionCode { get { return GetValue(() => COptionCode); } set { SetValue(() => COptionCode, value); } }

        public OAOptionCode POptionCode { get { return GetValue(() => POptionCode); } set { SetValue(() => POptionCode, value); } }

        /// <summary>
        /// 行权价
        /// </summary>
        public double ExercisePrice { get { return GetValue(() => ExercisePrice); } set { SetValue(() => ExercisePrice, value); } }

        /// <summary>
        /// TotalAmount and LevelMonth use plain fields and bypass the GetValue/SetValue store.
        /// </summary>
        public double TotalAmount
        { 
            get { return totalAmount; } 
            set { totalAmount = value; } 
        }

        /// <summary>
        /// 乘数：放大倍数
        /// </summary>
        public int Multiplier
        {
            get { return GetValue(() => Multiplier); }
            set
            {
                SetValue(() => Multiplier, value);
                // Appends ".5" when the multiplier has two or more digits and exceeds the power of
                // ten for its length. For example, 10000 minus 10^4 is 0, so the price stays
                // plain. With 10200 the difference is 200, so a price of 3 becomes "3.5".
                int indMagule = Multiplier.ToString().Length - 1;
                if (indMagule >= 1)
                {
                    int  tempMult = (int)Math.Pow(10.0, indMagule);
                    if (Multiplier - tempMult >= 1)
                    {
                        ExercisePriceString = ExercisePrice.ToString() + ".5";
                    }
                    else
                    {
                        ExercisePriceString = ExercisePrice.ToString();
                    }
                }
                else
                {
                    ExercisePriceString = ExercisePrice.ToString();
                }
            }
        }

        public string ExercisePriceString { get { return GetValue(() => ExercisePriceString); } set { SetValue(() => ExercisePriceString, value); } }

        public int CovType { get { return GetValue(() => CovType); }set { SetValue(() => CovType, value); }  }

        public int LevelMonth
        {
            get { return levelMonth; }
            set { levelMonth = value; }
        }

        public int CompareTo(OAOptionTCode other)
        {
            // A null other sorts before this row; otherwise rows order by ascending exercise
            // price.
            if ((object)other == null)
            {
                return 1;
            }
            return ExercisePrice.CompareTo(other.ExercisePrice);
        }
    }
}
