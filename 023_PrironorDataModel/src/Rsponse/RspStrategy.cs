using System.ComponentModel;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 应答组合信息
    /// （不含系统组合）
    /// </summary>
    public class RspStrategy : INotifyPropertyChanged
    {
        /// <summary>
        /// Bindings subscribe here. A property notifies them only if its setter calls
        /// OnPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string Name)
        {
            // The event is null until a binding or other handler attaches. Raising it then would
            // throw NullReferenceException.
            if (PropertyChanged != null)
            {
                // The name must match a public property exactly, or bindings ignore the change.
                PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }

        /// <summary>
        /// 返回码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 返回信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 营业部代码
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 柜员号
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 交易员ID
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 交易账户
        /// </summary>
        public string TradeAccount { get; set; }

        /// <summary>
        /// 组合代码
        /// </summary>
        public string CombiNo { get; set; }

        /// <summary>
        /// 组合名称
        /// </summary>
        public string CombiName { get; set; }

        /// <summary>
        /// 产品代码
        /// </summary>
        public string ProductAccount { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// 组合备注
        /// </summary>
        public string Remark { get; set; }


        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

    }
}
