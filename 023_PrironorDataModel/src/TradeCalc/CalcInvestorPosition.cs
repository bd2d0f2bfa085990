/*
 * Position record for one account, instrument, Direction and HedgeType. It holds total, today and
 * yesterday volumes with their frozen parts, costs and available volumes as public fields.
 */
namespace Prironor.DataModel.TradeCalc
{
    public class CalcInvestorPosition
    {
        public string BrokerID;
        public int BranchNo;
        public string FundAccount;
        public string OperatorNo;
        public string ExchangeID;
        public string InstrumentID;
        public char Direction;
        public char HedgeType;
        public int Position;
        public int PositionFrozen;
        public int TodayPosition;
        public int TodayPositionFrozen;
        public int YdPosition;
        public int YdPositionFrozen;
        public double OpenCost;
        public double PositionCost;
        public int AvailablePositionVolume;
        public int TodayAvailablePositionVolume;
        public int ExerciseFrozenVolume;
    }
}
