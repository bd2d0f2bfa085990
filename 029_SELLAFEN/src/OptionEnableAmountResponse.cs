namespace SELLAFEN
{
    /// <summary>
    /// 委托前可行数量查询返回项
    /// </summary>
    public class OptionEnableAmountResponse
    {
        /// <summary>
        /// 期权代码
        /// </summary>
        public string OptionCode { get; set; }
        /// <summary>
        /// 可开张(份)
        /// </summary>
        public int EnableAmount { get; set; }
        /// <summary>
        /// 单笔最大委托数量
        /// </summary>
        public int MaxEntrustAmount { get; set; }
       
    }
}
