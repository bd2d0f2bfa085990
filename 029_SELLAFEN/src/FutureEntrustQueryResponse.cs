/*
 * Describes one futures order returned by a query, adding exchange, contract, direction and
 * session fields to QueryResponse. EntrustSubmitStatus and CancleInfo are stored through GetValue
 * and SetValue, while the other fields here are plain auto-properties. GetHangAmount and
 * CanWithDraw both read the inherited EntrustStatus to decide how much of the order is still
 * pending and whether a cancel may be sent. Clone copies fields into a new instance, and
 * GetEntrustKey hands key building to ArbitrageHelper.
 */
namespace SELLAFEN
{
    public class FutureEntrustQueryResponse : QueryResponse
    {
        /// <summary>
        /// 交易所
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 期货合约代码
        /// </summary>
        public string ContractCode { get; set; }
        /// <summary>
        /// 期货合约简称
        /// </summary>
        public string ContractName { get; set; }
       /// <summary>
       /// 委托编号
       /// </summary>
        public string EntrustNo { get; set; }
        /// <summary>
        /// 期货买卖标志
        /// </summary>
        public FuturesDirection FuturesDirection { get; set; }
        /// <summary>
        /// 委托提交状态
        /// </summary>
        public char EntrustSubmitStatus { get { return GetValue(() => EntrustSubmitStatus); } set { SetValue(() => EntrustSubmitStatus, value); } }
        /// <summary>
        /// 委托时间
        /// </summary>
        public string EntrustTime { get; set; }
        /// <summary>
        /// 前置编号
        /// </summary>
        public int FrontId { get; set; }
        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionId { get; set; }
        /// <summary>
        /// 报单引用
        /// </summary>
        public string OrderRef { get; set; }
        /// <summary>
        /// 委托受理信息
        /// </summary>
        public string CancleInfo { get { return GetValue(() => CancleInfo); } set { SetValue(() => CancleInfo, value); } }
        /// <summary>
        /// 委托日期
        /// </summary>
        public int EntrustDate { get; set; }

        /// <summary>
        /// Pending quantity is EntrustAmount minus BusinessAmount, but only while the status is
        /// PartDealed, Comitted, UnKnow or the enum's default value; any other status yields 0. For
        /// example, 10 entrusted and 4 traded under PartDealed gives 6.
        /// </summary>
        public override int GetHangAmount()
        {
            if (EntrustStatus == EntrustStatus.PartDealed
                || EntrustStatus == EntrustStatus.Comitted
                || EntrustStatus == default(EntrustStatus)
                || EntrustStatus == EntrustStatus.UnKnow)
            {
                return EntrustAmount - BusinessAmount;
            }
            return 0;
        }

        /// <summary>
        /// True unless the status is Dealed, PartWithDrawed or WithDrawed, so orders that are
        /// Comitted, PartDealed or UnKnow may still be withdrawn.
        /// </summary>
        public bool CanWithDraw()
        {
            return EntrustStatus != EntrustStatus.Dealed
                && EntrustStatus != EntrustStatus.PartWithDrawed
                && EntrustStatus != EntrustStatus.WithDrawed;
        }

        /// <summary>
        /// Builds a new instance from the listed fields one by one; ContractName is not among them
        /// and stays at its default in the copy.
        /// </summary>
        public FutureEntrustQueryResponse Clone()
        {
            return new FutureEntrustQueryResponse
            {
                AccountID = this.AccountID,
                ExchangeType = this.ExchangeType,
                ContractCode = this.ContractCode,
                EntrustNo = this.EntrustNo,
                EntrustBS = this.EntrustBS,
                FuturesDirection = this.FuturesDirection,
                EntrustAmount = this.EntrustAmount,
                EntrustPrice = this.EntrustPrice,
                EntrustStatus = this.EntrustStatus,
                EntrustTime = this.EntrustTime,
                EntrustSubmitStatus = this.EntrustSubmitStatus,
                BusinessAmount = this.BusinessAmount,
                BusinessPrice = this.BusinessPrice,
                BusinessBalance = this.BusinessBalance,
                FrontId = this.FrontId,
                SessionId = this.SessionId,
                OrderRef = this.OrderRef,
                CancleInfo = this.CancleInfo,
                EntrustDate = this.EntrustDate,
                ErrorFlag = this.ErrorFlag
            };
        }

        /// <summary>
        /// The key is produced by ArbitrageHelper.GetFutureKey from this order, so how it is
        /// composed is decided there rather than in this class.
        /// </summary>
        public override string GetEntrustKey()
        {
            return ArbitrageHelper.GetFutureKey(this);
        }
    }
}
