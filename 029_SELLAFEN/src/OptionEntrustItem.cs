/*
 * Holds one row of an option order query: its batch and order numbers, option, contract and
 * underlying codes, open/close direction and covered flag, plus the status, amounts and prices it
 * inherits from QueryResponse. OptionName, WithdrawAmount, CancelInfo and EntrustTime are stored
 * through the base class's GetValue/SetValue rather than as auto-properties. CanWithDraw and
 * GetHangAmount both judge the order by its inherited EntrustStatus. GetEntrustKey identifies it
 * by EntrustNo alone, and Clone builds a member-by-member copy.
 */
namespace SELLAFEN
{
    /// <summary>
    /// 期权委托查询返回数据项
    /// </summary>
    public class OptionEntrustItem : QueryResponse
    {
        /// <summary>
        /// 批号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 委托序号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 期权代码
        /// </summary>
        public string OptionCode { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string ContractCode { get; set; }
        /// <summary>
        /// 标的代码
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 委托开平
        /// </summary>
        public FuturesDirection EntrustOC { get; set; }
        /// <summary>
        /// 备兑标记
        /// </summary>
        public CoveredFlag CoveredFlag { get; set; }
        /// <summary>
        /// 合约简称
        /// </summary>
        public string OptionName
        {
            // The lambda names this property to the base class's GetValue/SetValue; this class
            // declares no backing field for it.
            get { return GetValue(() => OptionName); }
            set { SetValue(() => OptionName, value); }
        }
        /// <summary>
        /// 撤单数量
        /// </summary>
        public int WithdrawAmount
        {
            get { return GetValue(() => WithdrawAmount); }
            set { SetValue(() => WithdrawAmount, value); }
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
        /// 填单时间
        /// </summary>
        public int EntrustTime
        {
            get { return GetValue(() => EntrustTime); }
            set { SetValue(() => EntrustTime, value); }
        }

        /// <summary>
        /// 能否撤单
        /// </summary>
        /// <returns></returns>
        public bool CanWithDraw()
        {
            // Only these three statuses count as cancellable; every other status, including any
            // added to the enum later, returns false.
            return SELLAFEN.EntrustStatus.WaitReport == EntrustStatus || SELLAFEN.EntrustStatus.Comitted == EntrustStatus || SELLAFEN.EntrustStatus.PartDealed == EntrustStatus;
        }

        /// <summary>
        /// 获取未成交数量(挂单数量)
        /// </summary>
        /// <returns></returns>
        public override int GetHangAmount()
        {
            // Finished statuses report nothing pending even if fills fall short: EntrustAmount 10
            // with BusinessAmount 3 gives 7 when PartDealed but 0 when PartWithDrawed; any other
            // status yields the plain difference.
            return SELLAFEN.EntrustStatus.PartWithDrawed == EntrustStatus || SELLAFEN.EntrustStatus.WithDrawed == EntrustStatus || SELLAFEN.EntrustStatus.Dealed == EntrustStatus || SELLAFEN.EntrustStatus.Invalid == EntrustStatus ? 0 : EntrustAmount - BusinessAmount;
        }

        /// <summary>
        /// 浅拷贝自身
        /// </summary>
        /// <returns></returns>
        public OptionEntrustItem Clone()
        {
            // Copies each property declared here plus the inherited order fields, so the copy can
            // be changed without touching this item.
            return new OptionEntrustItem { CoveredFlag=this.CoveredFlag, BatchNo = BatchNo, EntrustNo = EntrustNo, EntrustBS = EntrustBS, EntrustOC = EntrustOC, ExchangeType = ExchangeType, StockCode = StockCode, OptionCode = OptionCode, ContractCode = ContractCode, OptionName = OptionName, EntrustAmount = EntrustAmount, EntrustPrice = EntrustPrice, EntrustStatus = EntrustStatus, BusinessAmount = BusinessAmount, BusinessPrice = BusinessPrice, BusinessBalance = BusinessBalance, EntrustTime = EntrustTime, WithdrawAmount = WithdrawAmount, CancelInfo = CancelInfo, };
        }

        public override string GetEntrustKey()
        {
            // BatchNo is not part of the key, so two items with the same EntrustNo map to the same
            // key; 1024 becomes "1024".
            return EntrustNo.ToString();
        }
    }
}
