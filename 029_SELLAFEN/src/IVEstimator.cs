namespace SELLAFEN
{
    /// <summary>
    /// IV计算模型
    /// </summary>
    public enum IVEstimator
    {
        /// <summary>
        /// Bisection method 二分法
        /// </summary>
        BISECTION,
        /// <summary>
        /// Newton-Raphson method 牛顿法
        /// </summary>
        NEWTON,
        /// <summary>
        /// Simple Bisection method 简易二分法 
        /// </summary>
        SIMPLEBISECTION,
        // Names other SELLAFEN parts use for these values.
        Simple = SIMPLEBISECTION,
        Newton = NEWTON,
        Bisection = BISECTION,
    }
}
