/*
 * Plain record of account, instrument, Direction, OffsetFlag, HedgeType, OrderVolume and AutoType,
 * held in public fields with no behaviour.
 */
namespace Prironor.DataModel.TradeCalc
{
    public class CalcAutoPositionInfo
    {
        public string BrokerID;
        public int BranchNo;
        public string FundAccount;
        public string Operator;
        public string ExchangeID;
        public string InstrumentID;
        public char Direction;
        public char OffsetFlag;
        public char HedgeType;
        public int OrderVolume;
        public char AutoType;
    }
}
