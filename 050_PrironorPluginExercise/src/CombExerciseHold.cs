/*
 * Holds one combined-exercise position row built from two contracts, with an exchange and a net
 * exercise quantity. Only EnableAmount and Checked raise PropertyChanged, through OnSetChanged, so
 * a bound view refreshes for those two fields but not for the plain auto-properties. Neither
 * setter compares the new value with the old one.
 */
using System.ComponentModel;

namespace Prironor.Plugin.Exercise
{
    /// <summary>
    /// 组合行权持仓实体
    /// </summary>
    public class CombExerciseHold : INotifyPropertyChanged
    {
        /// <summary>
        /// 交易所
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 合约代码1
        /// </summary>
        public string EntrustCode1 { get; set; }

        /// <summary>
        /// 合约名称1
        /// </summary>
        public string CodeName1 { get; set; }

        /// <summary>
        /// 合约代码2
        /// </summary>
        public string EntrustCode2 { get; set; }

        /// <summary>
        /// 合约名称2
        /// </summary>
        public string CodeName2 { get; set; }

        /// <summary>
        /// 净行权数量
        /// </summary>
        public int NetAmount { get; set; }

        /// <summary>
        /// Backing field for EnableAmount; writing it directly skips the change notification.
        /// </summary>
        private int _EnableAmount;

        /// <summary>
        /// 可用数量
        /// </summary>
        public int EnableAmount
        {
            get { return this._EnableAmount; }
            set
            {
                this._EnableAmount = value;
                // The event fires on every assignment, so setting 5 when the amount is already 5
                // still notifies listeners.
                this.OnSetChanged("EnableAmount");
            }
        }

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
                // The event fires on every assignment, including re-setting the same value,
                // because the setter never compares it with _Checked.
                this.OnSetChanged("Checked");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 输出数据变化消息
        /// </summary>
        private void OnSetChanged(string filed)
        {
            // With no subscriber nothing is raised. The name is passed on unchanged, so it must
            // equal the property name exactly for a binding to refresh.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(filed));
        }
    }
}
