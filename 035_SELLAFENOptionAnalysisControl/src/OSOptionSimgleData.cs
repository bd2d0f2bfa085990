namespace SELLAFEN.OptionAnalysisControl
{
    /// <summary>
    /// 期权单个数据
    /// </summary>
    public class OSOptionSimgleData
    {
        #region 数据定义

        /// <summary>
        /// 代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// ivcode
        /// </summary>
        public string IVCode { get; set; }

        /// <summary>
        /// 总金额
        /// </summary>
        public decimal TotalAmount { get; set; }

        /// <summary>
        /// 流出金额
        /// </summary>
        public decimal OutAmount { get; set; }

        /// <summary>
        /// 流入金额
        /// </summary>
        public decimal InAmount { get; set; }

        /// <summary>
        /// delta值
        /// </summary>
        public double Delta { get; set; }

        /// <summary>
        /// 是否看多
        /// </summary>
        public bool IsCall { get; set; }

        /// <summary>
        /// 属于哪个启动配置里面
        /// </summary>
        public int BelongIndex { get; set; }
        #endregion
    }
}
