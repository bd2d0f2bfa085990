/*
 * ucmDefault is numeric 0, distinct from ucmComplete, which is the character '0' (48).
 */
namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 用户行情数据更新方式
    /// </summary>
    public enum UserCalcMode
    {
        ucmDefault = 0,
        ucmComplete = '0',
        ucmCommon = '1',
        ucmFool = '2'
    }
}
