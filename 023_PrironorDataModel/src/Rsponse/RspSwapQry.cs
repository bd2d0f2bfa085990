using System.ComponentModel;

namespace Prironor.DataModel.Rsponse
{

    /// <summary>
    /// 应答基金申赎查询
    /// </summary>
    public class RspSwapQry : INotifyPropertyChanged
    {
        /// <summary>
        /// Only FuswapStatus raises this. A change to the amount, type or any other field stays
        /// invisible to a bound view until the row is rebuilt.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string Name)
        {
            if (PropertyChanged != null)
            {
                // The property name is passed as given. WPF matches it against the binding path,
                // so it must equal FuswapStatus exactly.
                PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }

        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 交易日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 发生日期
        /// </summary>
        public int CurrDate { get; set; }
        /// <summary>
        /// 基金申赎有效开放时间
        /// </summary>
        public int FuswapTime { get; set; }
        /// <summary>
        /// 业务流水号
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// 基金申赎标志
        /// </summary>
        public char FuswapFlag { get; set; }
        /// <summary>
        /// 基金申赎类型
        /// </summary>
        public char FuswapType { get; set; }
        /// <summary>
        /// 申赎金额
        /// </summary>
        public double AskBalance { get; set; }

        /// <summary>
        /// The status is the one value expected to change after the record is shown, so it alone
        /// has a backing field.
        /// </summary>
        private char _FuswapStatus;
        /// <summary>
        /// 基金申赎状态
        /// </summary>
        public char FuswapStatus
        {
            get => _FuswapStatus;
            set
            {
                _FuswapStatus = value;
                // Fires on every set, including writes of the same status.
                OnPropertyChanged(nameof(FuswapStatus));
            }
        }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

    }
}
