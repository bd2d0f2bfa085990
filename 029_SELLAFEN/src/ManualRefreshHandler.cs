namespace SELLAFEN
{
    /// <summary>
    /// 手动刷新事件
    /// </summary>
    public delegate void ManualRefreshHandler();
}
