/*
 * Bundles option code, price, EntrustBS and EntrustOC inputs for an enable-amount query as plain
 * properties with no defaults.
 */
namespace SELLAFEN;

public class OptionEnableAmountRequest
{
    public string ExchangeType { get; set; }

    public string OptionCode { get; set; }

    public EntrustBS EntrustBS { get; set; }

    public FuturesDirection EntrustOC { get; set; }

    public double EntrustPrice { get; set; }

    public char CoveredFlag { get; set; }
}
