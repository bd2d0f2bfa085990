/*
 * Carries one order response as a data contract whose 32 members are written and read in the fixed
 * Order 0 to 31 under the listed names, and lets bound views follow selected fields through
 * PropertyChanged. InstructAmount, PendingAmount and BusinessAmount each recompute UnPendingAmount
 * when they change, and that setter raises its own notification, so one input change yields two
 * events. Because a data contract serializer assigns members in Order, the three inputs (13, 16,
 * 17) are set before UnPendingAmount (19), and a serialized UnPendingAmount then replaces the
 * computed value.
 */
using System.Runtime.Serialization;
using System.ComponentModel;


namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 委托响应
    /// </summary>
    [DataContract(Name = "RspInstruct")]
    public class RspInstruct : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields exist only for the properties that raise PropertyChanged; every other
        /// member is an auto-property without notification.
        /// </summary>
        private char _InstructStatus;//委托状态
        private double _InstructAmount;//委托数量
        private double _EntrustPrice;//委托价格
        private char _PriceType;//委托类型
        private double _PendingAmount;//挂单数量
        private double _BusinessAmount;//成交数量
        private double _BusinessAvePrice;//成交均价
        /// <summary>
        /// Derived field: CalcUnPendingAmount rewrites it after every effective change to the three
        /// inputs, but the public setter can also store any value, which stays until one of those
        /// inputs changes again.
        /// </summary>
        private double _UnPendingAmount;//未挂单数量=委托数量-挂单数量-成交数量
        private string _CancelReason;//撤单原因/废单原因
        private string _Remark;//备注，N/A

        ///<summary>
        ///绑定赋值事件
        ///</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        ///<summary>
        ///属性改变调用
        ///</summary>
        private void OnPropertyChanged(string Name)
        {
            // With no subscriber the event is null and nothing is raised; each name passed in must
            // match a property name exactly for bindings to pick it up.
            if (PropertyChanged != null)
            {
                // Passes this instance as sender so a handler can read the new value from it.
                PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }

        #region  data member属性
        /// <summary>
        /// 错误码
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 0, Name = "ErrorNo", IsRequired = false)]
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误内容
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 1, Name = "ErrorInfo", IsRequired = false)]
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 委托编号：唯一
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 2, Name = "InstructNo", IsRequired = false)]
        public string InstructNo { get; set; }

        /// <summary>
        /// 委托状态:
        /// [A] 未报
        ///[B] 待报
        ///[C] 已报
        ///[D] 已报待撤
        ///[E] 部成待撤
        ///[F] 部撤已报
        ///[G] 已撤
        ///[H] 部撤
        ///[I] 已成
        ///[J] 废单
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 3, Name = "InstructStatus", IsRequired = false)]
        public char InstructStatus
        {
            get { return _InstructStatus; }
            set
            {
                // No equality check here: assigning the same status again still raises
                // InstructStatus, unlike the amount and price setters.
                _InstructStatus = value;
                OnPropertyChanged("InstructStatus");
            }
        }

        /// <summary>
        /// 产品账户——产品账户编码
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 4, Name = "ProdAccount", IsRequired = false)]
        public string ProdAccount { get; set; }

        /// <summary>
        /// 组合代码——交易系统编码
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 5, Name = "CombiNo", IsRequired = false)]
        public string CombiNo { get; set; }

        /// <summary>
        /// 交易账户
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 6, Name = "FundAccount", IsRequired = false)]
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 7, Name = "ExchangeType", IsRequired = false)]
        public string ExchangeType { get; set; }

        /// <summary>
        /// 交易代码
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 8, Name = "EntrustCode", IsRequired = false)]
        public string EntrustCode { get; set; }

        /// <summary>
        /// 套保类型
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 9, Name = "WeaveType", IsRequired = false)]
        public char WeaveType { get; set; }

        /// <summary>
        /// 投保标志:
        /// [T] 投机交易
        /// [B] 套保交易
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 10, Name = "HedgeType", IsRequired = false)]
        public char HedgeType { get; set; }

        /// <summary>
        /// 买卖标志
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 11, Name = "EntrustBs", IsRequired = false)]
        public char EntrustBs { get; set; }

        /// <summary>
        /// 委托方向
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 12, Name = "Direction", IsRequired = false)]
        public char Direction { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 13, Name = "InstructAmount", IsRequired = false)]
        public double InstructAmount
        {
            get { return _InstructAmount; }
            set
            {
                // Exact double comparison: assigning the value already held skips both the
                // notification and the UnPendingAmount recalculation.
                if (_InstructAmount != value)
                {
                    _InstructAmount = value;
                    OnPropertyChanged("InstructAmount");
                    // Runs after this notification, so subscribers see InstructAmount change first
                    // and UnPendingAmount second; e.g. with PendingAmount 30 and BusinessAmount
                    // 50, setting 100 yields UnPendingAmount 20.
                    CalcUnPendingAmount();
                }
            }
        }

        /// <summary>
        /// 委托价格
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 14, Name = "EntrustPrice", IsRequired = false)]
        public double EntrustPrice
        {
            get { return _EntrustPrice; }
            set
            {
                // EntrustPrice takes no part in UnPendingAmount, so a change only raises its own
                // notification.
                if (_EntrustPrice != value)
                {
                    _EntrustPrice = value;
                    OnPropertyChanged("EntrustPrice");
                }
            }
        }

        /// <summary>
        /// 价格类型：
        ///[0] 限价
        ///[D] 大单
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 15, Name = "PriceType", IsRequired = false)]
        public char PriceType
        {
            get { return _PriceType; }
            set
            {
                // Raised on every assignment, even when the value is unchanged.
                _PriceType = value;
                OnPropertyChanged("PriceType");
            }
        }

        /// <summary>
        /// 挂单数量
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 16, Name = "PendingAmount", IsRequired = false)]
        public double PendingAmount
        {
            get { return _PendingAmount; }
            set
            {
                // An unchanged pending quantity is ignored, so repeated identical updates raise no
                // events.
                if (_PendingAmount != value)
                {
                    _PendingAmount = value;
                    OnPropertyChanged("PendingAmount");
                    // Same recalculation as for InstructAmount: raising PendingAmount from 30 to
                    // 40 with InstructAmount 100 and BusinessAmount 50 lowers UnPendingAmount from
                    // 20 to 10.
                    CalcUnPendingAmount();
                }
            }
        }

        /// <summary>
        /// 成交数量
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 17, Name = "BusinessAmount", IsRequired = false)]
        public double BusinessAmount
        {
            get { return _BusinessAmount; }
            set
            {
                if (_BusinessAmount != value)
                {
                    _BusinessAmount = value;
                    OnPropertyChanged("BusinessAmount");
                    // Recomputes after a fill; e.g. with InstructAmount 100 and PendingAmount 30,
                    // moving BusinessAmount from 50 to 70 takes UnPendingAmount from 20 to 0.
                    CalcUnPendingAmount();
                }
            }
        }

        /// <summary>
        /// 成交均价
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 18, Name = "BusinessAvePrice", IsRequired = false)]
        public double BusinessAvePrice
        {
            get { return _BusinessAvePrice; }
            set
            {
                // The average fill price is stored as given; it is not derived from
                // BusinessBalance and BusinessAmount here.
                _BusinessAvePrice = value;
                OnPropertyChanged("BusinessAvePrice");
            }
        }

        /// <summary>
        /// 未挂单数量：委托数量- 挂单数量-成交数量
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 19, Name = "UnPendingAmount", IsRequired = false)]
        public double UnPendingAmount
        {
            get { return _UnPendingAmount; }
            set
            {
                // Direct assignment replaces the computed value without checking it against the
                // three inputs; during deserialization this member arrives after them and so wins.
                _UnPendingAmount = value;
                // Raised after each recalculation as well as on direct assignment, so listeners
                // can bind to it without watching the three inputs.
                OnPropertyChanged("UnPendingAmount");
            }
        }

        /// <summary>
        /// 成交金额
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 20, Name = "BusinessBalance", IsRequired = false)]
        public double BusinessBalance { get; set; }

        /// <summary>
        /// 最早成交量
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 21, Name = "BeginBusinessAmount", IsRequired = false)]
        public double BeginBusinessAmount { get; set; }

        /// <summary>
        /// 时间条件:
        ///[1] 当日
        ///[3] 撤单前有效
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 22, Name = "TimeCondition", IsRequired = false)]
        public char TimeCondition { get; set; }

        /// <summary>
        /// 撤单原因/ 废单原因
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 23, Name = "CancelReason", IsRequired = false)]
        public string CancelReason
        {
            get { return _CancelReason; }
            set
            {
                // The notification fires even for an unchanged or null value.
                _CancelReason = value;
                OnPropertyChanged("CancelReason");
            }
        }

        /// <summary>
        /// 备注
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 24, Name = "Remark", IsRequired = false)]
        public string Remark
        {
            get { return _Remark; }
            set
            {
                // Like CancelReason, raises Remark on every assignment, including null.
                _Remark = value;
                OnPropertyChanged("Remark");
            }
        }
        /// <summary>
        /// 委托员ID
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 25, Name = "InstructOperatorID", IsRequired = false)]
        public string InstructOperatorID { get; set; }

        /// <summary>
        /// 委托员姓名
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 26, Name = "InstructOperatorName", IsRequired = false)]
        public string InstructOperatorName { get; set; }

        /// <summary>
        /// 交易员ID
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 27, Name = "InstructTraderID", IsRequired = false)]
        public string InstructTraderID { get; set; }

        /// <summary>
        /// 交易员姓名
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 28, Name = "InstructTraderName", IsRequired = false)]
        public string InstructTraderName { get; set; }

        /// <summary>
        /// 委托日期
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 29, Name = "InstructDate", IsRequired = false)]
        public int InstructDate { get; set; }

        /// <summary>
        /// 委托时间
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 30, Name = "InstructTime", IsRequired = false)]
        public int InstructTime { get; set; }

        /// <summary>
        /// 操作类型
        /// </summary>
        [System.Runtime.Serialization.DataMember(Order = 31, Name = "ActionType", IsRequired = false)]
        public char ActionType { get; set; }


        //计算未挂单数量
        private void CalcUnPendingAmount()
        {
            // Reads through the getters, so it always uses the current backing values, and nothing
            // clamps the result, e.g. 100 - 60 - 50 gives -10; assigning through the
            // UnPendingAmount property rather than the field is what raises its notification.
            UnPendingAmount = InstructAmount - PendingAmount - BusinessAmount;
        }
        #endregion
    }
}
