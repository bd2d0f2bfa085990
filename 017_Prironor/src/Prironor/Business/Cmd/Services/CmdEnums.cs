namespace Prironor.Business.Cmd.Services
{
    /// <summary>
    /// Run status sent to the command engine (CSSTReqCmdStatusActionField.CmdRunStatus); the engine
    /// reports the same codes in TradeCmd.RunStatus ('0' running).
    /// </summary>
    public enum enSTCmdRunStatus
    {
        RUN = '0',
        PAUSE = '1',
        TERMINATE = '2',
    }

    /// <summary>
    /// ActionFlag of a cancel/amend request from the engine (same codes as CMDBridge.CSHSActionFlag).
    /// </summary>
    public enum PortAction
    {
        Delete = '1',
        Modify = '2',
    }

    /// <summary>
    /// SwapOrderFlag of an engine order.
    /// </summary>
    public enum SwapEnum
    {
        YES = '1',
    }

    /// <summary>
    /// SplitType of an engine order: PRESPLIT orders are split by the client before sending.
    /// </summary>
    public enum SplitType
    {
        PRESPLIT = '1',
    }

    /// <summary>
    /// Weave type given to swap orders (Prironor.DataModel.Common.WeaveType.SwapOrder).
    /// </summary>
    public enum LMEWeaveType
    {
        Combination = '6',
    }
}
