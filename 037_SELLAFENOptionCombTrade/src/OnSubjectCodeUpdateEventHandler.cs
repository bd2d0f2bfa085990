namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 标的合约代码变更时的委托
    /// </summary>
    public delegate void OnSubjectCodeUpdateEventHandler(OTSubjectCode sender);
}
