/*
 * Account funds snapshot held mostly as public double fields. It covers yesterday figures, equity,
 * available and withdrawable balance, margins, premiums, commissions, profits, deposits,
 * withdrawals, mortgages, frozen amounts, risk degrees and per-exchange buy quotas, plus
 * CurrencyID.
 */
namespace Prironor.DataModel.TradeCalc
{
    /// <summary>
    /// No field is computed from the others here. RiskDegree, Equity and AvailableBalance are
    /// stored exactly as assigned, so whatever fills the record owns their consistency.
    /// </summary>
    public class CalcTradingAccount
    {
        public string BrokerID;
        public int BranchNo;
        public string FundAccount;
        public string OperatorNo;
        public double YdBalance;
        public double YdPositionMargin;
        public double YdFundEquity;
        public double YdWarrantMortgage;
        public double FundEquity;
        public double OptionsMarketValue;
        public double Equity;
        public double AvailableBalance;
        public double WithdrawBalance;
        public double Margin;
        public double FrozenMargin;
        public double ExerciseFrozenMargin;
        public double RiskDegree;
        public double Premium;
        public double FrozenPremium;
        public double Commission;
        public double FrozenCommission;
        public double CloseProfit;
        public double PositionProfit;
        public double CloseProfitByDate;
        public double PositionProfitByDate;
        public double Deposit;
        public double Withdraw;
        public double FundMortgage;
        public double WarrantMortgage;
        public double FrozenBalance;
        public double UnFrozenBalance;
        public string CurrencyID;
        public double HedgeRiskDegree;
        public double ShUsedBuyQuota;
        public double SzUsedBuyQuota;
        public double ShAvailableBuyQuota;
        public double SzAvailableBuyQuota;
    }
}
