namespace SELLAFEN
{
    /// <summary>
    /// 查询金融期货历史委托请求结构.
    /// </summary>
    public class FutureHistEntrustQueryRequest
    {
        /// <summary>
        /// 前置编号.
        /// </summary>
        public int FrontId { get; set; }

        /// <summary>
        /// 会话编号.
        /// </summary>
        public int SessionId { get; set; }

        /// <summary>
        /// 报单编号.
        /// </summary>
        public string OrderRef { get; set; }

        /// <summary>
        /// 委托状态
        /// </summary>
        public EntrustStatus EntrustStatus { get; set; }

        /// <summary>
        /// 委托提交状态.
        /// </summary>
        public char EntrustSubmitStatus { get; set; }

        /// <summary>
        /// 撤单信息，限定长度为31个字符，可以用于在撤单错误信息的传递
        /// </summary>
        public string CancleInfo { get; set; }
    }
}
