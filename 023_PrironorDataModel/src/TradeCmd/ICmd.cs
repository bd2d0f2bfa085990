/*
 * Abstract bindable base for one trade command row, built from and refreshed by a TradeCmd record.
 * Most properties store a value and raise change notification through ObservableObject only when
 * the value differs. RunStatus, HasModifyView and HasRestartView together decide DispModify and
 * DispRestart. While the command is Stoped, modify is hidden and restart follows HasRestartView;
 * otherwise restart is hidden and modify follows HasModifyView. Derived commands supply the views,
 * the restart check and the modify actions by overriding the virtual members, whose base versions
 * return null, report success or do nothing.
 */
using HSUCF.WPF.Core;
using Prironor.DataModel.UserComb;
using System.Windows.Controls;

namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 交易命令基础类
    /// </summary>
    public abstract class ICmd : ObservableObject
    {
        #region Fields
        /// <summary>
        /// Backing fields for the notifying properties below. _name backs StrategyName, and the
        /// constructor never sets StrategyName, Tip, FundAccount, SpeculativeHedging, RiskStatus or
        /// RiskContent. Those stay at their defaults until a caller or subclass assigns them.
        /// </summary>
        private bool _isSelected;
        private string _cmdId;
        private string _name;
        private CmdRunStatus _runStatus;
        private StrategyStatus _strategyStatus;
        private int _riskStatus;
        private string _riskContent;
        private bool _isServer;
        private string _message;
        private int _orderDate;
        private int _orderTime;
        private int _updateTime;
        private string _strategyInfo;
        private string _code;
        private double _orderPrice;
        private double _orderVolume;
        private string _tip;
        private string _fundAccount;
        private string _speculativeHedging;
        private bool _hasStatusView;
        private bool _hasModifyView;
        /// <summary>
        /// Copies the TradeCmd fields into the notifying properties; tradeCmd must not be null,
        /// since every line dereferences it. Order matters: RunStatus is set before HasModifyView
        /// and HasRestartView, so those two setters recompute DispModify and DispRestart against
        /// the final run status.
        /// </summary>
        public ICmd(TradeCmd tradeCmd)
        {
            OriginCmd = tradeCmd;
            IsSelected = false;
            CmdId = tradeCmd.CmdId;
            StrategyKey = tradeCmd.StrategyKey;
            // A null or empty EntrustCode is shown as "-" so the column never appears blank, and
            // Update applies the same rule.
            Code = string.IsNullOrEmpty(tradeCmd.EntrustCode) ? "-" : tradeCmd.EntrustCode;
            // Both statuses are plain casts with no range check, so an incoming number outside the
            // named enum members is stored as is.
            RunStatus = (CmdRunStatus)tradeCmd.RunStatus;
            StrategyStatus = (StrategyStatus)tradeCmd.StrategyStatus;
            IsServer = tradeCmd.IsServer;
            Message = tradeCmd.Message;
            OrderDate = tradeCmd.OrderDate;
            OrderTime = tradeCmd.OrderTime;
            UpdateTime = tradeCmd.UpdateTime;
            OrderPrice = tradeCmd.EntrustPrice;
            // OrderPrice and OrderVolume are set only here. Update(TradeCmd) leaves them
            // untouched, so later changes to EntrustPrice or EntrustAmount on the source record do
            // not reach this row through that method.
            OrderVolume = tradeCmd.EntrustAmount;
            StrategyInfo = string.IsNullOrEmpty(tradeCmd.StrategyInfo) ? "-" : tradeCmd.StrategyInfo;
            IsDeleted = false;
            // These setters have no equality guard, so they run even though the values equal the
            // defaults. That re-derives DispModify and DispRestart even when the RunStatus setter
            // above skipped its body because the cast status equalled the enum default.
            HasModifyView = false;
            HasRestartView = false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// 原始交易命令实例
        /// </summary>
        public TradeCmd OriginCmd { get; set; }

        /// <summary>
        /// A modify request of this command is on its way; the row is not editable until it ends.
        /// </summary>
        public bool IsModifying { get; set; }

        /// <summary>
        /// The command can be modified (price and volume) once placed.
        /// </summary>
        public bool CanModify { get; set; }

        /// <summary>
        /// 是否为选中状态
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Equality guard: assigning the current value raises no notification. Most setters
                // below follow the same pattern.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    RaisePropertyChanged(() => IsSelected);
                }
            }
        }

        /// <summary>
        /// 交易命令ID
        /// </summary>
        public string CmdId
        {
            get
            {
                return _cmdId;
            }
            set
            {
                if (_cmdId != value)
                {
                    _cmdId = value;
                    RaisePropertyChanged(() => CmdId);
                }
            }
        }

        /// <summary>
        /// 交易命令名称
        /// </summary>
        public string StrategyName
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged(() => StrategyName);
                }
            }
        }

        /// <summary>
        /// 交易命令运行状态
        /// </summary>
        public CmdRunStatus RunStatus
        {
            get
            {
                return _runStatus;
            }
            set
            {
                if (_runStatus != value)
                {
                    _runStatus = value;

                    // The run status is assigned before the display flags are derived and before
                    // RunStatus is announced, so listeners to RunStatus already see DispModify and
                    // DispRestart updated. Example: moving from any other status to Stoped with
                    // HasRestartView true gives DispModify false and DispRestart true.
                    if (RunStatus == CmdRunStatus.Stoped)
                    {
                        DispModify = false;
                        DispRestart = HasRestartView;
                    }
                    else
                    {
                        DispModify = HasModifyView;
                        DispRestart = false;
                    }

                    RaisePropertyChanged(() => RunStatus);
                }
            }
        }

        /// <summary>
        /// 交易命令的策略状态
        /// 仅对SOR, LIMIT, ALGO有效
        /// </summary>
        public StrategyStatus StrategyStatus
        {
            get
            {
                return this._strategyStatus;
            }
            set
            {
                if (_strategyStatus != value)
                {
                    _strategyStatus = value;
                    RaisePropertyChanged(() => StrategyStatus);
                }
            }
        }

        /// <summary>
        /// 交易命令风控状态
        /// </summary>
        public int RiskStatus
        {
            get
            {
                return _riskStatus;
            }
            set
            {
                if (_riskStatus != value)
                {
                    _riskStatus = value;
                    RaisePropertyChanged(() => RiskStatus);
                }
            }
        }

        /// <summary>
        /// 交易命令风控结果
        /// </summary>
        public string RiskContent
        {
            get
            {
                return _riskContent;
            }
            set
            {
                // No equality guard here: every assignment, even of the same text, raises
                // RiskContent.
                _riskContent = value;
                RaisePropertyChanged(() => RiskContent);
            }
        }

        public bool IsServer
        {
            get
            {
                return _isServer;
            }
            set
            {
                if (_isServer != value)
                {
                    _isServer = value;
                    RaisePropertyChanged(() => IsServer);
                }
            }
        }

        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                if (_message != value)
                {
                    _message = value;
                    RaisePropertyChanged(() => Message);
                }
            }
        }

        public int OrderDate
        {
            get
            {
                return _orderDate;
            }
            set
            {
                if (_orderDate != value)
                {
                    _orderDate = value;
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        public int OrderTime
        {
            get
            {
                return _orderTime;
            }
            set
            {
                if (_orderTime != value)
                {
                    _orderTime = value;
                    RaisePropertyChanged(() => OrderTime);
                }
            }
        }

        public int UpdateTime
        {
            get
            {
                return _updateTime;
            }
            set
            {
                if (_updateTime != value)
                {
                    _updateTime = value;
                    RaisePropertyChanged(() => UpdateTime);
                }
            }
        }

        public string StrategyInfo
        {
            get
            {
                return _strategyInfo;
            }
            set
            {
                if (_strategyInfo != value)
                {
                    _strategyInfo = value;
                    RaisePropertyChanged(() => StrategyInfo);
                }
            }
        }

        /// <summary>
        /// 策略唯一标识，用于判断是否来自同一策略
        /// 虽只有SwitchPoint有效，但为了保持统一性，在ICmd中添加
        /// </summary>
        public string StrategyKey { get; set; }

        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                if (_code != value)
                {
                    _code = value;
                    RaisePropertyChanged(() => Code);
                }
            }
        }

        public double OrderPrice
        {
            get
            {
                return _orderPrice;
            }
            set
            {
                if (_orderPrice != value)
                {
                    _orderPrice = value;
                    RaisePropertyChanged(() => OrderPrice);
                }
            }
        }

        public double OrderVolume
        {
            get
            {
                return _orderVolume;
            }
            set
            {
                if (_orderVolume != value)
                {
                    _orderVolume = value;
                    RaisePropertyChanged(() => OrderVolume);
                }
            }
        }

        public string Tip
        {
            get
            {
                return _tip;
            }
            set
            {
                if (_tip != value)
                {
                    _tip = value;
                    RaisePropertyChanged(() => Tip);
                }
            }
        }

        public string FundAccount
        {
            get
            {
                return _fundAccount;
            }
            set
            {
                if (_fundAccount != value)
                {
                    _fundAccount = value;
                    RaisePropertyChanged(() => FundAccount);
                }
            }
        }

        public string SpeculativeHedging
        {
            get
            {
                return _speculativeHedging;
            }
            set
            {
                if (_speculativeHedging != value)
                {
                    _speculativeHedging = value;
                    RaisePropertyChanged(() => SpeculativeHedging);
                }
            }
        }

        public bool HasStatusView
        {
            get
            {
                return _hasStatusView;
            }
            set
            {
                // Unguarded like RiskContent; HasStatusView affects nothing else in this class.
                _hasStatusView = value;
                RaisePropertyChanged(() => HasStatusView);
            }
        }

        public bool HasModifyView
        {
            get
            {
                return _hasModifyView;
            }
            set
            {
                // Stores the flag and re-derives DispModify from the current RunStatus, so a
                // subclass may set it before or after the status arrives and still get the right
                // display value. While the command is Stoped, DispModify stays false whatever the
                // flag.
                _hasModifyView = value;
                if (RunStatus == CmdRunStatus.Stoped)
                {
                    DispModify = false;
                }
                else
                {
                    DispModify = _hasModifyView;
                }
                RaisePropertyChanged(() => HasModifyView);
            }
        }

        private bool _dispModify;
        /// <summary>
        /// Display flag derived by the RunStatus, HasModifyView and HasRestartView setters.
        /// DispModify and DispRestart can also be set directly, and a direct value holds only until
        /// one of those setters runs again.
        /// </summary>
        public bool DispModify
        {
            get
            {
                return _dispModify;
            }
            set
            {
                _dispModify = value;
                RaisePropertyChanged(() => DispModify);
            }
        }

        private bool _isDeleted;
        /// <summary>
        /// Starts false in the constructor and Update never changes it, so it changes only when
        /// something assigns it.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                if (_isDeleted != value)
                {
                    _isDeleted = value;
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// The base returns null, meaning no view; a derived command overrides it to supply one,
        /// and ModifyView and RestartView work the same way.
        /// </summary>
        public virtual UserControl StatusView
        {
            get
            {
                return null;
            }
        }

        public virtual UserControl ModifyView
        {
            get
            {
                return null;
            }
        }

        private bool _hasRestartView;
        public bool HasRestartView
        {
            get
            {
                return _hasRestartView;
            }
            set
            {
                // Mirror of HasModifyView: while the command is Stoped, DispRestart follows this
                // flag; otherwise it is forced false.
                _hasRestartView = value;
                if (RunStatus == CmdRunStatus.Stoped)
                {
                    DispRestart = _hasRestartView;
                }
                else
                {
                    DispRestart = false;
                }

                RaisePropertyChanged(() => HasRestartView);
            }
        }

        private bool _dispRestart;
        public bool DispRestart
        {
            get
            {
                return _dispRestart;
            }
            set
            {
                _dispRestart = value;
                RaisePropertyChanged(() => DispRestart);
            }
        }

        public virtual UserControl RestartView
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region Method Function
        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="tradeCmd"></param>
        public virtual void Update(TradeCmd tradeCmd)
        {
            // Refreshes the row from a newer TradeCmd, which again must not be null. IsSelected,
            // IsDeleted, OrderPrice, OrderVolume and the view flags keep their current values.
            // Only properties whose value changed raise notifications, and a changed RunStatus
            // re-derives the display flags.
            OriginCmd = tradeCmd;
            CmdId = tradeCmd.CmdId;
            StrategyKey = tradeCmd.StrategyKey;
            Code = string.IsNullOrEmpty(tradeCmd.EntrustCode) ? "-" : tradeCmd.EntrustCode;
            RunStatus = (CmdRunStatus)tradeCmd.RunStatus;
            StrategyStatus = (StrategyStatus)tradeCmd.StrategyStatus;
            IsServer = tradeCmd.IsServer;
            Message = tradeCmd.Message;
            OrderDate = tradeCmd.OrderDate;
            OrderTime = tradeCmd.OrderTime;
            UpdateTime = tradeCmd.UpdateTime;
            // Two steps: an empty incoming StrategyInfo keeps the previous text, and a still-empty
            // result becomes "-". Example: previous "abc" with incoming "" stays "abc", while
            // incoming "xyz" replaces it with "xyz".
            StrategyInfo = string.IsNullOrEmpty(tradeCmd.StrategyInfo) ? _strategyInfo : tradeCmd.StrategyInfo;
            StrategyInfo = string.IsNullOrEmpty(StrategyInfo) ? "-" : StrategyInfo;
        }

        /// <summary>
        /// 检查重启条件是否满足
        /// </summary>
        /// <param name="nReason"></param>
        /// <returns></returns>
        public virtual bool CheckRestart(out string nReason)
        {
            // The base accepts every restart with an empty reason; an override can return false
            // and fill nReason to refuse.
            nReason = "";
            return true;
        }

        /// <summary>
        /// 变价/变量
        /// </summary>
        /// <param name="newPrice"></param>
        /// <param name="newVolume"></param>
        public virtual void Update(double newPrice, double newVolume)
        {

        }

        /// <summary>
        /// A modify reply refreshes the editable copies a command keeps; the base keeps none.
        /// </summary>
        public virtual void Update(RspActionTradeCmdFeild rsp)
        {

        }


        /// <summary>
        /// The base does nothing, and Update(double, double) and Update(RspActionTradeCmdFeild) are
        /// likewise empty here. A command without overrides therefore ignores modify requests.
        /// </summary>
        public virtual void Modify()
        {

        }
        #endregion
    }
}
