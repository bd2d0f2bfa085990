using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// Transfer state of a stock, which is either normal at 0 or stopped at 1.
    /// </summary>
    public enum TransferStockStatus
    {
        //正常
        [Description("正常")]
        Default = 0,
        //停止
        [Description("停止")]
        Stop = 1,
    }
}
