namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 查询期权行权/弃权委托子单
    /// </summary>
    public class RspOptOffsetSerialQry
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
        /// <summary>
        /// 操作类型
        /// </summary>
        public char OffsetActionType { get; set; }
        /// <summary>
        /// 委托号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        /// 不可用持仓
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
