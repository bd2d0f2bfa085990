/*
 * Combination edit operations; Add is 0, so it is also the default value.
 */
namespace Prironor.DataModel.Common
{
    public enum CombOpType
    {
        Add = 0,
        Edit = 1,
        Del = 2,
    }
}
