/*
 * Holds one trading account risk record as public fields; flag and type are single signed bytes,
 * everything else is text.
 */
namespace CMDBridge
{
    public class CSHSRtnTradingAccountRiskField
    {
        public string AccountID;
        public string ExchangeID;
        public string ProductID;
        public string InstrumentID;
        public string TradingRiskID;
        public sbyte RiskFlag;
        public sbyte TradingRiskType;
        public string RiskContent;
    }
}
