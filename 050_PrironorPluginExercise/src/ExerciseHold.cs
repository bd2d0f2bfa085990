/*
 * Represents one option position row offered for exercise. Descriptive fields such as exchange,
 * contract, underlying, hedge type, strike and unit are plain auto-properties. The quantity,
 * selection, input-state and account fields raise PropertyChanged through OnSetChanged so bound
 * views refresh. HoldAmount, EnableAmount, RealEnableAmount and FundAccount raise the event only
 * when the value differs, while NetAmount, Checked and InValue raise it on every assignment. The
 * two backup properties raise nothing, so they can change without any bound view reacting.
 */
using System.ComponentModel;

namespace Prironor.Plugin.Exercise
{
    /// <summary>
    /// 行权持仓实体
    /// </summary>
    public class ExerciseHold : INotifyPropertyChanged
    {
        /// <summary>
        /// 交易所
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string EntrustCode { get; set; }

        /// <summary>
        /// 合约名称
        /// </summary>
        public string CodeName { get; set; }

        /// <summary>
        /// 权利义务类型
        /// </summary>
        public char OptionType { get; set; }

        /// <summary>
        /// 标的代码
        /// </summary>
        public string UnderlyingCode { get; set; }

        /// <summary>
        /// 对冲类型
        /// 0 无效
        /// 1 投机
        /// 2 套期保值
        /// 3 券商库存
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 行权使价格
        /// </summary>
        public double ExercisePrice { get; set; }

        /// <summary>
        /// 合约单位
        /// </summary>
        public double ContractUnit { get; set; }

        /// <summary>
        /// Backing field; assigning it directly instead of through HoldAmount raises no event.
        /// </summary>
        private int _HoldAmount;
        /// <summary>
        /// 持仓数量
        /// </summary>
        public int HoldAmount
        {
            get { return this._HoldAmount; }
            set
            {
                // This is the equality guard. Assigning 100 when the amount is already 100 leaves
                // the field untouched and raises no event.
                if (this._HoldAmount != value)
                {
                    this._HoldAmount = value;
                    this.OnSetChanged("HoldAmount");
                }
            }
        }

        private int _EnableAmount;
        /// <summary>
        /// 可用数量
        /// </summary>
        public int EnableAmount
        {
            get { return this._EnableAmount; }
            set
            {
                if (this._EnableAmount != value)
                {
                    this._EnableAmount = value;
                    this.OnSetChanged("EnableAmount");
                }
            }
        }

        private int _NetAmount;
        /// <summary> 
        /// 净行权数量
        /// </summary>
        public int NetAmount
        {
            get { return this._NetAmount; }
            set
            {
                // There is no equality guard here, so setting NetAmount to its current value still
                // notifies listeners.
                this._NetAmount = value;
                this.OnSetChanged("NetAmount");
            }
        }

        /// <summary>
        /// 净行权数量备份,内部使用，集中发出修改数量
        /// </summary>
        public int NetAmountBak { get; set; }

        /// <summary>
        /// 可用数量备份
        /// </summary>
        public int EnableAmountBak { get; set; }
        
        /// <summary>
        /// Backing field for Checked; the setter below notifies unconditionally.
        /// </summary>
        private bool _Checked;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool Checked
        {
            get { return this._Checked; }
            set
            {
                this._Checked = value;
                this.OnSetChanged("Checked");
            }
        }

        private char _InValue;
        /// <summary>
        /// 录入状态IN_VALUE
        /// </summary>
        public char InValue
        {
            get { return this._InValue; }
            set
            {
                // Like Checked, this setter notifies on every assignment, even when the character
                // is unchanged.
                this._InValue = value;
                this.OnSetChanged("InValue");
            }
        }

        private int _RealEnableAmount;

        /// <summary>
        /// 实际可用行权数量
        /// </summary>
        public int RealEnableAmount
        {
            get { return this._RealEnableAmount; }
            set
            {
                // Guarded like HoldAmount; only an actual change of the real exercisable quantity
                // reaches listeners.
                if (this._RealEnableAmount != value)
                {
                    this._RealEnableAmount = value;
                    this.OnSetChanged("RealEnableAmount");
                }
            }
        }

        private string _FundAccount;

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount
        {
            get { return this._FundAccount; }
            set
            {
                // C# string != compares contents, so an equal string from another instance raises
                // nothing. A switch between null and a non-null value counts as a change.
                if (this._FundAccount != value)
                {
                    this._FundAccount = value;
                    this.OnSetChanged("FundAccount");
                }
            }
        }

        /// <summary>
        /// Subscribers, such as data bindings, receive the property name string passed by each
        /// notifying setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 输出数据变化消息
        /// </summary>
        private void OnSetChanged(string filed)
        {
            // With no subscriber the event is null and nothing is raised. The name argument must
            // match the property name exactly for a binding to pick it up.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(filed));
        }
    }
}
