namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 应答系统登录
    /// </summary>
    public class RspSysLogin
    {
        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 初始日期
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// 系统状态
        /// <remarks>
        /// 0 业务关闭，可以调入
        /// 1 业务初始化,可以调入
        /// 2 登录接收,可以调入
        /// 3 正常交易,可以下单交易
        /// 4 数据处理,禁止调入
        /// 5 日终清算,禁止调入
        /// </remarks>
        /// </summary>
        public char SysStatus { get; set; }

        /// <summary>
        /// 日期
        /// </summary>
        public int CurrDate { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public int CurrTime { get; set; }

    }
}
