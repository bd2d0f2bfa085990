/*
 * Integer severity levels 0 to 3, unlike RiskType's character codes.
 */
namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 风控启动状态
    /// </summary>
    public enum RiskStatus
    {
        Normal = 0,
        Info = 1,
        Warning = 2,
        Error = 3,
    }
}
