using Prironor.DataModel.BusinessFrame;
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 原请求：RspCombiTaskInfo
    /// </summary>
    public class RspCombiTaskInfo
    {
        ///// <summary>
        ///// 请求编号
        ///// </summary>
        public int RequestID
        {
            // Batch summary in which SumCount and BusinessCount are int counts. A ratio taken from
            // them needs a zero check and a cast: 3 / 4 in int arithmetic is 0, while (double)3 /
            // 4 is 0.75.
            get;
            set;
        }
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
        /// 操作员代码
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 批次编号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 组合代码
        /// </summary>
        public string CombiNo { get; set; }
        /// <summary>
        /// 总数量
        /// </summary>
        public int SumCount { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessCount { get; set; }
        /// <summary>
        /// 位置
        /// </summary>
        public string PositionStr { get; set; }
    }
}
