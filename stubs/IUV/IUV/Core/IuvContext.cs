// Stand-in for the IUV quote platform: not served by any package registry.
using IUV.Adapter.Quote;

namespace IUV.Core
{
    /// <summary>The platform's shared objects.</summary>
    public static class IuvContext
    {
        private static readonly QuoteAdapterManager quoteAdapter = new QuoteAdapterManager();

        /// <summary>The platform quote adapter; quote sources join it through Register or Init.</summary>
        public static QuoteAdapterManager QuoteAdapter
        {
            get { return quoteAdapter; }
        }
    }
}
