/*
 * A bindable row for one option holding, built from an RspQryHold reply and kept current by
 * UpdateByHold. Most quantity and price properties raise PropertyChanged so a bound view
 * refreshes. The Greek properties raise it only when the value actually changes. FilterString and
 * PositionKey are built the first time they are read and then cached, so the identity fields they
 * use should be set before either is read.
 */
using Google.Protobuf;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using System;
using System.ComponentModel;

namespace Prironor.Plugin.Trade.Model
{
    public class OptionPositionInfo: INotifyPropertyChanged
    {
        /// <summary>
        /// 属性改变时的触发UI更新事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when at least one handler is attached; with no subscribers the
        /// assignment just stores the value.
        /// </summary>
        private void OnPropertyChanged(string Name)
        {
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(Name));
        }
        public OptionPositionInfo()
        {

        }

        /// <summary>
        /// Copies every field of the reply through the property setters. Hedge lands in HedgeType,
        /// and RemainingDays is set to 0 rather than read from the reply.
        /// </summary>
        public OptionPositionInfo(Prironor.DataModel.Rsponse.RspQryHold hold)
        {
            UserInfo = hold.UserInfo;
            FundAccount = hold.FundAccount;
            ExchangeType = hold.ExchangeType;
            EntrustCode = hold.EntrustCode;
            CodeName = hold.CodeName;
            HoldAmount = hold.HoldAmount;
            EnableAmount = hold.EnableAmount;
            LastPrice = hold.LastPrice;
            CostPrice = hold.CostPrice;
            MarketValue = hold.MarketValue;
            EntrustBs = hold.EntrustBs;//买卖
            HedgeType = hold.Hedge;//投机套保
            HoldIncomeFloat = hold.HoldIncomeFloat;
            HoldMargin = hold.HoldMargin;
            AveragePrice = hold.AveragePrice;
            UnderlyingCode = hold.UnderlyingCode;
            // The reply is not used here, so the value stays 0 until something else assigns it.
            RemainingDays = 0;
            OptionType = hold.OptionType;
            CloseAmount = hold.CloseAmount;
            ProductType = hold.ProductType;

        }

        /// <summary>
        /// 客户信息
        /// </summary>
        public UserBase UserInfo { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string EntrustCode { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string CodeName { get; set; }
        private int _HoldAmount;
        /// <summary>
        /// 持仓数量
        /// </summary>
        public int HoldAmount
        {
            // Like the other notifying setters below, this raises PropertyChanged on every
            // assignment, even when the new value equals the old one.
            get { return _HoldAmount; }
            set
            {
                _HoldAmount = value;
                OnPropertyChanged("HoldAmount");
            }
        }

        private int _EnableAmount;
        /// <summary>
        /// 可卖数量
        /// </summary>
        public int EnableAmount
        {
            get { return _EnableAmount; }
            set
            {
                _EnableAmount = value;
                OnPropertyChanged("EnableAmount");
            }
        }

        private double _LastPrice;
        /// <summary>
        /// 最新价
        /// </summary>
        public double LastPrice
        {
            get { return _LastPrice; }
            set
            {
                _LastPrice = value;
                OnPropertyChanged("LastPrice");
            }
        }

        private double _CostPrice;
        /// <summary>
        /// 成本价
        /// </summary>
        public double CostPrice
        {
            get { return _CostPrice; }
            set
            {
                _CostPrice = value;
                OnPropertyChanged("CostPrice");
            }
        }

        private double _MarketValue;
        /// <summary>
        /// 最新市值
        /// </summary>
        public double MarketValue
        {
            get { return _MarketValue; }
            set
            {
                _MarketValue = value;
                OnPropertyChanged("MarketValue");
            }
        }

        /// <summary>
        /// 买卖标志 '1'买入；'2'卖出
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 投机套保标志'1'投机； '2'套保
        ///</summary>
        public char HedgeType { get; set; }

        private double _HoldIncomeFloat;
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

        private double _HoldMargin;
        /// <summary>
        /// 保证金
        /// </summary>
        public double HoldMargin
        {
            get { return _HoldMargin; }
            set
            {
                _HoldMargin = value;
                OnPropertyChanged("HoldMargin");
            }
        }

        private double _AveragePrice;
        /// <summary>
        /// 成本均价
        /// </summary>
        public double AveragePrice
        {
            get { return _AveragePrice; }
            set
            {
                _AveragePrice = value;
                OnPropertyChanged("AveragePrice");
            }
        }
        /// <summary>
        /// 标的
        /// </summary>
        public string UnderlyingCode { get; set; }

        /// <summary>
        /// 行权日距今天数
        /// </summary>
        public int RemainingDays { get; set; }

        /// <summary>
        /// A value of '1' or 'C' is treated as a call by FilterString, and any other character is
        /// treated as a put.
        /// </summary>
        private char _OptionType;
        /// <summary>
        /// 期权类型 '1'或'C'认购；其他认沽
        /// </summary>
        public char OptionType
        {
            get { return _OptionType; }
            set
            {
                _OptionType = value;
                OnPropertyChanged("OptionType");
            }
        }

        /// <summary>
        /// 可平数量
        /// </summary>
        public double CloseAmount { get; set; }

        /// <summary>
        /// Cached text for row searching, with its parts upper-cased so a case-insensitive match is
        /// possible.
        /// </summary>
        private string _FilterString;
        /// <summary>
        /// 用于筛选行的字符串
        /// </summary>
        public string FilterString
        {
            get
            {
                // Rebuilds only while the cache is null or blank, so changes to the source fields
                // after the first read are not reflected.
                if (string.IsNullOrWhiteSpace(_FilterString))
                {
                    // EntrustCode and CodeName must be non-null here; a null UnderlyingCode just
                    // leaves an empty last field. For example, code "10001", name "abc", EntrustBs
                    // '2' and OptionType 'P' give "10001 ABC 卖出SELL 认沽看跌PUT " plus the upper-cased
                    // underlying.
                    _FilterString = string.Format("{0} {1} {2} {3} {4}",
                        this.EntrustCode.ToUpper(), this.CodeName.ToUpper(),
                        this.EntrustBs == '1' ? "买入BUY" : "卖出SELL",
                        ((this.OptionType == '1' || this.OptionType == 'C') ? "认购看涨CALL" : "认沽看跌PUT"),
                        this.UnderlyingCode?.ToUpper() ?? "");
                }
                return _FilterString;
            }
        }

        /// <summary>
        /// 期权合约类型
        /// </summary>
        public char ProductType { get; set; }

        private double _Delta;

        /// <summary>
        /// Delta and the other Greeks compare before storing, so assigning an unchanged value
        /// raises no event.
        /// </summary>
        public double Delta
        {
            get { return _Delta; }
            // A NaN never compares equal, so assigning NaN always raises the event.
            set { if (_Delta != value) { _Delta = value; OnPropertyChanged("Delta"); } }
        }

        private double _Gamma;

        public double Gamma
        {
            get { return _Gamma; }
            set { if (_Gamma != value) { _Gamma = value; OnPropertyChanged("Gamma"); } }
        }

        private double _Rho;

        public double Rho
        {
            get { return _Rho; }
            set { if (_Rho != value) { _Rho = value; OnPropertyChanged("Rho"); } }
        }
        private double _Theta;

        public double Theta
        {
            get { return _Theta; }
            set { if (_Theta != value) { _Theta = value; OnPropertyChanged("Theta"); } }
        }

        private double _Vega;

        public double Vega
        {
            get { return _Vega; }
            set { if (_Vega != value) { _Vega = value; OnPropertyChanged("Vega"); } }
        }


        /// <summary>
        /// 根据返回持仓消息更新自身数据
        /// </summary>
        /// <param name="hold"></param>
        public void UpdateByHold(RspQryHold hold)
        {
            // Refreshes only the nine changing figures. Code, direction, hedge type, account,
            // option type, underlying, Greeks and RemainingDays are left alone, so the cached
            // PositionKey and FilterString still match. CloseAmount is a plain property and raises
            // no change event.
            AveragePrice = hold.AveragePrice;
            CloseAmount = hold.CloseAmount;
            CostPrice = hold.CostPrice;
            EnableAmount = hold.EnableAmount;
            HoldAmount = hold.HoldAmount;
            HoldIncomeFloat = hold.HoldIncomeFloat;
            HoldMargin = hold.HoldMargin;
            LastPrice = hold.LastPrice;
            MarketValue = hold.MarketValue;
        }


        /// <summary>
        /// Cached key that separates holdings sharing a contract code but differing in direction,
        /// hedge type or account.
        /// </summary>
        private string _PositionKey;

        /// <summary>
        /// 获取持仓键 合约代码+买卖方向+投机套保类型+账户 ,用来区分多条持仓中合约代码一样，买卖方向、投机套保类型不同的项
        /// </summary>
        /// <returns></returns>
        public string PositionKey
        {
            get
            {
                // Built on the first read and never rebuilt afterwards, so the key stays stable
                // even if the fields it uses are later reassigned.
                if (string.IsNullOrWhiteSpace(_PositionKey))
                {
                    // A null account becomes an empty last segment. For example, code "10001",
                    // EntrustBs '1', HedgeType '1' and a null FundAccount give "10001-1-1-".
                    _PositionKey = $"{EntrustCode}-{EntrustBs}-{HedgeType}-{FundAccount ?? string.Empty}";
                }
                return _PositionKey;
            }
        }
    }
}
