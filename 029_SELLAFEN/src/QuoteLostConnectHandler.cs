namespace SELLAFEN
{
    /// <summary>
    /// 行情掉线处理
    /// </summary>
    public delegate void QuoteLostConnectHandler();
}
