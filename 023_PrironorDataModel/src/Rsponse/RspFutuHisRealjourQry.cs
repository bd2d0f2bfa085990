/// 历史实时流水查询
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 历史实时流水查询
    /// </summary>
    public class RspFutuHisRealjourQry
    {
        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 返回码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 明细信息
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 成交日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 流水号
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// 期货交易所编码
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        ///期货账户 
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char FuturesDirection { get; set; }
        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        ///套保标志 
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 成交价格
        /// </summary>
        public double FutuBusinessPrice { get; set; }
        /// <summary>
        /// 每手货值
        /// </summary>
        public double AmountPerHand { get; set; }
        /// <summary>
        /// 成交类型
        /// </summary>
        public int BusinessFlag { get; set; }
        /// <summary>
        /// 成交时间
        /// </summary>
        public int BusinessTime { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 手续费
        /// </summary>
        public double BusinessFare { get; set; }
        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public double DropIncome { get; set; }
        /// <summary>
        /// 平仓盈亏浮动
        /// </summary>
        public double DropIncomeFloat { get; set; }
        /// <summary>
        /// 成交编号
        /// </summary>
        public string BusinessId { get; set; }
        /// <summary>
        /// 委托序号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 交割手续费
        /// </summary>
        public double DeliverFare { get; set; }
    }
}
