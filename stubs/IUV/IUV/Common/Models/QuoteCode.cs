// Stand-in for the IUV quote platform: not served by any package registry.
namespace IUV.Common.Models
{
    /// <summary>A product code with its market; two codes are equal when both parts are.</summary>
    public class QuoteCode
    {
        public QuoteCode()
        {
        }

        public QuoteCode(string prodCode, string marketCode)
        {
            ProdCode = prodCode;
            MarketCode = marketCode;
        }

        public string ProdCode { get; set; }

        public string MarketCode { get; set; }

        public string BlockCode { get; set; }

        /// <summary>The market identifier code: the market code's part before the first dot.</summary>
        public string Mic
        {
            get
            {
                if (MarketCode == null)
                {
                    return null;
                }

                int dot = MarketCode.IndexOf('.');
                return dot < 0 ? MarketCode : MarketCode.Substring(0, dot);
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as QuoteCode;
            return other != null && other.ProdCode == ProdCode && other.MarketCode == MarketCode;
        }

        public override int GetHashCode()
        {
            return ((ProdCode ?? string.Empty) + "." + (MarketCode ?? string.Empty)).GetHashCode();
        }

        public override string ToString()
        {
            return ProdCode + "." + MarketCode;
        }
    }
}
