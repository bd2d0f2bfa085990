namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 期权合约代码变更时的委托
    /// </summary>
    public delegate void OnOptionCodeUpdateEventHandler(OTOptionCode sender);
}
