namespace Prironor.DataModel.Request 
{
    /// <summary>
    /// 行权持仓查询
    /// </summary>
    public class ReqCombHold
    {
        /// <summary>
        /// Shallow copy: strings are shared, while value fields such as HedgeFlag and EntrustBs are
        /// copied.
        /// </summary>
        public ReqCombHold CopyNew()
        {
            // MemberwiseClone copies field by field without running a constructor.
            return (ReqCombHold)MemberwiseClone();
        }

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 交易品种
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 投机套保
        /// </summary>
        public char HedgeFlag { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }
    }
}
