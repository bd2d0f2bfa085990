/*
 * Empty request type for a stock entrust query, with no parameters.
 */
namespace SELLAFEN
{
    public class StockEntrustQueryRequest
    {
    }
}
