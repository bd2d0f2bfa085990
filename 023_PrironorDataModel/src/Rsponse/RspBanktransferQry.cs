using System;
using System.ComponentModel;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Bank transfer record for WPF display. Only BktransStatus and Remark raise PropertyChanged.
    /// The other members are auto-properties, so a binding to them shows the value read at bind
    /// time and does not refresh when it is set later.
    /// </summary>
    public class RspBanktransferQry:INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The name is passed through as given and must match the property name exactly. .NET 4.0
        /// has no CallerMemberName, so renaming a property without its string leaves bindings
        /// stale.
        /// </summary>
        private void OnPropertyChanged(string Name)
        {
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }


        /// <summary>
        ///请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        ///错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        ///错误信息
        /// </summary>
        public String ErrorInfo { get; set; }
        /// <summary>
        ///营业部代码
        /// </summary>
        public Int32 BranchNo { get; set; }
        /// <summary>
        ///资金账号
        /// </summary>
        public String FundAccount { get; set; }
        /// <summary>
        ///银行编码
        /// </summary>
        public String BankNo { get; set; }
        /// <summary>
        ///银行机构名称
        /// </summary>
        public String BankName { get; set; }
        /// <summary>
        ///银行转资方式名称
        /// </summary>
        public String TransName { get; set; }
        /// <summary>
        ///委托序号
        /// </summary>
        public Int32 EntrustNo { get; set; }
        /// <summary>
        ///业务类型
        /// </summary>
        public Char BusinessType { get; set; }
        /// <summary>
        ///银行转账来源标志
        /// </summary>
        public Char SourceFlag { get; set; }
        /// <summary>
        ///币种
        /// </summary>
        public String MoneyType { get; set; }
        /// <summary>
        ///发生金额
        /// </summary>
        public Double OccurBalance { get; set; }
        /// <summary>
        ///委托时间
        /// </summary>
        public Int32 EntrustTime { get; set; }
        /// <summary>
        ///委托状态
        /// </summary>
        public Char EntrustStatus { get; set; }

        private Char _BktransStatus;
        /// <summary>
        ///银行转账业务状态
        /// </summary>
        public Char BktransStatus
        {
            get { return _BktransStatus; }
            // Raises on every set, even when the value is unchanged.
            set { _BktransStatus = value; OnPropertyChanged("BktransStatus"); }
        }

        /// <summary>
        ///撤消信息
        /// </summary>
        public String CancelInfo { get; set; }
        /// <summary>
        ///银行错误信息
        /// </summary>
        public String BankErrorInfo { get; set; }
        private String _Remark;
        /// <summary>
        ///备注
        /// </summary>
        public String Remark
        {
            get { return _Remark; }
            set { _Remark = value; OnPropertyChanged("Remark"); }
        }

        /// <summary>
        ///资产属性
        /// </summary>
        public Char AssetProp { get; set; }
        /// <summary>
        ///持仓股东代码
        /// </summary>
        public String PositionStr { get; set; }
        /// <summary>
        ///委托端点
        /// </summary>
        public String OpStation { get; set; }
    }
}
