/*
 * Public-field record of a risk check result for one account and instrument scope: TradingRiskID,
 * TradingRiskType, RiskFlag and a RiskContent text.
 */
namespace Prironor.DataModel.TradeCalc
{
    public class CalcTradingAccountRisk
    {
        public string BrokerID;
        public int BranchNo;
        public string OperatorNo;
        public string FundAccount;
        public string ExchangeID;
        public string ProductID;
        public string InstrumentID;
        public string TradingRiskID;
        public char RiskFlag;
        public char TradingRiskType;
        public string RiskContent;
    }
}
