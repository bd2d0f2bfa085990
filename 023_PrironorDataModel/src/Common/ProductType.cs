namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Mtapi定义的产品类型
    /// </summary>
    public enum ProductType
    {
        /// <summary>
        /// 期货
        /// </summary>
        PtFutu = '1',
        /// <summary>
        /// 期权
        /// </summary>
        PtFopt = '2',
        /// <summary>
        /// 组合
        /// </summary>
        PtCombo = '3',
        /// <summary>
        /// 现货合约
        /// </summary>
        PtSoptT = '4',
        /// <summary>
        /// 期货式期权
        /// </summary>
        PtFtoM = '5',
        /// <summary>
        /// 股票
        /// </summary>
        PtSecu = '6',

        /// <summary>
        /// 商品现货
        /// </summary>
        PtSopt='7',
        /// <summary>
        /// Tas合约
        /// </summary>
        PtTas='8',
        /// <summary>
        /// 黄金
        /// </summary>
        PtGold = 'g',
        // Names other callers use; a name that means an existing value shares it.
        BondOption = 'a',
        Combination = PtCombo,
        Option = PtSopt,
        Station = 'b',
    }
}
