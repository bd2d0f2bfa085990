namespace GALRONOR.DBAccess
{
    /// <summary>
    /// 指令与委托关系（表 cmd_entrust_rel）：交易指令请求号、指令号与发起页面、委托信息的对应
    /// </summary>
    public class CmdEntrustRel
    {
        /// <summary>
        /// 请求号
        /// </summary>
        public int request_id { get; set; }

        /// <summary>
        /// 客户号
        /// </summary>
        public string client_id { get; set; }

        /// <summary>
        /// 委托引用（策略委托令牌）
        /// </summary>
        public string entrust_reference { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string entrust_code { get; set; }

        /// <summary>
        /// 开平标志
        /// </summary>
        public char entrust_kp { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char entrust_bs { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public double entrust_amount { get; set; }

        /// <summary>
        /// 发起页面ID（页面ID_策略ID）
        /// </summary>
        public string src_page_id { get; set; }

        /// <summary>
        /// 请求状态，见 RequestStatusEnum
        /// </summary>
        public int request_status { get; set; }

        /// <summary>
        /// 创建时间 yyyyMMddHHmmss
        /// </summary>
        public string create_time { get; set; }

        /// <summary>
        /// 更新时间 yyyyMMddHHmmss
        /// </summary>
        public string update_time { get; set; }

        /// <summary>
        /// 指令号
        /// </summary>
        public string cmd_id { get; set; }
    }

    /// <summary>
    /// 指令请求状态
    /// </summary>
    public enum RequestStatusEnum
    {
        REQUEST_STATUS_UNDEAL = 0,
        REQUEST_STATUS_DEAL = 1,
        REQUEST_STATUS_CANCEL = 2
    }

    /// <summary>
    /// 推送给界面的通知类型：委托、成交、对冲成交
    /// </summary>
    public enum NotifyStatus
    {
        NOTIFYSTATUS_DOEntrust = 1,
        NOTIFYSTATUS_DOBusiness = 2,
        NOTIFYSTATUS_DOBusinessHedge = 3
    }

    /// <summary>
    /// 合约委托方向: 1-买 2-卖
    /// </summary>
    public enum EntrustBS
    {
        ENTRUST_BS_BUY = 1,
        ENTRUST_BS_SELL = 2
    }

    public static class ErrorCode
    {
        public const int ERROR_SUCCEED = 0;
    }
}
