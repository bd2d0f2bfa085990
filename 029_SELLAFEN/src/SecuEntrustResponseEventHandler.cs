/*
 * Type of IDataApi's SecuEntrustReturn event, receiving one stock entrust row.
 */
namespace SELLAFEN
{
    public delegate void SecuEntrustReturnEventHandler(StockEntrustQueryResponse entrust);
}
