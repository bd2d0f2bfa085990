using Prironor.DataModel.BusinessFrame;
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 原请求：RspComboWithdraw
    /// </summary>
    public class RspComboWithdraw
    {
        ///// <summary>
        ///// 请求编号
        ///// </summary>
        public int RequestID
        {
            // Reply to a cancel. EntrustNo is the cancel's own number and OrigEntrustNo is the
            // order being cancelled, so keep them apart when matching. CmdId is a string set
            // independently of both.
            get;
            set;
        }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit
        {
            get;
            set;
        }
        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 被撤委托编号
        /// </summary>
        public int OrigEntrustNo { get; set; }
        /// <summary>
        /// 委托校验字符
        /// </summary>
        public string EntrustReference { get; set; }
        /// <summary>
        /// 会话代码
        /// </summary>
        public int SessionNo { get; set; }
        /// <summary>
        /// 0表示成功，错误号
        /// </summary>
        public int ErrorNo
        {
            get;
            set;
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 命令ID
        /// </summary>
        public string CmdId { get; set; }
    }

}
