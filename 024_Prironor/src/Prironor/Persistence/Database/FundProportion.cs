namespace Prironor.Persistence.Database
{
    /// <summary>
    ///     资管资金和产品的占比数据操作类
    /// </summary>
    internal class FundProportion
    {
    }
}
