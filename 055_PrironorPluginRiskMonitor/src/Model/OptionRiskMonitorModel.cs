/*
 * Holds one bindable row of option risk data: identity of the option and its underlying, position
 * quantities split into an R side and an O side, their sums, margin, floating profit and loss,
 * several Greeks, one MonitorParamModel per monitored Greek, and a collection of child rows. A row
 * is built in one of two ways. The RspQryHold constructor looks up a market snapshot and a month
 * record through PublicDataService, puts the hold's numbers on the R or the O side according to
 * EntrustBs, and then totals both sides. The copy constructor and UpdataByModel copy another row's
 * values and pass its alert parameters into this row's existing alert objects. UpdataAlter reloads
 * the twelve alert parameters from StaticModel by TargetCode, checks each current value against
 * its parameter, and sets HasAlert. Init must run before either update method, because both call
 * Updata on the alert objects Init creates.
 */
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Rsponse;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

namespace Prironor.Plugin.RiskMonitor.Model
{
    /// <summary>
    /// 期权实时监控模型
    /// </summary>
    public class OptionRiskMonitorModel : INotifyPropertyChanged
    {
        #region 字段

        /// <summary>
        /// Backs MarketNo; the spelling of the field differs from the property's name.
        /// </summary>
        private string _MaketNo;
        private string _OptionCode;
        private string _OptionName;
        private string _TargetMarketNo;
        private string _TargetCode;
        private string _TargetName;
        /// <summary>
        /// Backs OptionMonth, not the separate auto-property named month.
        /// </summary>
        private string _Month;
        private double _RHoldAmount;
        private double _OHoldAmount;
        private double _NetExposure;
        private double _BeginAmount;
        private double _RBeginAmount;
        private double _OBeginAmount;
        private double _CurrentAmount;
        private double _RCurrentAmount;
        private double _OCurrentAmount;
        private double _Delta;
        private double _TotalDelta;
        /// <summary>
        /// Each of the twelve alert fields is given a fresh MonitorParamModel in Init. After that,
        /// UpdateAlert and UpdataAlter only call Updata on them and never reassign them.
        /// </summary>
        private MonitorParamModel _TotalDeltaAlert;
        private double _CashDelta;
        private MonitorParamModel _CashDeltaAlert;
        private double _P1Gamma;
        private MonitorParamModel _P1GammaAlert;
        private double _CashGamma;
        private MonitorParamModel _CashGammaAlert;
        private double _P1CashGamma;
        private MonitorParamModel _P1CashGammaAlert;
        private double _Gamma;
        private double _TotalGamma;
        private MonitorParamModel _TotalGammaAlert;
        private double _TotalVega;
        private MonitorParamModel _TotalVegaAlert;
        private double _PositionVega;
        private MonitorParamModel _PositionVegaAlert;
        private double _TotalTheta;
        private MonitorParamModel _TotalThetaAlert;
        private double _TDTheta;
        private MonitorParamModel _TDThetaAlert;
        private double _PositionTheta;
        private MonitorParamModel _PositionThetaAlert;
        private double _TotalRho;
        private MonitorParamModel _TotalRhoAlert;
        /// <summary>
        /// Backs UsedMargin. Because the field is public, code that writes it directly skips the
        /// PropertyChanged notification that the UsedMargin setter raises.
        /// </summary>
        public double _UsedMargin;
        private double _RFloatProfitLoss;
        private double _RUsedMargin;
        private double _OFloatProfitLoss;
        private double _OUsedMargin;
        private double _TotalFloatProfitLoss;
        private double _TodayFloatProfitLoss;
        /// <summary>
        /// Child rows of this row. Init replaces this with a new, empty collection.
        /// </summary>
        private ObservableCollection<OptionRiskMonitorModel> _SubList;

        #endregion

        #region 属性

        /// <summary>
        /// Raised by the notifying setters below and by no other code here, so a binding refreshes
        /// only for properties that call NotifyPropertyChange.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached, so a row built before
        /// any view subscribes does not throw. The name string must match the property name
        /// exactly, or bindings to that property will not refresh.
        /// </summary>
        private void NotifyPropertyChange(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            // AccountID, EntrustBs, Hedge, ExeEndDate, RemainingDays, month, HoldKey, TargetLastPx
            // and HasAlert are plain auto-properties. They raise no PropertyChanged, so a bound
            // view shows a new value only when it reads the property again.
            get;set;
        }

        /// <summary>
        /// 买卖
        /// </summary>
        public char EntrustBs
        {
            // Decides which side a hold fills in the RspQryHold constructor: '1' fills the R-side
            // fields, and any other value fills the O-side fields.
            get;set;
        }

        /// <summary>
        /// 投套
        /// </summary>
        public char Hedge
        {
            get;set;
        }

        /// <summary>
        /// 行权日期
        /// </summary>
        public int ExeEndDate
        {
            get;set;
        }

        /// <summary>
        /// 剩余期限（天）
        /// </summary>
        public int RemainingDays
        {
            get;set;
        }

        /// <summary>
        /// 月份
        /// </summary>
        public string month
        {
            // Filled from the matching month record's month field. It is distinct from
            // OptionMonth, which takes that record's DisMonth.
            get;set;
        }

        /// <summary>
        /// 持仓关键字
        /// </summary>
        public string HoldKey
        {
            // Set by the RspQryHold constructor to "<ExchangeType>_<EntrustCode>" only when it is
            // empty. Init never assigns it, so a new row always receives that generated key.
            get;set;
        }

        /// <summary>
        /// 标的最新价
        /// </summary>
        public double TargetLastPx
        {
            // Not copied by UpdataByModel, and not assigned anywhere in this class.
            get;set;
        }

        /// <summary>
        /// 是否触发了预警
        /// </summary>
        public bool HasAlert
        {
            // Written only by UpdataAlter. UpdataByModel does not copy it, so a row copied from
            // another keeps its own value until UpdataAlter runs on it.
            get;set;
        }

        /// <summary>
        /// 交易市场代码
        /// </summary>
        public string MarketNo
        {
            get { return _MaketNo; }
            set
            {
                // String != compares content here, so assigning an equal string raises no
                // notification.
                if (this._MaketNo != value)
                {
                    this._MaketNo = value;
                    this.NotifyPropertyChange("MarketNo");
                }
            }
        }

        /// <summary>
        /// 期权代码
        /// </summary>
        public string OptionCode
        {
            get { return _OptionCode; }
            set
            {
                if (value != this._OptionCode)
                {
                    this._OptionCode = value;
                    this.NotifyPropertyChange("OptionCode");
                }
            }
        }

        /// <summary>
        /// 期权名称
        /// </summary>
        public string OptionName
        {
            get { return _OptionName; }
            set
            {
                if (value != this._OptionName)
                {
                    this._OptionName = value;
                    this.NotifyPropertyChange("OptionName");
                }
            }
        }

        /// <summary>
        /// 标的市场代码
        /// </summary>
        public string TargetMarketNo
        {
            get { return _TargetMarketNo; }
            set
            {
                if (value != this._TargetMarketNo)
                {
                    this._TargetMarketNo = value;
                    this.NotifyPropertyChange("TargetMarketNo");
                }
            }
        }

        /// <summary>
        /// 标的物代码
        /// </summary>
        public string TargetCode
        {
            get { return _TargetCode; }
            set
            {
                if (value != this._TargetCode)
                {
                    this._TargetCode = value;
                    this.NotifyPropertyChange("TargetCode");
                }
            }
        }

        /// <summary>
        /// 标的物名称
        /// </summary>
        public string TargetName
        {
            get { return _TargetName; }
            set
            {
                if (value != this._TargetName)
                {
                    this._TargetName = value;
                    this.NotifyPropertyChange("TargetName");
                }
            }
        }

        /// <summary>
        /// 合约月份
        /// </summary>
        public string OptionMonth
        {
            get { return _Month; }
            set
            {
                if (value != this._Month)
                {
                    this._Month = value;
                    this.NotifyPropertyChange("OptionMonth");
                }
            }
        }

        /// <summary>
        /// 荷仓数量
        /// </summary>
        public double RHoldAmount
        {
            get { return _RHoldAmount; }
            set
            {
                // Notifying setters like this one fire only on an actual change, so assigning the
                // same value again causes no refresh. Because the value is a double, a NaN never
                // compares equal and raises a notification every time it is assigned.
                if (this._RHoldAmount != value)
                {
                    this._RHoldAmount = value;
                    this.NotifyPropertyChange("RHoldAmount");
                }
            }
        }

        /// <summary>
        /// 空仓数量
        /// </summary>
        public double OHoldAmount
        {
            get { return _OHoldAmount; }
            set
            {
                if (this._OHoldAmount != value)
                {
                    this._OHoldAmount = value;
                    this.NotifyPropertyChange("OHoldAmount");
                }
            }
        }

        /// <summary>
        /// 净敞口
        /// </summary>
        public double NetExposure
        {
            // Set in the RspQryHold constructor to RHoldAmount minus OHoldAmount. For example, an
            // O-side hold of 10 gives 0 - 10 = -10.
            get { return _NetExposure; }
            set
            {
                if (value != this._NetExposure)
                {
                    this._NetExposure = value;
                    this.NotifyPropertyChange("NetExposure");
                }
            }
        }

        /// <summary>
        /// 期初数量
        /// </summary>
        public double BeginAmount
        {
            // Set in the RspQryHold constructor to RBeginAmount plus OBeginAmount. Changing either
            // side later does not recompute it.
            get { return _BeginAmount; }
            set
            {
                if (this._BeginAmount != value)
                {
                    this._BeginAmount = value;
                    this.NotifyPropertyChange("BeginAmount");
                }
            }
        }

        /// <summary>
        /// 荷期初
        /// </summary>
        public double RBeginAmount
        {
            get { return _RBeginAmount; }
            set
            {
                // The R/O side setters raise no notification. They are inputs to the summed
                // properties, which are computed once in the RspQryHold constructor and are not
                // kept in step afterwards.
                this._RBeginAmount = value;
            }
        }

        /// <summary>
        /// 空期初
        /// </summary>
        public double OBeginAmount
        {
            get { return _OBeginAmount; }
            set
            {
                this._OBeginAmount = value;
            }
        }

        /// <summary>
        /// 当前数量
        /// </summary>
        public double CurrentAmount
        {
            get { return _CurrentAmount; }
            set
            {
                // Computed in the RspQryHold constructor as RCurrentAmount plus OCurrentAmount.
                if (this._CurrentAmount != value)
                {
                    this._CurrentAmount = value;
                    this.NotifyPropertyChange("CurrentAmount");
                }
            }
        }

        /// <summary>
        /// 荷当前
        /// </summary>
        public double RCurrentAmount
        {
            get { return _RCurrentAmount; }
            set
            {
                this._RCurrentAmount = value;
            }
        }

        /// <summary>
        /// 空当前
        /// </summary>
        public double OCurrentAmount
        {
            get { return _OCurrentAmount; }
            set
            {
                this._OCurrentAmount = value;
            }
        }

        /// <summary>
        /// 期权Delta
        /// </summary>
        public double Delta
        {
            get { return _Delta; }
            set
            {
                if (value != this._Delta)
                {
                    this._Delta = value;
                    this.NotifyPropertyChange("Delta");
                }
            }
        }

        /// <summary>
        /// 期权组合总Delta
        /// </summary>
        public double TotalDelta
        {
            get { return _TotalDelta; }
            set
            {
                if (this._TotalDelta != value)
                {
                    this._TotalDelta = value;
                    this.NotifyPropertyChange("TotalDelta");
                }
            }
        }

        /// <summary>
        /// 期权组合总Delta阈值预警参数
        /// </summary>
        public MonitorParamModel TotalDeltaAlert
        {
            get { return _TotalDeltaAlert; }
            set
            {
                // Fires only when a different object is assigned. UpdateAlert and UpdataAlter call
                // Updata on the existing object instead of assigning, so they never pass through
                // this setter.
                if(this._TotalDeltaAlert != value)
                {
                    this._TotalDeltaAlert = value;
                    this.NotifyPropertyChange("TotalDeltaAlert");
                }
            }
        }

        /// <summary>
        /// 现金Delta
        /// </summary>
        public double CashDelta
        {
            get { return _CashDelta; }
            set
            {
                if (this._CashDelta != value)
                {
                    this._CashDelta = value;
                    this.NotifyPropertyChange("CashDelta");
                }
            }
        }

        /// <summary>
        /// 现金Delta阈值预警参数
        /// </summary>
        public MonitorParamModel CashDeltaAlert
        {
            get { return _CashDeltaAlert; }
            set
            {
                if (this._CashDeltaAlert != value)
                {
                    this._CashDeltaAlert = value;
                    this.NotifyPropertyChange("CashDeltaAlert");
                }
            }
        }

        /// <summary>
        /// 组合Gamma
        /// </summary>
        public double P1Gamma
        {
            get { return _P1Gamma; }
            set
            {
                if(this._P1Gamma != value)
                {
                    this._P1Gamma = value;
                    this.NotifyPropertyChange("P1Gamma");
                }
            }
        }

        /// <summary>
        /// 组合Gamma阈值预警参数
        /// </summary>
        public MonitorParamModel P1GammaAlert
        {
            get { return _P1GammaAlert; }
            set
            {
                if (this._P1GammaAlert != value)
                {
                    this._P1GammaAlert = value;
                    this.NotifyPropertyChange("P1GammaAlert");
                }
            }
        }

        /// <summary>
        /// 现金Gamma
        /// </summary>
        public double CashGamma
        {
            get { return _CashGamma; }
            set
            {
                if (this._CashGamma != value)
                {
                    this._CashGamma = value;
                    this.NotifyPropertyChange("CashGamma");
                }
            }
        }

        /// <summary>
        /// 现金Gamma阈值预警参数
        /// </summary>
        public MonitorParamModel CashGammaAlert
        {

            get { return _CashGammaAlert; }
            set
            {
                if (this._CashGammaAlert != value)
                {
                    this._CashGammaAlert = value;
                    this.NotifyPropertyChange("CashGammaAlert");
                }
            }
        }

        /// <summary>
        /// 组合P1Cash Gamma
        /// </summary>
        public double P1CashGamma
        {
            get { return _P1CashGamma; }
            set
            {
                if (this._P1CashGamma != value)
                {
                    this._P1CashGamma = value;
                    this.NotifyPropertyChange("P1CashGamma");
                }
            }
        }
        /// <summary>
        /// 组合P1Cash Gamma阈值预警参数
        /// </summary>
        public MonitorParamModel P1CashGammaAlert
        {

            get { return _P1CashGammaAlert; }
            set
            {
                if (this._P1CashGammaAlert != value)
                {
                    this._P1CashGammaAlert = value;
                    this.NotifyPropertyChange("P1CashGammaAlert");
                }
            }
        }

        /// <summary>
        /// 期权Gamma
        /// </summary>
        public double Gamma
        {
            get { return _Gamma; }
            set
            {
                // Unlike TotalGamma, this setter raises no notification, so a bound Gamma column
                // does not refresh on change.
                this._Gamma = value;
            }
        }

        /// <summary>
        /// 期权组合总Gamma
        /// </summary>
        public double TotalGamma
        {
            get { return _TotalGamma; }
            set
            {
                if (this._TotalGamma != value)
                {
                    this._TotalGamma = value;
                    this.NotifyPropertyChange("TotalGamma");
                }
            }
        }

        /// <summary>
        /// 期权组合总Gamma预警参数
        /// </summary>
        public MonitorParamModel TotalGammaAlert
        {
            get { return _TotalGammaAlert; }
            set
            {
                if (this._TotalGammaAlert != value)
                {
                    this._TotalGammaAlert = value;
                    this.NotifyPropertyChange("TotalGammaAlert");
                }
            }
        }

        /// <summary>
        /// 期权组合总Vega
        /// </summary>
        public double TotalVega
        {
            get { return _TotalVega; }
            set
            {
                if (this._TotalVega != value)
                {
                    this._TotalVega = value;
                    this.NotifyPropertyChange("TotalVega");
                }
            }
        }
        /// <summary>
        /// 期权组合总Vega预警参数
        /// </summary>
        public MonitorParamModel TotalVegaAlert
        {
            get { return _TotalVegaAlert; }
            set
            {
                if (this._TotalVegaAlert != value)
                {
                    this._TotalVegaAlert = value;
                    this.NotifyPropertyChange("TotalVegaAlert");
                }
            }
        }

        /// <summary>
        /// 持仓Vega
        /// </summary>
        public double PositionVega
        {
            get { return _PositionVega; }
            set
            {
                if (this._PositionVega != value)
                {
                    this._PositionVega = value;
                    this.NotifyPropertyChange("PositionVega");
                }
            }
        }

        /// <summary>
        /// 持仓Vega预警参数
        /// </summary>
        public MonitorParamModel PositionVegaAlert
        {
            get { return _PositionVegaAlert; }
            set
            {
                if (this._PositionVegaAlert != value)
                {
                    this._PositionVegaAlert = value;
                    this.NotifyPropertyChange("PositionVegaAlert");
                }
            }
        }

        /// <summary>
        /// 期权组合总Theta
        /// </summary>
        public double TotalTheta
        {
            get { return _TotalTheta; }
            set
            {
                if (this._TotalTheta != value)
                {
                    this._TotalTheta = value;
                    this.NotifyPropertyChange("TotalTheta");
                }
            }
        }

        /// <summary>
        /// 期权组合总Theta预警参数
        /// </summary>
        public MonitorParamModel TotalThetaAlert
        {
            get { return _TotalThetaAlert; }
            set
            {
                if (this._TotalThetaAlert != value)
                {
                    this._TotalThetaAlert = value;
                    this.NotifyPropertyChange("TotalThetaAlert");
                }
            }
        }

        /// <summary>
        /// 期权组合Td Theta
        /// </summary>
        public double TdTheta
        {
            get { return _TDTheta; }
            set
            {
                if (this._TDTheta != value)
                {
                    this._TDTheta = value;
                    this.NotifyPropertyChange("TdTheta");
                }
            }
        }
        /// <summary>
        /// 期权组合Td Theta预警参数
        /// </summary>
        public MonitorParamModel TdThetaAlert
        {
            get { return _TDThetaAlert; }
            set
            {
                if (this._TDThetaAlert != value)
                {
                    this._TDThetaAlert = value;
                    this.NotifyPropertyChange("TdThetaAlert");
                }
            }
        }

        /// <summary>
        /// 持仓Theta
        /// </summary>
        public double PositionTheta
        {
            get { return _PositionTheta; }
            set
            {
                if (this._PositionTheta != value)
                {
                    this._PositionTheta = value;
                    this.NotifyPropertyChange("PositionTheta");
                }
            }
        }

        /// <summary>
        /// 持仓Theta预警参数
        /// </summary>
        public MonitorParamModel PositionThetaAlert
        {
            get { return _PositionThetaAlert; }
            set
            {
                if (this._PositionThetaAlert != value)
                {
                    this._PositionThetaAlert = value;
                    this.NotifyPropertyChange("PositionThetaAlert");
                }
            }
        }

        /// <summary>
        /// 总Rho
        /// </summary>
        public double TotalRho
        {
            get { return _TotalRho; }
            set
            {
                if (this._TotalRho != value)
                {
                    this._TotalRho = value;
                    this.NotifyPropertyChange("TotalRho");
                }
            }
        }
        /// <summary>
        /// 总Rho预警参数
        /// </summary>
        public MonitorParamModel TotalRhoAlert
        {
            get { return _TotalRhoAlert; }
            set
            {
                if (this._TotalRhoAlert != value)
                {
                    this._TotalRhoAlert = value;
                    this.NotifyPropertyChange("TotalRhoAlert");
                }
            }
        }

        /// <summary>
        /// 交易保证金
        /// </summary>
        public double UsedMargin
        {
            // Reads the public field _UsedMargin, which UpdataByModel and the RspQryHold
            // constructor set through this setter.
            get { return this._UsedMargin; }
            set
            {
                if(this._UsedMargin != value)
                {
                    this._UsedMargin = value;
                    this.NotifyPropertyChange("UsedMargin");
                }
            }
        }

        /// <summary>
        /// 荷保证金
        /// </summary>
        public double RUsedMargin
        {
            get { return _RUsedMargin; }
            set
            {
                this._RUsedMargin = value;
            }
        }

        /// <summary>
        /// 空保证金
        /// </summary>
        public double OUsedMargin
        {
            get { return _OUsedMargin; }
            set
            {
                this._OUsedMargin = value;
            }
        }

        /// <summary>
        /// 交易浮盈亏
        /// </summary>
        public double TotalFloatProfitLoss
        {
            get { return this._TotalFloatProfitLoss; }
            set
            {
                // Computed in the RspQryHold constructor as RFloatProfitLoss plus
                // OFloatProfitLoss. For example, R-side 0 plus O-side -150 gives -150.
                if(this._TotalFloatProfitLoss != value)
                {
                    this._TotalFloatProfitLoss = value;
                    this.NotifyPropertyChange("TotalFloatProfitLoss");
                }
            }
        }

        /// <summary>
        /// 荷浮盈亏
        /// </summary>
        public double RFloatProfitLoss
        {
            get { return _RFloatProfitLoss; }
            set
            {
                this._RFloatProfitLoss = value;
            }
        }

        /// <summary>
        /// 空浮盈亏
        /// </summary>
        public double OFloatProfitLoss
        {
            get { return _OFloatProfitLoss; }
            set
            {
                this._OFloatProfitLoss = value;
            }
        }

        /// <summary>
        /// 当天浮盈亏
        /// </summary>
        public double TodayFloatProfitLoss
        {
            get { return _TodayFloatProfitLoss; }
            set
            {
                // Not set by the RspQryHold constructor, so a row built from a hold keeps 0 here
                // until it is copied from another row.
                if(this._TodayFloatProfitLoss != value)
                {
                    this._TodayFloatProfitLoss = value;
                    this.NotifyPropertyChange("TodayFloatProfitLoss");
                }
            }
        }

        /// <summary>
        /// 子集
        /// </summary>
        public ObservableCollection<OptionRiskMonitorModel> SubList
        {
            get{ return _SubList; }
            set
            {
                // Replacing the collection notifies bindings, whereas adding items to the existing
                // collection is reported through the collection's own change events.
                if (_SubList != value)
                {
                    _SubList = value;
                    NotifyPropertyChange("SubList");
                }
            }
        }
        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public OptionRiskMonitorModel()
        {
            // Gives the row non-null alert objects, empty strings for the market and underlying
            // fields, and an empty SubList. UpdateAlert and UpdataAlter rely on these objects
            // being present.
            this.Init();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="model"></param>
        public OptionRiskMonitorModel(OptionRiskMonitorModel model)
        {
            // Init must come first so that UpdataByModel's call to UpdateAlert finds this row's
            // alert objects already created.
            this.Init();
            // The new row gets fresh alert and SubList instances instead of sharing the source's,
            // so later changes to one row do not reach the other through those objects. The
            // source's child rows are not copied.
            this.UpdataByModel(model);
        }

        /// <summary>
        /// 根据实例
        /// </summary>
        /// <param name="model"></param>
        public void UpdataByModel(OptionRiskMonitorModel model)
        {
            // Copies the source's values through the setters, so bound properties notify only
            // where a value actually changes. Identity fields are copied first, then quantities
            // and margin, then profit and loss, then the Greeks. HasAlert, TargetLastPx and
            // SubList are left unchanged.
            this.AccountID = model.AccountID;
            this.MarketNo = model.MarketNo;
            this.OptionCode = model.OptionCode;
            this.OptionName = model.OptionName;
            this.EntrustBs = model.EntrustBs;
            this.ExeEndDate = model.ExeEndDate;
            this.RemainingDays = model.RemainingDays;
            this.TargetCode = model.TargetCode;
            this.TargetMarketNo = model.TargetMarketNo;
            this.TargetName = model.TargetName;
            this.month = model.month;
            this.OptionMonth = model.OptionMonth;
            this.Hedge = model.Hedge;

            // The summed values are copied as stored, not recomputed from the R/O sides. A target
            // row therefore ends up with the same totals as the source even if the sides would sum
            // differently.
            this.BeginAmount = model.BeginAmount;
            this.RBeginAmount = model.RBeginAmount;
            this.OBeginAmount = model.OBeginAmount;
            this.CurrentAmount = model.CurrentAmount;
            this.RCurrentAmount = model.RCurrentAmount;
            this.OCurrentAmount = model.OCurrentAmount;
            this.RHoldAmount = model.RHoldAmount;
            this.OHoldAmount = model.OHoldAmount;
            this.NetExposure = model.NetExposure;
            this.UsedMargin = model.UsedMargin;
            this.RUsedMargin = model.RUsedMargin;
            this.OUsedMargin = model.OUsedMargin;

            this.TotalFloatProfitLoss = model.TotalFloatProfitLoss;
            this.RFloatProfitLoss = model.RFloatProfitLoss;
            this.OFloatProfitLoss = model.OFloatProfitLoss;
            this.TodayFloatProfitLoss = model.TodayFloatProfitLoss;

            // HoldKey is copied even when the source's key is null or empty, which overwrites any
            // key this row already had.
            this.HoldKey = model.HoldKey;
            this.Delta = model.Delta;
            this.TotalDelta = model.TotalDelta;
            this.CashDelta = model.CashDelta;
            this.Gamma = model.Gamma;
            this.TotalGamma = model.TotalGamma;
            this.P1Gamma = model.P1Gamma;
            this.CashGamma = model.CashGamma;
            this.P1CashGamma = model.P1CashGamma;
            this.TotalTheta = model.TotalTheta;
            this.TdTheta = model.TdTheta;
            this.PositionTheta = model.PositionTheta;
            this.TotalVega = model.TotalVega;
            this.PositionVega = model.PositionVega;
            this.TotalRho = model.TotalRho;

            // The Greeks are copied above, and the alert parameters are passed through last.
            // HasAlert is not recomputed here; that happens only when UpdataAlter is called.
            this.UpdateAlert(model);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="hold"></param>
        public OptionRiskMonitorModel(RspQryHold hold)
        {
            // Init runs before any lookup, so a row that returns early below still has valid empty
            // defaults.
            this.Init();
            //1.从订阅行情快照中根据期权代码，市场代码匹配出指数的快照
            var code = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
            // With no snapshot, the constructor stops here and none of the hold's data is applied.
            // The row keeps Init's empty strings, a null OptionCode and HoldKey, and zero amounts.
            if (code == null)
                return;

            //2.从期权月份中匹配出期权月份
            var targetMarketNo = Util.ExchangeIdToServer(code.ExchangeType);
            // Takes the first month record whose exchange, underlying code and exercise end date
            // all match the snapshot. If several match, only the first in list order is used.
            var month = PublicDataService.GetInstance().Month.FirstOrDefault(x => x.ExchangeType == targetMarketNo && x.SubjectCode == code.UnderlyingCode && x.ExeEndDate == code.ExeEndDate);
            // Without a matching month record, the row is also left at its Init defaults, even
            // though a snapshot was found.
            if (month == null) return;

            this.AccountID = hold.FundAccount;
            this.MarketNo = hold.ExchangeType;
            this.OptionCode = hold.EntrustCode;
            this.OptionName = code.CodeName;
            this.EntrustBs = hold.EntrustBs;
            this.ExeEndDate = code.ExeEndDate;
            this.RemainingDays = month.RemainingDays;
            this.TargetCode = code.UnderlyingCode;
            // TargetName is filled from the month record's TargetCode field, while TargetCode
            // itself comes from the snapshot's UnderlyingCode.
            this.TargetName = month?.TargetCode;
            this.TargetMarketNo = targetMarketNo;
            this.month = month?.month;
            this.OptionMonth = month?.DisMonth;
            this.Hedge = hold.Hedge;

            // Each hold fills exactly one side, and the other side's fields stay at their default
            // of 0. For example, EntrustBs '1' with HoldAmount 8 gives RHoldAmount 8 and
            // OHoldAmount 0. With any other EntrustBs, the same hold gives OHoldAmount 8.
            if (hold.EntrustBs == '1')
            {
                this.RBeginAmount = hold.BeginAmount;
                this.RCurrentAmount = hold.CurrentAmount;
                this.RHoldAmount = hold.HoldAmount;
                this.RFloatProfitLoss = hold.HoldIncomeFloat;
                this.RUsedMargin = hold.HoldMargin;
            }
            else
            {
                // The fallback branch covers every EntrustBs value other than '1', including
                // unexpected characters.
                this.OBeginAmount = hold.BeginAmount;
                this.OCurrentAmount = hold.CurrentAmount;
                this.OHoldAmount = hold.HoldAmount;
                this.OFloatProfitLoss = hold.HoldIncomeFloat;
                this.OUsedMargin = hold.HoldMargin;
            }
            // Because only one side was filled above, each total here equals the hold's own
            // figure. For example, an R-side BeginAmount of 5 gives 5 + 0 = 5. NetExposure below
            // is the exception: it is negative for an O-side hold.
            this.BeginAmount = this.RBeginAmount + this.OBeginAmount;
            this.CurrentAmount = this.RCurrentAmount + this.OCurrentAmount;
            this.NetExposure = this.RHoldAmount - this.OHoldAmount;
            this.UsedMargin = this.RUsedMargin + this.OUsedMargin;
            this.TotalFloatProfitLoss = this.RFloatProfitLoss + this.OFloatProfitLoss;
            // Builds the key from exchange type and code. For example, ExchangeType "X" and
            // EntrustCode "C" give "X_C". This check is reached only after both lookups above have
            // succeeded.
            if (string.IsNullOrWhiteSpace(this.HoldKey))
                this.HoldKey = string.Format("{0}_{1}", hold.ExchangeType, hold.EntrustCode);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // These four assignments go through the notifying setters. OptionCode, OptionName and
            // OptionMonth are not reset and stay null on a new row.
            MarketNo = "";
            TargetCode = "";
            TargetName = "";
            TargetMarketNo = "";

            // Every alert object is replaced with a new one, so calling Init on an existing row
            // drops its current alert parameters and raises a change notification for each alert
            // property.
            TotalDeltaAlert = new MonitorParamModel();
            CashDeltaAlert = new MonitorParamModel();
            TotalGammaAlert = new MonitorParamModel();
            P1GammaAlert = new MonitorParamModel();
            CashGammaAlert = new MonitorParamModel();
            P1CashGammaAlert = new MonitorParamModel();
            TotalRhoAlert = new MonitorParamModel();
            TotalThetaAlert = new MonitorParamModel();
            TdThetaAlert = new MonitorParamModel();
            PositionThetaAlert = new MonitorParamModel();
            TotalVegaAlert = new MonitorParamModel();
            PositionVegaAlert = new MonitorParamModel();

            // Calling Init again on a live row also discards all of its child rows by swapping in
            // a new, empty collection.
            SubList = new ObservableCollection<OptionRiskMonitorModel>();
        }

        /// <summary>
        /// 根据模型更新预警参数
        /// </summary>
        /// <param name="model"></param>
        public void UpdateAlert(OptionRiskMonitorModel model)
        {
            // Passes each of the source's twelve alert parameters to Updata on this row's own
            // object. The instance this row holds is kept, so anything bound to it stays attached.
            // The twelve entries are the same twelve that Init creates.
            TotalDeltaAlert.Updata(model.TotalDeltaAlert);
            CashDeltaAlert.Updata(model.CashDeltaAlert);
            TotalGammaAlert.Updata(model.TotalGammaAlert);
            P1GammaAlert.Updata(model.P1GammaAlert);
            CashGammaAlert.Updata(model.CashGammaAlert);
            P1CashGammaAlert.Updata(model.P1CashGammaAlert);
            TotalRhoAlert.Updata(model.TotalRhoAlert);
            TotalThetaAlert.Updata(model.TotalThetaAlert);
            TdThetaAlert.Updata(model.TdThetaAlert);
            PositionThetaAlert.Updata(model.PositionThetaAlert);
            TotalVegaAlert.Updata(model.TotalVegaAlert);
            PositionVegaAlert.Updata(model.PositionVegaAlert);
        }

        /// <summary>
        /// 根据标的物重新加载全局预警参数
        /// </summary>
        public void UpdataAlter()
        {
            // The StaticModel is fetched again for each call. Each metric has a fixed number from
            // 1 to 12: 1 TotalDelta, 2 CashDelta, 3 TotalGamma, 4 P1Gamma, 5 CashGamma, 6
            // P1CashGamma, 7 TotalRho, 8 TotalTheta, 9 TdTheta, 10 PositionTheta, 11 TotalVega, 12
            // PositionVega. Changing a number here makes that metric read a different parameter.
            TotalDeltaAlert.Updata(MtObjectLocator.GetOrDefault<StaticModel>().GetMonitorParam(TargetCode, 1));
            // Each check uses the parameter just loaded and the row's current value, so the Greeks
            // should be updated before this method runs.
            var r1 = TotalDeltaAlert.CheckAlert(TotalDelta);
            CashDeltaAlert.Updata(MtObjectLocator.GetOrDefault<StaticModel>().GetMonitorParam(TargetCode, 2));
            var r2 = CashDeltaAlert.CheckAlert(CashDelta);
            TotalGammaAlert.Updata(MtObjectLocator.GetOrDefault<StaticModel>().GetMonitorParam(TargetCode, 3));
            var r3 = TotalGammaAlert.CheckAlert(TotalGamma);
            P1GammaAlert.Updata(MtObjectLocator.GetOrDefault<StaticModel>().GetMonitorParam(TargetCode, 4));
            var r4 = P1GammaAlert.CheckAlert(P1Gamma);
            CashGammaAlert.Updata(MtObjectLocator.GetOrDefault<StaticModel>().GetMonitorParam(TargetCode, 5));
            var r5 = CashGammaAlert.CheckAlert(CashGamma);
            P1CashGammaAlert.Updata(MtObjectLocator.GetOrDefault<StaticModel>().GetMonitorParam(TargetCode, 6));
            var r6 = P1CashGammaAlert.CheckAlert(P1CashGamma);
            TotalRhoAlert.Updata(MtObjectLocator.GetOrDefault<StaticModel>().GetMonitorParam(TargetCode, 7));
            var r7 = TotalRhoAlert.CheckAlert(TotalRho);
            TotalThetaAlert.Updata(MtObjectLocator.GetOrDefault<StaticModel>().GetMonitorParam(TargetCode, 8));
            var r8 = TotalThetaAlert.CheckAlert(TotalTheta);
            TdThetaAlert.Updata(MtObjectLocator.GetOrDefault<StaticModel>().GetMonitorParam(TargetCode, 9));
            var r9 = TdThetaAlert.CheckAlert(TdTheta);
            PositionThetaAlert.Updata(MtObjectLocator.GetOrDefault<StaticModel>().GetMonitorParam(TargetCode, 10));
            var r10 = PositionThetaAlert.CheckAlert(PositionTheta);
            TotalVegaAlert.Updata(MtObjectLocator.GetOrDefault<StaticModel>().GetMonitorParam(TargetCode, 11));
            var r11 = TotalVegaAlert.CheckAlert(TotalVega);
            PositionVegaAlert.Updata(MtObjectLocator.GetOrDefault<StaticModel>().GetMonitorParam(TargetCode, 12));
            var r12 = PositionVegaAlert.CheckAlert(PositionVega);
            // All twelve results are computed into separate variables before they are combined, so
            // every CheckAlert call runs even when an earlier one has already returned true.
            // HasAlert is true if any single check is true; for example, only r5 true still gives
            // true. This assignment raises no PropertyChanged.
            this.HasAlert = r1 || r2 || r3 || r4 || r5 || r6 || r7 || r8 || r9 || r10 || r11 || r12;
        }
        #endregion
    }
}
