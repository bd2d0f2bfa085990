namespace SELLAFEN
{
    using System.ComponentModel;

    /// <summary>
    /// 1、算术平均数（各个数据相加后除以数据的数量）
    ///2、中位数（将一批数据按照从小到大的顺序排列时，居于中间的那个数就是样本的中位数；如果样本是偶数个，那么数轴上下列的第n、n+1个数的平均数就是样本的中位数）
    ///3、线性衰减加权平均数（类似衰减窗体据推算公式）
    /// </summary>
    public enum TradeAMountEstimatedMethodType
    {
        /// <summary>
        /// Method for estimating a trade amount from history. The implicit values are 0 for the
        /// mean, 1 for the median and 2 for the decaying weighted mean.
        /// </summary>
        [Description("历史算术平均")]
        ArithmeticMean,
        [Description("历史中位值")]
        MedianValue,
        [Description("历史线性衰减加权平均")]
        LinearReductionWeightedMean
    }
}
