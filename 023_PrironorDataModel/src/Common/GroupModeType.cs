namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 倍率 is 0, the default grouping mode.
    /// </summary>
    public enum GroupModeType
    {
        倍率 = 0,
        权重 = 1,
    }
}
