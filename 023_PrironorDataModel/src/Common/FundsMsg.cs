namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Account funds summary. Every amount is held as display text, so no arithmetic happens in
    /// this class.
    /// </summary>
    public class FundsMsg
    {

        /// <summary>
        /// The defaults give "--" as a placeholder account and "0.00" for every amount, so no field
        /// starts null.
        /// </summary>
        public FundsMsg()
        {
            this.Account = "--";
            this.AmountFundDay = "0.00";
            this.AvailableFunds = "0.00";
            this.CreditAmount = "0.00";
            this.DynamicRi = "0.00";
            this.FrozenMargin = "0.00";
            this.FrozenOptionFund = "0.00";
            this.FrozenPoundage = "0.00";
            this.HoldGL = "0.00";
            this.InsuranceFunds = "0.00";
            this.LastCreditLimit = "0.00";
            this.LastPledgedAmount = "0.00";
            this.LastSetRes = "0.00";
            this.OccupiedMargin = "0.00";
            this.OffsetGL = "0.00";
            this.OptionFund = "0.00";
            this.OrderFrozen = "0.00";
            this.PledgedAmount = "0.00";
            this.Poundage = "0.00";
            this.RevenueFUndDay = "0.00";
            // RiskRate is stored as given. Nothing here derives it from OccupiedMargin and
            // DynamicRi.
            this.RiskRate = "0.00";
            this.StaticRi = "0.00";
        }

        /// <summary>
        /// 资金账户
        /// </summary>
        public string Account { get; set; }

        /// <summary>
        /// 上一日资金当前余额
        /// </summary>
        public string LastSetRes { get; set; }

        /// <summary>
        /// 上一日资金可用余额
        /// </summary>
        public string AmountFundDay { get; set; }

        /// <summary>
        /// 当日入金金额
        /// </summary>
        public string RevenueFUndDay { get; set; }

        /// <summary>
        /// 静态权益
        /// </summary>
        public string StaticRi { get; set; }

        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public string OffsetGL { get; set; }

        /// <summary>
        /// 持仓盈亏
        /// </summary>
        public string HoldGL { get; set; }

        /// <summary>
        /// 权利金总额
        /// </summary>
        public string OptionFund { get; set; }

        /// <summary>
        /// 手续费
        /// </summary>
        public string Poundage { get; set; }


        /// <summary>
        /// 动态权益
        /// </summary>
        public string DynamicRi { get; set; }

        /// <summary>
        /// 占用保证金
        /// </summary>
        public string OccupiedMargin { get; set; }

        /// <summary>
        /// 挂单冻结
        /// </summary>
        public string OrderFrozen { get; set; }

        /// <summary>
        /// 冻结保证金
        /// </summary>
        public string FrozenMargin { get; set; }

        /// <summary>
        /// 冻结手续费
        /// </summary>
        public string FrozenPoundage { get; set; }

        /// <summary>
        /// 冻结权利金
        /// </summary>
        public string FrozenOptionFund { get; set; }

        /// <summary>
        /// 可用资金
        /// </summary>
        public string AvailableFunds { get; set; }

        /// <summary>
        /// 风险发(分子/分母)=占用/动态权益
        /// </summary>
        public string RiskRate { get; set; }

        /// <summary>
        /// 上次信用额度
        /// </summary>
        public string LastCreditLimit { get; set; }

        /// <summary>
        /// 上次质押金额
        /// </summary>
        public string LastPledgedAmount { get; set; }

        /// <summary>
        /// 质押余额
        /// </summary>
        public string PledgedAmount { get; set; }

        /// <summary>
        /// 信用额度
        /// </summary>
        public string CreditAmount { get; set; }

        /// <summary>
        /// 保险金额
        /// </summary>
        public string InsuranceFunds { get; set; }
    }
}
