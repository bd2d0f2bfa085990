/*
 * A plain account-funds row of public get/set properties with no logic or checks. Nothing here
 * ties Equity, Margin and AvailableBalance to one another, so any relation between them holds only
 * if whoever fills the row sets it that way.
 */
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Funds of one trading account, from the fast (speed) counter's fund query.
    /// </summary>
    public class SpeedRspQryTradingAccountField
    {
        public string AccountID { get; set; }
        public double AvailableBalance { get; set; }
        public double CloseProfit { get; set; }
        public double CloseProfitByDate { get; set; }
        public double Commission { get; set; }
        public double Deposit { get; set; }
        public double Equity { get; set; }
        /// <summary>
        /// The error fields sit on the same row as the fund figures, so a single row can carry both
        /// an error and numbers.
        /// </summary>
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public double FrozenBalance { get; set; }
        public double FrozenCommission { get; set; }
        public double FrozenMargin { get; set; }
        public double FrozenPremium { get; set; }
        public double FundEquity { get; set; }
        public double FundMortgage { get; set; }
        public double HedgeRiskDegree { get; set; }
        public double Margin { get; set; }
        /// <summary>
        /// MoneyType is a single char here, unlike the string MoneyType of the fund-journal row.
        /// </summary>
        public char MoneyType { get; set; }
        public double OptionsMarketValue { get; set; }
        public double PositionProfit { get; set; }
        public double PositionProfitByDate { get; set; }
        public double Premium { get; set; }
        public int RequestID { get; set; }
        public double RiskDegree { get; set; }
        /// <summary>
        /// The buy quotas come as Sh and Sz pairs of available and used amounts, and each of the
        /// four is set on its own.
        /// </summary>
        public double ShAvailableBuyQuota { get; set; }
        public double ShUsedBuyQuota { get; set; }
        public double SzAvailableBuyQuota { get; set; }
        public double SzUsedBuyQuota { get; set; }
        public double TotalMargin { get; set; }
        public double UnFrozenBalance { get; set; }
        public double WarrantMortgage { get; set; }
        public double Withdraw { get; set; }
        public double WithdrawBalance { get; set; }
        public double YdFundEquity { get; set; }
    }
}
