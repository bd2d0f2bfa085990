/*
 * Defines three change kinds with fixed integer values zero through two.
 */
namespace SELLAFEN.OptionRiskManager
{
    public enum ChangeType
    {
        //扩展设置
        ExtensionSet= 0,
        //期货资金监控
        FuturesFundMonitoring = 1,
        //期权资金监控
        OptionFundMonitoring =2
    }
}
