/*
 * Order record held in public fields with no logic: identity (account, EntrustNo, SessionID,
 * OrderRef, ConfirmId), instrument, side flags, volumes, prices, status and timestamps.
 */
namespace Prironor.DataModel.TradeCalc
{
    public class CalcOrder
    {
        public string BrokerID;
        public int BranchNo;
        public string OperatorNo;
        public string FundAccount;
        public int EntrustNo;
        public string ExchangeID;
        public string InstrumentID;
        public char Direction;
        public char OffsetFlag;
        public char HedgeType;
        public int OrderVolume;
        /// <summary>
        /// TotalTradeVolume and CancelVolume sit beside OrderVolume as separate fields, and nothing
        /// here keeps the three consistent with each other.
        /// </summary>
        public int TotalTradeVolume;
        public double TradePrice;
        public int CancelVolume;
        public double OrderPrice;
        public char OrderStatus;
        public char ForceCloseReason;
        public int TradingDay;
        public int InsertDate;
        public int InsertTime;
        public string ConfirmId;
        public int SessionID;
        public string OrderRef;
        public string ErrorMsg;
        public int OrderCommand;
        public int MinVolume;
        public double SpringPrice;
        public char SwapOrderFlag;
    }
}
