namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 组合阈值更新时的委托
    /// </summary>
    public delegate void OnGroupThresholdUpdateEventHandler(object sender);

}
