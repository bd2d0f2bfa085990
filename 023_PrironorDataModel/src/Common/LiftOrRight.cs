/*
 * Two-way stop-loss direction; Lift is 0 and thus the default.
 */
namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 止损方向
    /// </summary>
    public enum LiftOrRight
    {
        Lift = 0,
        Right = 1,
    }
}
