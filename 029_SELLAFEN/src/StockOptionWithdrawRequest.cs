/*
 * Identifies an option order to withdraw; EntrustNo is an int here, unlike the string EntrustNo in
 * the futures withdraw request.
 */
namespace SELLAFEN;

public class StockOptionWithdrawRequest
{
    public int EntrustNo { get; set; }

    public string ExchangeType { get; set; }

    public string ModelID { get; set; }

    public string Account { get; set; }

    public string Code { get; set; }
}
