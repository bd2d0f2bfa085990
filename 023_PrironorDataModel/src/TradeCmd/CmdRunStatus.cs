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
        // Names other callers use; a name that means an existing value shares it.
        Cancel = 'a',
        CMD_RUN_END = 'b',
        Deleted = 'c',
        Enable = 'd',
        Exceptioned = 'e',
        Execute = 'f',
        Fail = 'h',
        Finished = 'i',
        mqfCmdRunStatusNotRun = 'j',
        mqfCmdRunStatusPause = Pause,
        mqfCmdRunStatusRunning = Running,
        PartWithdraw = 'k',
        PlacingOrder = 'l',
        Ready = 'm',
        Started = 'n',
        Suspend = 'r',
        Valid = 'o',
        Working = Running,
        完成单腿委托 = 'q',
    }
}
