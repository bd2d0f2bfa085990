/*
 * Public-field record carrying a risk rule change: account and instrument scope, ActionFlagType,
 * TradingRiskID, TradingRiskType and a Threshold value.
 */
namespace Prironor.DataModel.TradeCalc
{
    public class CalcSetTradingAccountRisk
    {
        public string BrokerID;
        public int BranchNo;
        public string FundAccount;
        public string Operator;
        public string ExchangeID;
        public string ProductID;
        public string InstrumentID;
        public char ActionFlagType;
        public string TradingRiskID;
        public char TradingRiskType;
        public double Threshold;
    }
}
