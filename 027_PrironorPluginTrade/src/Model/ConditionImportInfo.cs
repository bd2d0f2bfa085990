/*
 * Defines the column identifiers for importing condition orders, a converter that builds
 * close-position labels from an option position, and the row model for one imported condition
 * order. The converter reads a divisor from the binding parameter and formats a resource string
 * with either a fraction label or a computed amount. Rows start selected with a result flag of 0.
 * Selection, the result flag, condition type, trigger expression, trigger value and trigger time
 * raise change notifications, while the other columns are plain string properties.
 */
using System;
using Prironor.DataModel.Common;
using Prironor.DataModel;
using Prironor.DataModel.Rsponse;
using HSUCF.WPF.Core;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 条件单导入列标识
    /// </summary>
    class ConditionExcelColumnID
    {
        /// <summary>
        /// 资产账户
        /// </summary>
        public const string FundAccount = "FundAccount";
        /// <summary>
        /// 合约代码
        /// </summary>
        public const string Contract = "ContractCode";
        /// <summary>
        /// 买卖方向
        /// </summary>
        public const string Bs = "Bs";
        /// <summary>
        /// 期货开平方向
        /// </summary>
        public const string FutuDirection = "Direction";
        /// <summary>
        /// 成交类型
        /// </summary>
        public const string Weavetype = "Weavetype";
        /// <summary>
        /// 投机套保
        /// </summary>
        public const string Hedge = "Hedge";
        /// <summary>
        /// 委托价格
        /// </summary>
        public const string EntrustPrice = "EntrustPrice";
        /// <summary>
        /// 允许点差
        /// </summary>
        public const string OverTick = "OverTick";
        /// <summary>
        /// 委托数量
        /// </summary>
        public const string EntrustAmount = "EntrustAmount";
        /// <summary>
        /// 条件单类型
        /// </summary>
        public const string CoditionType = "CoditionType";
        /// <summary>
        /// 最新价触发条件
        /// </summary>
        public const string LastExpress = "LastExpress";
        /// <summary>
        /// 最新价触发表达式
        /// </summary>
        public const string LastExpressEx = "LastExpressEx";
        /// <summary>
        /// 触发时间
        /// </summary>
        public const string TriggerTime = "TriggerTime";
        /// <summary>
        /// 加价条件
        /// </summary>
        public const string AddPriceExpress = "AddPriceExpress";
        /// <summary>
        /// 加价表达式
        /// </summary>
        public const string AddPriceEx = "AddPriceEx";
        /// <summary>
        /// 止损属性
        /// </summary>
        public const string StopLossType = "StopLossType";
        /// <summary>
        /// 级别盈利价
        /// </summary>
        public const string LProfitPrice = "LProfitPrice";
        /// <summary>
        /// 级别亏损价
        /// </summary>
        public const string LLossPrice = "LLossPrice";
        /// <summary>
        /// 时间类型
        /// </summary>
        public const string TimeType = "TimeType";
    }

    /// <summary>
    /// Turns an option position plus a divisor, taken from the converter parameter, into a close
    /// label.
    /// </summary>
    public class OptionDropConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Both strings are loaded from resources once per converter instance; strCloseSopt is used
        /// as a format string with one placeholder.
        /// </summary>
        string strCloseSopt = Prironor.Common.Utilities.ResourceUtility.LoadString("strCloseSopt");
        string strCloseAll = Prironor.Common.Utilities.ResourceUtility.LoadString("strCloseAll");

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A parameter that does not parse as an int falls back to 1.
            int number = 1;
            if (!int.TryParse(parameter.ToString(), out number))
            {
                number = 1;
            }

            OptionPositionInfo optionPositionInfo = value as OptionPositionInfo;
            // EnableAmount is read only when value is an OptionPositionInfo; any other value
            // counts as 0.
            int count = value is OptionPositionInfo ? ((OptionPositionInfo)value).EnableAmount : 0;

            // With no position, or nothing closable, the label shows the fraction itself: 3 gives
            // "1/3", 2 gives "1/2", 1 gives the close-all text, and any other divisor returns
            // value unchanged.
            if (optionPositionInfo == null || count == 0)
            {
                if (number == 3)
                {
                    return string.Format(strCloseSopt, "1/3");
                }
                else if (number == 2)
                {
                    return string.Format(strCloseSopt, "1/2");
                }
                else if (number == 1)
                {
                    return strCloseAll;
                }
            }
            else
            {
                int realValue = count;

                // Integer division rounds down: 7 closable with divisor 3 gives 2, and 2 with
                // divisor 3 gives 0, which the next step raises to 1.
                int result = realValue / number;

                //  0/3 返回1
                if (realValue > 0 && result == 0)
                    result = 1;

                // A divisor of 1 here still uses strCloseSopt with the full amount, not the
                // close-all text.
                return string.Format(strCloseSopt, result);
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion is one-way; binding back always throws.
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// One row of a condition-order import, with every column held as a string.
    /// </summary>
    public class ConditionImportInfo : HSUCF.WPF.Core.ObservableObject
    {
        /// <summary>
        /// isSelect and isFalse are plain fields whose properties notify bindings only when the
        /// value actually changes.
        /// </summary>
        private bool isSelect;
        private int isFalse; //下单填充成功标识,1成功,0失败        

        public ConditionImportInfo()
        {
            this.IsSelect = true;
            this.IsFalse = 0;
        }

        public bool IsSelect
        {
            get
            {
                return this.isSelect;
            }
            set
            {
                if (this.isSelect != value)
                {
                    this.isSelect = value;
                    this.RaisePropertyChanged("IsSelect");
                }
            }
        }

        public int IsFalse
        {
            get
            {
                return this.isFalse;
            }
            set
            {
                if (this.isFalse != value)
                {
                    this.isFalse = value;
                    this.RaisePropertyChanged("IsFalse");
                }
            }
        }

        /// <summary>
        /// These columns are auto-properties without change notification, so changing them after
        /// binding does not refresh a view.
        /// </summary>
        public string FundAccount { get; set; }
        public string ContractCode { get; set; }
        public string EntrustBs { get; set; }
        public string EntrustKp { get; set; }
        public string WeaveType { get; set; }
        public string HedgeType { get; set; }
        public string EntrustPrice { get; set; }
        public string EntrustAmount { get; set; }

        /// <summary>
        /// Private auto-property used as the backing store for CoditionType; the same pattern backs
        /// LastPriceEx, LastExpress and TriggerTime.
        /// </summary>
        private string coditiontype
        {
            get;
            set;
        }
        /// <summary>
        /// 条件单类型
        /// </summary>
        public string CoditionType
        {
            get { return coditiontype; }
            set
            {
                // Notification fires only on a real change, so assigning the same text is silent.
                if (coditiontype != value)
                {
                    coditiontype = value;
                    this.RaisePropertyChanged("CoditionType");
                }
            }
        }
        private string lastpriceEx
        {
            get;
            set;
        }
        /// <summary>
        /// 最新价触发表达式 （由 <  >  = 组成）
        /// </summary>
        public string LastPriceEx
        {
            get { return lastpriceEx; }
            set
            {
                if (lastpriceEx != value)
                {
                    lastpriceEx = value;
                    this.RaisePropertyChanged("LastPriceEx");
                }
            }
        }

        private string lastexpress
        {
            get;
            set;
        }
        /// <summary>
        /// 最新价触发条件 （数字）
        /// </summary>
        public string LastExpress
        {
            get { return lastexpress; }
            set
            {
                if (lastexpress != value)
                {
                    lastexpress = value;
                    this.RaisePropertyChanged("LastExpress");
                }
            }
        }
        private string triggertime
        {
            get;
            set;
        }
        /// <summary>
        /// 触发时间
        /// </summary>
        public string TriggerTime
        {
            get { return triggertime; }
            set
            {
                if (triggertime != value)
                {
                    triggertime = value;
                    this.RaisePropertyChanged("TriggerTime");
                }
            }
        }
        /// <summary>
        /// From OverTick onward the properties again have no change notification.
        /// </summary>
        public string OverTick { get; set; }
        /// <summary>
        /// 追加条件
        /// </summary>
        public string AddPriceExpress { get; set; }
        /// <summary>
        /// 追价表达式
        /// </summary>
        public string AddPriceEx { get; set; }
        /// <summary>
        /// 止损属性
        /// </summary>
        public string StopLossType { get; set; }
        /// <summary>
        /// 级别盈亏价
        /// </summary>
        public string LProfitPrice { get; set; }
        public string LLossPrice { get; set; }
        public string TimeType { get; set; }
    }
}
