/*
 * Holds one option position row for binding. It is built from a RspQryHold response and refreshed
 * in place from later responses. The constructor copies identity and quantity fields, while
 * UpdateByHold rewrites only quantity, price and margin fields, so identity fields keep their
 * first values. Most quantity and price setters raise PropertyChanged on every assignment, the
 * Greek properties raise it only on a real change, and PositionKey derives a cached key from the
 * identity fields.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
namespace Prironor.Plugin.RiskMonitor.Model
{
    public class OptionPositionInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Leaves every field at its default: null strings and zero numeric and char values.
        /// </summary>
        public OptionPositionInfo()
        {
        }
        /// <summary>
        /// Copies each field straight from the response and maps hold.Hedge to HedgeType.
        /// RemainingDays starts at 0, and the Greeks stay at their default of 0 because this
        /// constructor does not set them.
        /// </summary>
        public OptionPositionInfo(RspQryHold hold)
        {
            this.UserInfo = hold.UserInfo;
            this.FundAccount = hold.FundAccount;
            this.ExchangeType = hold.ExchangeType;
            this.EntrustCode = hold.EntrustCode;
            this.CodeName = hold.CodeName;
            this.HoldAmount = hold.HoldAmount;
            this.EnableAmount = hold.EnableAmount;
            this.LastPrice = hold.LastPrice;
            this.CostPrice = hold.CostPrice;
            this.MarketValue = hold.MarketValue;
            this.EntrustBs = hold.EntrustBs;
            this.HedgeType = hold.Hedge;
            this.HoldIncomeFloat = hold.HoldIncomeFloat;
            this.HoldMargin = hold.HoldMargin;
            this.AveragePrice = hold.AveragePrice;
            this.UnderlyingCode = hold.UnderlyingCode;
            this.RemainingDays = 0;
            this.OptionType = hold.OptionType;
            this.CloseAmount = hold.CloseAmount;
            this.ProductType = hold.ProductType;
        }
        /// <summary>
        /// Identity setters like this one raise no notification, so a bound view does not refresh
        /// if they are reassigned after binding.
        /// </summary>
        private UserBase _UserInfo;

        public UserBase UserInfo
        {
            get { return _UserInfo; }
            set { _UserInfo = value; }
        }
        private string _FundAccount;

        public string FundAccount
        {
            get { return _FundAccount; }
            set { _FundAccount = value; }
        }
        private string _ExchangeType;

        public string ExchangeType
        {
            get { return _ExchangeType; }
            set { _ExchangeType = value; }
        }
        private string _EntrustCode;

        public string EntrustCode
        {
            get { return _EntrustCode; }
            set { _EntrustCode = value; }
        }
        private string _CodeName;

        public string CodeName
        {
            get { return _CodeName; }
            set { _CodeName = value; }
        }

        /// <summary>
        /// This setter notifies even when the value is unchanged, like the other notifying quantity
        /// and price setters. Each UpdateByHold call therefore raises PropertyChanged for eight of
        /// the nine fields it writes.
        /// </summary>
        private int _HoldAmount;

        public int HoldAmount
        {
            get { return _HoldAmount; }
            set { _HoldAmount = value; OnPropertyChanged("HoldAmount"); }
        }

        private int _EnableAmount;

        public int EnableAmount
        {
            get { return _EnableAmount; }
            set { _EnableAmount = value; OnPropertyChanged("EnableAmount"); }
        }

        private double _LastPrice;

        public double LastPrice
        {
            get { return _LastPrice; }
            set { _LastPrice = value; OnPropertyChanged("LastPrice"); }
        }

        private double _CostPrice;

        public double CostPrice
        {
            get { return _CostPrice; }
            set { _CostPrice = value; OnPropertyChanged("CostPrice"); }
        }
        private double _MarketValue;

        public double MarketValue
        {
            get { return _MarketValue; }
            set { _MarketValue = value; OnPropertyChanged("MarketValue"); }
        }

        private char _EntrustBs;

        public char EntrustBs
        {
            get { return _EntrustBs; }
            set { _EntrustBs = value; }
        }

        private char _HedgeType;

        public char HedgeType
        {
            get { return _HedgeType; }
            set { _HedgeType = value; }
        }


        private double _HoldIncomeFloat;

        public double HoldIncomeFloat
        {
            get { return _HoldIncomeFloat; }
            set { _HoldIncomeFloat = value; OnPropertyChanged("HoldIncomeFloat"); }
        }

        private double _HoldMargin;
        public double HoldMargin
        {
            get { return _HoldMargin; }
            set { _HoldMargin = value; OnPropertyChanged("HoldMargin"); }
        }

        private double _AveragePrice;

        public double AveragePrice
        {
            get { return _AveragePrice; }
            set { _AveragePrice = value; OnPropertyChanged("AveragePrice"); }
        }


        private string _UnderlyingCode;

        public string UnderlyingCode
        {
            get { return _UnderlyingCode; }
            set { _UnderlyingCode = value; }
        }

        /// <summary>
        /// Always 0 after the response constructor, and its setter raises no notification.
        /// </summary>
        private int _RemainingDays;

        public int RemainingDays
        {
            get { return _RemainingDays; }
            set { _RemainingDays = value; }
        }
        /// <summary>
        /// Raises PropertyChanged, yet only the constructor copies it from a response.
        /// </summary>
        private char _OptionType;

        public char OptionType
        {
            get { return _OptionType; }
            set { _OptionType = value; OnPropertyChanged("OptionType"); }
        }
        /// <summary>
        /// The one field refreshed by UpdateByHold whose setter raises no notification.
        /// </summary>
        private double _CloseAmount;

        public double CloseAmount
        {
            get { return _CloseAmount; }
            set { _CloseAmount = value; }
        }
        private char _ProductType;

        public char ProductType
        {
            get { return _ProductType; }
            set { _ProductType = value; }
        }


        /// <summary>
        /// The Greek setters compare with != before storing, so assigning the same double again
        /// raises nothing. NaN compares unequal even to itself, so assigning NaN always notifies.
        /// </summary>
        private double _Delta;

        public double Delta
        {
            get { return _Delta; }
            set
            {
                if (_Delta != value)
                {
                    _Delta = value; OnPropertyChanged("Delta");
                }
            }
        }

        private double _Gamma;

        public double Gamma
        {
            get { return _Gamma; }
            set
            {
                if (_Gamma != value)
                {
                    _Gamma = value; OnPropertyChanged("Gamma");
                }
            }
        }

        private double _Rho;

        public double Rho
        {
            get { return _Rho; }
            set
            {
                if (_Rho != value)
                {
                    _Rho = value; OnPropertyChanged("Rho");
                }
            }
        }

        private double _Theta;

        public double Theta
        {
            get { return _Theta; }
            set
            {
                if (_Theta != value)
                {
                    _Theta = value; OnPropertyChanged("Theta");
                }
            }
        }

        private double _Vega;

        public double Vega
        {
            get { return _Vega; }
            set
            {
                if (_Vega != value)
                {
                    _Vega = value; OnPropertyChanged("Vega");
                }
            }
        }
        /// <summary>
        /// Rewrites only quantity, price and margin fields, and identity fields and PositionKey are
        /// left as constructed.
        /// </summary>
        public void UpdateByHold(RspQryHold hold)
        {
            this.AveragePrice = hold.AveragePrice;
            this.CloseAmount = hold.CloseAmount;
            this.CostPrice = hold.CostPrice;
            this.EnableAmount = hold.EnableAmount;
            this.HoldAmount = hold.HoldAmount;
            this.HoldIncomeFloat = hold.HoldIncomeFloat;
            this.HoldMargin = hold.HoldMargin;
            this.LastPrice = hold.LastPrice;
            this.MarketValue = hold.MarketValue;
        }


        #region INotifyPropertyChanged成员

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when at least one handler is attached.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        /// <summary>
        /// Cache behind PositionKey; nothing in this class clears it.
        /// </summary>
        string _positionKey;
        /// <summary>
        /// 用来标识同一个持仓Key
        /// </summary>
        public string PositionKey
        {
            get
            {
                // The format always inserts three hyphens, so the result is never blank and is
                // built only on first read. After that, changes to EntrustCode, EntrustBs,
                // HedgeType or FundAccount do not alter the key. For example, EntrustCode "10001",
                // EntrustBs 'B', HedgeType '0' and a null FundAccount give "10001-B-0-".
                if (string.IsNullOrWhiteSpace(_positionKey))
                    _positionKey = string.Format("{0}-{1}-{2}-{3}", EntrustCode, EntrustBs, HedgeType, FundAccount ?? string.Empty);
                return _positionKey;
            }
        }
    }
}
