namespace Prironor.DataModel.Common
{
    /// <summary>
    /// MiFID手工下单标志(MifidIndicator) '0' ： 算法下单 ‘1’：人工下单
    /// (MIFID法规规定人工下单的延时控制100ms，程序下单延时控制在50ms);
    /// </summary>
    public enum LMEManualOrderIndicator
    {
        /// <summary>
        /// 49 is '1' (manual) and 48 is '0' (algorithmic), as the summary gives.
        /// </summary>
        NormalOrder = 49,
        StrategyOrder = 48,
        // Names other callers use; a name that means an existing value shares it.
        AlgorithmicOrder = 50,
        AUTO = 51,
    }
}
