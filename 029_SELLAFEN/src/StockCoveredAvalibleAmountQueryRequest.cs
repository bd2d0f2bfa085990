/*
 * Plain property bag naming an exchange, stock code and lock direction for a query.
 */
namespace SELLAFEN;

public class StockCoveredAvalibleAmountQueryRequest
{
    public string ExchangeType { get; set; }

    public string StockCode { get; set; }

    public char LockDirection { get; set; }
}
