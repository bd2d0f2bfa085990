namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Summary push for one combination task. SumCount and BusinessCount are separate ints, and
    /// their difference is the number of orders not counted as successful: 10 and 7 leave 3.
    /// </summary>
    public class PushCombinTaskInfo
    {
        /// <summary>
        /// 主题名称 A:组合交易主推
        /// </summary>
        public string TopicName { get; set; }
        /// <summary>
        /// 下发类型
        /// 1:交易员操作生成的组合任务 2:通过构造指令生成的组合任务
        /// </summary>
        public int IssueType { get; set; }
        /// <summary>
        /// 操作员编号
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 批次号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 组合编号
        /// </summary>
        public string CombiNo { get; set; }
        /// <summary>
        /// 托管资产
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 模式类型
        /// 1: 交易优先模式 2: 冲抵优先模式 3: 银证转账模式
        /// </summary>
        public int AutoType { get; set; }
        /// <summary>
        /// 订单总数
        /// </summary>
        public int SumCount { get; set; }
        /// <summary>
        /// 成功数量
        /// </summary>
        public int BusinessCount { get; set; }
        /// <summary>
        /// 错误编号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 本地交易命令标识
        /// </summary>
        public int RequestID { get; set; }
    }
}
