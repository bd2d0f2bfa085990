namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 更新UI数据通知
    /// </summary>
    public class CustomArbUpdate
    {
        /// <summary>
        /// OpType is a public field, not a property, so WPF bindings cannot target it.
        /// </summary>
        public CombOpType OpType;

        /// <summary>
        /// 组合信息
        /// </summary>
        public CustomArbitrage CusArbData { get; set; }

        /// <summary>
        /// 强制刷新当前格
        /// </summary>
        public bool IsForceRefresh { get; set; }
    }
}
