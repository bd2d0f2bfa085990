namespace SELLAFEN.OptionTOfferManger
{
    /// <summary>A product the quote monitor lists besides the platform's own: its code, name and market.</summary>
    public class VarietyInfo
    {
        public VarietyInfo(string code, string name, string marketCode)
        {
            Code = code;
            Name = name;
            MarketCode = marketCode;
        }

        public string Code { get; private set; }

        public string Name { get; private set; }

        public string MarketCode { get; private set; }
    }
}
