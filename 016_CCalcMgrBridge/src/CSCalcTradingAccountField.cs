/*
 * Holds one trading account's figures as mutable properties over private fields. The members are
 * identifier strings and an int branch number, a char CurrencyID, and doubles for every balance,
 * margin, premium, commission, profit, mortgage and quota amount. No accessor derives or checks
 * anything. Totals such as Equity or AvailableBalance therefore keep whatever was last assigned,
 * even after the other amounts change. A new instance reads back null strings, zero amounts and
 * '\0'.
 */
using System.Runtime.InteropServices;


namespace CCalcMgrBridge
{
    public class CSCalcTradingAccountField
    {
        private string _BrokerID;
        public string BrokerID
        {
            get { return _BrokerID; }
            set { _BrokerID = value; }
        }

        private int _BranchNo;
        public int BranchNo
        {
            get { return _BranchNo; }
            set { _BranchNo = value; }
        }

        private string _OperatorNo;
        public string OperatorNo
        {
            get { return _OperatorNo; }
            set { _OperatorNo = value; }
        }

        private string _FundAccount;
        public string FundAccount
        {
            get { return _FundAccount; }
            set { _FundAccount = value; }
        }

        /// <summary>
        /// The four Yd-prefixed amounts sit beside their current counterparts without any link;
        /// setting FundEquity does not touch YdFundEquity.
        /// </summary>
        private double _YdBalance;
        public double YdBalance
        {
            get { return _YdBalance; }
            set { _YdBalance = value; }
        }

        private double _YdPositionMargin;
        public double YdPositionMargin
        {
            get { return _YdPositionMargin; }
            set { _YdPositionMargin = value; }
        }

        private double _YdFundEquity;
        public double YdFundEquity
        {
            get { return _YdFundEquity; }
            set { _YdFundEquity = value; }
        }

        private double _YdWarrantMortgage;
        public double YdWarrantMortgage
        {
            get { return _YdWarrantMortgage; }
            set { _YdWarrantMortgage = value; }
        }

        private double _FundEquity;
        public double FundEquity
        {
            get { return _FundEquity; }
            set { _FundEquity = value; }
        }

        private double _OptionsMarketValue;
        public double OptionsMarketValue
        {
            get { return _OptionsMarketValue; }
            set { _OptionsMarketValue = value; }
        }

        /// <summary>
        /// Equity is stored, not calculated, so changing Deposit, CloseProfit or any other member
        /// leaves it as it was.
        /// </summary>
        private double _Equity;
        public double Equity
        {
            get { return _Equity; }
            set { _Equity = value; }
        }

        /// <summary>
        /// AvailableBalance and WithdrawBalance are independent doubles and may be negative or
        /// exceed Equity without complaint.
        /// </summary>
        private double _AvailableBalance;
        public double AvailableBalance
        {
            get { return _AvailableBalance; }
            set { _AvailableBalance = value; }
        }

        private double _WithdrawBalance;
        public double WithdrawBalance
        {
            get { return _WithdrawBalance; }
            set { _WithdrawBalance = value; }
        }

        /// <summary>
        /// Margin, FrozenMargin and ExerciseFrozenMargin are separate amounts, and none is summed
        /// into another here.
        /// </summary>
        private double _Margin;
        public double Margin
        {
            get { return _Margin; }
            set { _Margin = value; }
        }

        private double _FrozenMargin;
        public double FrozenMargin
        {
            get { return _FrozenMargin; }
            set { _FrozenMargin = value; }
        }

        private double _ExerciseFrozenMargin;
        public double ExerciseFrozenMargin
        {
            get { return _ExerciseFrozenMargin; }
            set { _ExerciseFrozenMargin = value; }
        }

        /// <summary>
        /// RiskDegree has no range check, so any double, including NaN or infinity, is stored.
        /// </summary>
        private double _RiskDegree;
        public double RiskDegree
        {
            get { return _RiskDegree; }
            set { _RiskDegree = value; }
        }

        /// <summary>
        /// Each current amount and its Frozen counterpart, such as Premium and FrozenPremium, are
        /// set separately.
        /// </summary>
        private double _Premium;
        public double Premium
        {
            get { return _Premium; }
            set { _Premium = value; }
        }

        private double _FrozenPremium;
        public double FrozenPremium
        {
            get { return _FrozenPremium; }
            set { _FrozenPremium = value; }
        }

        private double _Commission;
        public double Commission
        {
            get { return _Commission; }
            set { _Commission = value; }
        }

        private double _FrozenCommission;
        public double FrozenCommission
        {
            get { return _FrozenCommission; }
            set { _FrozenCommission = value; }
        }

        /// <summary>
        /// Profit figures are doubles, so sums of them carry binary rounding. For example, 0.1 +
        /// 0.2 gives 0.30000000000000004 rather than exactly 0.3.
        /// </summary>
        private double _CloseProfit;
        public double CloseProfit
        {
            get { return _CloseProfit; }
            set { _CloseProfit = value; }
        }

        private double _PositionProfit;
        public double PositionProfit
        {
            get { return _PositionProfit; }
            set { _PositionProfit = value; }
        }

        private double _CloseProfitByDate;
        public double CloseProfitByDate
        {
            get { return _CloseProfitByDate; }
            set { _CloseProfitByDate = value; }
        }

        private double _PositionProfitByDate;
        public double PositionProfitByDate
        {
            get { return _PositionProfitByDate; }
            set { _PositionProfitByDate = value; }
        }

        /// <summary>
        /// Deposit and Withdraw are kept apart and are not netted into any balance here.
        /// </summary>
        private double _Deposit;
        public double Deposit
        {
            get { return _Deposit; }
            set { _Deposit = value; }
        }

        private double _Withdraw;
        public double Withdraw
        {
            get { return _Withdraw; }
            set { _Withdraw = value; }
        }

        /// <summary>
        /// FundMortgage and WarrantMortgage, like YdWarrantMortgage, are plain doubles without
        /// checks.
        /// </summary>
        private double _FundMortgage;
        public double FundMortgage
        {
            get { return _FundMortgage; }
            set { _FundMortgage = value; }
        }

        private double _WarrantMortgage;
        public double WarrantMortgage
        {
            get { return _WarrantMortgage; }
            set { _WarrantMortgage = value; }
        }

        /// <summary>
        /// FrozenBalance and UnFrozenBalance are set independently; UnFrozenBalance is not
        /// subtracted from FrozenBalance.
        /// </summary>
        private double _FrozenBalance;
        public double FrozenBalance
        {
            get { return _FrozenBalance; }
            set { _FrozenBalance = value; }
        }

        private double _UnFrozenBalance;
        public double UnFrozenBalance
        {
            get { return _UnFrozenBalance; }
            set { _UnFrozenBalance = value; }
        }

        private char _CurrencyID;
        public char CurrencyID
        {
            // CurrencyID is the only char in this class and the only member marked MarshalAs U2.
            // Under interop it alone crosses as a 2-byte unsigned integer; the attribute does
            // nothing for managed callers.
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _CurrencyID; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _CurrencyID = value; }
        }

        /// <summary>
        /// HedgeRiskDegree is held separately from RiskDegree, and neither is derived from the
        /// other.
        /// </summary>
        private double _HedgeRiskDegree;
        public double HedgeRiskDegree
        {
            get { return _HedgeRiskDegree; }
            set { _HedgeRiskDegree = value; }
        }

        /// <summary>
        /// The Sh and Sz quota pairs are four independent doubles; used and available quotas are
        /// not checked to add up to any limit.
        /// </summary>
        private double _ShUsedBuyQuota;
        public double ShUsedBuyQuota
        {
            get { return _ShUsedBuyQuota; }
            set { _ShUsedBuyQuota = value; }
        }

        private double _SzUsedBuyQuota;
        public double SzUsedBuyQuota
        {
            get { return _SzUsedBuyQuota; }
            set { _SzUsedBuyQuota = value; }
        }

        private double _ShAvailableBuyQuota;
        public double ShAvailableBuyQuota
        {
            get { return _ShAvailableBuyQuota; }
            set { _ShAvailableBuyQuota = value; }
        }

        private double _SzAvailableBuyQuota;
        public double SzAvailableBuyQuota
        {
            get { return _SzAvailableBuyQuota; }
            set { _SzAvailableBuyQuota = value; }
        }

    }
}
