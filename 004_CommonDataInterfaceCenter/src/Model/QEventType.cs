/*
 * Kinds of quote click carried in QuoteEvents.CEvent: buy or sell.
 */
namespace CommonDataInterfaceCenter.Model
{
    public enum QEventType
    {
        BUYCLICK = 0x31, //1
        SALECLICK = 0x32, //2
    }
}
