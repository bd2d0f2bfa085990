namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 交易指令运行状态枚举
    /// </summary>
    public enum CmdRunStatus
    {
        /// <summary>
        /// 运行中
        /// </summary>
        Running = '0',

        /// <summary>
        /// 准备运行
        /// </summary>
        Pause = '1',

        /// <summary>
        /// 停止
        /// </summary>
        Stoped = '2',
    }
}
