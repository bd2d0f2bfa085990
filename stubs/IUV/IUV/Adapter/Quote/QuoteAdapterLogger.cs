// Stand-in for the IUV quote platform: not served by any package registry.
using System.Diagnostics;

namespace IUV.Adapter.Quote
{
    /// <summary>The log of the quote adapters; entries go to the trace listeners.</summary>
    public class QuoteAdapterLogger
    {
        public static readonly QuoteAdapterLogger Logger = new QuoteAdapterLogger();

        public void LogError(string message, string source = null)
        {
            Trace.TraceError(source == null ? message : "[" + source + "] " + message);
        }
    }
}
