namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 指令类型
    /// </summary>
    public enum WeaveType
    {
        /// <summary>
        /// 组合基本指令
        /// </summary>
        BaseOrder = '0',
        /// <summary>
        /// 套利指令
        /// </summary>
        ArbitOrder = '1',
        /// <summary>
        /// 调期指令
        /// </summary>
        SwapOrder = '6',
        /// <summary>
        /// 价差指令
        /// </summary>
        SpreadOrder = '7',
        /// <summary>
        /// 跨市套利指令
        /// </summary>
        CrossOrder = '8',
        /// <summary>
        /// 期权跨期套利指令
        /// </summary>
        OptSpanArbitrage = 'D',
        /// <summary>
        /// 期权宽跨式套利指令
        /// </summary>
        OptWideSpanArbitrage = 'E',
        // Names other callers use; a name that means an existing value shares it.
        ClosedCombin = 'a',
        OpenCombin = 'b',
        SpanClosedCombin = 'c',
        VarietyCombin = 'd',
    }
}
