namespace Prironor.Persistence.Database.SqlLite
{
    public enum UpdateType
    {
        UpdateTradeCmd = 48,
        UpdateTradeCmdPrice = 49,
        UpdateTradeCmdRunStatus = 50,
        /// <summary>
        /// SetAllStop and Delete follow implicitly as 1001 and 1002.
        /// </summary>
        InitDate = 1000,
        SetAllStop,
        Delete,
        // Names the trade-command adapter uses; each shares the value of the update it means.
        STATUS = UpdateTradeCmdRunStatus,
        ACTION_RSP = UpdateTradeCmdPrice,
        INIT_DATE_UPDATE = InitDate,
        RESTART_DATA_RESET = SetAllStop,
        CMD_DELETE = Delete,
    }
}
