// Stand-in for the IUV quote platform: not served by any package registry.
using System.Collections.Generic;

namespace IUV.Adapter.Quote
{
    /// <summary>The platform quote adapter: a quote source that also starts the session.</summary>
    public interface IQuoteAdapter : IQuoteBase
    {
        void Init(AdapterConfig adapterConfig);

        bool Connect(int timeoutSeconds);

        void InitData(List<string> marketCodeList);
    }
}
