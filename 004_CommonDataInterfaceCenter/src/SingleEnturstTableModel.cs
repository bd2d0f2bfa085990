namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// Parallel arrays per strategy order; index i in DirectionTypes, RecordIds and OptionCodes
    /// should describe the same leg.
    /// </summary>
    public class SingleEnturstTableModel
    {
        /// <summary>
        /// 委托方向集合
        /// </summary>
        public string[] DirectionTypes;
        /// <summary>
        /// 策略单ID
        /// </summary>
        public int StrategicNo { get; set; }
        /// <summary>
        /// 序列编号ID
        /// </summary>
        public int[] RecordIds;
        /// <summary>
        /// 合约编码
        /// </summary>
        public string []OptionCodes;
        /// <summary>
        /// 是否是补单
        /// </summary>
        public bool IsStrategicSupplement;
    }
}
