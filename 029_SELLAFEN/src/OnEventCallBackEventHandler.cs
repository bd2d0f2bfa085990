namespace SELLAFEN
{
    /// <summary>
    /// 事件通知处理
    /// </summary>
    public delegate void OnEventCallBackEventHandler(OEventItem eventItem);
}
