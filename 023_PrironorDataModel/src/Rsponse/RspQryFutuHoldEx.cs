/*
 * Holds one position record from a position query and raises PropertyChanged so bound views see
 * changes. It also adds extension methods that build lookup keys and zero out the numbers. Most
 * properties wrap a private field and notify on every set, but the two TAS fields notify only when
 * the value changes. The request, error-number, hold-type, contract, user, routing and close
 * fields are auto-properties that never notify. Setting HoldAmount to zero also clears the stop
 * fields, and ClearHoldData resets the figures while keeping the fields the keys are built from.
 */
using System.ComponentModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 持仓信息
    /// </summary>
    public class RspQryHold : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by the wrapping setters with the property's name; it stays null until a listener
        /// subscribes, so an instance made by Copy starts with no listeners.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when there are no subscribers; the name passed must match the property name
        /// exactly, because bindings match on that string.
        /// </summary>
        private void OnPropertyChanged(string Name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(Name));
        }

        #region 额外添加内容
        /// <summary>
        /// 行情合约信息
        /// </summary>
        public RspQryHQSnapshot ContractInfo { get; set; }

        /// <summary>
        /// Set without notification, like ContractInfo, so a binding to it is not refreshed when it
        /// is replaced.
        /// </summary>
        public UserBase UserInfo { get; set; }
        #endregion

        #region 服务器端结构

        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 持仓类型
        /// </summary>
        public char HoldType { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        private string _ErrorInfo;
        /// <summary>
        /// Each private field here is the storage its public property wraps; the setter stores
        /// first and raises afterwards, so a handler that reads the property sees the new value.
        /// </summary>
        public string ErrorInfo { get { return _ErrorInfo; } set { _ErrorInfo = value; OnPropertyChanged("ErrorInfo"); } }
        /// <summary>
        /// 资金账户
        /// </summary>
        private string _FuturesAccount;
        /// <summary>
        /// Kept apart from FundAccount; neither key method reads this field.
        /// </summary>
        public string FuturesAccount { get { return _FuturesAccount; } set { _FuturesAccount = value; OnPropertyChanged("FuturesAccount"); } }
        /// <summary>
        /// 交易所
        /// </summary>
        private string _ExchangeType;
        public string ExchangeType { get { return _ExchangeType; } set { _ExchangeType = value; OnPropertyChanged("ExchangeType"); } }
        /// <summary>
        /// 期货代码
        /// </summary>
        private string _EntrustCode;
        public string EntrustCode { get { return _EntrustCode; } set { _EntrustCode = value; OnPropertyChanged("EntrustCode"); } }
        /// <summary>
        /// 代码名称
        /// </summary>
        private string _CodeName;
        public string CodeName { get { return _CodeName; } set { _CodeName = value; OnPropertyChanged("CodeName"); } }
        /// <summary>
        /// 当前持有
        /// </summary>
        private int _HoldAmount;
        /// <summary>
        /// Setting zero writes the three stop fields directly, so only HoldAmount is announced and
        /// listeners to StopLossPrice, StopProfitPrice and TriggerAmount get no event. For example,
        /// with StopLossPrice 12.5 and TriggerAmount 3, HoldAmount = 0 makes both read 0.
        /// </summary>
        public int HoldAmount { get { return _HoldAmount; } set { _HoldAmount = value; if (_HoldAmount == 0) { stopLossPrice = 0.0; stopProfitPrice = 0.0; triggerAmount = 0; }; OnPropertyChanged("HoldAmount"); } }
        /// <summary>
        /// 登记持仓
        /// </summary>
        private int _CurrentAmount;
        public int CurrentAmount { get { return _CurrentAmount; } set { _CurrentAmount = value; OnPropertyChanged("CurrentAmount"); } }
        /// <summary>
        /// 可用数量
        /// </summary>
        private int _EnableAmount;
        public int EnableAmount { get { return _EnableAmount; } set { _EnableAmount = value; OnPropertyChanged("EnableAmount"); } }

        #region
        /// <summary>
        /// 真实可用数量
        /// </summary>
        public int RealEnableAmount { get { return _RealEnableAmount; } set { _RealEnableAmount = value; OnPropertyChanged("RealEnableAmount"); } }
        /// <summary>
        /// Backing field for RealEnableAmount, declared after its property; both Copy and
        /// ClearHoldData set it.
        /// </summary>
        private int _RealEnableAmount;
        #endregion
        /// <summary>
        /// 最新价
        /// </summary>
        private double _LastPrice;
        public double LastPrice { get { return _LastPrice; } set { _LastPrice = value; OnPropertyChanged("LastPrice"); } }
        /// <summary>
        /// 持仓成本,包括申请成交数
        /// </summary>
        private double _CostPrice;
        public double CostPrice { get { return _CostPrice; } set { _CostPrice = value; OnPropertyChanged("CostPrice"); } }
        /// <summary>
        /// 保本成本
        /// </summary>
        private double _KeepCostPrice;
        public double KeepCostPrice { get { return _KeepCostPrice; } set { _KeepCostPrice = value; OnPropertyChanged("KeepCostPrice"); } }
        /// <summary>
        /// 浮动盈亏 
        /// </summary>
        private double _IncomeBalance;
        public double IncomeBalance { get { return _IncomeBalance; } set { _IncomeBalance = value; OnPropertyChanged("IncomeBalance"); } }
        /// <summary>
        /// 市值
        /// </summary>
        private double _MarketValue;
        public double MarketValue { get { return _MarketValue; } set { _MarketValue = value; OnPropertyChanged("MarketValue"); } }
        /// <summary>
        /// 冻结数量
        /// </summary>
        private int _FrozenAmount;
        public int FrozenAmount { get { return _FrozenAmount; } set { _FrozenAmount = value; OnPropertyChanged("FrozenAmount"); } }
        /// <summary>
        /// 币种
        /// </summary>
        private string _MoneyType;
        public string MoneyType { get { return _MoneyType; } set { _MoneyType = value; OnPropertyChanged("MoneyType"); } }
        /// <summary>
        /// 买卖方向
        /// </summary>
        private char _EntrustBs;
        /// <summary>
        /// EntrustBs, together with Hedge below, is part of GetHoldKey, so changing either gives
        /// the hold a different key.
        /// </summary>
        public char EntrustBs { get { return _EntrustBs; } set { _EntrustBs = value; OnPropertyChanged("EntrustBs"); } }
        /// <summary>
        /// 开平标志
        /// </summary>
        private char _EntrustKp;
        public char EntrustKp { get { return _EntrustKp; } set { _EntrustKp = value; OnPropertyChanged("EntrustKp"); } }
        /// <summary>
        /// 日初余额
        /// </summary>
        private int _BeginAmount;
        public int BeginAmount { get { return _BeginAmount; } set { _BeginAmount = value; OnPropertyChanged("BeginAmount"); } }
        /// <summary>
        /// 仓位浮动盈亏
        /// </summary>
        private double _HoldIncomeFloat;
        public double HoldIncomeFloat { get { return _HoldIncomeFloat; } set { _HoldIncomeFloat = value; OnPropertyChanged("HoldIncomeFloat"); } }
        /// <summary>
        /// 持仓盈亏
        /// </summary>
        private double _HoldIncome;
        public double HoldIncome { get { return _HoldIncome; } set { _HoldIncome = value; OnPropertyChanged("HoldIncome"); } }
        /// <summary>
        /// 当前保证金
        /// </summary>
        private double _HoldMargin;
        public double HoldMargin { get { return _HoldMargin; } set { _HoldMargin = value; OnPropertyChanged("HoldMargin"); } }
        /// <summary>
        /// 昨持仓均价
        /// </summary>
        private double _AveragePrice;
        public double AveragePrice { get { return _AveragePrice; } set { _AveragePrice = value; OnPropertyChanged("AveragePrice"); } }

        /// <summary>
        /// A double, unlike the int amount fields; Copy writes it directly and ClearHoldData writes
        /// it through the property.
        /// </summary>
        private double tasPositionVolumn;
        /// <summary>
        /// 自动触发持仓数量
        /// </summary>
        public double TASPositionVolumn
        {
            get { return tasPositionVolumn; }
            set
            {
                // Notifies only on a real change, so clearing a value that is already zero raises
                // nothing. A NaN compares unequal to itself and would raise on every set.
                if (tasPositionVolumn != value)
                {
                    tasPositionVolumn = value;
                    OnPropertyChanged("TASPositionVolumn");
                }
            }
        }

        private double tasPositionPrice;
        /// <summary>
        /// 自动触发持仓价格
        /// </summary>
        public double TASPositionPrice
        {
            get { return tasPositionPrice; }
            set
            {
                // Uses the same change check as TASPositionVolumn.
                if (tasPositionPrice != value)
                {
                    tasPositionPrice = value;
                    OnPropertyChanged("TASPositionPrice");
                }
            }
        }
        /// <summary>
        /// 投保标志
        /// </summary>
        private char _Hedge;
        public char Hedge { get { return _Hedge; } set { _Hedge = value; OnPropertyChanged("Hedge"); } }
        /// <summary>
        /// 真实持仓
        /// </summary>
        private int _RealAmount;
        public int RealAmount { get { return _RealAmount; } set { _RealAmount = value; OnPropertyChanged("RealAmount"); } }
        /// <summary>
        /// 真实当前持仓
        /// </summary>
        private int _RealCurrentAmount;
        public int RealCurrentAmount { get { return _RealCurrentAmount; } set { _RealCurrentAmount = value; OnPropertyChanged("RealCurrentAmount"); } }
        /// <summary>
        /// 上次保存当前持仓
        /// </summary>
        private int _OldCurrentAmount;
        public int OldCurrentAmount { get { return _OldCurrentAmount; } set { _OldCurrentAmount = value; OnPropertyChanged("OldCurrentAmount"); } }

        /// <summary>
        /// 策略类型加多空
        /// </summary>
        private string _PositionStr;
        public string PositionStr { get { return _PositionStr; } set { _PositionStr = value; OnPropertyChanged("PositionStr"); } }
        /// <summary>
        /// 标的物代码
        /// </summary>
        private string _UnderlyingCode;
        public string UnderlyingCode { get { return _UnderlyingCode; } set { _UnderlyingCode = value; OnPropertyChanged("UnderlyingCode"); } }
        /// <summary>
        /// 期权类型
        /// </summary>
        private char _OptionType;
        public char OptionType { get { return _OptionType; } set { _OptionType = value; OnPropertyChanged("OptionType"); } }
        /// <summary>
        /// 持仓方向
        /// </summary>
        private char _PositionDirection;
        public char PositionDirection { get { return _PositionDirection; } set { _PositionDirection = value; OnPropertyChanged("PositionDirection"); } }
        /// <summary>
        /// 开仓成本
        /// </summary>
        private double _OpenCost;
        public double OpenCost { get { return _OpenCost; } set { _OpenCost = value; OnPropertyChanged("OpenCost"); } }
        /// <summary>
        /// 权利金持仓
        /// </summary>
        private double _CostBalace;
        /// <summary>
        /// The string passed to OnPropertyChanged is the binding key, so renaming this property
        /// means changing the string as well.
        /// </summary>
        public double CostBalace { get { return _CostBalace; } set { _CostBalace = value; OnPropertyChanged("CostBalace"); } }
        /// <summary>
        /// 真实开仓金额
        /// </summary>
        public double RealOpenBalance { get; set; }
        /// <summary>
        /// 平仓数量
        /// </summary>
        public double CloseAmount { get; set; }
        /// <summary>
        /// SPD/ATM
        /// </summary>
        public char ProductType { get; set; }
        /// <summary>
        /// 可操作数量
        /// </summary>
        private double _CanCombAmount;
        public double CanCombAmount { get { return _CanCombAmount; } set { _CanCombAmount = value; OnPropertyChanged("CanCombAmount"); } }
        /// <summary>
        /// 止盈价格
        /// </summary>
        private double stopProfitPrice;
        /// <summary>
        /// 止损价格
        /// </summary>
        private double stopLossPrice;
        /// <summary>
        /// 触发数量
        /// </summary>
        private int triggerAmount;
        /// <summary>
        /// 止盈价格
        /// </summary>
        public double StopProfitPrice
        {
            // The field is written here and also, with no notification, by the HoldAmount setter
            // when the amount becomes zero.
            get { return stopProfitPrice; }
            set
            {
                stopProfitPrice = value;
                OnPropertyChanged("StopProfitPrice");
            }
        }
        /// <summary>
        /// 止损价格
        /// </summary>
        public double StopLossPrice
        {
            get { return stopLossPrice; }
            set
            {
                stopLossPrice = value;
                OnPropertyChanged("StopLossPrice");
            }
        }
        /// <summary>
        /// 触发数量
        /// </summary>
        public int TriggerAmount
        {
            get { return triggerAmount; }
            set
            {
                // HoldAmount = 0 also resets this value to 0 without raising this event.
                triggerAmount = value;
                OnPropertyChanged("TriggerAmount");
            }
        }
        #endregion

        /// <summary>
        /// Builds a new instance without raising any event: the initializer sets backing fields
        /// directly, which it can do because it runs inside the class.
        /// </summary>
        public RspQryHold Copy()
        {
            return new RspQryHold()
            {
                UserInfo = this.UserInfo,
                ContractInfo = this.ContractInfo,
                RequestID = this.RequestID,
                ErrorNo = this.ErrorNo,

                _ErrorInfo = this._ErrorInfo,
                HoldType = this.HoldType,
                _FuturesAccount = this._FuturesAccount,
                _ExchangeType = this._ExchangeType,
                _EntrustCode = this._EntrustCode,
                _CodeName = this._CodeName,
                _HoldAmount = this._HoldAmount,
                _CurrentAmount = this._CurrentAmount,
                _EnableAmount = this._EnableAmount,
                _LastPrice = this._LastPrice,
                _CostPrice = this._CostPrice,
                _KeepCostPrice = this._KeepCostPrice,
                _IncomeBalance = this._IncomeBalance,
                _MarketValue = this._MarketValue,
                _FrozenAmount = this._FrozenAmount,
                _MoneyType = this._MoneyType,
                _EntrustBs = this._EntrustBs,
                _EntrustKp = this._EntrustKp,
                _BeginAmount = this._BeginAmount,
                _RealEnableAmount = this._RealEnableAmount,
                _HoldIncomeFloat = this._HoldIncomeFloat,
                _HoldIncome = this._HoldIncome,
                _HoldMargin = this._HoldMargin,
                _AveragePrice = this._AveragePrice,
                tasPositionVolumn = this.tasPositionVolumn,
                tasPositionPrice = this.tasPositionPrice,
                _Hedge = this._Hedge,
                _RealAmount = this._RealAmount,
                _RealCurrentAmount = this._RealCurrentAmount,
                _OldCurrentAmount = this._OldCurrentAmount,
                _PositionStr = this._PositionStr,
                _UnderlyingCode = this._UnderlyingCode,
                _OptionType = this._OptionType,
                _PositionDirection = this._PositionDirection,
                _OpenCost = this._OpenCost,
                _CostBalace = this._CostBalace,
                RealOpenBalance = this.RealOpenBalance,
                CloseAmount = this.CloseAmount,
                ProductType = this.ProductType,
                _CanCombAmount = this._CanCombAmount,
                TraderId = this.TraderId,
                ProdAccount = this.ProdAccount,
                BrokerId = this.BrokerId,
                FundAccount = this.FundAccount,
                AccessPlatType = this.AccessPlatType
            };
        }

        #region 持仓风控
        /// <summary>
        /// Routing fields that are set without notification; FundAccount is the last part of both
        /// hold keys and is the whole user key.
        /// </summary>
        public string TraderId { get; set; }
        public string ProdAccount { get; set; }
        public string BrokerId { get; set; }
        public string FundAccount { get; set; }
        public char AccessPlatType { get; set; }
        #endregion
    }

    /// <summary>
    /// Extension helpers that identify a hold by its fields and reset its numbers.
    /// </summary>
    public static class RspQryHoldEx
    {
        public static string GetHoldKey(this RspQryHold hold)
        {
            // Keys a hold by code, buy/sell direction, hedge flag and fund account, so holds with
            // opposite directions on one contract get different keys. Example: EntrustCode "A1",
            // EntrustBs 'B', Hedge 'H' and FundAccount null give "A1-B-H-". A char still at its
            // default '\0' goes into the key as that character and is not dropped.
            return string.Format("{0}-{1}-{2}-{3}", hold.EntrustCode, hold.EntrustBs, hold.Hedge,hold.FundAccount ?? string.Empty);
        }
        public static string GetSecuHoldKey(this RspQryHold hold)
        {
            // Keys by exchange, code and fund account only, so holds that differ only in direction
            // or hedge flag share one key; "X", "A1" and "F9" give "X-A1-F9".
            return string.Format("{0}-{1}-{2}", hold.ExchangeType, hold.EntrustCode,hold.FundAccount ?? string.Empty);
        }
        public static string GetUserKey(this RspQryHold hold)
        {
            // The fund account as text; string.Format writes a null account as an empty string.
            return string.Format("{0}", hold.FundAccount);
        }
        /// <summary>
        /// Zeroes quantities, prices and profit figures through the properties, so listeners are
        /// notified (the two TAS fields only if they were nonzero). Code, exchange, direction,
        /// hedge, account and error fields are left as they are, so the GetHoldKey and
        /// GetSecuHoldKey results do not change.
        /// </summary>
        public static void ClearHoldData(this RspQryHold hold)
        {
            // Done first, because a zero HoldAmount also clears the stop-profit, stop-loss and
            // trigger fields, which this method does not otherwise touch.
            hold.HoldAmount = 0;
            hold.CurrentAmount = 0;
            hold.EnableAmount = 0;
            hold.LastPrice = 0.0;
            hold.CostPrice = 0.0;
            hold.KeepCostPrice = 0.0;
            hold.IncomeBalance = 0.0;
            hold.MarketValue = 0.0;
            hold.FrozenAmount = 0;
            hold.BeginAmount = 0;
            hold.RealEnableAmount = 0;
            hold.HoldIncomeFloat = 0.0;
            hold.HoldIncome = 0.0;
            hold.HoldMargin = 0.0;
            hold.AveragePrice = 0.0;
            hold.TASPositionVolumn = 0.0;
            hold.TASPositionPrice = 0.0;
            hold.RealAmount = 0;
            hold.RealCurrentAmount = 0;
            hold.OldCurrentAmount = 0;
            hold.OpenCost = 0.0;
            hold.CostBalace = 0.0;
            // RealOpenBalance and CloseAmount are auto-properties, so these two resets raise no
            // event.
            hold.RealOpenBalance = 0.0;
            hold.CloseAmount = 0.0;
        }
    }
}
