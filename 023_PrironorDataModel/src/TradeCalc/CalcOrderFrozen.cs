/*
 * Public-field record of an order request's account, instrument, side flags and OrderVolume, with
 * the OrderRef, SessionID and RequestID that link it to the request; it has no behaviour.
 */
namespace Prironor.DataModel.TradeCalc
{
    public class CalcOrderFrozen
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
        public string OrderRef;
        public int SessionID;
        public int RequestID;
        public int OrderCommand;
        public int MinVolume;
        public double SpringPrice;
        public char SwapOrderFlag;
    }
}
