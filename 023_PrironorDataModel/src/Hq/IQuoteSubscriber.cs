/*
 * Exposes a settable QuoteSubscriber so another component can attach or read it.
 */
namespace Prironor.DataModel.Hq
{
    public interface IQuoteSubscriber
    {
        QuoteSubscriber QuoteSubscriber { get; set; }
    }
}
