namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// Call或者Put行情行选中状态发生变化的委托
    /// </summary>
    public delegate void OnCheckOptionCodeEventHandler(OTOptionCode code, EntrustBS entrustBS, bool bChecked, int entrustAmount = 1);
}
