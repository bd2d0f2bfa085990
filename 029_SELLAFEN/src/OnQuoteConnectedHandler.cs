namespace SELLAFEN
{
    /// <summary>
    /// 行情连接回调
    /// </summary>
    public delegate void OnQuoteConnectedHandler(bool eventItem);
}
