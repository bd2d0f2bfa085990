/*
 * Holds the result of an option order submission: order identity, code, side, price, quantity, the
 * report number and time, fills, status and cancel details. Identity and submission fields are
 * plain auto-properties. Fill, status, name, cancel and withdrawal fields go through the base
 * class's GetValue/SetValue, keyed by a lambda that names the property. Clone copies every
 * declared property, ReportNo included, into a new independent instance.
 */
namespace SELLAFEN
{
    /// <summary>
    /// 期权委托返回结果
    /// </summary>
    public class StockOptionEntrustResponse : Response
    {
        /// <summary>
        /// 委托日期
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// 委托批号
        /// </summary>
        public int BatchNo { get; set; }

        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public EntrustBS EntrustBS { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get;set;}

        /// <summary>
        /// 申报号
        /// </summary>
        public int ReportNo { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount
        {
            // No backing field exists. The value is stored by the inherited GetValue/SetValue
            // under the key that the lambda names, the same scheme used by the other keyed
            // properties below.
            get { return GetValue(() => BusinessAmount); }
            set { SetValue(() => BusinessAmount, value); }
        }

        /// <summary>
        /// 成交均价
        /// </summary>
        public double BusinessPrice
        {
            get { return GetValue(() => BusinessPrice); }
            set { SetValue(() => BusinessPrice, value); }
        }

        /// <summary>
        /// 申报时间
        /// </summary>
        public int ReportTime { get; set; }

        /// <summary>
        /// 委托状态
        /// </summary>
        public EntrustStatus EntrustStatus
        {
            // The this. qualifier inside the lambda changes nothing: it names the same
            // EntrustStatus property as an unqualified reference would.
            get { return GetValue(() => this.EntrustStatus); }
            set { SetValue(() => this.EntrustStatus, value); }
        }

        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime { get; set; }

        /// <summary>
        /// 委托日期
        /// </summary>
        public int EntrustDate { get; set; }

        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName
        {
            get { return GetValue(() => StockName); }
            set { SetValue(() => StockName, value); }
        }

        /// <summary>
        /// 撤单信息
        /// </summary>
        public string CancelInfo
        {
            get { return GetValue(() => CancelInfo); }
            set { SetValue(() => CancelInfo, value); }
        }

        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance
        {
            get { return GetValue(() => BusinessBalance); }
            set { SetValue(() => BusinessBalance, value); }
        }

        /// <summary>
        /// 撤单/委托返回数量
        /// </summary>
        public int WithdrawAmount
        {
            get { return GetValue(() => WithdrawAmount); }
            set { SetValue(() => WithdrawAmount, value); }
        }

        /// <summary>
        /// 成本价
        /// </summary>
        public double CostPrice { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestId { get; set; }

        /// <summary>
        /// Each property, ReportNo included, is copied by assignment through its setter. Strings
        /// are shared by reference, and numbers and enums are copied by value. A property added to
        /// this class but left out of the initializer stays at its default in the clone, for
        /// example ReportNo would read 0.
        /// </summary>
        public StockOptionEntrustResponse Clone()
        {
            return new StockOptionEntrustResponse
           {
               InitDate = this.InitDate,
               BatchNo = this.BatchNo,
               EntrustNo = this.EntrustNo,
               EntrustBS = this.EntrustBS,
               StockCode = this.StockCode,
               StockName = this.StockName,
               EntrustAmount = this.EntrustAmount,
               EntrustPrice = this.EntrustPrice,
               EntrustStatus = this.EntrustStatus,
               BusinessAmount = this.BusinessAmount,
               BusinessPrice = this.BusinessPrice,
               BusinessBalance = this.BusinessBalance,
               EntrustTime = this.EntrustTime,
               WithdrawAmount = this.WithdrawAmount,
               CancelInfo = this.CancelInfo,
               CostPrice = this.CostPrice,
               RequestId = this.RequestId,
               EntrustDate = this.EntrustDate,
               ReportTime = this.ReportTime,
               ReportNo = this.ReportNo
           };
        }
    

      

    }
}
