namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// 查询指令的补充
    /// </summary>
    public class QryCmdAddition
    {
        /// <summary>
        /// 指令ID
        /// </summary>
        public string CmdId;

        /// <summary>
        /// 组合模型，用于查询分腿组合指令
        /// </summary>
        public string PositionStr;

        /// <summary>
        /// 请求数量
        /// </summary>
        public int ReqNum;
    }
}
