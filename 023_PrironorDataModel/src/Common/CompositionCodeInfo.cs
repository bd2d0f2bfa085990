/*
 * Describes one entry of a user combination. It is the element type of CustomArbitrage's LeftCodes
 * and RightCodes. Only Code, EntrustKp and EntrustBs raise PropertyChanged; CodeName,
 * ExchangeType, Hedge, EntrustAmount and StepPrice change without notifying. Clone gives a shallow
 * working copy.
 */
using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 腿
    /// </summary>
    public class CompositionCodeInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// StepPrice is not set here, so it starts at 0, and Code, CodeName and ExchangeType start
        /// null.
        /// </summary>
        public CompositionCodeInfo()
        {
            this.EntrustBs = '0';
            this.EntrustKp = '0';
            this.Hedge = '9';
            this.EntrustAmount = 1;
        }

        /// <summary>
        /// 克隆数据
        /// </summary>
        /// <returns></returns>
        public CompositionCodeInfo Clone()
        {
            // MemberwiseClone copies every field, including the PropertyChanged delegate, so
            // handlers subscribed to the original also run when the clone changes. The other
            // fields are strings, chars or numbers, so reassigning them on the copy leaves the
            // original untouched.
            return this.MemberwiseClone() as CompositionCodeInfo;
        }

        string code;

        /// <summary>
        /// 代码代码名称
        /// </summary>
        public string Code
        {
            get { return code; }
            set
            {
                code = value; OnPropertyChanged("Code");
            }
        }

        /// <summary>
        /// 代码代码名称
        /// </summary>
        public string CodeName { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }


        char _EntrustKp;

        /// <summary>
        /// 开平
        /// </summary>
        public char EntrustKp
        {
            get { return _EntrustKp; }
            set
            {
                _EntrustKp = value;
                OnPropertyChanged("EntrustKp");
            }
        }

        char _EntrustBs;

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs
        {
            get
            {
                return _EntrustBs;
            }
            set
            {
                _EntrustBs = value;
                OnPropertyChanged("EntrustBs");
            }
        }

        /// <summary>
        /// 保值
        /// </summary>
        public char Hedge { get; set; }

        /// <summary>
        /// 委托手数
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 价格步骤
        /// </summary>
        public double StepPrice { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            // Copied to a local so that a handler removed between the null check and the call
            // cannot leave a null to invoke.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
