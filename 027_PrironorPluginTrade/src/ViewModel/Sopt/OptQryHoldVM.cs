/*
 * Subclasses QryHoldVM without adding members, so all its behavior comes from the base class.
 */
namespace Prironor.Plugin.Trade.ViewModel.Sopt
{
    public class OptQryHoldVM : QryHoldVM
    {
        public OptQryHoldVM() { }
    }
}
