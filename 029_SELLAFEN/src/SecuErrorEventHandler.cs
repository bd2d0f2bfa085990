/*
 * Type of IDataApi's SecuErrorResponse event, receiving a StockErrorResponse.
 */
namespace SELLAFEN
{
    public delegate void SecuErrorEventHandler(StockErrorResponse error);
}
