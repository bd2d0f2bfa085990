/*
 * Trade record in public fields. It combines a fill's TradeID, TradePrice, TradeVolume, date, time
 * and Commission with its order's EntrustNo, OrderVolume, OrderPrice, TotalTradeVolume and
 * OrderStatus.
 */
namespace Prironor.DataModel.TradeCalc
{
    public class CalcTrade
    {
        public string BrokerID;
        public int BranchNo;
        public string OperatorNo;
        public string FundAccount;
        public int EntrustNo;
        public string TradeID;
        public string ExchangeID;
        public string InstrumentID;
        public char Direction;
        public char OffsetFlag;
        public char HedgeType;
        public double TradePrice;
        /// <summary>
        /// TradeVolume and TotalTradeVolume are independent fields, and nothing here derives one
        /// from the other.
        /// </summary>
        public int TradeVolume;
        public int OrderVolume;
        public double OrderPrice;
        public int TotalTradeVolume;
        public char OrderStatus;
        public int TradingDay;
        public int TradeDate;
        public int TradeTime;
        public double Commission;
        public string ConfirmId;
        public string OrderRef;
        public int SessionID;
    }
}
