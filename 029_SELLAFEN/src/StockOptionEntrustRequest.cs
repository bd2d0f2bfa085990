/*
 * Describes a stock option entrust as a Request subtype; the constructor presets two properties,
 * and every other property keeps its type default until set.
 */
namespace SELLAFEN;

public class StockOptionEntrustRequest : Request
{
    /// <summary>
    /// Callers that never assign EntrustProp get "0" instead of null, and CoveredFlag starts as
    /// CoveredFlag.NonCovered.
    /// </summary>
    public StockOptionEntrustRequest()
    {
        EntrustProp = "0";
        CoveredFlag = CoveredFlag.NonCovered;
    }

    public int BatchNo { get; set; }

    public string ExchangeType { get; set; }

    public string OptionCode { get; set; }

    public string ContractCode { get; set; }

    public EntrustBS EntrustBS { get; set; }

    public FuturesDirection EntrustOC { get; set; }

    public int EntrustAmount { get; set; }

    public double EntrustPrice { get; set; }

    public string EntrustProp { get; set; }

    public CoveredFlag CoveredFlag { get; set; }

    public string Account { get; set; }

    public string ModelID { get; set; }
}
