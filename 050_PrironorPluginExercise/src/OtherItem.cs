namespace Prironor.Plugin.Exercise
{
    /// <summary>
    /// 开平仓方向实体
    /// </summary>
    public class OpenCloseDir
    {
        /// <summary>
        /// 方向代码
        /// </summary>
        public char Direction { get; set; }

        /// <summary>
        /// 方向名称
        /// </summary>
        public string DirName { get; set; }
    }

    /// <summary>
    /// 交易所实体
    /// </summary>
    public class Exchange
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 交易所名称
        /// </summary>
        public string ExchangeName { get; set; }
    }
}
