namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Code and exchange pair. Neither has a default, so both start null.
    /// </summary>
    public class SelectCode
    {
        /// <summary>
        /// 代码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 交易所
        /// </summary>
        public string ExChangeType { get; set; }
    }
}
