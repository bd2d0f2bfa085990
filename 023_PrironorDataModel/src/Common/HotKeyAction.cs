/*
 * Register is 0, so it is also the default value of this enum.
 */
namespace Prironor.DataModel.Common
{
    public enum HotKeyAction
    {
        Register = 0,
        Unregister = 1,
    }
}
