/*
 * Carries the parameters of a futures entrust query as settable properties on top of Request, with
 * no logic or validation of its own.
 */
namespace SELLAFEN;

public class FutureQryEntrustRequest : Request
{
    public string Account { get; set; }

    public string ExchangeType { get; set; }

    public string ContractCode { get; set; }

    public int FrontId { get; set; }

    public int SessionId { get; set; }

    public string OrderRef { get; set; }

    public bool HasError { get; set; }

    public string CancleInfo { get; set; }

    public string EntrustNo { get; set; }
}
