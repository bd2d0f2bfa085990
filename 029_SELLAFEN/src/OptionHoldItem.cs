/*
 * Holds one option position row and derives from ViewModelBase. The identifying fields (exchange,
 * hold direction, option, underlying and contract codes, name) are plain auto-properties. The
 * amounts, prices, margins, profit and account ID are read and written through the base class's
 * GetValue/SetValue. Nothing in this class calculates any figure: market value, cost, floating
 * profit and both margins are assigned from outside, and Clone copies every declared property into
 * a new instance.
 */
using HSUCF.WPF.Core;

namespace SELLAFEN
{
    /// <summary>
    /// 期权合约持仓信息
    /// </summary>
    public class OptionHoldItem : ViewModelBase
    {
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 持仓类型
        /// </summary>
        public OptionHoldDirection HoldType { get; set; }
        /// <summary>
        /// 期权代码
        /// </summary>
        public string OptionCode { get; set; }
        /// <summary>
        /// 标的代码
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string ContractCode { get; set; }
        /// <summary>
        /// 期权名称
        /// </summary>
        public string OptionName { get; set; }

        /// <summary>
        /// 当前持仓量
        /// </summary>
        public int CurrentAmount
        {
            // The setter accepts any int, negatives included; nothing here ties this value to
            // HoldAmount or EnableAmount.
            get { return GetValue(() => CurrentAmount); }
            set { SetValue(() => CurrentAmount, value); }
        }

        /// <summary>
        /// 持仓张(份)数
        /// </summary>
        public int HoldAmount
        {
            get { return GetValue(() => HoldAmount); }
            set { SetValue(() => HoldAmount, value); }
        }

        /// <summary>
        /// 可平张(份)数
        /// </summary>
        public int EnableAmount
        {
            // No code here checks that the closable count stays at or below HoldAmount; callers
            // must keep that relation.
            get { return GetValue(() => EnableAmount); }
            set { SetValue(() => EnableAmount, value); }
        }
    
        /// <summary>
        /// 成本价
        /// </summary>
        public double CostPrice
        {
            get { return GetValue(() => CostPrice); }
            set { SetValue(() => CostPrice, value); }
        }

        /// <summary>
        /// 市值
        /// </summary>
        public double MarketValue
        {
            get { return GetValue(() => MarketValue); }
            set { SetValue(() => MarketValue, value); }
        }
        
        /// <summary>
        /// 成本金额
        /// </summary>
        public double CostBalance
        {
            get { return GetValue(() => CostBalance); }
            set { SetValue(() => CostBalance, value); }
        }
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double IncomeBalance
        {
            // Stored as given rather than derived from MarketValue and CostBalance, so it changes
            // only when a caller assigns it.
            get { return GetValue(() => IncomeBalance); }
            set { SetValue(() => IncomeBalance, value); }
        }
        /// <summary>
        /// 实时保证金
        /// </summary>
        public double RealHoldMargin
        {
            get { return GetValue(() => RealHoldMargin); }
            set { SetValue(() => RealHoldMargin, value); }
        }
        /// <summary>
        /// 交易保证金
        /// </summary>
        public double StaticHoldMargin
        {
            get { return GetValue(() => StaticHoldMargin); }
            set { SetValue(() => StaticHoldMargin, value); }
        }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string AccountID
        {
            get { return GetValue(() => AccountID); }
            set { SetValue(() => AccountID, value); }
        }

        /// <summary>
        /// 浅拷贝持仓信息
        /// </summary>
        /// <returns></returns>
        public OptionHoldItem Clone()
        {
            // Each of the sixteen properties declared in this class is set in the initializer,
            // amounts and margins through their GetValue/SetValue setters on the new object.
            // Nothing else from the base class is copied, so the result starts with fresh
            // base-class state.
            return new OptionHoldItem
            {
                AccountID = AccountID,
                ContractCode = ContractCode,
                CostBalance = CostBalance,
                CostPrice = CostPrice,
                CurrentAmount = CurrentAmount,
                EnableAmount = EnableAmount,
                ExchangeType = ExchangeType,
                HoldAmount = HoldAmount,
                HoldType = HoldType,
                IncomeBalance = IncomeBalance,
                MarketValue = MarketValue,
                OptionCode = OptionCode,
                OptionName = OptionName,
                RealHoldMargin = RealHoldMargin,
                StaticHoldMargin = StaticHoldMargin,
                StockCode = StockCode,

            };
        }
    }
}
