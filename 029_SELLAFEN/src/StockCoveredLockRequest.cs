/*
 * Request subtype carrying the exchange, stock code, amount and lock direction for a lock entrust,
 * with no validation.
 */
namespace SELLAFEN;

public class StockCoveredLockRequest : Request
{
    public string ExchangeType { get; set; }

    public string StockCode { get; set; }

    public int EntrustAmount { get; set; }

    public char LockDirection { get; set; }
}
