/*
 * Holds one row of a futures fund or account query result: the request number, the return code and
 * text, and the account's balance, margin, income, premium and pledge figures. The class
 * implements INotifyPropertyChanged, but only the properties with private backing fields raise
 * PropertyChanged, and they all do it through OnPropertyChanged. The plain auto-properties, such
 * as CurrentBalance or ExchHoldMargin, change silently, so a bound view will not refresh for them.
 * Every notifying setter except HoldIncome and HoldIncomeFloat returns early when the new value
 * equals the stored one.
 */
using Prironor.DataModel;
using System.ComponentModel;

/// <summary>
///期货资料查询返回 的摘要说明
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 期货资料查询返回 的摘要说明
    /// </summary>
    public class RspFutuQryFund : INotifyPropertyChanged
    {

        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 返回码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 柜员代码
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 交易员代码
        /// </summary>
        public string TraderId { get; set; }
        /// <summary>
        /// Listeners subscribe here to be told which notifying property changed. The field stays
        /// null until the first subscription.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every notifying setter below goes through this one helper. The name string is passed
        /// into PropertyChangedEventArgs unchanged, so it must match the property name exactly for
        /// listeners that look properties up by name.
        /// </summary>
        private void OnPropertyChanged(string Name)
        {
            // With no subscriber the event is null and the call is skipped. Setting values on an
            // instance that nothing listens to therefore costs only the field assignment.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }
        /// <summary>
        /// Backing store for MoneyType. It is null until the first assignment, so a reader of a
        /// fresh instance gets null rather than an empty string.
        /// </summary>
        private string _MoneyType;
        /// <summary>
        /// 币种类型
        /// </summary>
        public string MoneyType
        {
            get { return _MoneyType; }
            set
            {
                // String equality compares contents, so assigning an equal string from another
                // object raises nothing. Null over null also returns early, but an empty string
                // over null counts as a change and notifies.
                if (_MoneyType == value)
                {
                    return;
                }
                _MoneyType = value;
                // Raised only after the field is updated, so a handler that reads MoneyType inside
                // the callback sees the new value.
                OnPropertyChanged("MoneyType");
            }
        }
        /// <summary>
        /// 当前余额
        /// </summary>
        public double CurrentBalance { get; set; }
        /// <summary>
        /// The explicit 0 matches the double default, so a fresh instance reports 0 until a query
        /// result is copied in.
        /// </summary>
        private double _EnableBalance = 0;
        /// <summary>
        /// 可用资金
        /// </summary>
        public double EnableBalance
        {
            get { return _EnableBalance; }
            set
            {
                // These are double comparisons: 0.0 and -0.0 compare equal, so switching between
                // them raises nothing. NaN never equals itself, so assigning NaN over NaN passes
                // the guard and notifies every time.
                if (_EnableBalance == value)
                {
                    return;
                }
                _EnableBalance = value;
                OnPropertyChanged("EnableBalance");
            }
        }
        /// <summary>
        /// 冻结资金
        /// </summary>
        public double FrozenBalance { get; set; }
        /// <summary>
        /// 解冻资金
        /// </summary>
        public double UnFrozenBalance { get; set; }
        /// <summary>
        /// The same value under the spelling the query services use.
        /// </summary>
        public double UnfrozenBalance { get { return UnFrozenBalance; } set { UnFrozenBalance = value; } }
        /// <summary>
        /// 委托资金
        /// </summary>
        public double EntrustBalance { get; set; }
        private double _HoldIncome = 0;

        /// <summary>
        /// This setter has no equality guard. If the field already holds 5.0 and 5.0 is assigned
        /// again, PropertyChanged("HoldIncome") is still raised, so reassigning the current value
        /// forces listeners to refresh.
        /// </summary>
        public double HoldIncome
        {
            get { return _HoldIncome; }
            set
            {
                _HoldIncome = value;
                OnPropertyChanged("HoldIncome");

            }
        }




        /// <summary>
        /// Like HoldIncome, this setter always stores the value and notifies, even for an identical
        /// value.
        /// </summary>
        private double _HoldIncomeFloat = 0;
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double HoldIncomeFloat
        {

            get { return _HoldIncomeFloat; }
            set
            {
                _HoldIncomeFloat = value;
                OnPropertyChanged("HoldIncomeFloat");

            }


        }

        /// <summary>
        /// This and the following guarded properties follow the same pattern: private field,
        /// equality check, store, then notify under the property's own name.
        /// </summary>
        private double _BeginEquityBalance = 0;
        /// <summary>
        /// 期初权利金金额
        /// </summary>
        public double BeginEquityBalance
        {
            get { return _BeginEquityBalance; }
            set
            {
                if (_BeginEquityBalance == value)
                {
                    return;
                }
                // The field is assigned before the event is raised, so any handler that reads
                // another property sees a consistent value for this one.
                _BeginEquityBalance = value;
                OnPropertyChanged("BeginEquityBalance");
            }
        }
        private double _EquityBalance = 0;
        /// <summary>
        /// 权利金金额
        /// </summary>
        public double EquityBalance
        {
            get { return _EquityBalance; }
            set
            {
                if (_EquityBalance == value)
                {
                    return;
                }
                _EquityBalance = value;
                OnPropertyChanged("EquityBalance");
            }
        }
        /// <summary>
        /// Example: if DropIncome holds 120.5, assigning 120.5 returns at the guard, while
        /// assigning 130.0 stores it and raises "DropIncome" once.
        /// </summary>
        private double _DropIncome = 0;
        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public double DropIncome
        {
            get { return _DropIncome; }
            set
            {
                if (_DropIncome == value)
                {
                    return;
                }
                _DropIncome = value;
                OnPropertyChanged("DropIncome");
            }
        }
        private double _DropIncomeFloat = 0;
        /// <summary>
        /// 平仓盈亏浮动
        /// </summary>
        public double DropIncomeFloat
        {
            get { return _DropIncomeFloat; }
            set
            {
                if (_DropIncomeFloat == value)
                {
                    return;
                }
                _DropIncomeFloat = value;
                OnPropertyChanged("DropIncomeFloat");
            }
        }
        /// <summary>
        /// Every notifying setter raises its event only for itself. No setter in this class
        /// recomputes or notifies a related total, so a derived figure shown elsewhere must be
        /// refreshed by its own assignment.
        /// </summary>
        private double _BusinessFare = 0;
        /// <summary>
        /// 手续费
        /// </summary>
        public double BusinessFare
        {
            get { return _BusinessFare; }
            set
            {
                if (_BusinessFare == value)
                {
                    return;
                }
                _BusinessFare = value;
                OnPropertyChanged("BusinessFare");
            }
        }
        private double _HoldMargin = 0;
        /// <summary>
        /// 客户保证金
        /// </summary>
        public double HoldMargin
        {
            get { return _HoldMargin; }
            set
            {
                if (_HoldMargin == value)
                {
                    return;
                }
                _HoldMargin = value;
                OnPropertyChanged("HoldMargin");
            }
        }

        /// <summary>
        /// The rate is stored exactly as assigned, with no range check. A value of 0, negative
        /// values and values above 1 all pass through unchanged.
        /// </summary>
        private double _ClientRiskRate = 0;
        /// <summary>
        /// 客户风险度
        /// </summary>
        public double ClientRiskRate
        {

            get { return _ClientRiskRate; }
            set
            {
                if (_ClientRiskRate == value)
                {
                    return;
                }
                _ClientRiskRate = value;
                OnPropertyChanged("ClientRiskRate");
            }
        }
        /// <summary>
        /// 交易所保证金
        /// </summary>
        public double ExchHoldMargin { get; set; }
        /// <summary>
        /// 交易所风险度
        /// </summary>
        public double ExchRiskRate { get; set; }
        /// <summary>
        /// 分支机构代码
        /// </summary>
        public int BranchNo { get; set; }


        /// <summary>
        /// Only the value's equality decides whether to notify. Assigning 0 to a fresh instance
        /// raises nothing, because the field already starts at 0.
        /// </summary>
        private double _FetchBalance = 0;
        /// <summary>
        /// 取现资金
        /// </summary>
        public double FetchBalance
        {
            get { return _FetchBalance; }
            set
            {
                if (_FetchBalance == value)
                {
                    return;
                }
                _FetchBalance = value;
                OnPropertyChanged("FetchBalance");
            }
        }
        private double _PreEntrustBalance = 0;
        /// <summary>
        /// 委托预冻结资金
        /// </summary>
        public double PreEntrustBalance
        {
            get { return _PreEntrustBalance; }
            set
            {
                if (_PreEntrustBalance == value)
                {
                    return;
                }
                _PreEntrustBalance = value;
                OnPropertyChanged("PreEntrustBalance");
            }
        }

        /// <summary>
        /// The blank line before the summary does not affect this backing field. It behaves like
        /// the other guarded fields.
        /// </summary>
        private double _EntrustFare = 0;

        /// <summary>
        /// 委托手续费
        /// </summary>
        public double EntrustFare
        {
            get { return _EntrustFare; }
            set
            {
                if (_EntrustFare == value)
                {
                    return;
                }
                _EntrustFare = value;
                OnPropertyChanged("EntrustFare");
            }
        }
        /// <summary>
        /// 备用金额
        /// </summary>
        public double InterestBalance { get; set; }

        /// <summary>
        /// OutPremium and InPremium are stored independently, and no netting between them happens
        /// in this class.
        /// </summary>
        private double _OutPremium = 0;
        /// <summary>
        /// 期权流出权利金
        /// </summary>
        public double OutPremium
        {
            get { return _OutPremium; }
            set
            {
                if (_OutPremium == value)
                {
                    return;
                }
                _OutPremium = value;
                OnPropertyChanged("OutPremium");
            }
        }
        private double _InPremium = 0;
        /// <summary>
        /// 期权流入权利金
        /// </summary>
        public double InPremium
        {
            get { return _InPremium; }
            set
            {
                if (_InPremium == value)
                {
                    return;
                }
                _InPremium = value;
                OnPropertyChanged("InPremium");
            }
        }
        /// <summary>
        /// MarketValue, DynaMarketValue and MarketBalance are separate fields with separate events.
        /// Updating one never touches the others.
        /// </summary>
        private double _MarketValue = 0;
        /// <summary>
        /// 总市值
        /// </summary>
        public double MarketValue
        {
            get { return _MarketValue; }
            set
            {
                if (_MarketValue == value)
                {
                    return;
                }
                _MarketValue = value;
                OnPropertyChanged("MarketValue");
            }
        }
        private double _DynaMarketValue = 0;
        /// <summary>
        /// 动态市值
        /// </summary>
        public double DynaMarketValue
        {
            get { return _DynaMarketValue; }
            set
            {
                if (_DynaMarketValue == value)
                {
                    return;
                }
                _DynaMarketValue = value;
                OnPropertyChanged("DynaMarketValue");
            }
        }
        private double _MarketBalance = 0;
        /// <summary>
        /// 持仓市值
        /// </summary>
        public double MarketBalance
        {
            get { return _MarketBalance; }
            set
            {
                if (_MarketBalance == value)
                {
                    return;
                }
                _MarketBalance = value;
                OnPropertyChanged("MarketBalance");
            }
        }

        /// <summary>
        /// TotalIncome is not calculated from HoldIncome or DropIncome here. It only holds what the
        /// caller assigns.
        /// </summary>
        private double _TotalIncome = 0;
        /// <summary>
        /// 总盈亏
        /// </summary>
        public double TotalIncome
        {
            get { return _TotalIncome; }
            set
            {
                if (_TotalIncome == value)
                {
                    return;
                }
                _TotalIncome = value;
                OnPropertyChanged("TotalIncome");
            }
        }
        /// <summary>
        /// Guarded like the others, so repeated identical updates produce no UI churn.
        /// </summary>
        private double _StaticBalance = 0;
        /// <summary>
        /// 静态资金
        /// </summary>
        public double StaticBalance
        {
            get { return _StaticBalance; }
            set
            {
                if (_StaticBalance == value)
                {
                    return;
                }
                _StaticBalance = value;
                OnPropertyChanged("StaticBalance");
            }
        }


        /// <summary>
        /// 质押可用资金
        /// </summary>
        public double ImpawnEnableBalance { get; set; }
        /// <summary>
        /// 入金前拥有市值
        /// </summary>
        public double InePreHoldBalance { get; set; }
        /// <summary>
        /// 入金保证金
        /// </summary>
        public double IneBailBalance { get; set; }
        /// <summary>
        /// 入金冻结手续费
        /// </summary>
        public double IneFrozenFare { get; set; }
        /// <summary>
        /// 入金前冻结手续费
        /// </summary>
        public double InePreFrozenFare { get; set; }
        /// <summary>
        /// 入金前平仓盈亏
        /// </summary>
        public double IneDropProfit { get; set; }
        /// <summary>
        /// 入金前持仓盈亏
        /// </summary>
        public double IneHoldProfit { get; set; }
        /// <summary>
        /// 深市可申购配额市值
        /// </summary>
        public double PurQuotaSz { get; set; }
        /// <summary>
        /// 沪市可申购配额市值
        /// </summary>
        public double PurQuotaSh { get; set; }
        /// <summary>
        /// 可用保证金
        /// </summary>
        public double EnableBailBalance { get; set; }


        /// <summary>
        /// InBalance and OutBalance notify on change. BeginBalance below is a plain auto-property
        /// and never notifies.
        /// </summary>
        private double _InBalance = 0;
        /// <summary>
        /// 银期转入
        /// </summary>
        public double InBalance
        {
            get { return _InBalance; }
            set
            {
                if (_InBalance == value)
                {
                    return;
                }
                _InBalance = value;
                OnPropertyChanged("InBalance");
            }
        }
        private double _OutBalance = 0;
        /// <summary>
        /// 银期转出
        /// </summary>
        public double OutBalance
        {
            get { return _OutBalance; }
            set
            {
                if (_OutBalance == value)
                {
                    return;
                }
                _OutBalance = value;
                OnPropertyChanged("OutBalance");
            }
        }

        /// <summary>
        /// 期初余额
        /// </summary>
        public double BeginBalance { get; set; }
        /// <summary>
        /// 期初客户保证金
        /// </summary>
        public double BeginHoldMargin { get; set; }
        /// <summary>
        /// 本金额段委托保证金
        /// </summary>
        public double CurrEntrustMargin { get; set; }

        /// <summary>
        /// Premium is stored separately from FrozenPremium, which is a non-notifying auto-property.
        /// </summary>
        private double _Premium = 0;
        /// <summary>
        /// 权利金
        /// </summary>
        public double Premium
        {

            get { return _Premium; }
            set
            {
                if (_Premium == value)
                {
                    return;
                }
                _Premium = value;
                OnPropertyChanged("Premium");
            }

        }
        /// <summary>
        /// 冻结保证金
        /// </summary>
        public double FrozenMargin { get; set; }
        /// <summary>
        /// 冻结权利金
        /// </summary>
        public double FrozenPremium { get; set; }
        /// <summary>
        /// 冻结手续费
        /// </summary>
        public double FrozenCommission { get; set; }

        /// <summary>
        /// The event name here is "TotalIncomeFloat", which is distinct from "HoldIncomeFloat", so
        /// listeners must subscribe to the name they display.
        /// </summary>
        private double _TotalIncomeFloat = 0;
        /// <summary>
        /// 持仓盈亏浮动
        /// </summary>
        public double TotalIncomeFloat
        {
            get { return _TotalIncomeFloat; }
            set
            {
                if (_TotalIncomeFloat == value)
                {
                    return;
                }
                _TotalIncomeFloat = value;
                OnPropertyChanged("TotalIncomeFloat");
            }
        }
        /// <summary>
        /// 转出质押金额（盘中累加）
        /// </summary>
        public double OutImpawnBalance { get; set; }
        /// <summary>
        /// 转入质押金额（盘中累加）
        /// </summary>
        public double InImpawnBalance { get; set; }
        /// <summary>
        /// 期初转入质押金额
        /// </summary>
        public double BeginInImpawnBalance { get; set; }


        /// <summary>
        /// 期货质押金额
        /// </summary>
        private double _FutuImpawnBalance = 0;
        /// <summary>
        /// 期货质押金额
        /// </summary>
        public double FutuImpawnBalance
        {
            // FutuImpawnBalance notifies on change, while the neighbouring BeginFutuImpawnBalance
            // and the impawn totals above are plain auto-properties with no notification.
            get { return _FutuImpawnBalance; }
            set
            {
                if (_FutuImpawnBalance == value)
                {
                    return;
                }
                _FutuImpawnBalance = value;
                OnPropertyChanged("FutuImpawnBalance");
            }
        }
        /// <summary>
        /// 期初期货质押金额
        /// </summary>
        public double BeginFutuImpawnBalance { get; set; }

        /// <summary>
        /// 互转资金
        /// </summary>
        public double FuSwapBalance { get; set; }



    }
}
