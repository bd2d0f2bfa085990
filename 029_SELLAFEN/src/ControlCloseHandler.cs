namespace SELLAFEN
{
    /// <summary>
    /// 监控停止回调函数
    /// </summary>
    public delegate void ControlCloseHandler();
}
