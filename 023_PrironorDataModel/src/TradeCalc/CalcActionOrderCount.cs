/*
 * Plain record pairing an account and instrument key with an ActionCount integer, held in public
 * fields with no logic.
 */
namespace Prironor.DataModel.TradeCalc
{
    public class CalcActionOrderCount
    {
        public string BrokerID;
        public int BranchNo;
        public string FundAccount;
        public string Operator;
        public string ExchangeID;
        public string InstrumentID;
        public int ActionCount;
    }
}
