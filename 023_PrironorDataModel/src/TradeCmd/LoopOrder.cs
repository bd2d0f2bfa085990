/*
 * Bindable record for one looped combination entrust. It holds request and run bookkeeping
 * (RequestID, RunCmdID, RunDirection, RunTimes), the entrust fields such as code, direction,
 * price, amount, status, times and counter references, and the combination's legs and contract.
 * Every property raises PropertyChanged with its own name as a string literal. Most raise only
 * when the new value differs, while ReversePrice and TriggerTimes raise on every assignment. The
 * entrustLegInfo field starts null and, like combContract, raises no notification; nothing here
 * computes or validates values.
 */
using Prironor.DataModel.UserComb;
using System.Collections.Generic;
using System.ComponentModel;
using Prironor.DataModel.Common;

namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// Implements INotifyPropertyChanged directly rather than deriving from ObservableObject as
    /// ICmd does, so every notification goes through OnPropertyChanged below.
    /// </summary>
    public class LoopOrder : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the run bookkeeping properties. RunTimes starts at zero, and nothing
        /// in this class increments it.
        /// </summary>
        private int _requestID;
        private string _runCmdId;
        private char _runDirection;
        private int _runTimes;

        /// <summary>
        /// Holds subscribers such as WPF bindings and stays null until something subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 组合交易腿信息数组
        /// </summary>
        public List<CombEntrustLeg> entrustLegInfo;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; with no subscribers, setters
        /// just store the value. A null name, the default, is treated by WPF as all properties
        /// changed, but every caller here passes an explicit name.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        /// <summary>
        /// 本地交易命令标识
        /// </summary>
        public int RequestID
        {
            get { return _requestID; }
            set
            {
                // Guarded setters compare first, so assigning the current value raises nothing.
                if (value != _requestID)
                {
                    _requestID = value;
                    // The literal must match the property name exactly; a rename that misses this
                    // string leaves bindings to RequestID without updates.
                    OnPropertyChanged("RequestID");
                }
            }
        }

        /// <summary>
        /// 对行情起作用的主命令id
        /// </summary>
        public string RunCmdID
        {
            get { return _runCmdId; }
            set
            {
                // String != is a value comparison, so assigning an equal string from another
                // instance raises nothing.
                if (value != _runCmdId)
                {
                    _runCmdId = value;
                    OnPropertyChanged("RunCmdID");
                }
            }
        }

        /// <summary>
        /// 买卖类型
        /// </summary>
        public char RunDirection
        {
            get { return _runDirection; }
            set
            {
                if (value != _runDirection)
                {
                    _runDirection = value;
                    OnPropertyChanged("RunDirection");
                }
            }
        }

        /// <summary>
        /// 已执行次数
        /// </summary>
        public int RunTimes
        {
            get { return _runTimes; }
            set
            {
                if (value != _runTimes)
                {
                    _runTimes = value;
                    OnPropertyChanged("RunTimes");
                }
            }
        }

        /// <summary>
        /// 自定义编号，参见柜台接口文档
        /// </summary>
        private string entrustHandle;
        public string EntrustHandle
        {
            get { return entrustHandle; }
            set
            {
                if (value != entrustHandle)
                {
                    this.entrustHandle = value;
                    OnPropertyChanged("EntrustHandle");
                }
            }
        }

        /// <summary>
        /// 市场类别(0上海市场,1深圳市场)
        /// </summary>
        private string exchangeType;
        public string ExchangeType
        {
            get { return exchangeType; }
            set
            {
                if (value != exchangeType)
                {
                    this.exchangeType = value;
                    OnPropertyChanged("ExchangeType");
                }
            }
        }
        
        /// <summary>
        /// 证券代码
        /// </summary>
        private string entrustCode;
        public string EntrustCode
        {
            get { return entrustCode; }
            set
            {
                if (value != entrustCode)
                {
                    this.entrustCode = value;
                    OnPropertyChanged("EntrustCode");
                }
            }
        }

        /// <summary>
        /// 买卖方向
        /// 股票：见 枚举定义 *股票常用买卖方向*
        /// 期货：见 枚举定义 *期货常用委托买卖类型*
        /// </summary>
        private char entrustBs;
        public char EntrustBs
        {
            get { return entrustBs; }
            set
            {
                if (value != entrustBs)
                {
                    this.entrustBs = value;
                    OnPropertyChanged("EntrustBs");
                }
            }
        }

        /// <summary>
        /// 期货：开平标志
        /// </summary>
        private char futuresDirection;
        public char FuturesDirection
        {
            get { return futuresDirection; }
            set
            {
                if (value != futuresDirection)
                {
                    this.futuresDirection = value;
                    OnPropertyChanged("FuturesDirection");
                }
            }
        }

        /// <summary>
        /// 委托价格(股票：精确到3位小数,单位:元;基金:精确到4位小数,单位:元;期货:期货报价单位)
        /// </summary>
        private double entrustPrice;
        public double EntrustPrice
        {
            get { return entrustPrice; }
            set
            {
                // Doubles are compared with !=, and NaN never equals itself, so assigning NaN
                // raises a notification every time. Assigning 1.0 over 1.0 raises nothing.
                if (value != entrustPrice)
                {
                    this.entrustPrice = value;
                    OnPropertyChanged("EntrustPrice");
                }
            }
        }

        /// <summary>
        /// 委托数量(股票:股数;用正负表示方向;期货: 合约张数)
        /// </summary>
        private double entrustAmount;
        /// <summary>
        /// Stored as a double with no rounding or sign check; the sign is kept exactly as given.
        /// </summary>
        public double EntrustAmount
        {
            get { return entrustAmount; }
            set
            {
                if (value != entrustAmount)
                {
                    this.entrustAmount = value;
                    OnPropertyChanged("EntrustAmount");
                }
            }
        }

        /// <summary>
        /// 委托运行状态
        /// </summary>
        private CmdRunStatus runStatus;
        /// <summary>
        /// Before the first assignment RunStatus holds the enum's default value, and assigning that
        /// same value raises nothing.
        /// </summary>
        public CmdRunStatus RunStatus
        {
            get { return runStatus; }
            set
            {
                if (value != runStatus)
                {
                    this.runStatus = value;
                    OnPropertyChanged("RunStatus");
                }
            }
        }

        /// <summary>
        /// 委托日期(格式yyyymmdd)
        /// </summary>
        private int entrustDate;
        public int EntrustDate
        {
            get { return entrustDate; }
            set
            {
                if (value != entrustDate)
                {
                    this.entrustDate = value;
                    OnPropertyChanged("EntrustDate");
                }
            }
        }

        /// <summary>
        /// 委托时间(格式hhmmss)
        /// </summary>
        private int entrustTime;
        public int EntrustTime
        {
            get { return entrustTime; }
            set
            {
                if (value != entrustTime)
                {
                    this.entrustTime = value;
                    OnPropertyChanged("EntrustTime");
                }
            }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        private string errorMssage;
        /// <summary>
        /// The notification uses the property name ErrorMessage, not the backing field name
        /// errorMssage, because bindings look up the property.
        /// </summary>
        public string ErrorMessage
        {
            get { return errorMssage; }
            set
            {
                if (value != errorMssage)
                {
                    this.errorMssage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }
        }

        /// <summary>
        /// 由柜台发,委托的备注信息说明
        /// </summary>
        private string remark;
        public string Remark
        {
            get { return remark; }
            set
            {
                if (value != remark)
                {
                    this.remark = value;
                    OnPropertyChanged("Remark");
                }
            }
        }

        /// <summary>
        /// 由组合交易柜台返回，作为组合交易重要识别标示，关联委托
        /// </summary>
        private string combiNo;
        public string CombiNo
        {
            get { return combiNo; }
            set
            {
                if (value != combiNo)
                {
                    this.combiNo = value;
                    OnPropertyChanged("CombiNo");
                }
            }
        }

        /// <summary>
        /// 托管资产账号
        /// 客户提交托管资产账号，传入绑定受托账户
        /// </summary>
        private string prodAccount;
        public string ProdAccount
        {
            get { return prodAccount; }
            set
            {
                if (value != prodAccount)
                {
                    this.prodAccount = value;
                    OnPropertyChanged("ProdAccount");
                }
            }
        }

        /// <summary>
        /// 报价类型
        /// </summary>
        private string traderId;
        public string TraderId
        {
            get { return traderId; }
            set
            {
                if (value != traderId)
                {
                    this.traderId = value;
                    OnPropertyChanged("TraderId");
                }
            }
        }

        /// <summary>
        /// ReversePrice and TriggerTimes skip the equality check, so each assignment raises a
        /// notification even when the value is unchanged. Setting TriggerTimes from 2 to 2 still
        /// notifies.
        /// </summary>
        private double _reversePrice;
        /// <summary>
        /// 反向价格，止盈止损价格(最贵腿)
        /// </summary>
        public double ReversePrice
        {
            get
            {
                return _reversePrice;
            }
            set
            {
                _reversePrice = value;
                OnPropertyChanged("ReversePrice");
            }
        }

        /// <summary>
        /// TriggerTimes is only stored here; nothing in this class increments it.
        /// </summary>
        private int _triggerTimes;
        /// <summary>
        /// 止盈/止损触发次数
        /// </summary>
        public int TriggerTimes
        {
            get
            {
                return _triggerTimes;
            }
            set
            {
                _triggerTimes = value;
                OnPropertyChanged("TriggerTimes");
            }
        }

        /// <summary>
        /// 组合策略信息
        /// </summary>
        public UserCombContractModel combContract { get; set; }
    }
}
