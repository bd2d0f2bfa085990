/*
 * Holds the settings of one leg of a user combination and notifies bound listeners of changes.
 * Every property except LocalID and SequenceID stores into its private field and raises
 * PropertyChanged with its own name through RaisePropertyChanged. Most setters raise the event on
 * every assignment, even of an equal value; BaseSize and MinSustainSize raise it only when the
 * stored value changes. The constructor fills in defaults, and Clone gives a shallow copy.
 */
using System;
using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    public class UserCombLegModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The defaults go through the setters, but no handler can be attached yet, so the events
        /// reach no one. Fields not set here, such as Contract and the IsUse flags, stay null or
        /// false.
        /// </summary>
        public UserCombLegModel()
        {
            LocalID = -1;
            SequenceID = -1;

            // With DataDictionary.GetDisp, the default Direction '1' looks up as "1", which the
            // DictNoBS table labels 买入. HedgeFlag '0' in the DictNoHedgeType table gives the
            // strSpeculation resource text.
            Direction = '1';
            Mode = ConstDefine.ModePassive;
            HedgeFlag = '0';
            BaseSize = 1;
            MinSustainSize = 1;
            ToleranceTick = 1;
            PriceDepth = 1;
            MinMoveTick = 1;
            ActiveRegion = -1;
            StopLossTick = 3;
            TimeTick = 5;
            StopPriceType = '1';
            OCFlag = 'A';
        }
        #region fields
        /// <summary>
        /// Each property below reads and writes its matching field, so code inside the class that
        /// assigns a field directly raises no PropertyChanged.
        /// </summary>
        private string _Contract;
        private string _ExchangeType;
        private string _ProductID;
        private char _Direction;
        private int _Mode;
        private char _HedgeFlag;
        private char _OCFlag;
        private double _BaseSize;
        private double _MinSustainSize;
        private Boolean _IsUseSustainPriceDepth;
        private double _ToleranceTick;
        private OrderCommand _OrderCommand;
        private Boolean _IsUsePriceDepth;
        private double _PriceDepth;
        private double _MinMoveTick;
        private double _ActiveRegion;
        private Boolean _IsUseStopLossTick;
        private double _StopLossTick;
        private Boolean _IsUseTimeTick;
        private double _TimeTick;
        private char _StopPriceType;
        private Boolean _IsBaseSizeTrade;
        #endregion
        #region properties

        public long LocalID { get; set; }
        public int SequenceID { get; set; }
        public string Contract
        {
            get { return _Contract; }
            set { _Contract = value; RaisePropertyChanged("Contract"); }
        }
        public string ExchangeType
        {
            get { return _ExchangeType; }
            set { _ExchangeType = value; RaisePropertyChanged("ExchangeType"); }
        }
        public string ProductID
        {
            get { return _ProductID; }
            set { _ProductID = value; RaisePropertyChanged("ProductID"); }
        }
        public char Direction
        {
            get { return _Direction; }
            set { _Direction = value; RaisePropertyChanged("Direction"); }
        }

        public int Mode
        {
            get { return _Mode; }
            set { _Mode = value; RaisePropertyChanged("Mode"); }
        }

        /// <summary>
        /// 投保标志
        /// </summary>
        public char HedgeFlag
        {
            get { return _HedgeFlag; }
            set { _HedgeFlag = value; RaisePropertyChanged("HedgeFlag"); }
        }
        /// <summary>
        /// 开平标志
        /// </summary>
        public char OCFlag
        {
            get { return _OCFlag; }
            set { _OCFlag = value; RaisePropertyChanged("OCFlag"); }
        }
        /// <summary>
        /// 倍数
        /// </summary>
        public double BaseSize
        {
            get { return _BaseSize; }
            // The comparison is exact double equality, so assigning 1 when 1 is stored raises
            // nothing, while 1.0000001 counts as a change.
            set
            { if (_BaseSize != value) { _BaseSize = value; RaisePropertyChanged("BaseSize"); } }
        }
        public double MinSustainSize
        {
            get { return _MinSustainSize; }
            set
            {
                // Values are rounded up to a whole number before storing: 2.1 becomes 3, 3 stays 3
                // and -1.5 becomes -1. The event fires only if the rounded value differs, so after
                // 2.5 stores 3, setting 2.7 raises nothing.
                double dVal = Math.Ceiling(value);
                if (_MinSustainSize != dVal)
                {
                    _MinSustainSize = dVal;
                    RaisePropertyChanged("MinSustainSize");
                }
            }
        }
        public Boolean IsUseSustainPriceDepth
        {
            get { return _IsUseSustainPriceDepth; }
            set { _IsUseSustainPriceDepth = value; RaisePropertyChanged("IsUseSustainPriceDepth"); }
        }
        /// <summary>
        /// 委托价格
        /// </summary>
        public double ToleranceTick
        {
            get { return _ToleranceTick; }
            set { _ToleranceTick = value; RaisePropertyChanged("ToleranceTick"); }
        }
        /// <summary>
        /// 指令
        /// </summary>
        public OrderCommand OrderCommand
        {
            get { return _OrderCommand; }
            set { _OrderCommand = value; RaisePropertyChanged("OrderCommand"); }
        }
        /// <summary>
        /// 是否盘口
        /// </summary>
        public Boolean IsUsePriceDepth
        {
            get { return _IsUsePriceDepth; }
            set { _IsUsePriceDepth = value; RaisePropertyChanged("IsUsePriceDepth"); }
        }
        /// <summary>
        /// 盘口档位
        /// </summary>
        public double PriceDepth
        {
            get { return _PriceDepth; }
            set { _PriceDepth = value; RaisePropertyChanged("PriceDepth"); }
        }
        public double MinMoveTick
        {
            get { return _MinMoveTick; }
            set { _MinMoveTick = value; RaisePropertyChanged("MinMoveTick"); }
        }
        /// <summary>
        /// 主动区域
        /// </summary>
        public double ActiveRegion
        {
            get { return _ActiveRegion; }
            set { _ActiveRegion = value; RaisePropertyChanged("ActiveRegion"); }
        }
        public Boolean IsUseStopLossTick
        {
            get { return _IsUseStopLossTick; }
            set { _IsUseStopLossTick = value; RaisePropertyChanged("IsUseStopLossTick"); }
        }
        public double StopLossTick
        {
            get { return _StopLossTick; }
            set { _StopLossTick = value; RaisePropertyChanged("StopLossTick"); }
        }
        /// <summary>
        /// 否使用时间刻度
        /// </summary>
        public Boolean IsUseTimeTick
        {
            get { return _IsUseTimeTick; }
            set { _IsUseTimeTick = value; RaisePropertyChanged("IsUseTimeTick"); }
        }
        public double TimeTick
        {
            get { return _TimeTick; }
            set { _TimeTick = value; RaisePropertyChanged("TimeTick"); }
        }
        /// <summary>
        /// 止损触发价
        /// </summary>
        public char StopPriceType
        {
            get { return _StopPriceType; }
            set { _StopPriceType = value; RaisePropertyChanged("StopPriceType"); }
        }
        public Boolean IsBaseSizeTrade
        {
            get { return _IsBaseSizeTrade; }
            set { _IsBaseSizeTrade = value; RaisePropertyChanged("IsBaseSizeTrade"); }
        }

        #endregion

        public UserCombLegModel Clone()
        {
            // MemberwiseClone copies every field as it stands, so the clone shares the
            // OrderCommand object with the original. The PropertyChanged backing field is copied
            // too, so the clone starts with the original's subscribers, and they receive the
            // clone's events with the clone as sender.
            return (UserCombLegModel)(this.MemberwiseClone());
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 触发属性改变的事件
        /// </summary>
        /// <param name="propertyName">属性名</param>
        public void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and nothing is raised. propertyName is passed
            // through unchecked.
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
