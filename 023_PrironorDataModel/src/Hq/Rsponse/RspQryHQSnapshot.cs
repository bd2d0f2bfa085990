/*
 * Models one instrument's quote snapshot for data binding, with small helper types alongside it.
 * RspQryHQSnapshot carries prices, volumes, contract terms, option Greeks and order-entry
 * defaults. FiveRangeHQ holds one bid or offer level, and OptionMonth, OptionUnderlying and
 * TradeHQCode are small holders of codes or of a snapshot reference. Most snapshot properties keep
 * a private backing field and raise PropertyChanged only when the new value differs, but a few
 * setters notify on every write, and a group of auto-properties and public fields never notify.
 * PreClosePx and PrevSettlement copy their value into PxCompareBase according to ProductType, so
 * ProductType has to be set before those two prices. Bid and offer levels go into the BidGrd and
 * OfferGrp lists, which start empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;

namespace Prironor.DataModel.Hq.Rsponse
{
    /// <summary>
    /// One price level as stored in BidGrd or OfferGrp: a price, a total entrusted quantity and an
    /// order count. Every setter raises PropertyChanged on each assignment without comparing
    /// against the old value, so rewriting a level with identical numbers on each update still
    /// refreshes bound views.
    /// </summary>
    public class FiveRangeHQ : INotifyPropertyChanged
    {
        private double _EntrustPx;
        private ulong _TotalEntrustAmount;
        private uint _EntrustCount;

        public double EntrustPx
        {
            get { return _EntrustPx; }
            set
            {
                // The field is assigned before the notification, so a handler that reads EntrustPx
                // inside the event already sees the new price.
                _EntrustPx = value;
                OnPropertyChanged("EntrustPx");
            }
        }

        /// <summary>
        /// Unsigned 64-bit, so a negative quantity cannot be stored. Any nonzero value is accepted
        /// without a range check.
        /// </summary>
        public ulong TotalEntrustAmount
        {
            get { return _TotalEntrustAmount; }
            set
            {
                _TotalEntrustAmount = value;
                OnPropertyChanged("TotalEntrustAmount");
            }
        }

        public uint EntrustCount
        {
            get { return _EntrustCount; }
            set
            {
                _EntrustCount = value;
                OnPropertyChanged("EntrustCount");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The property name is passed as a literal string, so renaming a property without editing
        /// the matching string leaves listeners waiting on a name that is never raised. When there
        /// are no subscribers, the null-conditional call does nothing.
        /// </summary>
        private void OnPropertyChanged(string Name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Name));
        }
    }

    /// <summary>
    /// Plain data holder made of auto-properties with no change notification, so edits made after a
    /// view has read it are not pushed to that view. RemainingDays and ExeEndDate are stored as
    /// given, and nothing here derives one from the other.
    /// </summary>
    public class OptionMonth
    {
        public string month { get; set; }
        public string DisMonth { get; set; }
        public int RemainingDays { get; set; }
        public string TargetCode { get; set; }
        public string SubjectCode { get; set; }
        public string ExchangeType { get; set; }
        public string InstrumentID { get; set; }
        public int ExeEndDate { get; set; }
    }

    /// <summary>
    /// Holds the target code, subject code, exchange type and exchange name of an underlying as
    /// four plain string properties.
    /// </summary>
    public class OptionUnderlying : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string Name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Name));
        }
        public string TargetCode { get; set; }
        public string SubjectCode { get; set; }
        public string ExchangeType { get; set; }
        public string ExchangeName { get; set; }
    }
    /// <summary>
    /// Wraps a single RspQryHQSnapshot reference. Assigning HQ shares the instance and does not
    /// copy it, so changes made through HQ are seen by every other holder of the same snapshot.
    /// </summary>
    public class TradeHQCode
    {
        public RspQryHQSnapshot HQ { get; set; }
    }

    /// <summary>
    /// Updated in place, field by field. Because most setters skip unchanged values, re-applying a
    /// complete snapshot raises notifications only for the fields whose values actually moved.
    /// </summary>
    public class RspQryHQSnapshot : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public delegate field that starts as null. Nothing in this class invokes it, so a caller
        /// must assign it before invoking it or get a NullReferenceException.
        /// </summary>
        public Func<RspQryHQSnapshot> GetDisplayHQCode;

        /// <summary>
        /// Public, so outside code can raise a notification under any name, as the UpdateHq setter
        /// does for a name with no getter. The event handlers run synchronously on the thread that
        /// made the assignment.
        /// </summary>
        public void OnPropertyChanged(string Name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Name));
        }

        /// <summary>
        /// Plain public field: it defaults to false, and reads and writes bypass change
        /// notification.
        /// </summary>
        public bool IsOrderAdd;

        /// <summary>
        /// RequestID, ErrorNo and ErrorInfo are auto-properties with no notification, and they
        /// default to 0, 0 and null.
        /// </summary>
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        /// <summary>
        /// This backing field is public, so code that writes _isChecked directly changes the value
        /// without raising PropertyChanged. Only assignments through IsChecked notify.
        /// </summary>
        public bool _isChecked = false;
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // Setting true twice in a row raises one event, not two.
                if (_isChecked != value)
                {
                    _isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }
        }

        private string _CurrMonth;
        public string CurrMonth
        {
            get { return _CurrMonth; }
            set
            {
                // String inequality in C# compares contents, so assigning an equal string from a
                // different instance raises nothing. Going from null to an empty string counts as
                // a change and does notify.
                if (_CurrMonth != value)
                {
                    _CurrMonth = value;
                    OnPropertyChanged("CurrMonth");
                }
            }
        }

        public string BuyOrSale { get; set; }
        /// <summary>
        /// BuyOrSale and ProductType never notify. ProductType also decides which price feeds
        /// PxCompareBase, but changing it afterwards does not recompute PxCompareBase. ProductType
        /// defaults to the char '\0'.
        /// </summary>
        public char ProductType { get; set; }

        private double _ExePrice;
        /// <summary>
        /// 行权价(*10000)
        /// </summary>
        public double ExePrice
        {
            get { return _ExePrice; }
            set
            {
                // The comparison on doubles is exact, so a value that differs only in its last bit
                // counts as a change. NaN never equals itself, so assigning NaN notifies on every
                // write.
                if (_ExePrice != value)
                {
                    _ExePrice = value;
                    OnPropertyChanged("ExePrice");
                }
            }
        }

        private int _ExeDate;
        public int ExeDate
        {
            get { return _ExeDate; }
            set
            {
                // Unlike most of its neighbours, this setter notifies on every assignment, even
                // when the same date is written again.
                _ExeDate = value;
                OnPropertyChanged("ExeDate");
            }
        }

        private int _ExeBeginDate;
        public int ExeBeginDate
        {
            get { return _ExeBeginDate; }
            set
            {
                if (_ExeBeginDate != value)
                {
                    _ExeBeginDate = value;
                    OnPropertyChanged("ExeBeginDate");
                }
            }
        }

        private int _ExeEndDate;
        public int ExeEndDate
        {
            get { return _ExeEndDate; }
            set
            {
                if (_ExeEndDate != value)
                {
                    _ExeEndDate = value;
                    OnPropertyChanged("ExeEndDate");
                }
            }
        }

        /// <summary>
        /// StartDeliverDate and EndDeliverDate are auto-properties. A view bound to them is told of
        /// a change only if something calls OnPropertyChanged with their names.
        /// </summary>
        public int StartDeliverDate { get; set; }
        public int EndDeliverDate { get; set; }

        private int _marketDate;
        public int MarketDate
        {
            get { return _marketDate; }
            set
            {
                // A repeated market date raises no event, so listeners hear about MarketDate only
                // when it moves.
                if (_marketDate != value)
                {
                    _marketDate = value;
                    OnPropertyChanged("MarketDate");
                }
            }
        }

        /// <summary>
        /// Write-only: the assigned value is discarded and the setter only raises PropertyChanged
        /// for "UpdateHq". Writing true or false has the same effect, so an assignment acts as a
        /// refresh signal for anything listening to that name. The property cannot be read.
        /// </summary>
        public bool UpdateHq {
            set { OnPropertyChanged("UpdateHq"); }
        }


        /// <summary>
        /// Kept apart from ExePrice: setting one leaves the other unchanged, and this one never
        /// notifies.
        /// </summary>
        public double SoptExePric { get; set; }

        private double _Eps;
        public double Eps
        {
            get { return _Eps; }
            set
            {
                if (_Eps != value)
                {
                    _Eps = value;
                    OnPropertyChanged("Eps");
                }
            }
        }

        private string _ActivityDegree;
        public string ActivityDegree
        {
            get { return _ActivityDegree; }
            set
            {
                if (_ActivityDegree != value)
                {
                    _ActivityDegree = value;
                    OnPropertyChanged("ActivityDegree");
                }
            }
        }

        /// <summary>
        /// Held as text, separate from the double ValueIntrinsic further down. Writing one does not
        /// update the other.
        /// </summary>
        private string _IntrinsicValue;
        public string IntrinsicValue
        {
            get { return _IntrinsicValue; }
            set
            {
                if (_IntrinsicValue != value)
                {
                    _IntrinsicValue = value;
                    OnPropertyChanged("IntrinsicValue");
                }
            }
        }

        /// <summary>
        /// Also text, separate from the double ValueTime, with each notifying only under its own
        /// name.
        /// </summary>
        private string _TimeValue;
        public string TimeValue
        {
            get { return _TimeValue; }
            set
            {
                if (_TimeValue != value)
                {
                    _TimeValue = value;
                    OnPropertyChanged("TimeValue");
                }
            }
        }


        /// <summary>
        /// 原始行情市场
        /// </summary>
        public string OriginalExchangeType { get; set; }

        /// <summary>
        /// Any value, including 0 or a negative number, is stored as given. PriceStep is a separate
        /// property, and neither setter updates the other.
        /// </summary>
        private double _TickSize;
        /// <summary>
        /// 撮合价格穿透精度
        /// </summary>
        public double TickSize
        {
            get
            {
                return _TickSize;
            }
            set
            {
                if (_TickSize != value)
                {
                    _TickSize = value;
                    OnPropertyChanged("TickSize");
                }
            }
        }
        /// <summary>
        /// 成交量差，总成交量在最近一次数据中和上一次数据中的差
        /// </summary>
        public ulong DeltaBusinessAmount { get; set; }
        /// <summary>
        /// 持仓量差，总持仓量在最近一次数据中和上一次数据中的差
        /// </summary>
        public long DeltaHoldAmount { get; set; }
        /// <summary>
        /// 金额，成交额在最近一次数据中和上一次数据中的差
        /// </summary>
        public ulong DeltaBusinessScale { get; set; }
        /// <summary>
        /// 时间戳，毫秒
        /// </summary>
        public uint DataTimestamp { get; set; }


        /// <summary>
        /// Under the ×10000 scaling in its summary, a stored 253 stands for 0.0253.
        /// </summary>
        private double _Amplitude;
        /// <summary>
        /// 振幅*10000
        /// </summary>
        public double Amplitude
        {
            get
            {
                return _Amplitude;
            }
            set
            {
                if (_Amplitude != value)
                {
                    _Amplitude = value;
                    OnPropertyChanged("Amplitude");
                }
            }
        }

        /// <summary>
        /// Stored separately from BusinessAmount and BusinessAmountOut. Nothing here checks that
        /// the inner and outer volumes add up to the total.
        /// </summary>
        private ulong _BusinessAmountIn;
        /// <summary>
        /// 内盘成交量
        /// </summary>
        public ulong BusinessAmountIn
        {
            get
            {
                return _BusinessAmountIn;
            }
            set
            {
                if (_BusinessAmountIn != value)
                {
                    _BusinessAmountIn = value;
                    OnPropertyChanged("BusinessAmountIn");
                }
            }
        }
        private ulong _BusinessAmountOut;
        /// <summary>
        /// 外盘成交量
        /// </summary>
        public ulong BusinessAmountOut
        {
            get
            {
                return _BusinessAmountOut;
            }
            set
            {
                if (_BusinessAmountOut != value)
                {
                    _BusinessAmountOut = value;
                    OnPropertyChanged("BusinessAmountOut");
                }
            }
        }

        /// <summary>
        /// Signed long, while TotalShares is unsigned long, so comparing or dividing the two needs
        /// an explicit cast.
        /// </summary>
        private long _CirculationAmount;
        /// <summary>
        /// 流通量（万股）
        /// </summary>
        public long CirculationAmount
        {
            get
            {
                return _CirculationAmount;
            }
            set
            {
                if (_CirculationAmount != value)
                {
                    _CirculationAmount = value;
                    OnPropertyChanged("CirculationAmount");
                }
            }
        }

        private ulong _TotalShares;
        /// <summary>
        /// 总股本（万股）
        /// </summary>
        public ulong TotalShares
        {
            get
            {
                return _TotalShares;
            }
            set
            {
                if (_TotalShares != value)
                {
                    _TotalShares = value;
                    OnPropertyChanged("TotalShares");
                }
            }
        }

        /// <summary>
        /// Integer under the ×10000 scaling: 2500 stands for 0.25, and -2500 for -0.25, since the
        /// type allows negatives.
        /// </summary>
        private long _EntrustDiff;
        /// <summary>
        /// 委比*10000
        /// </summary>
        public long EntrustDiff
        {
            get
            {
                return _EntrustDiff;
            }
            set
            {
                if (_EntrustDiff != value)
                {
                    _EntrustDiff = value;
                    OnPropertyChanged("EntrustDiff");
                }
            }
        }


        private double _Bps;
        /// <summary>
        /// 每股净资产*10000
        /// </summary>
        public double Bps
        {
            get { return _Bps; }
            set
            {
                // Like LastPx, BuyPx and SalePx, this setter notifies on every assignment, not
                // only on a change.
                _Bps = value;
                OnPropertyChanged("Bps");
            }
        }

        private string _Code;
        /// <summary>
        /// 代码
        /// </summary>
        public string Code
        {
            get { return _Code; }
            set
            {
                // Code and ExchangeType are separate properties, so a listener that watches only
                // Code will not hear about a switch of exchange for the same code.
                if (_Code != value)
                {
                    _Code = value;
                    OnPropertyChanged("Code");
                }
            }
        }

        private string _CodeName;
        /// <summary>
        /// 证券名称
        /// </summary>
        public string CodeName
        {
            get { return _CodeName; }
            set
            {
                if (_CodeName != value)
                {
                    _CodeName = value;
                    OnPropertyChanged("CodeName");
                }
            }
        }

        private string _underlyingCode;
        /// <summary>
        /// 标的合约代码
        /// </summary>
        public string UnderlyingCode
        {
            get { return _underlyingCode; }
            // Plain backing field with no notification, so bound views are not told when the
            // underlying code changes.
            set { _underlyingCode = value; }
        }

        /// <summary>
        /// Starts as the empty string, so unlike UnderlyingCode it reads "" instead of null before
        /// any assignment. It never notifies either.
        /// </summary>
        private string __underlyingCodeName = "";
        /// <summary>
        /// 标的合约名称
        /// </summary>
        public string UnderlyingCodeName
        {
            get { return __underlyingCodeName; }
            set { __underlyingCodeName = value; }
        }

        /// <summary>
        /// 期权类型：认购期权 C，认沽期权 P
        /// </summary>
        public char OptionsType { get; set; }

        private char _optionUpdatedStatus;
        /// <summary>
        /// 期权合约状态：Q：未上市，N：交易中,Y:已调整，S：已挂起，U：已摘牌，R：变更代码
        /// </summary>
        public char OptionUpdatedStatus
        {
            get { return _optionUpdatedStatus; }
            // Accepts any char: the setter neither checks it against the statuses listed in the
            // summary nor raises a notification.
            set { _optionUpdatedStatus = value; }
        }

        /// <summary>
        /// Stored independently of PxChange and LastPx, and no setter derives one from the others.
        /// Under the ×10000 scaling, 150 stands for 0.015.
        /// </summary>
        private double _PxChangeRate;
        /// <summary>
        /// 涨幅*10000
        /// </summary>
        public double PxChangeRate
        {
            get
            {
                return _PxChangeRate;
            }
            set
            {
                if (_PxChangeRate != value)
                {
                    _PxChangeRate = value;
                    OnPropertyChanged("PxChangeRate");
                }
            }
        }

        private double _LastPx;
        /// <summary>
        /// 最新价*10000
        /// </summary>
        public double LastPx
        {
            get { return _LastPx; }
            set
            {
                // Notifies on every assignment, so a repeated last price on each update still
                // reaches listeners. Under the ×10000 scaling, a stored 123400 stands for 12.34.
                _LastPx = value;
                OnPropertyChanged("LastPx");
            }
        }

        private double _BuyPx;
        /// <summary>
        /// 买入价*10000
        /// </summary>
        public double BuyPx
        {
            get { return _BuyPx; }
            set
            {
                // Always notifies, like LastPx. BuyPx and BuyAmount are independent values, with
                // nothing linking the price to the quantity.
                _BuyPx = value;
                OnPropertyChanged("BuyPx");
            }
        }

        private double _SalePx;
        /// <summary>
        /// 卖出价*10000
        /// </summary>
        public double SalePx
        {
            get { return _SalePx; }
            set
            {
                // Always notifies. SalePx and BuyPx are not cross-checked, so a sale price below
                // the buy price is stored as given.
                _SalePx = value;
                OnPropertyChanged("SalePx");
            }
        }

        private double _LastAmount;
        /// <summary>
        /// 现手
        /// </summary>
        public double LastAmount
        {
            get
            {
                return _LastAmount;
            }
            set
            {
                if (_LastAmount != value)
                {
                    _LastAmount = value;
                    OnPropertyChanged("LastAmount");
                }
            }
        }

        private double _Speed;
        /// <summary>
        /// 涨速
        /// </summary>
        public double Speed
        {
            get
            {
                return _Speed;
            }
            set
            {
                if (_Speed != value)
                {
                    _Speed = value;
                    OnPropertyChanged("Speed");
                }
            }
        }

        /// <summary>
        /// Double, although it holds a quantity, so fractional amounts pass through unchanged.
        /// </summary>
        private double _BuyAmount;
        /// <summary>
        /// 买入量
        /// </summary>
        public double BuyAmount
        {
            get
            {
                return _BuyAmount;
            }
            set
            {
                if (_BuyAmount != value)
                {
                    _BuyAmount = value;
                    OnPropertyChanged("BuyAmount");
                }
            }
        }

        private double _SaleAmount;
        /// <summary>
        /// 卖出量
        /// </summary>
        public double SaleAmount
        {
            get
            {
                return _SaleAmount;
            }
            set
            {
                if (_SaleAmount != value)
                {
                    _SaleAmount = value;
                    OnPropertyChanged("SaleAmount");
                }
            }
        }

        /// <summary>
        /// A separate value from PxChangeRate, notified under its own name, and neither is computed
        /// from LastPx here.
        /// </summary>
        private double _PxChange;
        /// <summary>
        /// 涨幅
        /// </summary>
        public double PxChange
        {
            get
            {
                return _PxChange;
            }
            set
            {
                if (_PxChange != value)
                {
                    _PxChange = value;
                    OnPropertyChanged("PxChange");
                }
            }
        }

        /// <summary>
        /// Double here, while the Delta quantities above are unsigned integers, so mixing them
        /// needs a conversion.
        /// </summary>
        private double _BusinessAmount;
        /// <summary>
        ///  成交量
        /// </summary>
        public double BusinessAmount
        {
            get
            {
                return _BusinessAmount;
            }
            set
            {
                if (_BusinessAmount != value)
                {
                    _BusinessAmount = value;
                    OnPropertyChanged("BusinessAmount");
                }
            }
        }

        private double _BusinessBalance;
        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance
        {
            get
            {
                return _BusinessBalance;
            }
            set
            {
                if (_BusinessBalance != value)
                {
                    _BusinessBalance = value;
                    OnPropertyChanged("BusinessBalance");
                }
            }
        }

        /// <summary>
        /// Independent of the int OpenInterest and of PrevAmount further down. Each is stored and
        /// notified on its own.
        /// </summary>
        private long _HoldAmount;
        /// <summary>
        /// 持仓量
        /// </summary>    
        public long HoldAmount
        {
            get { return _HoldAmount; }
            set
            {
                if (_HoldAmount != value)
                {
                    _HoldAmount = value;
                    OnPropertyChanged("HoldAmount");
                }
            }
        }

        private double _WHouseBad;
        /// <summary>
        /// 仓差
        /// </summary>
        public double WHouseBad
        {
            get { return _WHouseBad; }

            set
            {
                if (_WHouseBad != value)
                {
                    _WHouseBad = value;
                    OnPropertyChanged("WHouseBad");
                }
            }
        }
        /// <summary>
        /// With ProductType holding anything but '6', setting PrevSettlement from 0 to 35000 sets
        /// PxCompareBase to 35000, and that raises PxCompareBase's event before PrevSettlement's
        /// own.
        /// </summary>
        private double _PrevSettlement;
        /// <summary>
        /// 昨结算*10000
        /// </summary>
        public double PrevSettlement
        {
            get { return _PrevSettlement; }

            set
            {
                if (_PrevSettlement != value)
                {
                    _PrevSettlement = value;

                    // This runs only when PrevSettlement actually changes. Re-assigning an equal
                    // settlement after ProductType has changed leaves PxCompareBase where it was.
                    if (this.ProductType != '6')
                    {
                        this.PxCompareBase = value;
                    }

                    OnPropertyChanged("PrevSettlement");
                }
            }
        }

        /// <summary>
        /// Independent of PremiumPercent further down: the two are stored and notified separately.
        /// </summary>
        private double _Premium;
        /// <summary>
        /// 溢价率
        /// </summary>
        public double Premium
        {
            get { return _Premium; }
            set
            {
                if (_Premium != value)
                {
                    _Premium = value;
                    OnPropertyChanged("Premium");
                }
            }
        }
        private double _PrecFunds;
        /// <summary>
        /// 流通市值    
        /// </summary>
        public double PrecFunds
        {
            get { return _PrecFunds; }
            set
            {
                if (_PrecFunds != value)
                {
                    _PrecFunds = value;
                    OnPropertyChanged("PrecFunds");
                }
            }
        }

        private double _TurnoverRatio;
        /// <summary>
        /// 换手率
        /// </summary>
        public double TurnoverRatio
        {
            get { return _TurnoverRatio; }
            set
            {
                if (_TurnoverRatio != value)
                {
                    _TurnoverRatio = value;
                    OnPropertyChanged("TurnoverRatio");
                }
            }
        }

        private double _OpenPx;
        /// <summary>
        /// 开盘价
        /// </summary>
        public double OpenPx
        {
            get { return _OpenPx; }
            set
            {
                if (_OpenPx != value)
                {
                    _OpenPx = value;
                    OnPropertyChanged("OpenPx");
                }
            }
        }

        private double _HighPx;
        /// <summary>
        /// 最高价
        /// </summary>
        public double HighPx
        {
            get { return _HighPx; }

            set
            {
                if (_HighPx != value)
                {
                    _HighPx = value;
                    OnPropertyChanged("HighPx");
                }
            }
        }

        private double _LowPx;
        /// <summary>
        /// 最低价
        /// </summary>
        public double LowPx
        {
            get { return _LowPx; }
            set
            {
                if (_LowPx != value)
                {
                    _LowPx = value;
                    OnPropertyChanged("LowPx");
                }
            }
        }

        private double _PreClosePx;
        /// <summary>
        /// 昨收价*10000
        /// </summary>
        public double PreClosePx
        {
            get { return _PreClosePx; }

            set
            {
                if (_PreClosePx != value)
                {
                    _PreClosePx = value;

                    // When ProductType is '6', setting PreClosePx from 0 to 105000 also sets
                    // PxCompareBase to 105000. Because ProductType defaults to '\0', prices set
                    // before ProductType follow the PrevSettlement path.
                    if (this.ProductType == '6')
                    {
                        this.PxCompareBase = value;
                    }

                    OnPropertyChanged("PreClosePx");
                }
            }
        }

        private double _PeRate;
        /// <summary>
        /// 市盈率
        /// </summary>
        public double PeRate
        {
            get { return _PeRate; }
            set
            {
                if (_PeRate != value)
                {
                    _PeRate = value;
                    OnPropertyChanged("PeRate");
                }
            }
        }

        private double _VolRatio;
        /// <summary>
        /// 实时量比
        /// </summary>
        public double VolRatio
        {
            get { return _VolRatio; }
            set
            {
                if (_VolRatio != value)
                {
                    _VolRatio = value;
                    OnPropertyChanged("VolRatio");
                }
            }
        }

        /// <summary>
        /// Held as ready-made text, and nothing in this class builds it from LastPx and OpenPx.
        /// </summary>
        private string _LastAndOpenPx;
        /// <summary>
        /// 现价开价
        /// </summary>
        public string LastAndOpenPx
        {
            get
            {
                return _LastAndOpenPx;
            }
            set
            {
                if (_LastAndOpenPx != value)
                {
                    _LastAndOpenPx = value;
                    OnPropertyChanged("LastAndOpenPx");
                }
            }
        }


        private string _ExchangeType;
        /// <summary>
        /// 市场
        /// </summary>
        public string ExchangeType
        {
            get { return _ExchangeType; }
            set
            {
                if (_ExchangeType != value)
                {
                    _ExchangeType = value;
                    OnPropertyChanged("ExchangeType");
                }
            }
        }

        /// <summary>
        /// MIC代码
        /// </summary>
        public string MicAbbr { get; set; }

        private string _FinanceName;
        /// <summary>
        ///金融工具名称
        /// </summary>
        public string FinanceName
        {
            get { return _FinanceName; }
            set
            {
                if (_FinanceName != value)
                {
                    _FinanceName = value;
                    OnPropertyChanged("FinanceName");
                }
            }
        }
        /// <summary>
        /// 行情级别
        /// </summary>
        public byte HqLevel { get; set; }

        /// <summary>
        /// Stored as a string, so comparisons with the codes listed in the summary must use their
        /// text form, such as "40", not the number 40.
        /// </summary>
        private string _HqTypeCode;
        /// <summary>
        /// 合约类型代码            
        /// A股：11          
        /// B股：12         
        /// 基金：13         
        /// 债券：14         
        /// 权证：15         
        /// 期货：21         
        /// 股票指数：22         
        /// 商品指数：23         
        /// 债券指数：24        
        /// ETF：25          
        /// 回购：31（国内回购）       
        /// 期权：40       
        /// Repo-L：100        
        /// RLN-T+1：255
        /// </summary>
        public string HqTypeCode
        {
            get { return _HqTypeCode; }
            set
            {
                if (_HqTypeCode != value)
                {
                    _HqTypeCode = value;
                    OnPropertyChanged("HqTypeCode");
                }
            }
        }


        /// <summary>
        /// 交易状态  见字段规范
        /// </summary>
        public string TradeStatus { get; set; }

        /// <summary>
        /// Separate from Settlement and PreClosePx, and setting it leaves PxCompareBase unchanged.
        /// </summary>
        private double _ClosePx;
        /// <summary>
        /// 收盘价*10000
        /// </summary>
        public double ClosePx
        {
            get { return _ClosePx; }
            set
            {
                if (_ClosePx != value)
                {
                    _ClosePx = value;
                    OnPropertyChanged("ClosePx");
                }
            }
        }

        /// <summary>
        /// AvgPx and WavgPx are independent and notify separately, and neither is computed from the
        /// volume or balance fields.
        /// </summary>
        private double _AvgPx;
        /// <summary>
        /// 平均价
        /// </summary>
        public double AvgPx
        {
            get { return _AvgPx; }
            set
            {
                if (_AvgPx != value)
                {
                    _AvgPx = value;
                    OnPropertyChanged("AvgPx");
                }
            }
        }

        private double _WavgPx;
        /// <summary>
        /// 加权平均价
        /// </summary>
        public double WavgPx
        {
            get
            {
                return _WavgPx;
            }
            set
            {
                if (_WavgPx != value)
                {
                    _WavgPx = value;
                    OnPropertyChanged("WavgPx");
                }
            }
        }

        /// <summary>
        /// 成交笔数
        /// </summary>
        public uint BusinessCount { get; set; }

        private double _UpPx;
        /// <summary>
        /// 涨停价
        /// </summary>
        public double UpPx
        {
            get { return _UpPx; }
            set
            {
                // UpPx and DownPx are not checked against each other or against LastPx, so any
                // pair is stored as given.
                if (_UpPx != value)
                {
                    _UpPx = value;
                    OnPropertyChanged("UpPx");
                }
            }
        }

        private double _DownPx;
        /// <summary>
        /// 跌停价
        /// </summary>
        public double DownPx
        {
            get { return _DownPx; }
            set
            {
                if (_DownPx != value)
                {
                    _DownPx = value;
                    OnPropertyChanged("DownPx");
                }
            }
        }

        private double _EntrustRate;
        /// <summary>
        ///委托成交比率
        /// </summary>
        public double EntrustRate
        {
            get
            {
                return _EntrustRate;
            }
            set
            {
                if (_EntrustRate != value)
                {
                    _EntrustRate = value;
                    OnPropertyChanged("EntrustRate");
                }
            }
        }

        /// <summary>
        /// 最新交易时段          
        /// 可见交易时间说明
        /// </summary>
        public int TradeSection { get; set; }
        /// <summary>
        /// 总股本（万股）*万股市值(暂不使用) 
        /// </summary>
        public long MarketValue { get; set; }
        /// <summary>
        /// 流通股本（万股）*流通股市值(暂不使用)
        /// </summary>
        public long CirculationValue { get; set; }
        /// <summary>
        /// 昨日持仓量
        /// </summary>
        public long PrevAmount { get; set; }
        /// <summary>
        /// 持仓量增减
        /// </summary>
        public long AmountDelta { get; set; }

        /// <summary>
        /// Only PrevSettlement and PreClosePx feed PxCompareBase, so this value never reaches the
        /// comparison base.
        /// </summary>
        private double _Settlement;
        /// <summary>
        /// 结算*10000
        /// </summary>
        public double Settlement
        {
            get { return _Settlement; }
            set
            {
                if (_Settlement != value)
                {
                    _Settlement = value;
                    OnPropertyChanged("Settlement");
                }

            }
        }

        private double _PriceStep;
        /// <summary>
        /// 价位最小变动精度（BPS）
        /// </summary>
        public double PriceStep
        {
            get { return _PriceStep; }
            set
            {
                if (_PriceStep != value)
                {
                    _PriceStep = value;
                    OnPropertyChanged("PriceStep");
                }
            }
        }

        /// <summary>
        /// Stored as given. Nothing in this class rounds or formats the price properties with it.
        /// </summary>
        private int _digits;
        /// <summary>
        /// 数据精度
        /// </summary>
        public int Digits
        {
            get { return _digits; }
            set
            {
                if (_digits != value)
                {
                    _digits = value;
                    OnPropertyChanged("Digits");
                }
            }
        }

        /// <summary>
        /// WeaveType and DynPbRate are auto-properties without notification.
        /// </summary>
        public char WeaveType { get; set; }
        /// <summary>
        /// 保证金比例
        /// </summary>
        public int DynPbRate { get; set; }

        /// <summary>
        /// Starts at 1. The setter below stores any int, and the getter applies the correction when
        /// the value is read.
        /// </summary>
        private int sharesPerHand = 1;
        /// <summary>
        /// 买入最小单位
        /// </summary>
        public int SharesPerHand
        {
            get
            {
                // Any stored value of 0 or less reads as 1: after setting 0 or -5, the getter
                // returns 1, while 100 reads back as 100. Division by the lot size therefore
                // cannot hit zero, and this property never notifies.
                if (sharesPerHand <= 0)
                    return 1;

                return sharesPerHand;
            }
            set
            {
                sharesPerHand = value;
            }
        }

        /// <summary>
        /// 合约单位
        /// </summary>
        public double ContractUnit { get; set; }
        /// <summary>
        /// 期权行权方式：美式，欧式
        /// </summary>
        public string ExerciseType { get; set; }
        /// <summary>
        /// 卖方报价合计
        /// </summary>
        public long TotalOfferqty { get; set; }
        /// <summary>
        /// 买方报价合计
        /// </summary>
        public long TotalBidqty { get; set; }
        /// <summary>
        /// 卖价申报金额总数
        /// </summary>
        public long TotalOfferTurnover { get; set; }
        /// <summary>
        /// 买价申报金额总数
        /// </summary>
        public long TotalBidTurnover { get; set; }

        /// <summary>
        /// 分类码
        /// </summary>
        public uint SubType { get; set; }
        /// <summary>
        /// 前日虚实度
        /// </summary>
        public double PreDelta { get; set; }
        /// <summary>
        /// 当日虚实度
        /// </summary>
        public double CurrDelta { get; set; }
        /// <summary>
        /// 行情日期
        /// </summary>
        public int UpdateTime { get; set; }
        /// <summary>
        /// 开仓限制
        /// </summary>
        public string OpenRestriction { get; set; }
        public char QuoteType { get; set; }
        /// <summary>
        /// 持仓量
        /// </summary>
        public int OpenInterest { get; set; }
        /// <summary>
        /// 昨日持仓量
        /// </summary>
        public int PreOpenInterest { get; set; }
        /// <summary>
        /// 买正卖负
        /// </summary>
        public double ChangeDirection { get; set; }
        /// <summary>
        /// 市价委托最大下单量
        /// </summary>
        public int MaxMarketAmount { get; set; }
        /// <summary>
        /// 限价委托最大下单量
        /// </summary>
        public int MaxLimitedAmount { get; set; }
        /// <summary>
        /// 市价委托最小下单量
        /// </summary>
        public int MinMarketAmount { get; set; }
        /// <summary>
        /// 限价委托最小下单量
        /// </summary>
        public int MinLimitedAmount { get; set; }

        /// <summary>
        /// Starts at '3' instead of the char default '\0', so a new snapshot already carries that
        /// value. Assigning '3' to a fresh instance raises no event.
        /// </summary>
        private char _EntrustKp = '3';
        /// <summary>
        /// 委托价格种类
        /// </summary>
        public char EntrustKp
        {
            get { return _EntrustKp; }
            set
            {
                if (_EntrustKp != value)
                {
                    _EntrustKp = value;
                    OnPropertyChanged("EntrustKp");
                }
            }
        }

        /// <summary>
        /// Starts at '4'. As with EntrustKp, assigning the initial value again raises nothing, and
        /// only a different char notifies.
        /// </summary>
        private char _CombTye = '4';
        /// <summary>
        /// 组合方式
        /// </summary>
        public char CombTye
        {
            get { return _CombTye; }
            set
            {
                if (_CombTye != value)
                {
                    _CombTye = value;
                    OnPropertyChanged("CombTye");
                }
            }
        }

        #region 组合期权特殊信息

        /// <summary>
        /// 价差期权
        /// </summary>
        public string SpOrArb { get; set; }

        /// <summary>
        /// 备兑序列标识
        /// N：普通，Y：是
        /// </summary>
        public char Hedge { get; set; }

        /// <summary>
        /// 组合认购期权标识
        /// </summary>
        public List<ReqEntrustField> LeftLst { get; set; }
        /// <summary>
        /// 组合认沽期权标识
        /// </summary>
        public List<ReqEntrustField> RigthLst { get; set; }

        /// <summary>
        /// 组合期权合并代码
        /// </summary>
        public string CombCodeId { get; set; }

        /// <summary>
        /// 允许亏损的最大值 元
        /// </summary>
        public string AllowLoss { get; set; }

        /// <summary>
        /// 汇报义务流程标识
        /// </summary>
        public char ReportFlag { get; set; }

        /// <summary>
        /// 业务类型
        /// </summary>
        public BusiType BusiType { get; set; }

        #endregion


        private bool _selfSelected;
        /// <summary>
        /// 是否自选股
        /// </summary>
        public bool SelfSelected
        {
            get { return _selfSelected; }
            set
            {
                // Toggling the same state twice in a row raises one event, so listeners see each
                // real switch exactly once.
                if (_selfSelected != value)
                {
                    _selfSelected = value;
                    OnPropertyChanged("SelfSelected");
                }
            }
        }

        /// <summary>
        /// The setter is public, so callers can also write it directly. A later change to
        /// PrevSettlement or PreClosePx, as chosen by ProductType, overwrites that value.
        /// </summary>
        private double _pxCompareBase;
        /// <summary>
        /// 价格比较基准
        /// 产品类型为6时取昨收价，否则取昨结算价
        /// </summary>
        public double PxCompareBase
        {
            get { return _pxCompareBase; }
            set
            {
                if (_pxCompareBase != value)
                {
                    _pxCompareBase = value;
                    OnPropertyChanged("PxCompareBase");
                }
            }
        }


        private bool _priceTiggered;
        /// <summary>
        /// 价格是否已经触发（根据价格条件的跟随委托使用）
        /// </summary>
        public bool PriceTiggered
        {
            get { return _priceTiggered; }
            set
            {
                // Setting true while it is already true raises nothing, so a listener sees one
                // event per false-to-true switch.
                if (_priceTiggered != value)
                {
                    _priceTiggered = value;
                    this.OnPropertyChanged("PriceTiggered");
                }
            }
        }

        /// <summary>
        /// 隐含波动率
        /// </summary>
        public double IV = 0d;

        #region Greek

        /// <summary>
        /// Each Greek notifies under its own name only on a change, and none is computed in this
        /// class. IV above is a plain field whose writes raise no notification.
        /// </summary>
        private double _Delta;
        public double Delta
        {
            get { return _Delta; }
            set
            {
                if (_Delta != value)
                {
                    _Delta = value;
                    OnPropertyChanged("Delta");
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
                    _Gamma = value;
                    OnPropertyChanged("Gamma");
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
                    _Vega = value;
                    OnPropertyChanged("Vega");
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
                    _Rho = value;
                    OnPropertyChanged("Rho");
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
                    _Theta = value;
                    OnPropertyChanged("Theta");
                }
            }
        }

        /// <summary>
        /// Stored separately from Premium; writing one does not update the other.
        /// </summary>
        private double _PremiumPercent;
        /// <summary>
        /// 溢价率
        /// </summary>
        public double PremiumPercent
        {
            get { return _PremiumPercent; }
            set
            {
                if ( _PremiumPercent != value)
                {
                    _PremiumPercent = value;
                    OnPropertyChanged("PremiumPercent");
                }
            }
        }

        /// <summary>
        /// Lever and RealLever are independent, and nothing here derives either from prices or
        /// Delta.
        /// </summary>
        private double _Lever;
        /// <summary>
        /// 杠杆系数
        /// </summary>
        public double Lever
        {
            get { return _Lever; }
            set
            {
                if (_Lever != value)
                {
                    _Lever = value;
                    OnPropertyChanged("Lever");
                }
            }
        }

        private double _RealLever;
        /// <summary>
        /// 实际杠杆系数
        /// </summary>
        public double RealLever
        {
            get { return _RealLever; }
            set
            {
                if (_RealLever != value)
                {
                    _RealLever = value;
                    OnPropertyChanged("RealLever");
                }
            }
        }

        /// <summary>
        /// The double counterpart of the text IntrinsicValue, and neither setter updates the other.
        /// </summary>
        private double _ValueIntrinsic;
        /// <summary>
        /// 内在价值
        /// </summary>
        public double ValueIntrinsic
        {
            get { return _ValueIntrinsic; }
            set
            {
                if (_ValueIntrinsic != value)
                {
                    _ValueIntrinsic = value;
                    OnPropertyChanged("ValueIntrinsic");
                }
            }
        }

        /// <summary>
        /// The double counterpart of the text TimeValue, stored and notified on its own.
        /// </summary>
        private double _ValueTime;
        /// <summary>
        /// 时间价值
        /// </summary>
        public double ValueTime
        {
            get { return _ValueTime; }
            set
            {
                if (_ValueTime != value)
                {
                    _ValueTime = value;
                    OnPropertyChanged("ValueTime");
                }
            }
        }

        #endregion

        /// <summary>
        /// 集合竞价的价格
        /// </summary>
        public double AuctionPrice { get; set; }

        /// <summary>
        /// 委买档位
        /// </summary>
        public List<FiveRangeHQ> BidGrd = new List<FiveRangeHQ>();

        /// <summary>
        /// 委卖档位
        /// </summary>
        public List<FiveRangeHQ> OfferGrp = new List<FiveRangeHQ>();

        /// <summary>
        /// Defaults to "-", so a snapshot with no English name shows a dash instead of null.
        /// </summary>
        public string CodeEngName { get; set; } = "-";
    }
}
