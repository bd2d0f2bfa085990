namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 查询期权行权/弃权委托
    /// </summary>
    public class RspOptOffsetResultQry
    {
        /// <summary>
        /// 本地交易命令标识
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误编号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 资金账号（客户号）
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 期货交易所类型
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }
        /// <summary>
        /// 行权类型
        /// </summary>
        public char OffsetType { get; set; }
    }
}
