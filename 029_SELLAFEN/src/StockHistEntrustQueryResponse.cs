/*
 * Holds one order record returned by an order history query: dates and times, batch and order
 * numbers, code, side, price and quantity, fills, status and cancel details. Identity and
 * submission fields are plain auto-properties. Fill, status, name, cancel and withdrawal fields
 * are read and written through the base class's GetValue/SetValue, each keyed by a lambda that
 * names the property. Clone builds a separate record from every property declared here, so a
 * caller can keep or change a copy without touching the original.
 */
using HSUCF.Log;

namespace SELLAFEN
{
    /// <summary>
    /// 历史委托委托信息
    /// </summary>
    public class StockHistEntrustQueryResponse : Response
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
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount
        {
            // There is no backing field here. The lambda names this property, and the inherited
            // GetValue/SetValue hold the value under that key. A new property that needs the same
            // handling as the other keyed ones must follow this get/set pattern rather than be an
            // auto-property.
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
            // Writing this.EntrustStatus or plain EntrustStatus inside the lambda names the same
            // property, so both spellings give the same key.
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
        /// The object initializer assigns through each setter, so the keyed properties go through
        /// SetValue on the new instance. Members inherited from Response are not set here. A
        /// property added to this class must also be added to this list, or the clone keeps that
        /// property's default, such as 0 or null.
        /// </summary>
        public StockHistEntrustQueryResponse Clone()
        {
            return new StockHistEntrustQueryResponse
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
                ReportTime = this.ReportTime
            };
        }

    }
}
