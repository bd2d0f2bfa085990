namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// Char codes from '0', unlike RiskStatus, which is int-valued.
    /// </summary>
    public enum RiskType
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal = '0',
        /// <summary>
        /// 告警
        /// </summary>
        Info = '1',
        /// <summary>
        /// 预警
        /// </summary>
        Warning = '2',
        // Names other callers use; a name that means an existing value shares it.
        mqfCmdRiskPass = 'a',
        mqfCmdRiskReject = 'b',
        Refuse = 'c',
        Respond = 'd',
    }
}
