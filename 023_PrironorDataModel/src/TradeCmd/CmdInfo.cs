/*
 * Holds one single-leg trade command as a bindable object. Every property setter stores the new
 * value and raises PropertyChanged only when that value differs from the stored one, so assigning
 * an equal value is silent. EntrustAmount and TradeAmount also recompute UnfilledAmount as their
 * difference truncated to int, and that change is announced before their own. Many backing fields
 * are public, and assigning them directly skips both the event and that recomputation. The trigger
 * and extra parameter buffers are plain fields: they raise no notification, and nothing here
 * checks that each length matches its array.
 */
using System.ComponentModel;

using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 单腿指令
    /// </summary>
    public class CmdInfo:INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name, and does nothing when no handler is
        /// attached. With the default null name, listeners that follow the INotifyPropertyChanged
        /// convention treat the event as a change to all properties.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool isServer;
        public bool IsServer
        {
            get { return isServer; }
            set
            {
                // This is the change guard that every setter in the class uses. Strings compare by
                // value here, so assigning a different string object with the same characters
                // raises nothing.
                if (value != isServer)
                {
                    isServer = value;
                    this.OnPropertyChanged("IsServer");
                }
            }
        }

        private string cmdId;
        public string CmdId
        {
            get { return cmdId; }
            set
            {
                if (value != cmdId)
                {
                    cmdId = value;
                    this.OnPropertyChanged("CmdId");
                }
            }
        }

        private string triggerID;
        public string TriggerID
        {
            get { return triggerID; }
            set
            {
                if (value != triggerID)
                {
                    triggerID = value;
                    this.OnPropertyChanged("TriggerID");
                }
            }
        }

        private string executeID;
        public string ExecuteID
        {
            get { return executeID; }
            set
            {
                if (value != executeID)
                {
                    executeID = value;
                    this.OnPropertyChanged("ExecuteID");
                }
            }
        }

        public string exchangeType;
        public string ExchangeType
        {
            get { return exchangeType; }
            set
            {
                if (value != exchangeType)
                {
                    exchangeType = value;
                    this.OnPropertyChanged("ExchangeType");
                }
            }
        }

        public string code;
        public string Code
        {
            get { return code; }
            set
            {
                if (value != code)
                {
                    code = value;
                    this.OnPropertyChanged("Code");
                }
            }
        }

        /// <summary>
        /// The char properties EntrustBs, HedgeType and EntrustKp hold '\0' until they are set, and
        /// this class enforces no set of allowed codes.
        /// </summary>
        public char entrustBs;
        public char EntrustBs
        {
            get { return entrustBs; }
            set
            {
                if (value != entrustBs)
                {
                    entrustBs = value;
                    this.OnPropertyChanged("EntrustBs");
                }
            }
        }

        private char hedgetype;
        public char HedgeType
        {
            get { return hedgetype; }
            set
            {
                if (value != hedgetype)
                {
                    hedgetype = value;
                    this.OnPropertyChanged("HedgeType");
                }
            }
        }

        private char entrustkp;
        public char EntrustKp
        {
            get { return entrustkp; }
            set
            {
                if (value != entrustkp)
                {
                    entrustkp = value;
                    this.OnPropertyChanged("EntrustKp");
                }
            }
        }

        /// <summary>
        /// For doubles the guard compares exactly, so 10.5 and 10.50000001 count as a change. NaN
        /// never equals itself, so assigning NaN raises the event on every assignment.
        /// </summary>
        public double entrustPrice;
        public double EntrustPrice
        {
            get { return entrustPrice; }
            set
            {
                if (value != entrustPrice)
                {
                    entrustPrice = value;
                    this.OnPropertyChanged("EntrustPrice");
                }
            }
        }

        public double entrustAmount;
        public double EntrustAmount
        {
            get { return entrustAmount; }
            set
            {
                if (value != entrustAmount)
                {
                    entrustAmount = value;
                    // Worked example: an entrustAmount of 10.7 with a tradeAmount of 3 gives 7.7,
                    // which the cast truncates to 7. A tradeAmount above the entrusted amount
                    // gives a negative result, e.g. 5 - 8 = -3. The assignment goes through the
                    // UnfilledAmount setter, so listeners see UnfilledAmount change before
                    // EntrustAmount.
                    this.UnfilledAmount = (int)(entrustAmount - tradeAmount);
                    this.OnPropertyChanged("EntrustAmount");
                }
            }
        }

        public CmdRunStatus runStatus;
        public CmdRunStatus RunStatus
        {
            get { return runStatus; }
            set
            {
                if (value != runStatus)
                {
                    runStatus = value;
                    this.OnPropertyChanged("RunStatus");
                }
            }
        }

        public StrategyStatus strategyStatus;
        public StrategyStatus StrategyStatus
        {
            get { return strategyStatus; }
            set
            {
                if (value != strategyStatus)
                {
                    strategyStatus = value;
                    this.OnPropertyChanged("StrategyStatus");
                }
            }
        }

        /// <summary>
        /// EntrustDate and EntrustTime are plain ints that default to 0, and nothing here checks or
        /// enforces their format.
        /// </summary>
        public int entrustDate;
        public int EntrustDate
        {
            get { return entrustDate; }
            set
            {
                if (value != entrustDate)
                {
                    entrustDate = value;
                    this.OnPropertyChanged("EntrustDate");
                }
            }
        }

        public int entrustTime;
        public int EntrustTime
        {
            get { return entrustTime; }
            set
            {
                if (value != entrustTime)
                {
                    entrustTime = value;
                    this.OnPropertyChanged("EntrustTime");
                }
            }
        }

        public string errorMssage;
        public string ErrorMessage
        {
            get { return errorMssage; }
            set
            {
                if (value != errorMssage)
                {
                    errorMssage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }
        }

        public int tradeAmount;
        public int TradeAmount
        {
            get { return tradeAmount; }
            set
            {
                if (value != tradeAmount)
                {
                    tradeAmount = value;
                    // This is the same recomputation as in EntrustAmount, using the current
                    // entrustAmount. Whichever of the two is set last decides the stored value:
                    // entrust 10, then trade 4, gives 6.
                    this.UnfilledAmount = (int)(entrustAmount - tradeAmount);
                    this.OnPropertyChanged("TradeAmount");
                }
            }
        }

        public double tradePrice;
        public double TradePrice
        {
            get { return tradePrice; }
            set
            {
                if (value != tradePrice)
                {
                    tradePrice = value;
                    this.OnPropertyChanged("TradePrice");
                }
            }
        }

        public int cancelAmount;
        public int CancelAmount
        {
            get { return cancelAmount; }
            set
            {
                if (value != cancelAmount)
                {
                    cancelAmount = value;
                    this.OnPropertyChanged("CancelAmount");
                }
            }
        }

        /// <summary>
        /// UnfilledAmount can also be set directly. It then keeps that value until EntrustAmount or
        /// TradeAmount next changes through its property.
        /// </summary>
        public int unfilledAmount;
        public int UnfilledAmount
        {
            get { return unfilledAmount; }
            set
            {
                if (value != unfilledAmount)
                {
                    unfilledAmount = value;
                    this.OnPropertyChanged("UnfilledAmount");
                }
            }
        }

        /// <summary>
        /// The length fields and the byte arrays are set independently. A length is not derived
        /// from its array, and an array may stay null while its length is nonzero.
        /// </summary>
        public int TriggerParamLen;
        public byte[] TriggerParam;
        public int ExtraParamLen;
        public byte[] ExtraParam;

        private string remark;
        public string Remark
        {
            get { return remark; }
            set
            {
                if (value != remark)
                {
                    remark = value;
                    this.OnPropertyChanged("Remark");
                }
            }
        }

        private int updateTime;
        public int UpdateTime
        {
            get { return updateTime; }
            set
            {
                if (value != updateTime)
                {
                    updateTime = value;
                    this.OnPropertyChanged("UpdateTime");
                }
            }
        }

        private string triggerInfo;
        public string TriggerInfo
        {
            get { return triggerInfo; }
            set
            {
                if (value != triggerInfo)
                {
                    triggerInfo = value;
                    this.OnPropertyChanged("TriggerInfo");
                }
            }
        }

        private string strategyInfo;
        public string StrategyInfo
        {
            get { return strategyInfo; }
            set
            {
                if (value != strategyInfo)
                {
                    strategyInfo = value;
                    this.OnPropertyChanged("StrategyInfo");
                }
            }
        }

        //新的委托价格
        public double newEntrustPrice;
        /// <summary>
        /// NewEntrustPrice and NewEntrustAmount are stored separately from EntrustPrice and
        /// EntrustAmount. Setting them changes neither original value nor UnfilledAmount.
        /// </summary>
        public double NewEntrustPrice
        {
            get { return newEntrustPrice; }
            set
            {
                if (value != newEntrustPrice)
                {
                    newEntrustPrice = value;
                    this.OnPropertyChanged("NewEntrustPrice");
                }
            }
        }

        //新的委托数量
        public double newEntrustAmount;
        public double NewEntrustAmount
        {
            get { return newEntrustAmount; }
            set
            {
                if (value != newEntrustAmount)
                {
                    newEntrustAmount = value;
                    this.OnPropertyChanged("NewEntrustAmount");
                }
            }
        }

        /// <summary>
        /// StrategyEntrustPrice is stored as a string, unlike the double EntrustPrice, and no
        /// conversion between the two happens in this class.
        /// </summary>
        private string _strategyEntrustPrice;
        /// <summary>
        /// 策略中用做成交信号的价格
        /// </summary>
        public string StrategyEntrustPrice
        {
            get { return _strategyEntrustPrice; }
            set
            {
                if (value != _strategyEntrustPrice)
                {
                    _strategyEntrustPrice = value;
                    this.OnPropertyChanged("StrategyEntrustPrice");
                }
            }
        }

        private string _triggeringConditions;
        /// <summary>
        /// 策略运行过程中，触发子指令成交的触发条件
        /// </summary>
        public string TriggeringConditions
        {
            get { return _triggeringConditions; }
            set
            {
                if (value != _triggeringConditions)
                {
                    _triggeringConditions = value;
                    this.OnPropertyChanged("TriggeringConditions");
                }
            }
        }
    }
}
