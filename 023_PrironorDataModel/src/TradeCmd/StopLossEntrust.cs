/*
 * Bindable parameter set for a stop-loss or take-profit entrust. It holds instrument, side,
 * amount, price, hedge and program-type flags, plus stop-loss spread, rolling-count, trigger-price
 * type and tolerance settings. EntrustCode, EntrustBS, Hedge, WeaveType and KpFlag raise
 * PropertyChanged only on change, and the other backed properties raise on every assignment.
 * IsCmdServer, TrackTimes, IsEnableTrackTimes, IsWithdrawAfterTrack, StrategyNo, ProductNo and
 * User are plain properties with no notification, so bound controls miss their later changes.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using System;
using System.ComponentModel;

namespace Prironor.DataModel.TradeCmd
{
    #region 止盈止损委托
    /// <summary>
    /// Each IsUse flag sits beside the value it governs (StopLossTick, TimeTick), but nothing here
    /// ties them together. A value is kept even while its flag is false.
    /// </summary>
    public class StopLossEntrust : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;    //绑定WPF，实现值变更通知
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;   //将PropertyChanged复制给PropertyChangedEventHandler类型的对象handler
            // Invoking the local copy means a handler removed on another thread between the null
            // check and the call cannot turn the call into a null dereference.
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));  
        }

        //server give the identity be true
        public bool IsCmdServer { get; set; }
        private string _entrustCode;
        /// <summary>
        /// 证券代码
        /// </summary>
        public string EntrustCode
        {
            get
            {
                return _entrustCode;
            }
            set
            {
                // Only the char setters and this code setter guard against equal values. Here the
                // test is a string value comparison, so an equal string raises nothing.
                if (_entrustCode != value)
                {
                    _entrustCode = value;
                    this.OnPropertyChanged("EntrustCode");
                }           
            }
        }

        private string _exchangeType;
        /// <summary>
        /// 市场类型
        /// </summary>
        public string ExchangeType
        {
            get
            {
                return _exchangeType;
            }
            set
            {
                // No guard: assigning the same ExchangeType again still raises a notification, as
                // do EntrustAmount, EntrustPrice and the tick and flag setters below.
                _exchangeType = value;
                this.OnPropertyChanged("ExchangeType");
            }
        }

        private char _entrustBS;
        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBS
        {
            get
            {
                return _entrustBS;
            }
            set
            {
                if (_entrustBS != value)
                {
                    _entrustBS = value;
                    this.OnPropertyChanged("EntrustBS");
                }                        
            }
        }

        private double _entrustAmount;
        /// <summary>
        /// 委托数量
        /// </summary>
        public double EntrustAmount
        {
            get
            {
                return _entrustAmount;
            }
            set
            {
                _entrustAmount = value;
                this.OnPropertyChanged("EntrustAmount");
            }
        }

        private double _entrustPrice;
        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice
        {
            get
            {
                return _entrustPrice;
            }
            set
            {
                _entrustPrice = value;
                this.OnPropertyChanged("EntrustPrice");
            }
        }

        private char _hedge;
        /// <summary>
        /// 投机套保标志
        /// </summary>
        public char Hedge
        {
            get
            {
                return _hedge;
            }
            set
            {
                if (_hedge != value)
                {
                    _hedge = value;
                    this.OnPropertyChanged("Hedge");
                }                        
            }
        }

        private char _WeaveType;
        /// <summary>
        /// 程序化类型
        /// </summary>
        public char WeaveType
        {
            get
            {
                return _WeaveType;
            }
            set
            {
                if (_WeaveType != value)
                {
                    _WeaveType = value;
                    this.OnPropertyChanged("WeaveType");
                }    
            }
        }

        /// <summary>
        /// KpFlag follows the guarded pattern of Hedge and WeaveType, and nothing here checks the
        /// values a caller assigns.
        /// </summary>
        private char _kpFlag;
        public char KpFlag
        {
            get
            {
                return _kpFlag;
            }
            set
            {
                if (_kpFlag != value)
                {
                    _kpFlag = value;
                    this.OnPropertyChanged("KpFlag");
                }   
            }
        }

        private bool _IsUseStopLossTick;
        /// <summary>
        /// 是否启用止损价差
        /// </summary>
        public bool IsUseStopLossTick
        {
            get
            {
                return _IsUseStopLossTick;
            }
            set
            {
                _IsUseStopLossTick = value;
                this.OnPropertyChanged("IsUseStopLossTick");
            }
        }

        private double _StopLossTick;
        /// <summary>
        /// 止损价差
        /// </summary>
        public double StopLossTick
        {
            get
            {
                return _StopLossTick;
            }
            set
            {
                _StopLossTick = value;
                this.OnPropertyChanged("StopLossTick");
            }
        }

        private bool _IsUseTimeTick;
        /// <summary>
        /// 是否启用止损滚动次数
        /// </summary>
        public bool IsUseTimeTick
        {
            get
            {
                return _IsUseTimeTick;
            }
            set
            {
                _IsUseTimeTick = value;
                this.OnPropertyChanged("IsUseTimeTick");
            }
        }

        /// <summary>
        /// TimeTick is a double although it is described as a count, so a fractional value is
        /// stored without rounding.
        /// </summary>
        private double _TimeTick;
        /// <summary>
        /// 止损滚动次数
        /// </summary>
        public double TimeTick
        {
            get
            {
                return _TimeTick;
            }
            set
            {
                _TimeTick = value;
                this.OnPropertyChanged("TimeTick");
            }
        }

        /// <summary>
        /// These three are auto-properties that raise no PropertyChanged, so a control bound to
        /// them keeps the value it read when the binding was made.
        /// </summary>
        public int TrackTimes { get; set; }
        public bool IsEnableTrackTimes { get; set; }
        public bool IsWithdrawAfterTrack { get; set; }


        /// <summary>
        /// StopPriceType is an unvalidated char; any value, including '\0' before the first
        /// assignment, is kept as given.
        /// </summary>
        private char _StopPriceType;
        /// <summary>
        /// 止损触发价格类型
        /// </summary>
        public char StopPriceType
        {
            get
            {
                return _StopPriceType;
            }
            set
            {
                _StopPriceType = value;
                this.OnPropertyChanged("StopPriceType");
            }
        }

        private double _ToleranceTick;
        /// <summary>
        /// 价格容忍滚动点差
        /// </summary>
        public double ToleranceTick
        {
            get
            {
                return _ToleranceTick;
            }
            set
            {
                _ToleranceTick = value;
                this.OnPropertyChanged("ToleranceTick");
            }
        }

        /// <summary>
        /// 交易账户
        /// </summary>        
        public string StrategyNo { get; set; }

        /// <summary>
        /// 受托客户
        /// </summary>
        public String ProductNo { get; set; }

        /// <summary>
        /// User is a plain wrapper over _User with no notification, and it holds whatever UserBase
        /// the caller assigns, including null.
        /// </summary>
        UserBase _User;

        public UserBase User
        {
            get { return _User; }
            set { _User = value; }
        }
    }
    #endregion
}
