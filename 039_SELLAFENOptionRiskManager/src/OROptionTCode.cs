/*
 * Pairs a call and a put option code at one exercise price, together with a contract multiplier
 * and an initial total margin, and orders such pairs by exercise price.
 */
using System;

namespace SELLAFEN.OptionRiskManager
{
    public class OROptionTCode : IComparable<OROptionTCode>
    {
        /// <summary>
        /// 看涨期权代码
        /// </summary>
        public OROptionCode COptionCode { get; set; }

        /// <summary>
        /// 看跌期权代码
        /// </summary>
        public OROptionCode POptionCode { get; set; }

        /// <summary>
        /// 执行价格
        /// </summary>
        public double ExercisePrice { get; set; }

        /// <summary>
        /// 合约乘数
        /// </summary>
        public double Multiple { get; set; }

        /// <summary>
        /// 初始总保证金
        /// </summary>
        public double TotalAmount { get; set; }

        public int CompareTo(OROptionTCode other)
        {
            // A null other counts as smaller, so nulls sort first in ascending order; equal
            // exercise prices compare as 0.
            if (other == null) return 1;
            return ExercisePrice.CompareTo(other.ExercisePrice);
        }

        /// <summary>
        /// Both codes start non-null, so readers such as the vega chart can use their fields at
        /// once unless a setter later assigns null.
        /// </summary>
        public OROptionTCode()
        {
            COptionCode = new OROptionCode();
            POptionCode = new OROptionCode();
        }
    }
}
