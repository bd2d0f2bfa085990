/*
 * Callback signature that receives an Account and returns nothing.
 */
namespace SELLAFEN
{
    public delegate void HeartBrokenAndConnectionEventHandler(Account account);
}
