/*
 * Stock request kinds, declared out of numeric order; the default value 0 is Unknwon.
 */
namespace SELLAFEN
{
    public enum StockRequestType
    {
        Withdraw = 2,
        Unknwon = 0,
        Entrust = 1
    }
}
