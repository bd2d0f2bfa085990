/*
 * Holds the fields that identify a futures order to withdraw; unlike the query request, it does
 * not derive from Request.
 */
namespace SELLAFEN;

public class FutureWithdrawRequset
{
    public string ContractCode { get; set; }

    public int FrontId { get; set; }

    public int SessionId { get; set; }

    public string OrderRef { get; set; }

    public string Account { get; set; }

    public string EntrustNo { get; set; }

    public string ModelID { get; set; }
}
