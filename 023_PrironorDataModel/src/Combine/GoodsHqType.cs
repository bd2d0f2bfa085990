/*
 * Three goods categories with implicit values 0, 1 and 2 in declaration order.
 */
namespace Prironor.DataModel.Combine
{
    public enum GoodsHqType
    {
        橡胶,
        化工,
        钢铁,
    }
}
