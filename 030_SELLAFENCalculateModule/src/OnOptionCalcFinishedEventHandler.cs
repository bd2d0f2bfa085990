namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 期权行情计算完毕事件触发
    /// </summary>
    public delegate void OnOptionCalcFinishedEventHandler();
}
