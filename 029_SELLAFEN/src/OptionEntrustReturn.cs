namespace SELLAFEN
{
    /// <summary>
    /// 期权委托回报
    /// </summary>
    public delegate void OptionEntrustReturnEventHandler(OptionEntrustItem entrust);
}
