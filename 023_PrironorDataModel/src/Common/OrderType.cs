/*
 * Values follow declaration order, 0 to 14; inserting a member renumbers all that follow.
 */
namespace Prironor.DataModel.Common
{
    public enum OrderType
    {
        最新价,
        指定价,
        对手价,
        市价,
        排队价,
        买1,
        买2,
        买3,
        买4,
        买5,
        卖1,
        卖2,
        卖3,
        卖4,
        卖5
    }
}
