namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 倍率 is 0, the default grouping mode.
    /// </summary>
    public enum GroupModeType
    {
        倍率 = 0,
        权重 = 1,
        // Names other callers use; a name that means an existing value shares it.
        G = 倍率,
        MODEL01 = 倍率,
        Mulit = 4,
        Single = 5,
        V = 权重,
    }
}
