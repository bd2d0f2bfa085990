namespace SELLAFEN
{
    /// <summary>
    /// 期货委托返回回调类
    /// </summary>
    public delegate void FutuEntrustReturnEventHandler(FutureEntrustQueryResponse entrust);
}
