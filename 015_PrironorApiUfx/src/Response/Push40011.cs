using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Progress push for a batch task: SumCount is the task total and BusinessCount how many have
    /// been matched so far.
    /// </summary>
    public class Push40011:IApiRsp
    {
        /// <summary>
        /// 主题
        /// </summary>
        public string TopicName { get; set; }
        /// <summary>
        /// 推送类型
        /// </summary>
        public int IssueType { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 执行批号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 产品代码
        /// </summary>
        public string CombiNo { get; set; }
        /// <summary>
        /// 产品代码
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 自动类型
        /// </summary>
        public int AutoType { get; set; }
        /// <summary>
        /// 任务总数
        /// </summary>
        public int SumCount { get; set; }
        /// <summary>
        /// 已撮合任务总数
        /// </summary>
        public int BusinessCount { get; set; }
        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 客户端请求号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="unPack"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPack, IT2DataHandler t2 = null)
        {
            // Each field has a default, so a missing one yields "" or 0; ErrorNo, ErrorInfo and
            // RequestID are not read here and keep their defaults.
            TopicName = unPack.GetStr("topic_name", "");
            IssueType = unPack.GetInt("issue_type", 0);
            OperatorNo = unPack.GetStr("operator_no", "");
            BatchNo = unPack.GetInt("batch_no",0);
            // Taken from "ptcombi_no", the same field name that Push10001 and Push40012 use for
            // CombiNo.
            CombiNo = unPack.GetStr("ptcombi_no", "");
            ProdAccount = unPack.GetStr("prod_account", "");
            AutoType = unPack.GetInt("auto_type",0);
            SumCount = unPack.GetInt("sum_count", 0);
            BusinessCount = unPack.GetInt("business_count", 0);
        }


    }
}
