/*
 * Explicit values 1 to 6; no member is 0, so default(MenuType) matches no name.
 */
namespace Prironor.DataModel.Combine
{
    public enum MenuType
    {
        Account = 1,
        Trade = 2,
        Qurry = 3,
        Strategy = 4,
        Analysis = 5,
        System = 6,
    }
}
