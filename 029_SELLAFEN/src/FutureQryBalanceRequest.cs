/*
 * Empty class, so its instances carry no query parameters.
 */
namespace SELLAFEN
{
    public class FutureQryBalanceRequest
    {
    }
}
