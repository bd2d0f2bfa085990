/*
 * Holds the state of one condition-order or price-monitor entry for a WPF view: the code and its
 * quote snapshot, trigger operators and prices, side and open/close chars, entrust price text and
 * lot count, stop-loss prices, account routing fields and flags for composite conditions. Most
 * properties store a backing field and then raise PropertyChanged under their own name, so bound
 * controls refresh. Auto-properties such as BookType, UpdateTime, LastExpress, GenerateData,
 * CodeType, IsSelected and the account fields raise nothing, so changing them after binding leaves
 * views stale. The two constructors fill very different sets of fields.
 */
using System;
using System.Windows;
using System.ComponentModel;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.DataModel.Common
{
    public class ConditionInfo : INotifyPropertyChanged
    {
        CoditionType cdtype;
        ConditionStatu cdstatu;
        string code;

        RspQryHQSnapshot selectedCode;

        /// <summary>
        /// 交易所名称信息
        /// </summary>
        string exchangeType;
        /// <summary>
        /// 最新价
        /// </summary>
        double lastpriceex;
        /// <summary>
        /// 条件触发时间
        /// </summary>
        DateTime triggertime;
        /// <summary>
        /// 委托时间
        /// </summary>
        DateTime entrusttime;

        bool _isOverTickAdded;

        int _overTick;

        char _entrustBs;

        char entrustkp;

        string entrustpx;

        int _entrustAmount;
        /// <summary>
        /// 时间类型
        /// </summary>
        TimeType ttype;

        /// <summary>
        /// 附加价格
        /// </summary>
        double addpxex;

        StopLossType sltype;

        /// <summary>
        /// 止盈价
        /// </summary>
        double lprofitprice;
        /// <summary>
        /// 止损价
        /// </summary>
        double llossprice;

        /// <summary>
        /// 委托号
        /// </summary>
        int entrustno;

        /// <summary>
        /// 增加步长
        /// </summary>
        double stepprice;
        /// <summary>
        /// 初始位置
        /// </summary>
        double buspx;

        string message;

        /// <summary>
        /// 是否移仓换月
        /// </summary>
        bool _isComboShift;

        /// <summary>
        /// The BooksType constructor relies on this initializer alone. The parameterless one sets
        /// the same value again through the setter.
        /// </summary>
        Visibility _shiftVisibility = Visibility.Collapsed;

        /// <summary>
        /// Public fields with no notification. Nothing in this class keeps ExtraParamLen equal to
        /// ExtraParam.Length; they start as 0 and null.
        /// </summary>
        public int ExtraParamLen;
        public byte[] ExtraParam;
        /// <summary>
        /// Row ticked in the condition-order grid.
        /// </summary>
        public bool IsSelected { get; set; }

        //复合追价条件单后取消状态增加增加多或判断
        bool _isCondition;

        char _HedgeType;
        char _Weavetype;

        /// <summary>
        /// This initializer is the only value HEBusType gets under the BooksType constructor, which
        /// never sets it.
        /// </summary>
        HedgeModelType _HEBusType = HedgeModelType.None;

        int isFalse;

        bool _TimeTriggerFlag;

        /// <summary>
        /// Assigns through the public setters, so each default passes through the same code as a
        /// later edit, including the zero check in StepPrice. No subscriber can exist yet, so these
        /// notifications reach nobody.
        /// </summary>
        public ConditionInfo()
        {
            CDType = CoditionType.PriceEntrust;
            SLType = StopLossType.None;
            timetype = TimeType.Today;
            EntrustBs = '1';
            EntrustKp = '1';
            // Needs a running WPF Application whose resources hold this key. Application.Current
            // is null outside one, and FindResource throws when the key is missing, so this
            // constructor fails in a process without that setup.
            EntrustPrice = Application.Current.FindResource("strArbOpponetPrice").ToString();
            // Both operators are kept as plain strings, and nothing in this class checks their
            // content.
            LastExpress = ">";
            AddPriceExpress = "<";
            // No range check exists on EntrustAmount, so zero or negative lot counts are accepted
            // here and later.
            EntrustAmount = 1;
            BookType = BooksType.condition;
            // UpdateTime is set before ConditionID because the ID is built from it. TriggerTime
            // and GenerateData read the clock again, so near midnight GenerateData can name a
            // later day than UpdateTime.
            UpdateTime = DateTime.Now;
            TriggerTime = DateTime.Now;
            EntrustTime = DateTime.MinValue;
            StepPrice = 1;
            // The ID is "CE" plus 17 digits (4 year, 2 month, 2 day, 2 hour, 2 minute, 2 second, 3
            // millisecond), 19 characters in all. Two instances built within the same millisecond
            // get the same ID.
            ConditionID = "CE" + UpdateTime.ToString("yyyyMMddHHmmssfff");
            // The eight-digit yyyyMMdd text is parsed to an int. Its largest possible value,
            // 99991231, is far below int.MaxValue, so the parse cannot overflow.
            GenerateData = int.Parse(DateTime.Now.ToString("yyyyMMdd"));

            BrokerID = string.Empty;
            FundAccount = string.Empty;
            // '\x0' is also a char field's default, so this only makes the starting value
            // explicit.
            AccessPlatType = '\x0';
            ProdAccount = string.Empty;
            CombiNo = string.Empty;
            IsComboShift = false;
            ShiftVisibility = Visibility.Collapsed;
            HedgeType = '0';
            HEBusType = HedgeModelType.None;
            Weavetype = '0';
            IsFalse = 0;
        }

        /// <summary>
        /// Does not chain to the parameterless constructor. For PriceMonitor it sets only BookType,
        /// timetype, CDStatu, GenerateData and ConditionID. For any other value it sets nothing:
        /// BookType keeps its enum default rather than the argument, strings stay null and
        /// UpdateTime stays DateTime.MinValue. The StepPrice backing field also stays 0, because
        /// the setter that turns 0 into 1 never runs. No resource lookup is made.
        /// </summary>
        public ConditionInfo(BooksType booksType)
        {
            if (booksType == BooksType.PriceMonitor)
            {
                BookType = BooksType.PriceMonitor;
                timetype = TimeType.Today;
                // Only this constructor sets CDStatu; the parameterless one leaves it at the enum
                // default.
                CDStatu = ConditionStatu.Creat;
                GenerateData = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
                // Reads DateTime.Now afresh because this constructor leaves UpdateTime unset. The
                // ID format matches the other constructor.
                ConditionID = "CE" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
            }
        }

        /// <summary>
        /// 条件单ID(客户端自身控制生成:date+time)
        /// </summary>
        public string ConditionID { get; set; }
        /// <summary>
        /// 委托单ID
        /// </summary>
        public string ConditionOrderRef { get; set; }
        /// <summary>
        /// 条件单类型
        /// </summary>
        public CoditionType CDType
        {
            get { return cdtype; }
            set { cdtype = value; OnPropertyChanged("CDType"); }
        }
        /// <summary>
        /// 簿记表类型
        /// </summary>
        public BooksType BookType { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// 条件单状态
        /// </summary>
        public ConditionStatu CDStatu
        {
            get { return cdstatu; }
            set { cdstatu = value; OnPropertyChanged("CDStatu"); }
        }
        /// <summary>
        /// 合约名称
        /// </summary>
        public string EntrustCode
        {
            get { return code; }
            set
            {
                code = value; OnPropertyChanged("EntrustCode");
            }
        }



        /// <summary>
        /// 合约行情完整信息
        /// </summary>
        public RspQryHQSnapshot SelectedCode
        {
            get { return selectedCode; }
            set
            {
                selectedCode = value;
                OnPropertyChanged("SelectedCode");
            }
        }
        /// <summary>
        /// 交易所名称信息
        /// </summary>
        public string ExchangeType
        {
            get { return exchangeType; }
            set { exchangeType = value; OnPropertyChanged("ExchangeType"); }
        }

        /// <summary>
        /// 最新价
        /// </summary>
        public double LastPriceEx
        {
            get { return lastpriceex; }
            set { lastpriceex = value; OnPropertyChanged("LastPriceEx"); }
        }
        /// <summary>
        /// 操作符 >或者<
        /// </summary>
        public string LastExpress { get; set; }


        /// <summary>
        /// 条件触发时间
        /// </summary>
        public DateTime TriggerTime
        {
            get { return triggertime; }
            set { triggertime = value; OnPropertyChanged("TriggerTime"); }
        }
        /// <summary>
        /// 委托时间
        /// </summary>
        public DateTime EntrustTime
        {
            get { return entrusttime; }
            set { entrusttime = value; OnPropertyChanged("EntrustTime"); }
        }

        /// <summary>
        /// 是否已经加过跳了，策略完成时间不能早于行情更新时间
        /// </summary>
        public bool IsOverTickAdded
        {
            get { return _isOverTickAdded; }
            set { _isOverTickAdded = value; OnPropertyChanged("IsOverTickAdded"); }
        }

        public int OverTick
        {
            get { return _overTick; }
            set { _overTick = value; OnPropertyChanged("OverTick"); }
        }

        /// <summary>
        /// Filled with the yyyyMMdd int by both constructors, and raises no notification.
        /// </summary>
        public int GenerateData { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs
        {
            get { return _entrustBs; }
            set { _entrustBs = value; OnPropertyChanged("EntrustBs"); }
        }
        /// <summary>
        /// 开平
        /// </summary>
        public char EntrustKp
        {
            get { return entrustkp; }
            set { entrustkp = value; OnPropertyChanged("EntrustKp"); }
        }

        /// <summary>
        /// 委托价格
        /// </summary>
        public string EntrustPrice
        {
            get { return entrustpx; }
            set { entrustpx = value; OnPropertyChanged("EntrustPrice"); }
        }
        /// <summary>
        /// 委托手数
        /// </summary>
        public int EntrustAmount
        {
            get { return _entrustAmount; }
            set { _entrustAmount = value; OnPropertyChanged("EntrustAmount"); }
        }
        /// <summary>
        /// 时间类型
        /// </summary>
        public TimeType timetype
        {
            get { return ttype; }
            // The raised name is the lower-case property name exactly, which is what listeners
            // such as WPF bindings compare against.
            set { ttype = value; OnPropertyChanged("timetype"); }
        }

        #region 系数配置
        /// <summary>
        /// 是否带附加路径
        /// </summary>
        public bool IsAdditional { get; set; }
        /// <summary>
        /// 附加价格路径操作符
        /// </summary>
        public string AddPriceExpress { get; set; }
        /// <summary>
        /// 附加路径的价格
        /// </summary>
        public double AddPriceEx
        {
            get { return addpxex; }
            set { addpxex = value; OnPropertyChanged("AddPriceEx"); }
        }

        #endregion

        #region 止损设置

        /// <summary>
        /// 止损类型
        /// </summary>
        public StopLossType SLType
        {
            get { return sltype; }
            set { sltype = value; OnPropertyChanged("SLType"); }
        }
        /// <summary>
        /// 止盈价
        /// </summary>
        public double LProfitPrice
        {
            get { return lprofitprice; }
            set { lprofitprice = value; OnPropertyChanged("LProfitPrice"); }
        }
        /// <summary>
        /// 止损价
        /// </summary>
        public double LLossPrice
        {
            get { return llossprice; }
            set { llossprice = value; OnPropertyChanged("LLossPrice"); }
        }
        #endregion

        /// <summary>
        /// 委托号
        /// </summary>
        public int EntrustNo
        {
            get { return entrustno; }
            set { entrustno = value; OnPropertyChanged("EntrustNo"); }
        }

        /// <summary>
        /// 增加步长
        /// </summary>
        public double StepPrice
        {
            get { return stepprice; }
            // Exactly 0 is replaced by 1, so a step set through here never reads back as zero.
            // Setting 0 stores 1, and setting 0.2 stores 0.2. Negative and NaN values pass through
            // unchanged, and the notification fires in both branches.
            set { if (value == 0) { stepprice = 1; } else { stepprice = value; } OnPropertyChanged("StepPrice"); }
        }
        /// <summary>
        /// 合约类型
        /// </summary>
        public string CodeType { get; set; }
        /// <summary>
        /// 初始位置
        /// </summary>
        public double BusinessPrice
        {
            get { return buspx; }
            set { buspx = value; OnPropertyChanged("BusinessPrice"); }
        }

        /// <summary>
        /// 是否发生错误
        /// </summary>
        public string Message
        {
            get { return message; }
            set { message = value; OnPropertyChanged("Message"); }
        }
        /// <summary>
        /// 展示是否时移仓换月报单
        /// </summary>
        public Visibility ShiftVisibility
        {
            get { return _shiftVisibility; }
            set
            {
                _shiftVisibility = value; OnPropertyChanged("ShiftVisibility");
            }
        }
        /// <summary>
        /// 是否移仓换月
        /// </summary>
        public bool IsComboShift
        {
            // IsComboShift and ShiftVisibility are independent; nothing here updates one when the
            // other changes.
            get { return _isComboShift; }
            set { _isComboShift = value; OnPropertyChanged("IsComboShift"); }
        }
        /// <summary>
        /// 期货条件单避免近月合约在仓的情况下意外操作导致保证金不足的情况
        /// </summary>
        public HedgeModelType HEBusType
        {
            get { return _HEBusType; }
            set { _HEBusType = value; OnPropertyChanged("HEBusType"); }
        }



        /// <summary>
        /// 期货组合代报单(套利组合号)
        /// </summary>
        public string TraderID { get; set; }

        /// <summary>
        /// 经纪公司代码
        /// </summary>
        public string BrokerID { get; set; }

        /// <summary>
        /// 资金账号(fundAccount)
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 接入平台类型
        /// </summary>
        public char AccessPlatType { get; set; }

        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        /// 租
        /// </summary>
        public string CombiNo { get; set; }


        /// <summary>
        /// 复合条件单取消状态条件下改为多或用IsFalse
        /// </summary>
        public bool IsCondition
        {
            get { return _isCondition; }
            set { _isCondition = value; OnPropertyChanged("IsCondition"); }
        }

        /// <summary>
        /// 投保标志Hedge_YES
        /// </summary>
        public char HedgeType
        {
            get { return _HedgeType; }
            set { _HedgeType = value; OnPropertyChanged("HedgeType"); }
        }

        public char Weavetype
        {
            get { return _Weavetype; }
            set { _Weavetype = value; OnPropertyChanged("Weavetype"); }
        }
        /// <summary>
        /// 用于复合条件单比较条件是否被触发
        /// </summary>
        public int IsFalse
        {
            get { return isFalse; }
            set
            {
                // Unlike most setters here, this one notifies only when the value actually
                // changes, so reassigning the current value fires nothing. TimeTriggerFlag below
                // follows the same rule.
                if (isFalse != value)
                {
                    isFalse = value;
                    OnPropertyChanged("IsFalse");
                }
            }
        }

        /// <summary>
        /// 判断该复合条件单条件的属性为带时间条件不重开
        /// </summary>
        public bool TimeTriggerFlag
        {
            get { return _TimeTriggerFlag; }
            set
            {
                if (_TimeTriggerFlag != value)
                {
                    _TimeTriggerFlag = value;
                    OnPropertyChanged("TimeTriggerFlag");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local first, so a listener removed on another thread between
        /// the check and the call cannot cause a NullReferenceException.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
