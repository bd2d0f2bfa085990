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
    }
}
