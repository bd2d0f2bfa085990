/*
 * Two callback signatures for pushed order reports.
 */
namespace SELLAFEN
{
    /// <summary>
    /// 委托回报回调事件
    /// </summary>
    public delegate void EntrustEventHandler(EntrustArgs entrust);

    /// <summary>
    /// Receives one stock entrust query row rather than event arguments.
    /// </summary>
    public delegate void SecuEntrustResponseEventHandler(StockEntrustQueryResponse entrust);
}
