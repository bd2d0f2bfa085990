/*
 * Solves a·x² + b·x + c = 0 entirely in the constructor and exposes the roots and a real-root flag
 * as read-only properties. Coefficients and the discriminant within 1e-8 of zero are treated as
 * zero.
 */
using System;

//=======================================================
//功能描述：QuadraticEquation 解一元二次方程
//=======================================================
namespace SELLAFEN.CalculateModule
{
    public class QuadraticEquation
    {
        /// <summary>
        /// 二次项系数
        /// </summary>
        private double a;

        /// <summary>
        /// 一次项系数
        /// </summary>
        private double b;

        /// <summary>
        /// 常数项
        /// </summary>
        private double c;

        /// <summary>
        /// 是否有实数解
        /// </summary>
        public bool isRealSolutions{ get; private set; }

        /// <summary>
        /// 方程的第一个解
        /// </summary>
        public double solution1{ get; private set; }

        /// <summary>
        /// 方程的第二个解
        /// </summary>
        public double solution2 { get; private set; }

        /// <summary>
        /// 解一元二次方程
        /// </summary>
        /// <param name="a">二次项系数</param>
        /// <param name="b">一次项系数</param>
        /// <param name="c">常数项</param>
        public QuadraticEquation(double a, double b, double c)
        {
            this.a = a;
            this.b = b;
            this.c = c;

            // With a treated as zero the equation is linear, so both solutions hold the single
            // root -c/b; e.g. b=2, c=-4 gives 2.
            if(Math.Abs(a) < 1e-8)
            {
                isRealSolutions = true;

                // With both a and b near zero there is nothing to solve for, so construction fails
                // with an exception.
                if (Math.Abs(b) < 1e-8)
                {
                    throw new Exception("This equation NOT to be a equation!!!");
                }

                isRealSolutions = true;
                solution1 = -1 * this.c / this.b;
                solution2 = solution1;
            }
            else
            {
                // Discriminant b² - 4ac; its sign picks the case below.
                double a1 = Math.Pow(this.b, 2) - 4 * this.a * this.c;

                if (a1 > 1e-8)
                {
                    isRealSolutions = true;
                    // Example: a=1, b=-3, c=2 gives a1=1, solution1=(3-1)/2=1,
                    // solution2=(3+1)/2=2. When a is negative, solution1 is the larger root.
                    solution1 = (-1 * this.b - Math.Pow(a1, 0.5)) / (2 * this.a);
                    solution2 = (-1 * this.b + Math.Pow(a1, 0.5)) / (2 * this.a);
                }
                else if (a1 < -1e-8)
                {
                    // No real roots, so NaN marks both solutions.
                    isRealSolutions = false;
                    solution1 = double.NaN;
                    solution2 = double.NaN;
                }
                else
                {
                    // A discriminant within tolerance of zero gives one repeated root, -b/2a.
                    isRealSolutions = true;
                    solution1 = -1 * this.b / (2 * this.a);
                    solution2 = solution1;
                }
            }
        }
    }
}
