/*
 * Models an order on a combination contract. UserCombEntrust holds the whole order with its legs
 * and contract model, and CombEntrustLeg holds one leg's settings as observable properties. Leg
 * setters compare the new value and raise PropertyChanged only on a change, except Direction and
 * ProductID, which are plain auto-properties. SetCombLegBS derives a leg's buy/sell code from the
 * combination's, and Clone copies a leg.
 */
using Prironor.DataModel.Common;
using System.Collections.Generic;
using System.ComponentModel;

namespace Prironor.DataModel.UserComb
{
    public class UserCombEntrust
    {
        /// <summary>
        /// These are public fields, unlike the auto-properties below. The list and the contract
        /// model are held by reference, and nothing in this class creates the list.
        /// </summary>
        public List<CombEntrustLeg> entrustLegInfo;
        public UserCombContractModel combContract;
        public bool IsCmdServer { get; set; }
        /// <summary>
        /// 委托合约号
        /// </summary>
        public string EntrustCode { get; set; }

        /// <summary>
        /// 委托交易市场
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// (字段 ：2027003 )买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// (字段 ：2028003 )委托量 
        /// </summary>
        public double EntrustAmount { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 策略号
        /// </summary>
        public string StrategyNo { get; set; }

        /// <summary>
        /// 产品号
        /// </summary>
        public string ProductNo { get; set; }

        /// <summary>
        /// 交易员
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
    }

    public class CombEntrustLeg : INotifyPropertyChanged
    {
        /// <summary>
        /// Changing Direction raises no notification and does not recompute EntrustBS, so call
        /// SetCombLegBS again afterwards. Only '1' counts as same-direction; any other value is
        /// treated as reverse.
        /// </summary>
        public char Direction { get; set; } = '1';//1：同向 2：反向

        private string _code;
        /// <summary>
        /// 委托证券代码
        /// </summary>
        public string Code
        {
            get { return _code; }
            set
            {
                // 如果值未改变则不需要重复触发通知
                if (_code == value) return;

                // The field is written before the event fires, so handlers read the new Code.
                _code = value;
                // 标记对应属性有更改
                OnPropertyChanged("Code");
            }
        }

        private string _exchangeType;
        /// <summary>
        /// 委托交易市场
        /// </summary>
        public string ExchangeType
        {
            get { return _exchangeType; }
            set
            {
                if (_exchangeType != value)
                {
                    _exchangeType = value;
                    OnPropertyChanged("ExchangeType");
                }
            }
        }

        /// <summary>
        /// 证券品种代码
        /// </summary>
        public string ProductID { get; set; }

        private char _entrustBS;
        /// <summary>
        /// (字段 ：2027003 )买卖方向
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
                    // 标记对应属性有更改
                    OnPropertyChanged("EntrustBS");
                }
            }
        }

        private UserBase _account;
        /// <summary>
        /// 当前交易账户
        /// </summary>
        public UserBase Account
        {
            get
            {
                return _account;
            }
            set
            {
                if (_account != value)
                {
                    _account = value;
                    // 标记对应属性有更改
                    OnPropertyChanged("Account");
                }
            }
        }

        private char _hedge;
        /// <summary>
        /// 投机套保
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
                    // 标记对应属性有更改
                    OnPropertyChanged("Hedge");
                }
            }
        }

        private char _kpFlag;
        /// <summary>
        /// 开平标志
        /// </summary>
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
                    // 标记对应属性有更改
                    OnPropertyChanged("KpFlag");
                }
            }
        }

        private int _mode;
        /// <summary>
        /// 报单模式 默认0:被动 1:主动
        /// </summary>
        public int Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                if (_mode != value)
                {
                    _mode = value;
                    // 标记对应属性有更改
                    OnPropertyChanged("Mode");
                }
            }
        }

        private double _BaseSize;
        /// <summary>
        /// 基准规模
        /// </summary>
        public double BaseSize
        {
            get { return _BaseSize; }
            set
            {
                // Doubles compare by value: setting BaseSize to 1.0 over 1.0 raises nothing, while
                // NaN raises on every assignment.
                if (_BaseSize != value)
                {
                    _BaseSize = value;
                    // 标记对应属性有更改
                    OnPropertyChanged("BaseSize");
                }
            }
        }

        private double _ToleranceTick;
        /// <summary>
        /// 容忍跳数
        /// </summary>
        public double ToleranceTick
        {
            get { return _ToleranceTick; }
            set
            {
                if (_ToleranceTick != value)
                {
                    _ToleranceTick = value;
                    // 标记对应属性有更改
                    OnPropertyChanged("ToleranceTick");
                }
            }
        }

        /// <summary>
        /// 属性变更事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs synchronously on the caller's thread and does nothing when there are no
        /// subscribers.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public CombEntrustLeg Clone()
        {
            // Makes a shallow copy. Account and other references are shared with the original, and
            // the PropertyChanged delegate is copied too, so handlers subscribed to the original
            // also receive the clone's notifications.
            return (CombEntrustLeg)MemberwiseClone();
        }


        /// <summary>
        /// Same direction copies the combination's code. Reverse flips it: '1' becomes '2' and
        /// every other code becomes '1', so a combination sell '2' on a reverse leg gives buy '1'.
        /// The write goes through EntrustBS, so a change raises PropertyChanged.
        /// </summary>
        public void SetCombLegBS(char combBS)
        {
            if (this.Direction == '1')
            {
                this.EntrustBS = combBS;
            }
            else
            {
                if (combBS == '1')
                {
                    this.EntrustBS = '2';
                }
                else
                {
                    this.EntrustBS = '1';
                }
            }
        }
    }
}
